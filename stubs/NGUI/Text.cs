// Stand-in for NGUI (Tasharen's UI library for Unity): called members only, written from this game's callers.
// Text: NGUIText (layout state, colour codes, symbols), UIFont, BMFont, BMSymbol, UILabel, UIInput, UITextList,
// UITooltip. Text is measured with a plain fixed-width rule: a CJK character is fontSize wide, any other half.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class NGUIText
{
    public enum Alignment
    {
        Automatic,
        Left,
        Center,
        Right,
        Justified,
    }

    public enum SymbolStyle
    {
        None,
        Normal,
        Colored,
    }

    public class GlyphInfo
    {
        public Vector2 v0;
        public Vector2 v1;
        public Vector2 u0;
        public Vector2 u1;
        public Vector2 u2;
        public Vector2 u3;
        public float advance;
        public int channel;
    }

    public static UIFont bitmapFont;
    public static Font dynamicFont;
    public static GlyphInfo glyph = new GlyphInfo();
    public static int fontSize = 16;
    public static float fontScale = 1f;
    public static float pixelDensity = 1f;
    public static FontStyle fontStyle = FontStyle.Normal;
    public static Alignment alignment = Alignment.Left;
    public static Color tint = Color.white;
    public static int rectWidth = 1000000;
    public static int rectHeight = 1000000;
    public static int maxLines;
    public static bool gradient;
    public static Color gradientBottom = Color.white;
    public static Color gradientTop = Color.white;
    public static bool encoding;
    public static float spacingX;
    public static float spacingY;
    public static bool premultiply;
    public static SymbolStyle symbolStyle;
    public static int finalSize;
    public static float finalSpacingX;
    public static float finalLineHeight;
    public static float baseline;
    public static bool useSymbols;

    public static void Update() { Update(true); }

    public static void Update(bool request)
    {
        finalSize = Mathf.RoundToInt(fontSize / Math.Max(pixelDensity, 0.001f));
        finalSpacingX = spacingX * fontScale;
        finalLineHeight = (fontSize + spacingY) * fontScale;
        useSymbols = bitmapFont != null && bitmapFont.hasSymbols && encoding && symbolStyle != SymbolStyle.None;
        baseline = 0f;
    }

    // nothing to request from a font texture here: the measure below needs no glyph data
    public static void Prepare(string text)
    {
        Update(false);
    }

    public static BMSymbol GetSymbol(string text, int index, int textLength)
    {
        return bitmapFont != null ? bitmapFont.MatchSymbol(text, index, textLength) : null;
    }

    public static bool IsCJKChar(char c)
    {
        return (c >= 0x3000 && c <= 0x9FFF) || (c >= 0xAC00 && c <= 0xD7AF) || (c >= 0xF900 && c <= 0xFAFF) || (c >= 0xFF00 && c <= 0xFFEF);
    }

    public static float GetGlyphWidth(int ch, int prev)
    {
        if (ch == '\n')
            return 0f;
        float w = IsCJKChar((char)ch) ? fontSize : fontSize * 0.5f;
        return w * fontScale;
    }

    public static GlyphInfo GetGlyph(int ch, int prev)
    {
        float w = GetGlyphWidth(ch, prev);
        glyph.v0 = new Vector2(0f, -fontSize * fontScale);
        glyph.v1 = new Vector2(w, 0f);
        glyph.u0 = new Vector2(0f, 0f);
        glyph.u1 = new Vector2(0f, 1f);
        glyph.u2 = new Vector2(1f, 1f);
        glyph.u3 = new Vector2(1f, 0f);
        glyph.advance = w;
        glyph.channel = 0;
        return glyph;
    }

    static int HexToDecimal(char ch)
    {
        if (ch >= '0' && ch <= '9')
            return ch - '0';
        if (ch >= 'a' && ch <= 'f')
            return ch - 'a' + 10;
        if (ch >= 'A' && ch <= 'F')
            return ch - 'A' + 10;
        return 0xF;
    }

    static bool IsHex(char ch)
    {
        return (ch >= '0' && ch <= '9') || (ch >= 'a' && ch <= 'f') || (ch >= 'A' && ch <= 'F');
    }

    public static float ParseAlpha(string text, int index)
    {
        int a = (HexToDecimal(text[index + 1]) << 4) | HexToDecimal(text[index + 2]);
        return Mathf.Clamp01(a / 255f);
    }

    public static Color ParseColor(string text, int offset) { return ParseColor24(text, offset); }

    public static Color ParseColor24(string text, int offset)
    {
        int r = (HexToDecimal(text[offset]) << 4) | HexToDecimal(text[offset + 1]);
        int g = (HexToDecimal(text[offset + 2]) << 4) | HexToDecimal(text[offset + 3]);
        int b = (HexToDecimal(text[offset + 4]) << 4) | HexToDecimal(text[offset + 5]);
        return new Color(r / 255f, g / 255f, b / 255f);
    }

    public static Color ParseColor32(string text, int offset)
    {
        Color c = ParseColor24(text, offset);
        c.a = ((HexToDecimal(text[offset + 6]) << 4) | HexToDecimal(text[offset + 7])) / 255f;
        return c;
    }

    static string Hex(float v) { return Mathf.RoundToInt(Mathf.Clamp01(v) * 255f).ToString("X2"); }

    public static string EncodeColor(Color c) { return EncodeColor24(c); }
    public static string EncodeColor24(Color c) { return Hex(c.r) + Hex(c.g) + Hex(c.b); }
    public static string EncodeColor32(Color c) { return Hex(c.r) + Hex(c.g) + Hex(c.b) + Hex(c.a); }
    public static string EncodeAlpha(float a) { return Hex(a); }

    static readonly string[] s_tags = { "[-]", "[b]", "[/b]", "[i]", "[/i]", "[u]", "[/u]", "[s]", "[/s]", "[c]", "[/c]", "[/url]", "[sub]", "[/sub]", "[sup]", "[/sup]" };

    // the length of the encoding symbol ([rrggbb], [rrggbbaa], [aa], [-], [b], [url=...] ...) at index, or 0
    public static int ParseSymbol(string text, int index)
    {
        if (index < 0 || index >= text.Length || text[index] != '[')
            return 0;
        foreach (string tag in s_tags)
        {
            if (string.CompareOrdinal(text, index, tag, 0, tag.Length) == 0)
                return tag.Length;
        }
        if (string.CompareOrdinal(text, index, "[url=", 0, 5) == 0)
        {
            int close = text.IndexOf(']', index + 5);
            return close > 0 ? close - index + 1 : 0;
        }
        foreach (int hex in new[] { 2, 6, 8 })
        {
            if (index + hex + 1 < text.Length && text[index + hex + 1] == ']')
            {
                bool ok = true;
                for (int i = 1; i <= hex && ok; ++i)
                    ok = IsHex(text[index + i]);
                if (ok)
                    return hex + 2;
            }
        }
        return 0;
    }

    public static string StripSymbols(string text)
    {
        if (text == null)
            return null;
        StringBuilder sb = new StringBuilder(text.Length);
        for (int i = 0; i < text.Length;)
        {
            int len = ParseSymbol(text, i);
            if (len > 0)
            {
                i += len;
                continue;
            }
            sb.Append(text[i++]);
        }
        return sb.ToString();
    }

    // the width of one line under the current settings, symbols taking no room when encoding is on
    public static float LineWidth(string line)
    {
        float w = 0f;
        int count = 0;
        for (int i = 0; i < line.Length;)
        {
            int len = encoding ? ParseSymbol(line, i) : 0;
            if (len > 0)
            {
                i += len;
                continue;
            }
            w += GetGlyphWidth(line[i], 0);
            ++count;
            ++i;
        }
        if (count > 1)
            w += finalSpacingX * (count - 1);
        return w;
    }

    // breaks text into lines no wider than rectWidth (at spaces when it can), at most maxLines of them
    public static List<string> WrapLines(string text)
    {
        List<string> lines = new List<string>();
        if (string.IsNullOrEmpty(text))
            return lines;
        foreach (string para in text.Replace("\r\n", "\n").Split('\n'))
        {
            string rest = para;
            while (true)
            {
                if (LineWidth(rest) <= rectWidth || rest.Length <= 1)
                {
                    lines.Add(rest);
                    break;
                }
                int cut = 1;
                while (cut < rest.Length && LineWidth(rest.Substring(0, cut + 1)) <= rectWidth)
                    ++cut;
                int space = rest.LastIndexOf(' ', cut - 1, cut);
                if (space > 0)
                    cut = space + 1;
                lines.Add(rest.Substring(0, cut).TrimEnd(' '));
                rest = rest.Substring(cut);
                if (rest.Length == 0)
                    break;
            }
        }
        if (maxLines > 0 && lines.Count > maxLines)
            lines.RemoveRange(maxLines, lines.Count - maxLines);
        return lines;
    }

    public static bool WrapText(string text, out string finalText)
    {
        List<string> lines = WrapLines(text);
        finalText = string.Join("\n", lines.ToArray());
        float height = lines.Count * finalLineHeight;
        return finalText.Length == (text ?? "").Replace("\r\n", "\n").Length && height <= rectHeight + 0.5f;
    }

    public static Vector2 CalculatePrintedSize(string text)
    {
        Update(false);
        if (string.IsNullOrEmpty(text))
            return Vector2.zero;
        float w = 0f;
        string[] lines = text.Replace("\r\n", "\n").Split('\n');
        foreach (string line in lines)
            w = Math.Max(w, LineWidth(line));
        float h = lines.Length * finalLineHeight - spacingY * fontScale;
        return new Vector2(w, h);
    }

    // how many characters from the start must go so that the end of text fits on one line of rectWidth
    public static int CalculateOffsetToFit(string text)
    {
        if (string.IsNullOrEmpty(text) || rectWidth < 1)
            return 0;
        Update(false);
        float remaining = rectWidth;
        int i = text.Length;
        while (i > 0)
        {
            float w = GetGlyphWidth(text[i - 1], 0) + finalSpacingX;
            if (remaining - w < 0f)
                break;
            remaining -= w;
            --i;
        }
        return i;
    }

    public static string GetEndOfLineThatFits(string text)
    {
        int offset = CalculateOffsetToFit(text);
        return text.Substring(offset);
    }
}

