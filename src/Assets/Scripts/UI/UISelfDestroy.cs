using UnityEngine;

// destroys its object _LifeTime seconds after it is added
public class UISelfDestroy : MonoBehaviour
{
    public float _LifeTime;
    float mElapsed;

    void Update()
    {
        mElapsed += Time.deltaTime;
        if (mElapsed >= _LifeTime)
            Destroy(gameObject);
    }
}
