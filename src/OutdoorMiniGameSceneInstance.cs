/*
 * Mini-game scene base that adds nothing to the inherited mini-game initialisation.
 */
using UnityEngine;

public class OutdoorMiniGameSceneInstance<T> : MiniGameSceneInstance<T> where T : MonoBehaviour
{
    public override void Init()
    {
        base.Init();
    }
}
