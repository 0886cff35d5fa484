using UnityEngine;

//特效分档: costLevel 为 1..3 的开销档 (FxCacheMan 按档限数量);
//播放时中档部件在 lod 水平到 FxCacheMan.MidLodLevel 时打开, 高档部件到 HighLodLevel 时打开
public class FxLOD : MonoBehaviour
{
    public int costLevel = 0;
    public GameObject[] midLodObjs = new GameObject[0];
    public GameObject[] highLodObjs = new GameObject[0];

    public void TurnEnable(bool enable, int lodScale)
    {
        SetActive(midLodObjs, enable && lodScale >= FxCacheMan.MidLodLevel);
        SetActive(highLodObjs, enable && lodScale >= FxCacheMan.HighLodLevel);
    }

    static void SetActive(GameObject[] objs, bool active)
    {
        foreach (GameObject go in objs)
        {
            if (go != null)
                go.SetActive(active);
        }
    }
}
