using System.Collections.Generic;
using UnityEngine;

//一个材质特效 (如受击闪白、冰冻): 播放时模型的每个材质换成 material
public class MaterialFxV2 : Object
{
    public Material material;
}

//在模型的所有 Renderer 上播放材质特效; 最后开始的特效生效, 都停了就还原原来的材质
public class MaterialFxPlayer : MonoBehaviour
{
    Renderer[] m_renderers = new Renderer[0];
    Material[][] m_oriMaterials = new Material[0][];
    List<MaterialFxV2> m_playing = new List<MaterialFxV2>();
    bool m_toOri;

    void Awake()
    {
        OnModelChanged();
    }

    public MaterialFxV2 Current
    {
        get { return m_playing.Count > 0 ? m_playing[m_playing.Count - 1] : null; }
    }

    //模型换了: 重新记下各 Renderer 的原材质, 再把正在播的特效放上去
    public void OnModelChanged()
    {
        m_renderers = GetComponentsInChildren<Renderer>(true);
        m_oriMaterials = new Material[m_renderers.Length][];
        for (int i = 0; i < m_renderers.Length; ++i)
            m_oriMaterials[i] = m_renderers[i].sharedMaterials;
        Apply();
    }

    public void Play(MaterialFxV2 fx)
    {
        if (fx == null)
            return;
        m_playing.Remove(fx);
        m_playing.Add(fx);
        Apply();
    }

    //fx 为 null 时停掉全部
    public void Stop(MaterialFxV2 fx)
    {
        if (fx == null)
            m_playing.Clear();
        else
            m_playing.Remove(fx);
        Apply();
    }

    //暂时显示原材质 (true) 或恢复特效 (false)
    public void SetMaterialToOris(bool isToOri)
    {
        m_toOri = isToOri;
        Apply();
    }

    void Apply()
    {
        MaterialFxV2 fx = m_toOri ? null : Current;
        for (int i = 0; i < m_renderers.Length; ++i)
        {
            Renderer r = m_renderers[i];
            if (r == null)
                continue;
            if (fx == null || fx.material == null)
            {
                r.sharedMaterials = m_oriMaterials[i];
                continue;
            }
            Material[] mats = new Material[m_oriMaterials[i].Length];
            for (int j = 0; j < mats.Length; ++j)
                mats[j] = fx.material;
            r.sharedMaterials = mats;
        }
    }
}
