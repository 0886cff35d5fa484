using UnityEngine;

// shows a model or particle effect (modelGameObject) among the widgets of its panel: the model is held under the
// widget, takes the widget's layer and draws in the widget's place in the panel's render queue
public class UIParticle : UIWidget
{
    public Transform mModel;

    public new virtual bool IsLayerChanglable { get { return true; } }

    protected virtual void LateUpdate()
    {
        if (modelGameObject == null)
        {
            mModel = null;
            return;
        }
        if (mModel != modelGameObject.transform)
            Attach(modelGameObject.transform);
        SortModel();
    }

    protected virtual void Attach(Transform model)
    {
        mModel = model;
        model.parent = transform;
        model.localPosition = Vector3.zero;
        if (IsLayerChanglable)
            NGUITools.SetLayer(model.gameObject, gameObject.layer);
    }

    void SortModel()
    {
        UIPanel p = panel;
        if (p == null)
            return;
        int queue = drawCall != null ? drawCall.renderQueue + 1 : p.startingRenderQueue + depth;
        foreach (Renderer r in mModel.GetComponentsInChildren<Renderer>(true))
        {
            if (r.material != null)
                r.material.renderQueue = queue;
        }
    }
}
