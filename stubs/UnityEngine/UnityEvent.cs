// Stand-in for UnityEngine.Events.UnityEvent: the listeners a button or a dropdown calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class UnityEventBase
    {
        protected List<Delegate> listeners = new List<Delegate>();

        /// <summary>
        /// A copy for a clone: a listener on a part of the original calls the clone's part.
        /// </summary>
        internal UnityEventBase CopyWith(Func<object, object> map)
        {
            UnityEventBase copy = (UnityEventBase)MemberwiseClone();
            copy.listeners = listeners.ConvertAll(d => d.Target == null || map(d.Target) == d.Target ? d : Delegate.CreateDelegate(d.GetType(), map(d.Target), d.Method));
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(Action call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (Action call in listeners.ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T> : UnityEventBase
    {
        public void AddListener(Action<T> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T arg)
        {
            foreach (Action<T> call in listeners.ToArray())
            {
                call(arg);
            }
        }
    }
}
