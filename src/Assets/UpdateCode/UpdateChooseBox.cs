/*
 * Coroutine-style dialogs that ask the player about updating, both built from the same
 * choose-panel prefab. Each method shows one button group and hides the other, resets the caller's
 * ReturnTuple, and hooks two buttons that set a local chosen flag and the answer. It then yields
 * once per frame until a button is pressed, and destroys the dialog. The caller must step the
 * returned enumerable to the end to get the answer and close the dialog.
 */
using UnityEngine;
using System.Collections;

public class UpdateChooseBox
{
	public enum YYBUpdateStyle
	{
		None,
		InGame,
		PopYYB
	}

	public static IEnumerable ChooseWhetherUpdate (string title, string content, ReturnTuple<bool> result)
	{
		string prefabName = "ui/prefab/panel_updatechoose";

		GameObject dialog = ECUpdateUIManagerInstance.Value.CreateDialog(prefabName);

		UpdateMsgBoxSleepControl.AddSleepControl(dialog.gameObject, 30, 30000);

		GameObject Group_UpdateTypeChoose = ECUnityHelper.FindChild(dialog, "Widget", "Group_UpdateTypeChoose");
		Group_UpdateTypeChoose.SetActive(false);

		GameObject Group_UpdateChoose = ECUnityHelper.FindChild(dialog, "Widget", "Group_UpdateChoose");
		Group_UpdateChoose.SetActive(true);

		ECUnityHelper.FindChild(Group_UpdateChoose, "Scroll View", "Txt_UpdateMessageTitle").GetComponent<UILabel>().text = title;
		ECUnityHelper.FindChild(Group_UpdateChoose, "Scroll View", "Txt_UpdateMessage").GetComponent<UILabel>().text = content;

		bool chosen = false;
		// The answer stays false (no update) until a button sets it.
		result.value_0 = false;


		EventDelegate.Add(ECUnityHelper.FindChild(Group_UpdateChoose, "Btn_Yes").GetComponent<UIButton>().onClick, 
			()=>
		    {
				chosen = true;
				result.value_0 = true;
		    });

		EventDelegate.Add(ECUnityHelper.FindChild(Group_UpdateChoose, "Btn_No").GetComponent<UIButton>().onClick, 
			()=>
		    {
				chosen = true;
				result.value_0 = false;
		    });

		// There is no timeout, so only a button press ends this wait.
		while (!chosen) 
		{
			yield return null;
		}

		ECUpdateUIManagerInstance.Value.DestroyDialog(dialog);

	}

	public static IEnumerable ChooseYYBUpdateStyle  (ReturnTuple<YYBUpdateStyle> result)
	{
		string prefabName = "ui/prefab/panel_updatechoose";

		GameObject dialog = ECUpdateUIManagerInstance.Value.CreateDialog(prefabName);

		UpdateMsgBoxSleepControl.AddSleepControl(dialog.gameObject, 30, 30000);

		GameObject Group_UpdateChoose = ECUnityHelper.FindChild(dialog, "Widget", "Group_UpdateChoose");
		Group_UpdateChoose.SetActive(false);

		GameObject Group_UpdateTypeChoose = ECUnityHelper.FindChild(dialog, "Widget", "Group_UpdateTypeChoose");
		Group_UpdateTypeChoose.SetActive(true);

		bool chosen = false;
		// The answer starts as None; Btn_Type01 maps to InGame and Btn_Type02 maps to PopYYB.
		result.value_0 = YYBUpdateStyle.None;

		
		EventDelegate.Add(ECUnityHelper.FindChild(Group_UpdateTypeChoose, "Btn_Type01").GetComponent<UIButton>().onClick, 
			()=>
		    {
				chosen = true;
				result.value_0 = YYBUpdateStyle.InGame;
		    });
		
		EventDelegate.Add(ECUnityHelper.FindChild(Group_UpdateTypeChoose, "Btn_Type02").GetComponent<UIButton>().onClick, 
			()=>
		    {
				chosen = true;
				result.value_0 = YYBUpdateStyle.PopYYB;
		    });


		while (!chosen) 
		{
			yield return null;
		}
		ECUpdateUIManagerInstance.Value.DestroyDialog(dialog);
	}

}
