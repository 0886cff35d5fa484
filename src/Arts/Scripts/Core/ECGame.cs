using System.Collections.Generic;

// the game's managers, made by Init and ticked each frame by EntryPoint
public class ECGame
{
    static ECGame s_instance = new ECGame();
    public static ECGame Instance
    {
        get { return s_instance; }
    }

    ECTimeManager m_timeMgr;
    MainCamera m_mainCamera;
    List<InteractiveGrass> m_grasses = new List<InteractiveGrass>();

    public ECTimeManager TimeMgr
    {
        get { return m_timeMgr; }
    }

    public MainCamera MainCamera
    {
        get { return m_mainCamera; }
    }

    public bool Init()
    {
        m_timeMgr = new ECTimeManager();
        m_mainCamera = new MainCamera();
        m_grasses.Clear();
        return true;
    }

    public void AddInteractiveGrass(InteractiveGrass grass)
    {
        if (!m_grasses.Contains(grass))
        {
            m_grasses.Add(grass);
        }
    }

    public void RemoveInteractiveGrass(InteractiveGrass grass)
    {
        m_grasses.Remove(grass);
    }

    public void Tick(float dt)
    {
        m_timeMgr.Tick(dt);
        for (int i = m_grasses.Count - 1; i >= 0; i--)
        {
            if (m_grasses[i] == null)
            {
                m_grasses.RemoveAt(i);
            }
        }
        foreach (InteractiveWithGrass mover in InteractiveWithGrass.Steppers())
        {
            foreach (InteractiveGrass grass in m_grasses)
            {
                grass.Touch(mover);
            }
        }
    }

    public void LateTick(float dt)
    {
        m_mainCamera.LateTick(dt);
    }
}
