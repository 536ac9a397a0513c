/*
 * Public method that destroys this component's own GameObject; Unity carries out the destruction
 * after the current update loop.
 */
using UnityEngine;

public class DestroyGameObject : MonoBehaviour
{
    public void Destroy()
    {
        Destroy(gameObject);
    }
}
