// Stand-in for Unity's UnityEngine.Events: UnityAction and UnityEvent (runtime listeners, called in the order added).
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> _calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { _calls.Add(call); }
        // Removes only a listener equal to the one given (same method and target).
        public void RemoveListener(UnityAction<T0> call) { _calls.RemoveAll(c => c.Equals(call)); }
        public void RemoveAllListeners() { _calls.Clear(); }
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> c in _calls.ToArray()) c(arg0);
        }
    }
}
