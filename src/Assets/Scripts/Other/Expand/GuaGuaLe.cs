using UnityEngine;

// a scratch card: targetObj shows the upper texture through a mask; PaintAt scratches a brush-sized spot of it away
// at a screen point seen by cam (when continuing a stroke, along the line from the last point); removedRate is the
// share of the card scratched away
public class GuaGuaLe : MonoBehaviour
{
    public GameObject targetObj;
    public Camera cam;
    public Texture2D brushTexture;
    public float removedRate;

    Texture2D mUpper;
    Texture2D mMask;
    Color[] mPixels;
    bool[] mRemoved;
    int mRemovedCount;
    Vector2 mLastUV;
    bool mHasLast;

    public void SetUpperTexture(Texture2D tex)
    {
        mUpper = tex;
        if (tex == null)
            return;
        mMask = new Texture2D(tex.width, tex.height, TextureFormat.ARGB32, false);
        mRemoved = new bool[tex.width * tex.height];
        MaskAll();
        UIWidget w = targetObj != null ? targetObj.GetComponent<UIWidget>() : null;
        Renderer r = targetObj != null ? targetObj.GetComponent<Renderer>() : null;
        if (w != null)
            w.mainTexture = mMask;
        else if (r != null && r.material != null)
            r.material.mainTexture = mMask;
    }

    public void MaskAll()
    {
        if (mUpper == null)
            return;
        mPixels = mUpper.GetPixels();
        System.Array.Clear(mRemoved, 0, mRemoved.Length);
        mRemovedCount = 0;
        mHasLast = false;
        Apply();
    }

    public void ShowAll()
    {
        if (mUpper == null)
            return;
        for (int i = 0; i < mPixels.Length; ++i)
        {
            mRemoved[i] = true;
            mPixels[i].a = 0f;
        }
        mRemovedCount = mPixels.Length;
        Apply();
    }

    // pos: a screen point; brushSize: the brush in pixels of the card; continueStroke: scratch from the last point
    public void PaintAt(Vector3 pos, Vector2 brushSize, bool continueStroke)
    {
        if (mUpper == null || targetObj == null)
            return;
        Vector2 uv = ToUV(pos);
        Vector2 from = continueStroke && mHasLast ? mLastUV : uv;
        mLastUV = uv;
        mHasLast = true;
        float stepPixels = Mathf.Max(1f, Mathf.Min(brushSize.x, brushSize.y) * 0.5f);
        float dist = Vector2.Distance(new Vector2(from.x * mUpper.width, from.y * mUpper.height), new Vector2(uv.x * mUpper.width, uv.y * mUpper.height));
        int steps = Mathf.Max(1, Mathf.CeilToInt(dist / stepPixels));
        for (int s = 1; s <= steps; ++s)
            Dab(Vector2.Lerp(from, uv, (float)s / steps), brushSize);
        Apply();
    }

    // where the screen point falls on the card, 0..1 across it
    Vector2 ToUV(Vector3 pos)
    {
        Transform t = targetObj.transform;
        Vector3 world = pos;
        if (cam != null)
        {
            float depth = Vector3.Dot(t.position - cam.transform.position, cam.transform.forward);
            world = cam.ScreenToWorldPoint(new Vector3(pos.x, pos.y, depth));
        }
        Vector3 local = t.InverseTransformPoint(world);
        UIWidget w = targetObj.GetComponent<UIWidget>();
        Vector3 bl = new Vector3(-0.5f, -0.5f), tr = new Vector3(0.5f, 0.5f);
        if (w != null)
        {
            Vector3[] c = w.localCorners;
            bl = c[0];
            tr = c[2];
        }
        return new Vector2(Mathf.InverseLerp(bl.x, tr.x, local.x), Mathf.InverseLerp(bl.y, tr.y, local.y));
    }

    void Dab(Vector2 uv, Vector2 brushSize)
    {
        int w = mUpper.width, h = mUpper.height;
        float cx = uv.x * w, cy = uv.y * h, hw = brushSize.x * 0.5f, hh = brushSize.y * 0.5f;
        int x0 = Mathf.Max(0, Mathf.FloorToInt(cx - hw)), x1 = Mathf.Min(w - 1, Mathf.CeilToInt(cx + hw));
        int y0 = Mathf.Max(0, Mathf.FloorToInt(cy - hh)), y1 = Mathf.Min(h - 1, Mathf.CeilToInt(cy + hh));
        for (int y = y0; y <= y1; ++y)
        {
            for (int x = x0; x <= x1; ++x)
            {
                float bu = (x + 0.5f - (cx - hw)) / brushSize.x, bv = (y + 0.5f - (cy - hh)) / brushSize.y;
                if (bu < 0f || bu > 1f || bv < 0f || bv > 1f)
                    continue;
                bool inBrush = brushTexture != null ? brushTexture.GetPixelBilinear(bu, bv).a > 0.5f
                    : (bu - 0.5f) * (bu - 0.5f) + (bv - 0.5f) * (bv - 0.5f) <= 0.25f;
                int i = y * w + x;
                if (inBrush && !mRemoved[i])
                {
                    mRemoved[i] = true;
                    mPixels[i].a = 0f;
                    ++mRemovedCount;
                }
            }
        }
    }

    void Apply()
    {
        mMask.SetPixels(mPixels);
        mMask.Apply();
        removedRate = mPixels.Length > 0 ? (float)mRemovedCount / mPixels.Length : 0f;
    }
}
