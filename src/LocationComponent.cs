/*
 * A map location button that holds its target scene and grid; on an NGUI click it runs clickAction
 * when one has been assigned.
 */
using UnityEngine;

public class LocationComponent : MonoBehaviour
{
    public System.Action clickAction;

    [SerializeField]
    SceneType targetScene;
    [SerializeField]
    UIGrid grid;

    public SceneType TargetScene
    {
        get
        {
            return targetScene;
        }
    }

    public UIGrid Grid
    {
        get
        {
            return grid;
        }
    }

    void OnClick()
    {
        if (Extensions.IsNotNull(clickAction))
        {
            clickAction();
        }
    }
}
