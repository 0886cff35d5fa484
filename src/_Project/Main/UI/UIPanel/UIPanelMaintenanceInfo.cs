using UnityEngine;

// the maintenance notice (ui/prefab/panel_maintenanceinfo)
public class UIPanelMaintenanceInfo : MonoBehaviour
{
    public UILabel reason_text;

    void Awake()
    {
        reason_text = ECUnityHelper.FindChild(gameObject, "reason_text").GetComponent<UILabel>();
    }
}
