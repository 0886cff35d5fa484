/*
 * Adds a component to a dialog object that registers a sleep-timeout controller for it and swaps
 * that controller after a delay. AddSleepControl registers a controller at the wake priority, and
 * after wakeTime seconds replaces it with a second controller at the sleep priority. OnDestroy
 * removes both IDs when the object goes away.
 */
using UnityEngine;
using System.Collections;

/****     以下对于客户端启动阶段的提示框。(等同于loading界面)     ****/

public class UpdateMsgBoxSleepControl : MonoBehaviour 
{
	private int	m_wakeSleepId;
	private int m_sleepSleepId;

	IEnumerator DelayCall(float waitTime, System.Action action)
	{
		yield return new WaitForSeconds(waitTime);
		action();
	}

	public static void AddSleepControl(GameObject gameObj, int wakeTime, int wakePriority)
	{
		// The shorter overload uses the same priority for both phases.
		AddSleepControl(gameObj, wakeTime, wakePriority, wakePriority);
	}

	public static void AddSleepControl(GameObject gameObj, int wakeTime, int wakePriority, int sleepPriority)
	{
		UpdateMsgBoxSleepControl self = gameObj.AddComponent<UpdateMsgBoxSleepControl>();
		
		self.m_wakeSleepId = SleepTimeoutManager.Instance.addController();
		SleepTimeoutManager.Instance.setController(self.m_wakeSleepId, wakePriority, -1);
		self.StartCoroutine(self.DelayCall(wakeTime, 
			() =>
			{
				SleepTimeoutManager.Instance.removeController(self.m_wakeSleepId);
				self.m_sleepSleepId = SleepTimeoutManager.Instance.addController();
				SleepTimeoutManager.Instance.setController(self.m_sleepSleepId, sleepPriority, -2);
			}));
	}


	void OnDestroy()
	{
		SleepTimeoutManager.Instance.removeController(m_wakeSleepId);
		SleepTimeoutManager.Instance.removeController(m_sleepSleepId);
	}
}
