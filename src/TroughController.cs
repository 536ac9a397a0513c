/*
 * Moves the trough to the right with a velocity that grows by a fixed step per interval until the
 * garbage game is over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TroughController : MonoBehaviour
{
    [SerializeField]
    private Rigidbody rigidbody;

    private void Start()
    {
        rigidbody.SetDensity(100f);
    }

    public void Slide(float startVelocity, float timePerIncreaseVelocity, float acceleration)
    {
        StartCoroutine(VelocityIncreaseInterval(startVelocity, timePerIncreaseVelocity, acceleration));
    }

    private IEnumerator VelocityIncreaseInterval(float startVelocity, float timePerIncreaseVelocity, float acceleration)
    {
        float velocity = startVelocity;
        WaitForSeconds waitForNextIncreaseVelocity = new WaitForSeconds(timePerIncreaseVelocity);
        while (!MonoInstance<MiniGameGarbageFactorySceneController>.Instance.IsGameOver)
        {
            // Acceleration is added before the first assignment; for example, a start of 1 and an
            // acceleration of 0.5 give 1.5, then 2.0, then 2.5.
            velocity += acceleration;
            rigidbody.velocity = Vector3.right * velocity;
            yield return waitForNextIncreaseVelocity;
        }

    }
}
