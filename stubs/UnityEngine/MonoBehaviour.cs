// Stand-in for UnityEngine.MonoBehaviour: coroutines on Engine's frames; its messages are found by reflection.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (owner == null || !owner.IsLive || !owner.activeInHierarchy || destroyed)
            {
                // Unity logs this message as an error, not as a warning.
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Scheduler.Start(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                Scheduler.Stop(co => co == routine);
            }
        }
    }
}