public class BMFont
{
    public int charSize = 16;
    public int baseOffset;
    public int texWidth;
    public int texHeight;
    public string spriteName;
    public bool isValid { get { return texWidth > 0; } }
}

public class BMSymbol
{
    public string sequence;
    public string spriteName;
    UISpriteData mSprite;
    bool mIsValid;
    int mLength;
    int mOffsetX;
    int mOffsetY;
    int mWidth;
    int mHeight;
    int mAdvance;
    Rect mUV;

    public int length { get { if (mLength == 0) mLength = sequence == null ? 0 : sequence.Length; return mLength; } }
    public int offsetX { get { return mOffsetX; } }
    public int offsetY { get { return mOffsetY; } }
    public int width { get { return mWidth; } }
    public int height { get { return mHeight; } }
    public int advance { get { return mAdvance; } }
    public Rect uvRect { get { return mUV; } }

    public void MarkAsChanged() { mIsValid = false; }

    // takes the sprite's size from the atlas
    public bool Validate(UIAtlas atlas)
    {
        if (atlas == null)
            return false;
        if (!mIsValid)
        {
            if (string.IsNullOrEmpty(spriteName))
                return false;
            mSprite = atlas.GetSprite(spriteName);
            if (mSprite != null)
            {
                mOffsetX = mSprite.paddingLeft;
                mOffsetY = mSprite.paddingTop;
                mWidth = mSprite.width;
                mHeight = mSprite.height;
                mAdvance = mSprite.width + (mSprite.paddingLeft + mSprite.paddingRight);
                mUV = new Rect(mSprite.x, mSprite.y, mSprite.width, mSprite.height);
                mIsValid = true;
            }
        }
        return mSprite != null;
    }
}

public class UIFont : MonoBehaviour
{
    UIAtlas mAtlas;
    UIFont mReplacement;
    Material mMat;
    BMFont mFont = new BMFont();
    List<BMSymbol> mSymbols = new List<BMSymbol>();
    Font mDynamicFont;
    int mDynamicFontSize = 16;
    FontStyle mDynamicFontStyle = FontStyle.Normal;
    Rect mUVRect = new Rect(0f, 0f, 1f, 1f);
    UISpriteData mSprite;

