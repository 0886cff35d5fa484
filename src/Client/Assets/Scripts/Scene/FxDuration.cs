using UnityEngine;

// set on an effect prefab: how long the effect plays, read by FxCache (below zero: until it is stopped)
public class FxDuration : MonoBehaviour
{
    public float duration = -1f;
}
