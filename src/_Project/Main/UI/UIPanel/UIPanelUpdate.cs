using UnityEngine;

// the update screen (ui/prefab/panel_update): versions, progress and status, bound to its widgets on Awake
public class UIPanelUpdate : MonoBehaviour
{
    public GameObject sub_programTextGroup;
    public UILabel sub_programLocalVersion;
    public UILabel sub_programNewestVersion;
    public GameObject sub_resourceTextGroup;
    public UILabel sub_resourceLocalVersion;
    public UILabel sub_resourceNewestVersion;
    public UIProgressBar sub_progress;
    public UILabel sub_statusText;
    public UILabel sub_progressText;

    void Awake()
    {
        sub_programTextGroup = ECUnityHelper.FindChild(gameObject, "programTextGroup");
        sub_programLocalVersion = Find<UILabel>("programLocalVersion");
        sub_programNewestVersion = Find<UILabel>("programNewestVersion");
        sub_resourceTextGroup = ECUnityHelper.FindChild(gameObject, "resourceTextGroup");
        sub_resourceLocalVersion = Find<UILabel>("resourceLocalVersion");
        sub_resourceNewestVersion = Find<UILabel>("resourceNewestVersion");
        sub_progress = Find<UIProgressBar>("progress");
        sub_statusText = Find<UILabel>("statusText");
        sub_progressText = Find<UILabel>("progressText");
    }

    T Find<T>(string name)
    {
        return ECUnityHelper.FindChild(gameObject, name).GetComponent<T>();
    }
}
