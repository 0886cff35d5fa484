using UnityEngine;

//界面上的"返回": InvokeClick 把一次点击送给目标 (TargetObj, 或按名字在 TargetPanelName 面板下找到的 TargetObjName)
public class ECReturnComponent : MonoBehaviour
{
    public enum TargetType
    {
        Object = 0,
        Name = 1,
    }

    public TargetType nType = TargetType.Object;
    public GameObject TargetObj;
    public string TargetPanelName;
    public string TargetObjName;
    public int nPriority;

    public GameObject FindTarget()
    {
        if (nType == TargetType.Object)
            return TargetObj;
        GameObject panel = string.IsNullOrEmpty(TargetPanelName) ? gameObject : GameObject.Find(TargetPanelName);
        if (panel == null)
            return null;
        if (string.IsNullOrEmpty(TargetObjName))
            return panel;
        return LuaInterface.LuaStatic.FindChild(panel, TargetObjName);
    }

    public void InvokeClick()
    {
        GameObject target = FindTarget();
        if (target == null || !target.activeInHierarchy)
            return;
        target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }
}
