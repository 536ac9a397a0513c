/*
 * Quest item drop that always hides itself once used. After setup it registers in GT200Manager's
 * list. On Execute it removes itself from that list and has the manager re-check for the nearest
 * remaining one.
 */
using UniRx;
using UnityEngine;

public class ItemQuestController : ItemDropController
{
    private void Awake()
    {
        // This value is set in Awake, so it overrides whatever the Inspector holds for
        // isDisactiveOnClick.
        isDisactiveOnClick = true;

        // AddTo ties the subscription to this object, so a drop destroyed before setup finishes
        // never registers.
        Main.WaitSetupFinishObservable().Subscribe(_ =>
        {
            Main.GT200Manager.ItemQuestControllerList.Add(this);
        }).AddTo(this);
    }

    public override void Execute()
    {
        base.Execute();
        Main.GT200Manager.ItemQuestControllerList.Remove(this);
        Main.GT200Manager.CheckHaveGT200ToFindNearest();
    }

}
