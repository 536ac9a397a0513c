/*
 * Turns the highlight of the three flower groups on and off by switching the first two children of
 * each group object together. The lookup built in Start covers Red, Blue and Yellow only, so any
 * other color type throws KeyNotFoundException.
 */
using System.Collections.Generic;
using UnityEngine;

public class MiniGameFlowerGroupView : MonoBehaviour
{
    [SerializeField]
    private GameObject redFlower;
    [SerializeField]
    private GameObject yellowFlower;
    [SerializeField]
    private GameObject blueFlower;
    private Dictionary<MiniGameFlowerColorType, GameObject> flowerDict;

    private void Start()
    {
        flowerDict = new Dictionary<MiniGameFlowerColorType, GameObject> {
            { MiniGameFlowerColorType.Red, redFlower },
            { MiniGameFlowerColorType.Blue, blueFlower },
            { MiniGameFlowerColorType.Yellow, yellowFlower }
        };
    }

    public void LightFlower(MiniGameFlowerColorType colorType)
    {
        SetActiveLightGameObject(flowerDict[colorType], true);
    }

    public void CloseLightFlower(MiniGameFlowerColorType colorType)
    {
        SetActiveLightGameObject(flowerDict[colorType], false);
    }

    public void CloseAllLightFlower()
    {
        // Switches all three groups off directly, without reading any current state.
        SetActiveLightGameObject(flowerDict[MiniGameFlowerColorType.Red], false);
        SetActiveLightGameObject(flowerDict[MiniGameFlowerColorType.Yellow], false);
        SetActiveLightGameObject(flowerDict[MiniGameFlowerColorType.Blue], false);
    }

    private static void SetActiveLightGameObject(GameObject targetOject, bool isActive)
    {
        // Each flower object needs at least two children; both are switched as one highlight.
        targetOject.transform.GetChild(0).gameObject.SetActive(isActive);
        targetOject.transform.GetChild(1).gameObject.SetActive(isActive);
    }
}