    public BMFont bmFont
    {
        get { return mReplacement != null ? mReplacement.bmFont : mFont; }
        set { if (mReplacement != null) mReplacement.bmFont = value; else mFont = value; }
    }

    public int texWidth { get { return mReplacement != null ? mReplacement.texWidth : mFont.texWidth; } set { if (mReplacement != null) mReplacement.texWidth = value; else mFont.texWidth = value; } }
    public int texHeight { get { return mReplacement != null ? mReplacement.texHeight : mFont.texHeight; } set { if (mReplacement != null) mReplacement.texHeight = value; else mFont.texHeight = value; } }
    public bool hasSymbols { get { return mReplacement != null ? mReplacement.hasSymbols : mSymbols.Count > 0; } }
    public List<BMSymbol> symbols { get { return mReplacement != null ? mReplacement.symbols : mSymbols; } }

    public UIAtlas atlas
    {
        get { return mReplacement != null ? mReplacement.atlas : mAtlas; }
        set
        {
            if (mReplacement != null)
            {
                mReplacement.atlas = value;
                return;
            }
            if (mAtlas == value)
                return;
            mAtlas = value;
            mSprite = null;
            MarkAsChanged();
        }
    }

    public Material material
    {
        get
        {
            if (mReplacement != null)
                return mReplacement.material;
            if (mAtlas != null)
                return mAtlas.spriteMaterial;
            return mMat;
        }
        set
        {
            if (mReplacement != null)
                mReplacement.material = value;
            else if (mMat != value)
            {
                mMat = value;
                MarkAsChanged();
            }
        }
    }

    public bool premultipliedAlphaShader { get { return mAtlas != null ? mAtlas.premultipliedAlpha : false; } }
    public bool packedFontShader { get { return false; } }

    public Texture2D texture
    {
        get
        {
            Material mat = material;
            return mat != null ? mat.mainTexture as Texture2D : null;
        }
    }

    public Rect uvRect
    {
        get { return mReplacement != null ? mReplacement.uvRect : mUVRect; }
        set
        {
            if (mReplacement != null)
                mReplacement.uvRect = value;
            else if (sprite == null && mUVRect != value)
            {
                mUVRect = value;
                MarkAsChanged();
            }
        }
    }

    public string spriteName
    {
        get { return mReplacement != null ? mReplacement.spriteName : mFont.spriteName; }
        set
        {
            if (mReplacement != null)
                mReplacement.spriteName = value;
            else if (mFont.spriteName != value)
            {
                mFont.spriteName = value;
                mSprite = null;
                MarkAsChanged();
            }
        }
    }

    public bool isValid { get { return mDynamicFont != null || mFont.isValid || (mReplacement != null && mReplacement.isValid); } }

    public int defaultSize
    {
        get
        {
            if (mReplacement != null)
                return mReplacement.defaultSize;
            return isDynamic || mFont == null ? mDynamicFontSize : mFont.charSize;
        }
        set
        {
            if (mReplacement != null)
                mReplacement.defaultSize = value;
            else
                mDynamicFontSize = value;
        }
    }

    [Obsolete("Use defaultSize instead")]
    public int size { get { return defaultSize; } set { defaultSize = value; } }

    public UISpriteData sprite
    {
        get
        {
            if (mReplacement != null)
                return mReplacement.sprite;
            if (mSprite == null && mAtlas != null && !string.IsNullOrEmpty(mFont.spriteName))
            {
                mSprite = mAtlas.GetSprite(mFont.spriteName);
                if (mSprite != null)
                    UpdateUVRect();
            }
            return mSprite;
        }
    }

    public UIFont replacement
    {
        get { return mReplacement; }
        set
        {
            UIFont rep = value;
            if (rep == this)
                rep = null;
            if (mReplacement != rep)
            {
                if (rep != null && rep.replacement == this)
                    rep.replacement = null;
                mReplacement = rep;
                MarkAsChanged();
            }
        }
    }

    public bool isDynamic { get { return mReplacement != null ? mReplacement.isDynamic : mDynamicFont != null; } }

    public Font dynamicFont
    {
        get { return mReplacement != null ? mReplacement.dynamicFont : mDynamicFont; }
        set
        {
            if (mReplacement != null)
                mReplacement.dynamicFont = value;
            else if (mDynamicFont != value)
            {
                mDynamicFont = value;
                MarkAsChanged();
            }
        }
    }

    public FontStyle dynamicFontStyle
    {
        get { return mReplacement != null ? mReplacement.dynamicFontStyle : mDynamicFontStyle; }
        set
        {
            if (mReplacement != null)
                mReplacement.dynamicFontStyle = value;
            else if (mDynamicFontStyle != value)
            {
                mDynamicFontStyle = value;
                MarkAsChanged();
            }
        }
    }

    public static bool CheckIfRelated(UIFont a, UIFont b)
    {
        if (a == null || b == null)
            return false;
        if (a.isDynamic && b.isDynamic && a.dynamicFont == b.dynamicFont)
            return true;
        return a == b || a.References(b) || b.References(a);
    }

    bool References(UIFont font)
    {
        if (font == null)
            return false;
        if (font == this)
            return true;
        return mReplacement != null && mReplacement.References(font);
    }

    // every label on this font (or one replacing it) is rebuilt
    public void MarkAsChanged()
    {
        mSprite = null;
        foreach (BMSymbol s in mSymbols)
            s.MarkAsChanged();
        foreach (UILabel lbl in (UILabel[])FindObjectsOfType(typeof(UILabel)))
        {
            if (lbl.enabled && CheckIfRelated(this, lbl.bitmapFont))
                lbl.MarkAsChanged();
        }
    }

    // the sprite's rectangle within the atlas texture, as texture coordinates when the size is known
    public void UpdateUVRect()
    {
        if (mAtlas == null || mSprite == null)
            return;
        int tw = mFont.texWidth > 0 ? mFont.texWidth : 0, th = mFont.texHeight > 0 ? mFont.texHeight : 0;
        if (tw > 0 && th > 0)
            mUVRect = new Rect((float)mSprite.x / tw, 1f - (float)(mSprite.y + mSprite.height) / th, (float)mSprite.width / tw, (float)mSprite.height / th);
        else
            mUVRect = new Rect(mSprite.x, mSprite.y, mSprite.width, mSprite.height);
    }

