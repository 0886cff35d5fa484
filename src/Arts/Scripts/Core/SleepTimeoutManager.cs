using System.Collections.Generic;
using UnityEngine;

// controllers each ask for a Screen.sleepTimeout (-1 never sleep, -2 system setting, else seconds)
// with a priority; the set controller of the highest priority decides, the latest set among equals
public class SleepTimeoutManager
{
    class Controller
    {
        public bool set;
        public int priority;
        public int timeout;
        public int order;
    }

    static SleepTimeoutManager s_instance = new SleepTimeoutManager();
    public static SleepTimeoutManager Instance
    {
        get { return s_instance; }
    }

    const int SystemSetting = -2;

    Dictionary<int, Controller> m_controllers = new Dictionary<int, Controller>();
    int m_nextId = 0;
    int m_order = 0;

    public int addController()
    {
        int id = ++m_nextId;
        m_controllers[id] = new Controller();
        return id;
    }

    public void setController(int id, int priority, int timeout)
    {
        Controller c;
        if (!m_controllers.TryGetValue(id, out c))
        {
            return;
        }
        c.set = true;
        c.priority = priority;
        c.timeout = timeout;
        c.order = ++m_order;
        Apply();
    }

    public void removeController(int id)
    {
        if (m_controllers.Remove(id))
        {
            Apply();
        }
    }

    void Apply()
    {
        Controller top = null;
        foreach (Controller c in m_controllers.Values)
        {
            if (c.set && (top == null || c.priority > top.priority || (c.priority == top.priority && c.order > top.order)))
            {
                top = c;
            }
        }
        Screen.sleepTimeout = top != null ? top.timeout : SystemSetting;
    }
}
