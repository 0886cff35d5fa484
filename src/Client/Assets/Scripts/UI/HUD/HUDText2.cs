using System.Collections.Generic;
using UnityEngine;

//对象头顶飘字: 每条文字是一个 UILabel, 在 Duration 秒内升高 height, 然后销毁
public class HUDText2 : MonoBehaviour
{
    public const float Duration = 1.0f;

    static Dictionary<string, Font> s_fonts = new Dictionary<string, Font>();

    class Entry
    {
        public UILabel label;
        public Vector3 offset;
        public float height;
        public float time;
        public bool zoom;
        public bool gravity;
    }

    List<Entry> m_entries = new List<Entry>();

    public static Font GetFont(string fontName)
    {
        Font font;
        return fontName != null && s_fonts.TryGetValue(fontName, out font) ? font : null;
    }

    //预载 HUD 字体, 之后按 font_name 取用
    public static void CreateNGUIFont(string fontName, string fontPath)
    {
        if (s_fonts.ContainsKey(fontName))
            return;
        Font font = Resources.Load(fontPath) as Font;
        if (font == null)
        {
            Debug.LogWarning("PreloadHUDFont: failed to load " + fontPath);
            return;
        }
        s_fonts[fontName] = font;
    }

    public int Count { get { return m_entries.Count; } }

    //color 为 0xRRGGBBAA
    public void Add(string text, string fontName, int color, float height, Vector3 offset, bool zoom, bool gravity)
    {
        GameObject go = new GameObject("hudtext");
        go.transform.parent = transform;
        go.transform.localPosition = offset;
        UILabel label = go.AddComponent<UILabel>();
        Font font = GetFont(fontName);
        if (font != null)
            label.trueTypeFont = font;
        label.text = text;
        uint c = (uint)color;
        label.color = new Color((c >> 24) / 255f, ((c >> 16) & 0xff) / 255f, ((c >> 8) & 0xff) / 255f, (c & 0xff) / 255f);

        Entry e = new Entry();
        e.label = label;
        e.offset = offset;
        e.height = height;
        e.zoom = zoom;
        e.gravity = gravity;
        m_entries.Add(e);
    }

    void Update()
    {
        float dt = Time.deltaTime;
        for (int i = m_entries.Count - 1; i >= 0; --i)
        {
            Entry e = m_entries[i];
            e.time += dt;
            if (e.label == null || e.time >= Duration)
            {
                if (e.label != null)
                    Destroy(e.label.gameObject);
                m_entries.RemoveAt(i);
                continue;
            }
            float t = e.time / Duration;
            //gravity: 先升后落; 否则匀速升高
            float rise = e.gravity ? e.height * 4.0f * t * (1.0f - t) : e.height * t;
            e.label.transform.localPosition = e.offset + Vector3.up * rise;
            if (e.zoom)
                e.label.transform.localScale = Vector3.one * (1.0f + (1.0f - t));
            e.label.alpha = 1.0f - t * t;
        }
    }

    void OnDestroy()
    {
        m_entries.Clear();
    }
}