    BMSymbol GetSymbol(string sequence, bool createIfMissing)
    {
        foreach (BMSymbol sym in mSymbols)
        {
            if (sym.sequence == sequence)
                return sym;
        }
        if (!createIfMissing)
            return null;
        BMSymbol s = new BMSymbol();
        s.sequence = sequence;
        mSymbols.Add(s);
        return s;
    }

    // the longest symbol whose sequence stands at offset
    public BMSymbol MatchSymbol(string text, int offset, int textLength)
    {
        int count = mSymbols.Count;
        if (count == 0 || text == null)
            return null;
        textLength -= offset;
        BMSymbol best = null;
        foreach (BMSymbol sym in mSymbols)
        {
            int len = sym.length;
            if (len == 0 || textLength < len)
                continue;
            if (string.CompareOrdinal(text, offset, sym.sequence, 0, len) != 0)
                continue;
            if (best == null || len > best.length)
                best = sym;
        }
        if (best != null && mAtlas != null && !best.Validate(mAtlas))
            return null;
        return best;
    }

    public void AddSymbol(string sequence, string spriteName)
    {
        BMSymbol symbol = GetSymbol(sequence, true);
        symbol.spriteName = spriteName;
        MarkAsChanged();
    }

    public void RemoveSymbol(string sequence)
    {
        BMSymbol symbol = GetSymbol(sequence, false);
        if (symbol != null)
            mSymbols.Remove(symbol);
        MarkAsChanged();
    }

    public void RenameSymbol(string before, string after)
    {
        BMSymbol symbol = GetSymbol(before, false);
        if (symbol != null)
            symbol.sequence = after;
        MarkAsChanged();
    }

    public bool UsesSprite(string s)
    {
        if (string.IsNullOrEmpty(s))
            return false;
        if (s == spriteName)
            return true;
        foreach (BMSymbol sym in symbols)
        {
            if (s == sym.spriteName)
                return true;
        }
        return false;
    }
}

public class UILabel : UIWidget
{
    public enum Effect
    {
        None,
        Shadow,
        Outline,
        Outline8,
    }

    public enum Overflow
    {
        ShrinkContent,
        ClampContent,
        ResizeFreely,
        ResizeHeight,
    }

    public enum Crispness
    {
        Never,
        OnDesktop,
        Always,
    }

    string mText = "";
    string mProcessedText;
    UIFont mFont;
    Font mTrueTypeFont;
    int mFontSize = 16;
    int mFinalFontSize = 16;
    FontStyle mFontStyle = FontStyle.Normal;
    NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;
    Overflow mOverflow = Overflow.ShrinkContent;
    bool mEncoding = true;
    int mMaxLineCount;
    Vector2 mPrintedSize;
    bool mShouldBeProcessed = true;

