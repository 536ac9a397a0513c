/*
 * Holds references to the main HUD. The tablet button forwards to the tablet menu, and the bag
 * button opens the bag panel.
 */
using UnityEngine;

public class GeneralRootController : MonoBehaviour {

    public UIButton tabletButton;
    public UIButton bagButton;

    public GameObject barkPanel;

    public TabletMenuController tabletController;
    public BagPanelController bagController;

    void Start() {
        EventDelegate.Add(tabletButton.onClick, () => {
            tabletController.Clicked();
        });

        EventDelegate.Add(bagButton.onClick, () => {
            SetBagPanel(true);
        });
    }

    public void SetBagPanel(bool isActive) {
        // Time is paused while the bag is open and resumed when it closes; Init runs only on
        // opening.
        UnityEngine.Time.timeScale = isActive ? 0 : 1;
        bagController.gameObject.SetActive(isActive);
        if (isActive) { bagController.Init(); }
    }
}
