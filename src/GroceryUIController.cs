/*
 * References the bark panel, ready-set-go control and score label used elsewhere.
 */
using UnityEngine;

public class GroceryUIController : MonoBehaviour
{
    #region DI
    public UIPanel barkPanel;
    public MiniGameReadySetGo readyCtrl;
    public UILabel scoreLabel;
    #endregion
}
