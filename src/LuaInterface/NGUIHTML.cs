using System.Collections.Generic;
using System.Text;
using HTMLEngine.Core;
using UnityEngine;
using HtFontStyle = HTMLEngine.Core.FontStyle;

// rich text from a small HTML: <font color size effect>, <b>, <i>, <u>, <s>, <a href>, <p align>, <br> and the
// entities &lt; &gt; &amp; &quot; &nbsp; &#n;. The text is parsed into styled runs, broken into lines no wider than
// maxLineWidth (with ConsiderPunctuation no line starts with a punctuation mark) and shown as one UILabel per
// piece under target; links are pieces that keep their href. maxLineNumber keeps only the latest lines, reverse
// puts the last line on top; width and height are the size of the text, given to widget by resizeWidth/Height.
public class NGUIHTML : MonoBehaviour
{
    public enum AutoScrollType
    {
        None,
        Top,
        Bottom,
    }

    public static UIRoot currentRoot;
    public static int currentDepth;
    public static UILabel.Overflow currentLabelOverflow = UILabel.Overflow.ResizeFreely;
    public static UILabel.Crispness currentLabelCrispness = UILabel.Crispness.OnDesktop;
    public static Font currentDefaultFont;

    public string _html = "";
    public int maxLineWidth = 400;
    public int maxLineNumber;
    public AutoScrollType autoScroll = AutoScrollType.None;
    public int depth = currentDepth;
    public UILabel.Overflow labelOverflow = currentLabelOverflow;
    public UILabel.Crispness labelCrispness = currentLabelCrispness;
    public Font defaultFont = currentDefaultFont;
    public int width;
    public int height;
    public bool reverse;
    public Transform target;
    public UIWidget widget;
    public bool resizeWidth;
    public bool resizeHeight;
    public bool supportEncoding;
    public bool forseUpdateNow;
    public bool ConsiderPunctuation = true;

    const string Punctuation = ",.!?;:)]}'\"，。！？、；：）》」』”’…";

    class Style
    {
        public string tag;
        public Color color = Color.white;
        public int size = 20;
        public HtFontStyle fontStyle;
        public DrawTextEffect effect;
        public string href;
        public Style Copy(string t) { Style s = (Style)MemberwiseClone(); s.tag = t; return s; }
    }

    class Segment
    {
        public UILabel label;
        public string href;
    }

    class Line
    {
        public List<Segment> segments = new List<Segment>();
        public float width;
        public float height;
        public TextAlign align;
    }

    readonly List<Line> mLines = new List<Line>();
    TextAlign mAlign;

    public string html
    {
        get { return _html; }
        set
        {
            if (_html != value)
            {
                _html = value;
                forseUpdateNow = true;
            }
        }
    }

    public void ForceHtmlText(string text)
    {
        _html = text;
        ForceUpdate();
    }

    public int TotalWidth()
    {
        if (forseUpdateNow)
            ForceUpdate();
        return width;
    }

    public int TotlaHeight()
    {
        if (forseUpdateNow)
            ForceUpdate();
        return height;
    }

    void Update()
    {
        if (forseUpdateNow)
            ForceUpdate();
    }

    // parses html into lines of labels and lays them out
    public void ForceUpdate()
    {
        forseUpdateNow = false;
        foreach (Line line in mLines)
        {
            foreach (Segment seg in line.segments)
                NGUITools.Destroy(seg.label.gameObject);
        }
        mLines.Clear();
        mAlign = TextAlign.Left;
        NewLine();
        Parse(_html ?? "");
        if (mLines.Count > 0 && mLines[mLines.Count - 1].segments.Count == 0)
            mLines.RemoveAt(mLines.Count - 1);
        while (maxLineNumber > 0 && mLines.Count > maxLineNumber)
        {
            foreach (Segment seg in mLines[0].segments)
                NGUITools.Destroy(seg.label.gameObject);
            mLines.RemoveAt(0);
        }
        Layout();
    }

    void Parse(string text)
    {
        List<Style> stack = new List<Style> { new Style() };
        StringBuilder run = new StringBuilder();
        int i = 0;
        while (i < text.Length)
        {
            char ch = text[i];
            int close = ch == '<' ? text.IndexOf('>', i) : -1;
            if (close < 0)
            {
                if (ch == '&')
                    i = Entity(text, i, run);
                else
                {
                    if (ch != '\r' && ch != '\n')
                        run.Append(ch);
                    ++i;
                }
                continue;
            }
            AddText(run.ToString(), stack[stack.Count - 1]);
            run.Length = 0;
            Tag(text.Substring(i + 1, close - i - 1).Trim(), stack);
            i = close + 1;
        }
        AddText(run.ToString(), stack[stack.Count - 1]);
    }