    public Crispness keepCrispWhenShrunk = Crispness.OnDesktop;
    public Effect effectStyle = Effect.None;
    public Color effectColor = Color.black;
    public Vector2 effectDistance = Vector2.one;
    public bool applyGradient;
    public Color gradientTop = Color.white;
    public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);
    public int spacingX;
    public int spacingY;
    public NGUIText.SymbolStyle symbolStyle = NGUIText.SymbolStyle.Normal;

    public string text
    {
        get { return mText; }
        set
        {
            if (mText == value)
                return;
            mText = value ?? "";
            MarkAsChanged();
        }
    }

    public int defaultFontSize { get { return trueTypeFont != null ? mFontSize : (mFont != null ? mFont.defaultSize : 16); } }

    public int fontSize
    {
        get { return mFontSize; }
        set
        {
            value = Mathf.Clamp(value, 0, 256);
            if (mFontSize == value)
                return;
            mFontSize = value;
            MarkAsChanged();
        }
    }

    public FontStyle fontStyle { get { return mFontStyle; } set { if (mFontStyle != value) { mFontStyle = value; MarkAsChanged(); } } }
    public NGUIText.Alignment alignment { get { return mAlignment; } set { if (mAlignment != value) { mAlignment = value; MarkAsChanged(); } } }
    public Overflow overflowMethod { get { return mOverflow; } set { if (mOverflow != value) { mOverflow = value; MarkAsChanged(); } } }
    public bool supportEncoding { get { return mEncoding; } set { if (mEncoding != value) { mEncoding = value; MarkAsChanged(); } } }
    public int maxLineCount { get { return mMaxLineCount; } set { if (mMaxLineCount != value) { mMaxLineCount = Math.Max(value, 0); MarkAsChanged(); } } }

    public bool multiLine
    {
        get { return mMaxLineCount != 1; }
        set { if ((mMaxLineCount != 1) != value) { mMaxLineCount = value ? 0 : 1; MarkAsChanged(); } }
    }

    [Obsolete("Use 'overflowMethod == UILabel.Overflow.ShrinkContent' instead")]
    public bool shrinkToFit
    {
        get { return mOverflow == Overflow.ShrinkContent; }
        set { if (value) overflowMethod = Overflow.ShrinkContent; }
    }

    [Obsolete("Use 'width' instead")]
    public int lineWidth { get { return width; } set { width = value; } }

    [Obsolete("Use 'height' instead")]
    public int lineHeight { get { return height; } set { height = value; } }

    [Obsolete("Use 'color' instead")]
    public Color textColor { get { return color; } set { color = value; } }

    public UIFont bitmapFont
    {
        get { return mFont; }
        set
        {
            if (mFont == value)
                return;
            mFont = value;
            if (value != null)
                mTrueTypeFont = null;
            MarkAsChanged();
        }
    }

    public Font trueTypeFont
    {
        get { return mTrueTypeFont != null ? mTrueTypeFont : (mFont != null ? mFont.dynamicFont : null); }
        set
        {
            if (mTrueTypeFont == value)
                return;
            mTrueTypeFont = value;
            if (value != null)
                mFont = null;
            MarkAsChanged();
        }
    }

    public UnityEngine.Object ambigiousFont
    {
        get { return mFont != null ? (UnityEngine.Object)mFont : mTrueTypeFont; }
        set
        {
            UIFont bf = value as UIFont;
            if (bf != null)
                bitmapFont = bf;
            else
                trueTypeFont = value as Font;
        }
    }

    [Obsolete("Use UILabel.bitmapFont instead")]
    public UIFont font { get { return bitmapFont; } set { bitmapFont = value; } }

    public override Material material
    {
        get { return mMat != null ? mMat : (mFont != null ? mFont.material : null); }
        set { base.material = value; }
    }

    public override bool isAnchoredHorizontally { get { return base.isAnchoredHorizontally || mOverflow == Overflow.ResizeFreely; } }
    public override bool isAnchoredVertically { get { return base.isAnchoredVertically || mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight; } }

    public string processedText
    {
        get
        {
            if (mShouldBeProcessed)
                ProcessText();
            return mProcessedText;
        }
    }

    public Vector2 printedSize
    {
        get
        {
            if (mShouldBeProcessed)
                ProcessText();
            return mPrintedSize;
        }
    }

    public override void MarkAsChanged()
    {
        mShouldBeProcessed = true;
        base.MarkAsChanged();
    }

    // sets NGUIText's statics from this label, as NGUI does before every measure
    public void UpdateNGUIText()
    {
        NGUIText.fontSize = mFinalFontSize;
        NGUIText.fontStyle = mFontStyle;
        NGUIText.rectWidth = mWidth;
        NGUIText.rectHeight = mHeight;
        NGUIText.gradient = applyGradient;
        NGUIText.gradientTop = gradientTop;
        NGUIText.gradientBottom = gradientBottom;
        NGUIText.encoding = mEncoding;
        NGUIText.premultiply = false;
        NGUIText.symbolStyle = symbolStyle;
        NGUIText.maxLines = mMaxLineCount;
        NGUIText.spacingX = spacingX;
        NGUIText.spacingY = spacingY;
        NGUIText.fontScale = 1f;
        NGUIText.bitmapFont = mFont;
        NGUIText.dynamicFont = mTrueTypeFont;
        NGUIText.pixelDensity = 1f;
        NGUIText.tint = mColor;
        NGUIText.alignment = mAlignment == NGUIText.Alignment.Automatic ? AutoAlignment() : mAlignment;
        NGUIText.Update();
    }

    NGUIText.Alignment AutoAlignment()
    {
        if (mPivot == Pivot.Left || mPivot == Pivot.TopLeft || mPivot == Pivot.BottomLeft)
            return NGUIText.Alignment.Left;
        if (mPivot == Pivot.Right || mPivot == Pivot.TopRight || mPivot == Pivot.BottomRight)
            return NGUIText.Alignment.Right;
        return NGUIText.Alignment.Center;
    }

    // wraps the text in the label's rectangle and sizes the label as its overflow method says
    public void ProcessText()
    {
        mShouldBeProcessed = false;
        mFinalFontSize = Math.Max(1, mFontSize);
        Overflow ov = mOverflow;
        if (ov == Overflow.ResizeFreely)
        {
            UpdateNGUIText();
            NGUIText.rectWidth = 1000000;
            NGUIText.rectHeight = 1000000;
            NGUIText.WrapText(mText, out mProcessedText);
            mPrintedSize = NGUIText.CalculatePrintedSize(mProcessedText);
            mWidth = Math.Max(minWidth, Mathf.RoundToInt(mPrintedSize.x));
            mHeight = Math.Max(minHeight, Mathf.RoundToInt(mPrintedSize.y));
            if ((mWidth & 1) == 1 && pivotOffset.x == 0.5f)
                ++mWidth;
            if ((mHeight & 1) == 1 && pivotOffset.y == 0.5f)
                ++mHeight;
            return;
        }
        if (ov == Overflow.ResizeHeight)
        {
            UpdateNGUIText();
            NGUIText.rectHeight = 1000000;
            NGUIText.WrapText(mText, out mProcessedText);
            mPrintedSize = NGUIText.CalculatePrintedSize(mProcessedText);
            mHeight = Math.Max(minHeight, Mathf.RoundToInt(mPrintedSize.y));
            return;
        }
        for (int size = mFinalFontSize; size >= 1; --size)
        {
            mFinalFontSize = size;
            UpdateNGUIText();
            bool fits = NGUIText.WrapText(mText, out mProcessedText);
            if (ov == Overflow.ClampContent)
            {
                int lines = Math.Max(1, Mathf.FloorToInt((mHeight + spacingY) / Math.Max(1f, NGUIText.finalLineHeight)));
                string[] all = mProcessedText.Split('\n');
                if (all.Length > lines)
                    mProcessedText = string.Join("\n", all, 0, lines);
                break;
            }
            if (fits)
                break;
        }
        mPrintedSize = NGUIText.CalculatePrintedSize(mProcessedText);
    }

    public void AssumeNaturalSize()
    {
        Overflow before = mOverflow;
        mOverflow = Overflow.ResizeFreely;
        ProcessText();
        mOverflow = before;
        mShouldBeProcessed = true;
    }

    public override void MakePixelPerfect()
    {
        if (mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight)
        {
            ProcessText();
        }
        else
        {
            Vector2 ps = printedSize;
            int w = Mathf.Max(minWidth, Mathf.RoundToInt(ps.x));
            int h = Mathf.Max(minHeight, Mathf.RoundToInt(ps.y));
            if (isAnchoredHorizontally)
                w = mWidth;
            if (isAnchoredVertically)
                h = mHeight;
            SetDimensions(Math.Max(w, mWidth), Math.Max(h, mHeight));
        }
        base.MakePixelPerfect();
    }

    public int CalculateOffsetToFit(string text)
    {
        UpdateNGUIText();
        return NGUIText.CalculateOffsetToFit(text);
    }

    // where each character of the processed text stands: left, right, bottom, top in local space
    List<Vector4> CharacterRects()
    {
        string pt = processedText;
        UpdateNGUIText();
        List<Vector4> rects = new List<Vector4>(pt.Length);
        Vector4 dd = drawingDimensions;
        string[] lines = pt.Split('\n');
        float lineH = NGUIText.finalLineHeight;
        float top = dd.w;
        int index = 0;
        for (int li = 0; li < lines.Length; ++li)
        {
            string line = lines[li];
            float lw = NGUIText.LineWidth(line);
            float x = dd.x;
            if (NGUIText.alignment == NGUIText.Alignment.Center)
                x = (dd.x + dd.z - lw) * 0.5f;
            else if (NGUIText.alignment == NGUIText.Alignment.Right)
                x = dd.z - lw;
            float y1 = top - li * lineH, y0 = y1 - NGUIText.fontSize * NGUIText.fontScale;
            for (int i = 0; i < line.Length; ++i)
            {
                int sym = mEncoding ? NGUIText.ParseSymbol(line, i) : 0;
                float w = 0f;
                if (sym == 0)
                    w = NGUIText.GetGlyphWidth(line[i], 0);
                rects.Add(new Vector4(x, x + w, y0, y1));
                if (sym == 0)
                    x += w + NGUIText.finalSpacingX;
                ++index;
            }
            rects.Add(new Vector4(x, x, y0, y1));
            ++index;
        }
        return rects;
    }

    public int GetCharacterIndexAtPosition(Vector3 worldPos) { return GetCharacterIndexAtPosition(worldPos, false); }

    public int GetCharacterIndexAtPosition(Vector3 worldPos, bool precise)
    {
        Vector3 local = transform.InverseTransformPoint(worldPos);
        return GetCharacterIndexAtPosition(new Vector2(local.x, local.y), precise);
    }

    public int GetCharacterIndexAtPosition(Vector2 localPos) { return GetCharacterIndexAtPosition(localPos, false); }

    public int GetCharacterIndexAtPosition(Vector2 localPos, bool precise)
    {
        List<Vector4> rects = CharacterRects();
        int best = precise ? -1 : 0;
        float bestDist = float.MaxValue;
        for (int i = 0; i < rects.Count; ++i)
        {
            Vector4 r = rects[i];
            if (precise)
            {
                if (localPos.x >= r.x && localPos.x < r.y && localPos.y >= r.z && localPos.y <= r.w)
                    return i;
                continue;
            }
            float dy = localPos.y < r.z ? r.z - localPos.y : (localPos.y > r.w ? localPos.y - r.w : 0f);
            float dx = Mathf.Abs(localPos.x - r.x);
            float dist = dy * 100000f + dx;
            if (dist < bestDist)
            {
                bestDist = dist;
                best = i;
            }
        }
        return best;
    }

    [Obsolete("Use GetCharacterIndexAtPosition instead")]
    public int GetCharacterIndex(Vector3 worldPos) { return GetCharacterIndexAtPosition(worldPos); }

    [Obsolete("Use GetCharacterIndexAtPosition instead")]
    public int GetCharacterIndex(Vector2 localPos) { return GetCharacterIndexAtPosition(localPos); }

    // the index the caret goes to from currentIndex on an arrow, Home or End key
    public int GetCharacterIndex(int currentIndex, KeyCode key)
    {
        List<Vector4> rects = CharacterRects();
        if (rects.Count == 0)
            return currentIndex;
        currentIndex = Mathf.Clamp(currentIndex, 0, rects.Count - 1);
        Vector4 r = rects[currentIndex];
        float lineH = NGUIText.finalLineHeight;
        if (key == KeyCode.UpArrow)
            return GetCharacterIndexAtPosition(new Vector2(r.x, (r.z + r.w) * 0.5f + lineH));
        if (key == KeyCode.DownArrow)
            return GetCharacterIndexAtPosition(new Vector2(r.x, (r.z + r.w) * 0.5f - lineH));
        if (key == KeyCode.Home || key == KeyCode.End)
        {
            int i = currentIndex;
            if (key == KeyCode.Home)
            {
                while (i > 0 && rects[i - 1].z == r.z)
                    --i;
            }
            else
            {
                while (i + 1 < rects.Count && rects[i + 1].z == r.z)
                    ++i;
            }
            return i;
        }
        return currentIndex;
    }

    public string GetWordAtPosition(Vector3 worldPos) { return GetWordAtCharacterIndex(GetCharacterIndexAtPosition(worldPos, true)); }
    public string GetWordAtPosition(Vector2 localPos) { return GetWordAtCharacterIndex(GetCharacterIndexAtPosition(localPos, true)); }

    public string GetWordAtCharacterIndex(int characterIndex)
    {
        string s = processedText;
        if (characterIndex < 0 || characterIndex >= s.Length)
            return null;
        int start = characterIndex, end = characterIndex;
        while (start > 0 && !IsSeparator(s[start - 1]))
            --start;
        while (end < s.Length && !IsSeparator(s[end]))
            ++end;
        if (end <= start)
            return null;
        string word = NGUIText.StripSymbols(s.Substring(start, end - start));
        return word.Length == 0 ? null : word;
    }

    static bool IsSeparator(char c) { return c == ' ' || c == '\n' || c == '\t' || c == ',' || c == '.' || c == '!' || c == '?'; }

    public string GetUrlAtPosition(Vector3 worldPos) { return GetUrlAtCharacterIndex(GetCharacterIndexAtPosition(worldPos, true)); }
    public string GetUrlAtPosition(Vector2 localPos) { return GetUrlAtCharacterIndex(GetCharacterIndexAtPosition(localPos, true)); }

    // the url of the [url=...] ... [/url] span the character is in
    public string GetUrlAtCharacterIndex(int characterIndex)
    {
        string s = processedText;
        if (characterIndex < 0 || characterIndex >= s.Length)
            return null;
        int open = s.LastIndexOf("[url=", characterIndex, StringComparison.Ordinal);
        if (open < 0)
            return null;
        int close = s.IndexOf(']', open + 5);
        int end = s.IndexOf("[/url]", open, StringComparison.Ordinal);
        if (close < 0 || (end >= 0 && end < characterIndex))
            return null;
        return s.Substring(open + 5, close - open - 5);
    }

    // a caret at start and highlight quads over start..end
    public void PrintOverlay(int start, int end, UIGeometry caret, UIGeometry highlight, Color caretColor, Color highlightColor)
    {
        if (caret != null)
            caret.Clear();
        if (highlight != null)
            highlight.Clear();
        List<Vector4> rects = CharacterRects();
        if (rects.Count == 0)
            return;
        start = Mathf.Clamp(start, 0, rects.Count - 1);
        end = Mathf.Clamp(end, 0, rects.Count - 1);
        if (caret != null)
        {
            Vector4 r = rects[start];
            Quad(caret, new Vector4(r.x, r.x + 1f, r.z, r.w), caretColor);
        }
        if (highlight != null && start != end)
        {
            int a = Math.Min(start, end), b = Math.Max(start, end);
            for (int i = a; i < b; ++i)
                Quad(highlight, rects[i], highlightColor);
        }
    }

    static void Quad(UIGeometry g, Vector4 r, Color c)
    {
        g.verts.Add(new Vector3(r.x, r.z));
        g.verts.Add(new Vector3(r.x, r.w));
        g.verts.Add(new Vector3(r.y, r.w));
        g.verts.Add(new Vector3(r.y, r.z));
        for (int i = 0; i < 4; ++i)
        {
            g.uvs.Add(Vector2.zero);
            g.cols.Add(c);
        }
    }

    // one quad per visible character
    public override void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
    {
        UIGeometry g = new UIGeometry();
        List<Vector4> rects = CharacterRects();
        Color c = mColor;
        c.a = finalAlpha;
        for (int i = 0; i < rects.Count; ++i)
        {
            if (rects[i].y > rects[i].x)
                Quad(g, rects[i], c);
        }
        for (int i = 0; i < g.verts.size; ++i)
        {
            verts.Add(g.verts[i]);
            uvs.Add(g.uvs[i]);
            cols.Add(g.cols[i]);
        }
    }

    public void SetCurrentProgress()
    {
        if (UIProgressBar.current != null)
            text = UIProgressBar.current.value.ToString("F", CultureInfo.InvariantCulture);
    }

    public void SetCurrentPercent()
    {
        if (UIProgressBar.current != null)
            text = Mathf.RoundToInt(UIProgressBar.current.value * 100f) + "%";
    }

    public void SetCurrentSelection()
    {
        if (UIPopupList.current != null)
            text = UIPopupList.current.value;
    }
}

