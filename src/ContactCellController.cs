/*
 * Fills one contact row from an NPC and, when its button is clicked, opens the town map for that
 * NPC.
 */
using UnityEngine;
public class ContactCellController : MonoBehaviour {

    [SerializeField]
    private ContactCellView contactCellView;
    [SerializeField]
    private UIButton button;

    public void Init(TownMapController townMapController, NpcBean npcBean) {

        contactCellView.Init(npcBean);

        EventDelegate.Add(button.onClick, () => {
            townMapController.OpenFromTablet(npcBean);
            // Each click adds one more close callback, which pauses time again when the map
            // closes.
            townMapController.closeCallback += () => {
                Time.timeScale = 0;
            };
        });
    }
}
