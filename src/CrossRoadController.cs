/*
 * Controls a crossing trigger that tracks characters on the Player or Npc layer and cars tagged
 * Car in two lists as they enter and leave. Update gives the crossing to whichever side holds it
 * first. Characters with no car present turn on the car obstacles, and cars that are allowed to go
 * turn on the NPC obstacles. Each side's obstacles are switched off when the last of its objects
 * leaves.
 */
using UnityEngine;
using UnityEngine.Serialization;
using System.Collections.Generic;
using UniRx;

public class CrossRoadController : MonoBehaviour
{
    [SerializeField]
    [FormerlySerializedAs("ObstacleCar")]
    private List<GameObject> obstacleCarList;
    [SerializeField]
    [FormerlySerializedAs("ObstacleNpc")]
    private List<GameObject> obstacleNpcList;
    private const string CAR_TAG = "Car";
    private List<GameObject> npcList;
    private List<GameObject> carList;
    private bool carCanGo;
    private bool haveCar;
    void Start()
    {
        carCanGo = true;
        npcList = new List<GameObject>();
        carList = new List<GameObject>();
    }

    void Update()
    {
        // The haveCar check means a character arriving behind a car does not block cars. For
        // example, if a car enters first and then an NPC, cars keep going and NPCs stay blocked.
        if (!haveCar && npcList.IsNotNullOrEmpty() && carList.IsNullOrEmpty())
        {
            carCanGo = false;
            obstacleCarList.ForEach(x => x.SetActive(true));
        }

        // carCanGo is false while characters hold the crossing, so a car arriving then is counted,
        // but the NPC obstacles stay off until the last character leaves.
        if (carCanGo && carList.IsNotNullOrEmpty())
        {
            haveCar = true;
            obstacleNpcList.ForEach(x => x.SetActive(true));
        }
    }

    void OnTriggerEnter(Collider other)
    {
        var go = other.gameObject;

        if (IsCar(other))
        {
            // An object that is both tagged Car and on a character layer is added to both lists.
            carList.Add(go);
        }

        if (IsCharacter(go.layer))
        {
            npcList.Add(go);
        }
    }

    void OnTriggerExit(Collider other)
    {
        var go = other.gameObject;

        if (IsCharacter(go.layer))
        {
            npcList.Remove(go);
            if (npcList.IsNullOrEmpty())
            {
                carCanGo = true;
                obstacleCarList.ForEach(x => x.SetActive(false));
            }
        }

        if (IsCar(other))
        {
            carList.Remove(go);
            if (carList.IsNullOrEmpty())
            {
                haveCar = false;
                obstacleNpcList.ForEach(x => x.SetActive(false));
            }
        }
    }

    private bool IsCharacter(int layer)
    {
        var isPlayer = layer == LayerMask.NameToLayer("Player");
        var isNpc = layer == LayerMask.NameToLayer("Npc");
        return isPlayer || isNpc;
    }

    private bool IsCar(Collider col)
    {
        return col.CompareTag(CAR_TAG);
    }
}
