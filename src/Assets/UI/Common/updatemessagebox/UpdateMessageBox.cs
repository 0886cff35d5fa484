/*
 * Shows the update-stage message dialog and lets coroutine code wait on it. Show creates the panel
 * from a prefab, attaches sleep control, enables the buttons for the box type and wires each
 * button to report a MessageBoxResult through the optional callback. Pop wraps Show as an iterator
 * that yields once per frame while the dialog still exists, so a caller can step through it and
 * then read the answer from a ReturnTuple.
 */
using UnityEngine;
using System.Collections;

public class UpdateMessageBox : MonoBehaviour
{

	public enum MessageBoxType
	{
		None,
		OK,
		YES_NO,
		OK_CANCEL
	}

	public enum MessageBoxResult
	{
		None,
		OK,
		YES,
		NO,
		CANCEL
	}


	public static UIPanelUpdateMessageBox Show(string message)
	{
		return Show(message, MessageBoxType.OK);
	}

	public static UIPanelUpdateMessageBox Show(string message, MessageBoxType type)
	{
		return Show(message, type, null);
	}

	public static UIPanelUpdateMessageBox Show(string message, MessageBoxType type, System.Action<MessageBoxResult> callback)
	{
		string prefabName = "ui/prefab/panel_updatemessagebox";

		UIPanelUpdateMessageBox messageBox = ECUpdateUIManagerInstance.Value.CreateDialog<UIPanelUpdateMessageBox>(prefabName);

		// The sleep controller is held at priority 30000 for the first 30 seconds, and the same
		// priority is used after the swap.
		UpdateMsgBoxSleepControl.AddSleepControl(messageBox.gameObject, 30, 30000);

		switch (type)
		{
		case MessageBoxType.OK:
			messageBox.EnableYes();

			if (callback != null)
			{
				messageBox.SetYesHandle(() =>
				{
					callback(MessageBoxResult.OK);
				});
			}

			break;

		case MessageBoxType.YES_NO:
			messageBox.EnableYesNo();

			if (callback != null)
			{
				messageBox.SetYesHandle(() =>
				{
					callback(MessageBoxResult.YES);
				});
				messageBox.SetNoHandle(() =>
				{
					callback(MessageBoxResult.NO);
				});
			}

			break;

		case MessageBoxType.OK_CANCEL:
			messageBox.EnableYesCancel();

			if (callback != null)
			{
				messageBox.SetYesHandle(() =>
				{
					callback(MessageBoxResult.OK);
				});
				messageBox.SetNoHandle(() =>
				{
					callback(MessageBoxResult.CANCEL);
				});
			}

			break;
		}

		messageBox.Txt_Message.supportEncoding = true;
		messageBox.Txt_Message.text = message;
		messageBox.gameObject.SetActive(true);

		return messageBox;
	}


	public static IEnumerable Pop(string message, MessageBoxType type)
	{
		return Pop(message, type, null);
	}

	public static IEnumerable Pop(string message, MessageBoxType type, ReturnTuple<MessageBoxResult> result)
	{
		if (result != null) 
		{
			// The result is reset before the dialog is shown, so a dialog closed without any
			// button press leaves None rather than a stale answer.
			result.value_0 = MessageBoxResult.None;
		}

		UIPanelUpdateMessageBox dialog = Show(message, type, 
		                                      (MessageBoxResult ret) =>
		{
			if (result != null) 
			{
				result.value_0 = ret;
			}
		});
		
		GameObject go = dialog.gameObject;
		// The check on go also ends the wait if the dialog object was destroyed rather than only
		// deactivated.
		while(go && go.activeSelf)
		{
			yield return null;
		}
	}
}