public class UIInput : MonoBehaviour
{
    public enum InputType
    {
        Standard,
        AutoCorrect,
        Password,
    }

    public enum Validation
    {
        None,
        Integer,
        Float,
        Alphanumeric,
        Username,
        Name,
    }

    public enum KeyboardType
    {
        Default = 0,
        ASCIICapable = 1,
        NumbersAndPunctuation = 2,
        URL = 3,
        NumberPad = 4,
        PhonePad = 5,
        NamePhonePad = 6,
        EmailAddress = 7,
    }

    public enum OnReturnKey
    {
        Default,
        Submit,
        NewLine,
    }

    public static UIInput current;
    public static UIInput selection;
    static readonly Dictionary<string, string> s_saved = new Dictionary<string, string>();

    public UILabel label;
    public InputType inputType = InputType.Standard;
    public OnReturnKey onReturnKey = OnReturnKey.Default;
    public KeyboardType keyboardType = KeyboardType.Default;
    public bool hideInput;
    public Validation validation = Validation.None;
    public int characterLimit;
    public string savedAs;
    public GameObject selectOnTab;
    public Color activeTextColor = Color.white;
    public Color caretColor = new Color(1f, 1f, 1f, 0.8f);
    public Color selectionColor = new Color(1f, 0.875f, 0.55f, 0.5f);
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public UITexture caret;

