using System;
using System.Collections.Generic;
using UnityEngine;

// a patch of grass that bends away from what steps within its reach; ECGame keeps the registered ones
public class InteractiveGrass : MonoBehaviour
{
    public static event Action<InteractiveGrass> RegisterInGrassManager;
    public static event Action<InteractiveGrass> UnregisterInGrassManager;

    // where the last step came from and how strong it still is (0..1)
    public Vector3 bendFrom;
    public float bend;
    const float RecoverPerSecond = 1f;

    void OnEnable()
    {
        if (RegisterInGrassManager != null)
        {
            RegisterInGrassManager(this);
        }
    }

    void OnDisable()
    {
        if (UnregisterInGrassManager != null)
        {
            UnregisterInGrassManager(this);
        }
    }

    void Update()
    {
        bend = Mathf.Max(0f, bend - RecoverPerSecond * Time.deltaTime);
    }

    public void Touch(InteractiveWithGrass mover)
    {
        Vector3 d = transform.position - mover.transform.position;
        d.y = 0;
        float dist = d.magnitude;
        if (dist < mover.range_min || dist > mover.range_max)
        {
            return;
        }
        float strength = mover.influencedSize * (1f - (dist - mover.range_min) / Mathf.Max(mover.range_max - mover.range_min, 0.0001f));
        if (strength > bend)
        {
            bend = Mathf.Min(1f, strength);
            bendFrom = mover.transform.position;
        }
    }
}

// an object whose steps bend the grass: a step is each stepThreshold of ground it covers
public class InteractiveWithGrass : MonoBehaviour
{
    static readonly List<InteractiveWithGrass> s_all = new List<InteractiveWithGrass>();

    public float stepThreshold = 0.5f;
    public float range_min = 0f;
    public float range_max = 1f;
    public float influencedSize = 1f;

    Vector3 m_lastStep;
    bool m_stepped;

    void OnEnable()
    {
        m_lastStep = transform.position;
        s_all.Add(this);
    }

    void OnDisable()
    {
        s_all.Remove(this);
    }

    void Update()
    {
        if ((transform.position - m_lastStep).magnitude >= stepThreshold)
        {
            m_lastStep = transform.position;
            m_stepped = true;
        }
    }

    // those that stepped since the last call
    public static List<InteractiveWithGrass> Steppers()
    {
        List<InteractiveWithGrass> stepped = new List<InteractiveWithGrass>();
        foreach (InteractiveWithGrass w in s_all)
        {
            if (w.m_stepped)
            {
                w.m_stepped = false;
                stepped.Add(w);
            }
        }
        return stepped;
    }
}