    static int Entity(string text, int i, StringBuilder run)
    {
        int end = text.IndexOf(';', i);
        string name = end > i ? text.Substring(i + 1, end - i - 1).ToLowerInvariant() : "";
        string value = null;
        if (name == "lt") value = "<";
        else if (name == "gt") value = ">";
        else if (name == "amp") value = "&";
        else if (name == "quot") value = "\"";
        else if (name == "nbsp") value = " ";
        else if (name.StartsWith("#") && int.TryParse(name.Substring(1), out int code)) value = ((char)code).ToString();
        if (value == null)
        {
            run.Append('&');
            return i + 1;
        }
        run.Append(value);
        return end + 1;
    }

    void Tag(string tag, List<Style> stack)
    {
        if (tag.Length == 0)
            return;
        bool closing = tag[0] == '/';
        string body = closing ? tag.Substring(1).Trim() : tag.TrimEnd('/');
        int sp = body.IndexOf(' ');
        string name = (sp < 0 ? body : body.Substring(0, sp)).ToLowerInvariant();
        if (name == "br")
        {
            NewLine();
            return;
        }
        if (closing)
        {
            for (int k = stack.Count - 1; k > 0; --k)
            {
                if (stack[k].tag == name)
                {
                    stack.RemoveRange(k, stack.Count - k);
                    break;
                }
            }
            if (name == "p")
            {
                NewLine();
                mAlign = TextAlign.Left;
            }
            return;
        }
        Dictionary<string, string> attrs = Attributes(sp < 0 ? "" : body.Substring(sp));
        Style s = stack[stack.Count - 1].Copy(name);
        string v;
        switch (name)
        {
            case "b": s.fontStyle |= HtFontStyle.Bold; break;
            case "i": s.fontStyle |= HtFontStyle.Italic; break;
            case "u": s.fontStyle |= HtFontStyle.Underline; break;
            case "s":
            case "strike": s.fontStyle |= HtFontStyle.Strike; break;
            case "a":
                attrs.TryGetValue("href", out s.href);
                s.fontStyle |= HtFontStyle.Underline;
                break;
            case "p":
                if (mLines[mLines.Count - 1].segments.Count > 0)
                    NewLine();
                mAlign = attrs.TryGetValue("align", out v) ? (v == "center" ? TextAlign.Center : v == "right" ? TextAlign.Right : TextAlign.Left) : TextAlign.Left;
                mLines[mLines.Count - 1].align = mAlign;
                break;
            case "font":
                if (attrs.TryGetValue("color", out v))
                    s.color = ParseColor(v, s.color);
                if (attrs.TryGetValue("size", out v) && int.TryParse(v, out int size))
                    s.size = size;
                if (attrs.TryGetValue("effect", out v))
                    s.effect = v == "shadow" ? DrawTextEffect.Shadow : v == "outline" ? DrawTextEffect.Outline : DrawTextEffect.None;
                break;
            default:
                return;
        }
        stack.Add(s);
    }

    static Dictionary<string, string> Attributes(string text)
    {
        Dictionary<string, string> attrs = new Dictionary<string, string>();
        int i = 0;
        while (i < text.Length)
        {
            int eq = text.IndexOf('=', i);
            if (eq < 0)
                break;
            string key = text.Substring(i, eq - i).Trim().ToLowerInvariant();
            int start = eq + 1;
            while (start < text.Length && text[start] == ' ')
                ++start;
            int end;
            if (start < text.Length && (text[start] == '"' || text[start] == '\''))
            {
                end = text.IndexOf(text[start], start + 1);
                if (end < 0)
                    end = text.Length;
                attrs[key] = text.Substring(start + 1, end - start - 1);
                i = end + 1;
            }
            else
            {
                end = text.IndexOf(' ', start);
                if (end < 0)
                    end = text.Length;
                attrs[key] = text.Substring(start, end - start);
                i = end;
            }
        }
        return attrs;
    }

    static Color ParseColor(string v, Color fallback)
    {
        v = v.TrimStart('#');
        if ((v.Length != 6 && v.Length != 8) || !uint.TryParse(v, System.Globalization.NumberStyles.HexNumber, null, out uint n))
            return fallback;
        if (v.Length == 6)
            n = (n << 8) | 0xff;
        return new Color(((n >> 24) & 0xff) / 255f, ((n >> 16) & 0xff) / 255f, ((n >> 8) & 0xff) / 255f, (n & 0xff) / 255f);
    }

    void NewLine()
    {
        mLines.Add(new Line { align = mAlign });
    }

