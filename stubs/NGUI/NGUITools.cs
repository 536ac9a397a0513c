// Stand-in for NGUI's NGUITools: the helpers the game calls.
using UnityEngine;

public static class NGUITools
{
    /// <summary>Puts every object under t (not t itself) on the layer.</summary>
    public static void SetChildLayer(Transform t, int layer)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            child.gameObject.layer = layer;
            SetChildLayer(child, layer);
        }
    }
}
