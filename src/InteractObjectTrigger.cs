/*
 * Shows a bubble particle object while a collider tagged Player is inside this trigger. Hides it
 * again when that collider leaves.
 */
using UnityEngine;

public class InteractObjectTrigger : MonoBehaviour
{
    const string PLAYER_TAG = "Player";

    [SerializeField] GameObject bubbleParticle;

    private void OnTriggerEnter(Collider col)
    {

        if (col.CompareTag(PLAYER_TAG))
        {
            bubbleParticle.SetActive(true);
        }
    }

    private void OnTriggerExit(Collider col)
    {

        if (col.CompareTag(PLAYER_TAG))
        {
            bubbleParticle.SetActive(false);
        }
    }
}
