/*
 * Pushes any garbage touching this collider to the right, applying the force on every physics step
 * of the contact.
 */
using UnityEngine;

public class TroughUpperController : MonoBehaviour
{
    [SerializeField]
    private float force;

    private void OnCollisionStay(Collision collision)
    {
        var garbageController = collision.gameObject.GetComponent<GarbageController>();

        if (garbageController)
        {
            garbageController.GetComponent<Rigidbody>().AddForce(Vector3.right * force);
        }
    }
}
