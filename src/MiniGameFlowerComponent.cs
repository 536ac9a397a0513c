/*
 * Tags a flower object with a color type set in the inspector, which can be read and changed
 * through ColorType.
 */
using UnityEngine;

public class MiniGameFlowerComponent : MonoBehaviour
{
    [SerializeField]
    private MiniGameFlowerColorType colorType;
    public MiniGameFlowerColorType ColorType
    {
        get { return colorType; }
        set { colorType = value; }
    }
}
