using System.Collections.Generic;

namespace LANRAREL.Common
{
    //被观察者: 有变化时通知登记的 Observer
    public class Observable
    {
        List<Observer> observers = new List<Observer>();
        bool changed = false;

        public void addObserver(Observer o)
        {
            if (o != null && !observers.Contains(o))
                observers.Add(o);
        }

        public void deleteObserver(Observer o)
        {
            observers.Remove(o);
        }

        public int countObservers()
        {
            return observers.Count;
        }

        protected void setChanged()
        {
            changed = true;
        }

        public bool hasChanged()
        {
            return changed;
        }

        public void notifyObservers(object arg)
        {
            if (!changed)
                return;
            changed = false;
            foreach (Observer o in observers.ToArray())
                o.update(this, arg);
        }
    }
}
