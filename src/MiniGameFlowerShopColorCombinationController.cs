/*
 * Maps a pair of flower colors to the inspector-assigned color entry for their mix. The two color
 * flags are OR-ed together, and the result is looked up in a dictionary built in Start.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MiniGameFlowerShopColorCombinationController : MonoBehaviour
{
    [SerializeField]
    private List<MiniGameFlowerColorMapBean> colorMapBeanList;
    Dictionary<MiniGameFlowerColorType, MiniGameFlowerColorMapBean> colorMapBeanDict;

    void Start()
    {
        SetColorMapBeanDict(colorMapBeanList);
    }

    void SetColorMapBeanDict(List<MiniGameFlowerColorMapBean> colorMapBeanList)
    {
        // ToDictionary throws if two list entries share a colorType, so each color may appear only
        // once in the inspector list.
        colorMapBeanDict = colorMapBeanList.ToDictionary(
            colorMapBean => colorMapBean.colorType
        );
    }

    public MiniGameFlowerColorMapBean GetColorMapBean(
        MiniGameFlowerColorType colorType1, 
        MiniGameFlowerColorType colorType2 = MiniGameFlowerColorType.White
    )
    {
        MiniGameFlowerColorType cominationColorType = CominationType(colorType1, colorType2);
        // The dictionary exists only after Start has run. Every OR-ed value a caller can produce
        // needs an entry here, or the lookup throws KeyNotFoundException.
        return colorMapBeanDict[cominationColorType];
    }

    public static MiniGameFlowerColorType CominationType(
        MiniGameFlowerColorType colorType1, 
        MiniGameFlowerColorType colorType2
    )
    {
        // Bitwise OR makes the mix independent of order (A | B equals B | A), and repeating a
        // color changes nothing (A | A equals A).
        return colorType1 | colorType2;
    }
}
