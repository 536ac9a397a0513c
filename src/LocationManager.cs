/*
 * Holds the LocationPod that Main.SetupLocationPod builds; only SetLocationPod replaces it.
 */
using UnityEngine;

public class LocationManager : MonoBehaviour
{
    public LocationPod LocationPod { get; private set; }

    public void SetLocationPod(LocationPod locationPod)
    {
        LocationPod = locationPod;
    }
}
