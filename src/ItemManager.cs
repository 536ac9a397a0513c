/*
 * Holds the ItemPod that other code reads; only SetItemPod assigns it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// 管理提示物件
/// </summary>
public class ItemManager : MonoBehaviour
{
    public ItemPod ItemPod { get; private set; }
    public void SetItemPod (ItemPod itemPod)
    {
        ItemPod = itemPod;
    }
}