    // puts text in the current line, going on in new lines where it does not fit
    void AddText(string text, Style style)
    {
        while (text.Length > 0)
        {
            Line line = mLines[mLines.Count - 1];
            UILabel label = MakeLabel(style);
            DrawTextDeco deco = ((style.fontStyle & HtFontStyle.Underline) != 0 ? DrawTextDeco.Underline : DrawTextDeco.None)
                | ((style.fontStyle & HtFontStyle.Strike) != 0 ? DrawTextDeco.Strike : DrawTextDeco.None);
            int fit = text.Length;
            if (maxLineWidth > 0)
            {
                float room = maxLineWidth - line.width;
                if (Measure(label, text, deco).x > room)
                {
                    int lo = 0, hi = text.Length;
                    while (lo < hi)
                    {
                        int mid = (lo + hi + 1) / 2;
                        if (Measure(label, text.Substring(0, mid), deco).x <= room)
                            lo = mid;
                        else
                            hi = mid - 1;
                    }
                    fit = lo;
                    if (fit == 0 && line.segments.Count == 0)
                        fit = 1;
                    while (ConsiderPunctuation && fit > 0 && fit < text.Length && Punctuation.IndexOf(text[fit]) >= 0)
                        ++fit;
                }
            }
            if (fit == 0)
            {
                NGUITools.Destroy(label.gameObject);
                NewLine();
                continue;
            }
            Vector2 size = Measure(label, text.Substring(0, fit), deco);
            label.overflowMethod = labelOverflow;
            line.segments.Add(new Segment { label = label, href = style.href });
            line.width += size.x;
            line.height = Mathf.Max(line.height, size.y);
            text = text.Substring(fit);
            if (text.Length > 0)
                NewLine();
        }
    }

    Vector2 Measure(UILabel label, string text, DrawTextDeco deco)
    {
        label.overflowMethod = UILabel.Overflow.ResizeFreely;
        if (supportEncoding && (deco & DrawTextDeco.Underline) != 0)
            text = "[u]" + text + "[/u]";
        if (supportEncoding && (deco & DrawTextDeco.Strike) != 0)
            text = "[s]" + text + "[/s]";
        label.text = text;
        label.ProcessText();
        return new Vector2(label.width, label.height);
    }

    UILabel MakeLabel(Style style)
    {
        GameObject go = NGUITools.AddChild((target != null ? target : transform).gameObject);
        UILabel label = go.AddComponent<UILabel>();
        label.pivot = UIWidget.Pivot.TopLeft;
        label.trueTypeFont = defaultFont;
        label.fontSize = style.size;
        label.color = style.color;
        bool bold = (style.fontStyle & HtFontStyle.Bold) != 0, italic = (style.fontStyle & HtFontStyle.Italic) != 0;
        label.fontStyle = bold && italic ? UnityEngine.FontStyle.BoldAndItalic : bold ? UnityEngine.FontStyle.Bold : italic ? UnityEngine.FontStyle.Italic : UnityEngine.FontStyle.Normal;
        label.effectStyle = style.effect == DrawTextEffect.Shadow ? UILabel.Effect.Shadow : style.effect == DrawTextEffect.Outline ? UILabel.Effect.Outline : UILabel.Effect.None;
        label.keepCrispWhenShrunk = labelCrispness;
        label.supportEncoding = supportEncoding;
        label.depth = depth;
        return label;
    }

    void Layout()
    {
        float w = 0f, h = 0f;
        foreach (Line line in mLines)
        {
            w = Mathf.Max(w, line.width);
            h += line.height;
        }
        float boxWidth = maxLineWidth > 0 ? Mathf.Max(maxLineWidth, w) : w;
        float y = 0f;
        for (int n = 0; n < mLines.Count; ++n)
        {
            Line line = mLines[reverse ? mLines.Count - 1 - n : n];
            float x = line.align == TextAlign.Center ? (boxWidth - line.width) * 0.5f : line.align == TextAlign.Right ? boxWidth - line.width : 0f;
            foreach (Segment seg in line.segments)
            {
                seg.label.transform.localPosition = new Vector3(Mathf.Round(x), Mathf.Round(-y - (line.height - seg.label.height)), 0f);
                x += seg.label.width;
            }
            y += line.height;
        }
        width = Mathf.RoundToInt(w);
        height = Mathf.RoundToInt(h);
        if (widget != null)
        {
            if (resizeWidth)
                widget.width = width;
            if (resizeHeight)
                widget.height = height;
        }
        UIScrollView sv = autoScroll != AutoScrollType.None ? NGUITools.FindInParents<UIScrollView>(gameObject) : null;
        if (sv != null)
        {
            sv.InvalidateBounds();
            sv.SetDragAmount(0f, autoScroll == AutoScrollType.Top ? 0f : 1f, false);
        }
    }
}