    string mValue = "";
    string mDefaultText = "";
    int mSelectionStart;
    int mSelectionEnd;

    public string defaultText
    {
        get { return mDefaultText; }
        set
        {
            mDefaultText = value ?? "";
            UpdateLabel();
        }
    }

    public bool inputShouldBeHidden { get { return hideInput && label != null && !label.multiLine; } }

    public string value
    {
        get { return mValue; }
        set { Set(value, true); }
    }

    [Obsolete("Use UIInput.value instead")]
    public string text { get { return value; } set { this.value = value; } }

    public bool isSelected
    {
        get { return selection == this; }
        set
        {
            if (!value)
            {
                if (isSelected)
                    RemoveFocus();
            }
            else
            {
                selection = this;
                UICamera.selectedObject = gameObject;
                mSelectionStart = mSelectionEnd = mValue.Length;
                UpdateLabel();
            }
        }
    }

    [Obsolete("Use UIInput.isSelected instead")]
    public bool selected { get { return isSelected; } set { isSelected = value; } }

    // the game's own flag, kept as set
    public bool isFull { get; set; }

    public int cursorPosition
    {
        get { return isSelected ? mSelectionEnd : mValue.Length; }
        set
        {
            mSelectionStart = mSelectionEnd = Mathf.Clamp(value, 0, mValue.Length);
            UpdateLabel();
        }
    }

    public int selectionStart
    {
        get { return isSelected ? mSelectionStart : mValue.Length; }
        set { mSelectionStart = Mathf.Clamp(value, 0, mValue.Length); UpdateLabel(); }
    }

    public int selectionEnd
    {
        get { return isSelected ? mSelectionEnd : mValue.Length; }
        set { mSelectionEnd = Mathf.Clamp(value, 0, mValue.Length); UpdateLabel(); }
    }

    void Set(string value, bool notify)
    {
        value = Validate(value ?? "");
        if (characterLimit > 0 && value.Length > characterLimit)
            value = value.Substring(0, characterLimit);
        if (mValue == value)
            return;
        mValue = value;
        mSelectionStart = Math.Min(mSelectionStart, mValue.Length);
        mSelectionEnd = Math.Min(mSelectionEnd, mValue.Length);
        UpdateLabel();
        if (notify)
            ExecuteOnChange();
    }

    void ExecuteOnChange()
    {
        if (current == null && EventDelegate.IsValid(onChange))
        {
            current = this;
            EventDelegate.Execute(onChange);
            current = null;
        }
    }

    // keeps of val only what the validation allows
    public string Validate(string val)
    {
        if (string.IsNullOrEmpty(val) || validation == Validation.None)
            return val;
        StringBuilder sb = new StringBuilder(val.Length);
        foreach (char ch in val)
        {
            char c = ch;
            switch (validation)
            {
                case Validation.Integer:
                    if (!(char.IsDigit(c) || (c == '-' && sb.Length == 0)))
                        continue;
                    break;
                case Validation.Float:
                    if (!(char.IsDigit(c) || (c == '-' && sb.Length == 0) || (c == '.' && sb.ToString().IndexOf('.') < 0)))
                        continue;
                    break;
                case Validation.Alphanumeric:
                    if (!char.IsLetterOrDigit(c))
                        continue;
                    break;
                case Validation.Username:
                    c = char.ToLowerInvariant(c);
                    if (!(char.IsLetterOrDigit(c) || c == '_' || c == '-'))
                        continue;
                    break;
                case Validation.Name:
                    if (char.IsLetter(c))
                    {
                        bool startOfWord = sb.Length == 0 || sb[sb.Length - 1] == ' ';
                        c = startOfWord ? char.ToUpperInvariant(c) : char.ToLowerInvariant(c);
                    }
                    else if (!(c == ' ' && sb.Length > 0 && sb[sb.Length - 1] != ' ') && c != '\'')
                    {
                        continue;
                    }
                    break;
            }
            sb.Append(c);
        }
        return sb.ToString();
    }

