using UnityEngine;

// deactivates its object _LifeTime seconds after it starts counting (on enable)
public class UISelfDeactive : MonoBehaviour
{
    public float _LifeTime;
    float mElapsed;

    void OnEnable() { mElapsed = 0f; }

    void Update()
    {
        mElapsed += Time.deltaTime;
        if (mElapsed >= _LifeTime)
            gameObject.SetActive(false);
    }
}
