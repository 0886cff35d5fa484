using System.IO;
using UnityEngine;

// a 2D sprite drawn as a mesh of its own: overrideVertices (0..1 across the widget, four a quad) place the vertices
// and pick the texels of sprite2D, or of nextSprite from the first index in nextSubMeshStartIndex on; colors tint
// each vertex; ReadFromBytes loads the vertices and sub-mesh starts from mBytes
public class UI2DSpriteMesh : UI2DSprite
{
    public Vector2[] overrideVertices = new Vector2[0];
    public int[] nextSubMeshStartIndex = new int[0];
    public Color[] colors = new Color[0];
    public TextAsset mBytes;
    public Sprite nextSprite;

    public override Texture mainTexture
    {
        get { return sprite2D != null ? sprite2D.texture : base.mainTexture; }
        set { base.mainTexture = value; }
    }

    // mBytes: int count, count x (float x, float y), int subMeshes, subMeshes x int start (little-endian)
    public void ReadFromBytes()
    {
        if (mBytes == null)
            return;
        using (BinaryReader reader = new BinaryReader(new MemoryStream(mBytes.bytes)))
        {
            Vector2[] verts = new Vector2[reader.ReadInt32()];
            for (int i = 0; i < verts.Length; ++i)
                verts[i] = new Vector2(reader.ReadSingle(), reader.ReadSingle());
            int[] starts = new int[reader.ReadInt32()];
            for (int i = 0; i < starts.Length; ++i)
                starts[i] = reader.ReadInt32();
            overrideVertices = verts;
            nextSubMeshStartIndex = starts;
        }
        colors = new Color[overrideVertices.Length];
        for (int i = 0; i < colors.Length; ++i)
            colors[i] = Color.white;
        MarkAsChanged();
    }

    public void SetColor(int index, Color c)
    {
        if (index < 0 || index >= overrideVertices.Length)
            return;
        if (colors.Length < overrideVertices.Length)
        {
            Color[] grown = new Color[overrideVertices.Length];
            for (int i = 0; i < grown.Length; ++i)
                grown[i] = i < colors.Length ? colors[i] : Color.white;
            colors = grown;
        }
        colors[index] = c;
        MarkAsChanged();
    }

    public override void MakePixelPerfect()
    {
        if (sprite2D != null)
        {
            Rect r = sprite2D.rect;
            width = Mathf.RoundToInt(r.width);
            height = Mathf.RoundToInt(r.height);
        }
        base.MakePixelPerfect();
    }

    public override void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
    {
        if (overrideVertices == null || overrideVertices.Length == 0)
        {
            base.OnFill(verts, uvs, cols);
            return;
        }
        Vector4 d = drawingDimensions;
        Color tint = color;
        tint.a = finalAlpha;
        int nextStart = nextSubMeshStartIndex != null && nextSubMeshStartIndex.Length > 0 ? nextSubMeshStartIndex[0] : int.MaxValue;
        for (int i = 0; i < overrideVertices.Length; ++i)
        {
            Vector2 v = overrideVertices[i];
            verts.Add(new Vector3(Mathf.Lerp(d.x, d.z, v.x), Mathf.Lerp(d.y, d.w, v.y)));
            uvs.Add(SpriteUV(i >= nextStart && nextSprite != null ? nextSprite : sprite2D, v));
            cols.Add((i < colors.Length ? colors[i] : Color.white) * tint);
        }
    }

    static Vector2 SpriteUV(Sprite s, Vector2 v)
    {
        if (s == null || s.texture == null || s.texture.width == 0 || s.texture.height == 0)
            return v;
        Rect r = s.rect;
        return new Vector2((r.x + v.x * r.width) / s.texture.width, (r.y + v.y * r.height) / s.texture.height);
    }
}
