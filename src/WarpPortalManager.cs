/*
 * Collects the scene's warp portals and picks a random one that is not a bus stop, mini-game or
 * player-house portal. UpdatePortalList must run before GetRandomPortalWithoutExceptList.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class WarpPortalManager : MonoBehaviour
{
    public List<GameObject> PortalList { get; private set; }
    public List<GameObject> PortalWithoutExceptList { get; private set; }

    public void UpdatePortalList()
    {
        PortalList = GameObject.FindGameObjectsWithTag("WarpPortal").ToList();
        PortalWithoutExceptList = PortalList.FindAll(CheckNotWarpPortalExcept);
    }
    
    private bool CheckNotWarpPortalExcept(GameObject go)
    {
        var goName = go.name;
        // The substring checks are case-sensitive, so a portal named "BusStop_02" is excluded but
        // "busstop_02" is not.
        var isHasBusStop = goName.Contains("BusStop");
        var isMiniGame = goName.Contains("MiniGame");
        var isPortalPlayerHouse = goName.Contains("PortalPlayerHouse");

        return !(isHasBusStop || isPortalPlayerHouse || isMiniGame);
    }

    public GameObject GetRandomPortalWithoutExceptList(List<GameObject> ignoreWarpPortalListParam = null)
    {
        var ignoreWarpPortalList = ignoreWarpPortalListParam ?? new List<GameObject>();
        var availablePortalList =  PortalWithoutExceptList.Except(ignoreWarpPortalList).ToList();
        // The integer upper bound of Random.Range is exclusive, so any index it returns is valid.
        // If exclusion leaves no portal, the list is empty and indexing throws.
        var randomIndex = Random.Range(0, availablePortalList.Count);
        return availablePortalList[randomIndex];
    }
}
