// Stand-in for UnityEngine.Events: UnityEvent with runtime listeners and persistent calls (the calls a scene
// or prefab stores, copied with the object by Instantiate and pointed at the copy).
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        internal List<(Object target, string method, object argument)> persistent = new List<(Object, string, object)>();

        public void AddPersistentListener(Object target, string methodName, object argument = null)
        {
            persistent.Add((target, methodName, argument));
        }

        protected void InvokePersistent()
        {
            foreach (var call in persistent.ToArray())
            {
                var method = Engine.Method(call.target.GetType(), call.method);
                var args = method.GetParameters().Length == 0 ? null : new[] { call.argument };
                Engine.Call(() => method.Invoke(call.target, args), call.target.GetType().Name + "." + call.method);
            }
        }

        internal object CopyPersistent(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)System.Activator.CreateInstance(GetType());
            foreach (var call in persistent)
                copy.persistent.Add(((Object)Object.CopyValue(call.target, map), call.method, call.argument));
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke()
        {
            InvokePersistent();
            foreach (var l in listeners.ToArray()) l();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke(T0 arg0)
        {
            InvokePersistent();
            foreach (var l in listeners.ToArray()) l(arg0);
        }
    }
}
