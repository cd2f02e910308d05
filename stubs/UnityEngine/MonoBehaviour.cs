// Stand-in for the Unity engine: MonoBehaviour (coroutines and Invoke; its messages are sent by EngineHost).
using System.Collections;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enabledState;

        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCo(this, routine, null);
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var m = EngineHost.FindMethod(GetType(), methodName, value);
            if (m == null) { EngineHost.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var e = m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null) as IEnumerator;
            return EngineHost.StartCo(this, e, methodName);
        }
        public void StopCoroutine(string methodName) => EngineHost.StopCo(c => c.owner == this && c.method == methodName);
        public void StopCoroutine(IEnumerator routine) => EngineHost.StopCo(c => c.owner == this && c.routine == routine);
        public void StopCoroutine(Coroutine routine) => EngineHost.StopCo(c => c == routine);
        public void StopAllCoroutines() => EngineHost.StopCo(c => c.owner == this);

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            EngineHost.invokes.Add(new Invocation { owner = this, method = methodName, due = Time.now + time, rate = repeatRate });
        public void CancelInvoke() => EngineHost.invokes.RemoveAll(i => i.owner == this);
        public void CancelInvoke(string methodName) => EngineHost.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
    }

    internal sealed class Invocation { public MonoBehaviour owner; public string method; public double due; public float rate; }
}
