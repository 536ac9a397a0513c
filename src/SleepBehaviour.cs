/*
 * When executed, adds a new bed panel from the bedPanel template under the main UI panel and shows
 * it; each call makes another instance.
 */
using UnityEngine;

public class SleepBehaviour : InteractableObject
{
    [SerializeField] private BedPanelController bedPanel;

    public override void Execute()
    {
        var panel = MonoSingleton<GameObjectUtil>.Instance.AddChild<BedPanelController>(
            Main.UIManager.mainUIPanel, bedPanel
        );
        panel.Show();
    }
}
