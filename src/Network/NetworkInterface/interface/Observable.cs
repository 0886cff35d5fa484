using System.Collections.Generic;

namespace LANRAREL.Common
{
    /// <summary>
    /// 被观察者：通知登记的 Observer
    /// </summary>
    public class Observable
    {
        private readonly List<Observer> m_observers = new List<Observer>();

        public void addObserver(Observer o)
        {
            if (!m_observers.Contains(o))
                m_observers.Add(o);
        }

        public void deleteObserver(Observer o)
        {
            m_observers.Remove(o);
        }

        public void notifyObservers(object arg)
        {
            foreach (Observer o in m_observers.ToArray())
                o.update(this, arg);
        }
    }
}
