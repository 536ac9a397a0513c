/*
 * Marks a customer's drop target with that customer's index and lets callers switch its collider
 * on or off.
 */
using UnityEngine;

public class MiniGameFoodDropAreaController : MonoBehaviour
{

    public int indexCustomer;
    [SerializeField]
    Collider dropAreaCollider;

    public void SetCollider(bool enable)
    {
        dropAreaCollider.enabled = enable;
    }

}
