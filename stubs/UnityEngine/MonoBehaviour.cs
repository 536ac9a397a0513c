// Stand-in for UnityEngine.MonoBehaviour: coroutines and Invoke on Engine's frames; its messages are found by reflection.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public bool useGUILayout { get; set; } = true;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (owner == null || !owner.IsLive || !owner.activeInHierarchy || destroyed)
            {
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Scheduler.Start(this, routine);
        }

        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = Messages.Invoke(this, methodName, value) as IEnumerator;
            if (routine == null)
            {
                return null;
            }
            Coroutine co = StartCoroutine(routine);
            if (co != null)
            {
                co.methodName = methodName;
            }
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                Scheduler.Stop(co => co == routine);
            }
        }

        public void StopCoroutine(IEnumerator routine) => Scheduler.Stop(co => ReferenceEquals(co.owner, this) && co.routine == routine);

        public void StopCoroutine(string methodName) => Scheduler.Stop(co => ReferenceEquals(co.owner, this) && co.methodName == methodName);

        public void StopAllCoroutines() => Scheduler.StopAll(this);

        public void Invoke(string methodName, float time) => Scheduler.AddInvoke(this, methodName, time, 0f);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Scheduler.AddInvoke(this, methodName, time, repeatRate);

        public void CancelInvoke() => Scheduler.CancelInvoke(this, null);

        public void CancelInvoke(string methodName) => Scheduler.CancelInvoke(this, methodName);

        public bool IsInvoking() => Scheduler.IsInvoking(this, null);

        public bool IsInvoking(string methodName) => Scheduler.IsInvoking(this, methodName);

        public static void print(object message) => Debug.Log(message);
    }
}