    public void Submit()
    {
        if (current == null)
        {
            current = this;
            EventDelegate.Execute(onSubmit);
            current = null;
        }
        SaveValue();
    }

    public void RemoveFocus()
    {
        if (selection == this)
        {
            selection = null;
            if (UICamera.selectedObject == gameObject)
                UICamera.selectedObject = null;
        }
        UpdateLabel();
    }

    public void SaveValue()
    {
        if (!string.IsNullOrEmpty(savedAs))
            s_saved[savedAs] = mValue;
    }

    public void LoadValue()
    {
        string v;
        if (!string.IsNullOrEmpty(savedAs) && s_saved.TryGetValue(savedAs, out v))
            value = v;
    }

    // the label shows the value (stars for a password), or the default text when empty and not selected
    public void UpdateLabel()
    {
        if (label == null)
            return;
        string shown;
        if (string.IsNullOrEmpty(mValue) && !isSelected)
        {
            shown = mDefaultText;
        }
        else if (inputType == InputType.Password)
        {
            shown = new string('*', mValue.Length);
        }
        else
        {
            shown = mValue;
        }
        if (isSelected && !label.multiLine && shown.Length > 0)
        {
            int offset = label.CalculateOffsetToFit(shown);
            if (offset > 0)
                shown = shown.Substring(offset);
        }
        label.supportEncoding = false;
        label.text = shown;
        if (caret != null)
            caret.enabled = isSelected;
    }

    void Awake()
    {
        if (label == null)
            label = GetComponentInChildren<UILabel>();
        if (label != null && string.IsNullOrEmpty(mDefaultText))
            mDefaultText = label.text;
    }

    void Start()
    {
        LoadValue();
        UpdateLabel();
    }

    void OnSelect(bool isSelected) { this.isSelected = isSelected; }

    // typed text arrives as NGUI's OnInput message
    void OnInput(string input)
    {
        if (!isSelected || string.IsNullOrEmpty(input))
            return;
        foreach (char c in input)
        {
            if (c == '\b')
            {
                if (mValue.Length > 0)
                    Set(mValue.Substring(0, mValue.Length - 1), true);
            }
            else if (c == '\n' || c == '\r')
            {
                if (onReturnKey == OnReturnKey.NewLine || (onReturnKey == OnReturnKey.Default && label != null && label.multiLine))
                    Set(mValue + "\n", true);
                else
                    Submit();
            }
            else if (c >= ' ')
            {
                Set(mValue + c, true);
            }
        }
        mSelectionStart = mSelectionEnd = mValue.Length;
    }
}

// a chat or text log in a label: paragraphs added at the end, the oldest dropped past paragraphHistory
public class UITextList : MonoBehaviour
{
    public enum Style
    {
        Text,
        Chat,
    }

    public UILabel textLabel;
    public UIProgressBar scrollBar;
    public Style style = Style.Text;
    public int paragraphHistory = 100;
    readonly List<string> mParagraphs = new List<string>();
    float mScroll;

    public bool isValid { get { return textLabel != null && textLabel.ambigiousFont != null; } }

    public float scrollValue
    {
        get { return mScroll; }
        set
        {
            value = Mathf.Clamp01(value);
            if (isValid && mScroll != value)
            {
                if (scrollBar != null)
                    scrollBar.value = value;
                mScroll = value;
                UpdateVisibleText();
            }
        }
    }

    public void Clear()
    {
        mParagraphs.Clear();
        UpdateVisibleText();
    }

    public void Add(string text)
    {
        mParagraphs.Add(text);
        while (mParagraphs.Count > paragraphHistory && paragraphHistory > 0)
            mParagraphs.RemoveAt(0);
        UpdateVisibleText();
    }

    void UpdateVisibleText()
    {
        if (textLabel == null)
            return;
        if (style == Style.Chat)
        {
            List<string> reversed = new List<string>(mParagraphs);
            reversed.Reverse();
            textLabel.text = string.Join("\n", reversed.ToArray());
        }
        else
        {
            textLabel.text = string.Join("\n", mParagraphs.ToArray());
        }
    }
}

// one tooltip for the whole UI: ShowText puts text in its label and shows it
public class UITooltip : MonoBehaviour
{
    protected static UITooltip mInstance;

    public Camera uiCamera;
    public UILabel text;
    public UISprite background;
    public float appearSpeed = 10f;
    public bool scalingTransitions = true;
    protected float mTarget;
    protected float mCurrent;

    public static bool isVisible { get { return mInstance != null && mInstance.mTarget == 1f; } }

    void Awake() { mInstance = this; }

    void OnDestroy()
    {
        if (mInstance == this)
            mInstance = null;
    }

    void Update()
    {
        if (mCurrent == mTarget)
            return;
        mCurrent = Mathf.Lerp(mCurrent, mTarget, RealTime.deltaTime * appearSpeed);
        if (Mathf.Abs(mCurrent - mTarget) < 0.001f)
            mCurrent = mTarget;
        SetAlpha(mCurrent * mCurrent);
    }

    void SetAlpha(float a)
    {
        if (text != null)
            text.alpha = a;
        if (background != null)
            background.alpha = a;
    }

    protected virtual void SetText(string tooltipText)
    {
        if (text != null && !string.IsNullOrEmpty(tooltipText))
        {
            mTarget = 1f;
            text.text = tooltipText;
        }
        else
        {
            mTarget = 0f;
        }
    }

    public static void ShowText(string text)
    {
        if (mInstance != null)
            mInstance.SetText(text);
    }

    public static void Show(string text) { ShowText(text); }
    public static void Hide() { ShowText(null); }
}
