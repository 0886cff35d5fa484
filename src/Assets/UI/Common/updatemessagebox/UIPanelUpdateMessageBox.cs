using System;
using UnityEngine;

// the update message box (ui/prefab/panel_updatemessagebox): a message and the buttons its type enables; a click
// runs the button's handler and closes the box
public class UIPanelUpdateMessageBox : MonoBehaviour
{
    public UILabel Txt_Message;
    UIButton m_yes;
    UIButton m_no;
    Action m_onYes;
    Action m_onNo;

    void Awake()
    {
        Txt_Message = ECUnityHelper.FindChild(gameObject, "Txt_Message").GetComponent<UILabel>();
        m_yes = ECUnityHelper.FindChild(gameObject, "Btn_Yes").GetComponent<UIButton>();
        m_no = ECUnityHelper.FindChild(gameObject, "Btn_No").GetComponent<UIButton>();
        EventDelegate.Add(m_yes.onClick, delegate { Close(m_onYes); });
        EventDelegate.Add(m_no.onClick, delegate { Close(m_onNo); });
        EnableButtons(false, false);
    }

    public void EnableYes()
    {
        EnableButtons(true, false);
    }

    public void EnableYesNo()
    {
        EnableButtons(true, true);
    }

    public void EnableYesCancel()
    {
        EnableButtons(true, true);
    }

    public void SetYesHandle(Action handle)
    {
        m_onYes = handle;
    }

    public void SetNoHandle(Action handle)
    {
        m_onNo = handle;
    }

    void EnableButtons(bool yes, bool no)
    {
        m_yes.gameObject.SetActive(yes);
        m_no.gameObject.SetActive(no);
    }

    void Close(Action handle)
    {
        if (handle != null)
        {
            handle();
        }
        gameObject.SetActive(false);
        ECUpdateUIManagerInstance.Value.DestroyDialog(gameObject);
    }
}
