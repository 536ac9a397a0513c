using System;

/// <summary>
/// Key item that is never consumed and runs its action while owned.
/// </summary>
public class PermanentKeyItem : KeyItemBean
{
    private Action action;

    public PermanentKeyItem(int id, string name, PriceBean priceBean, string path)
        : base(id, name, new ItemUseAndNotDestroy(), priceBean, path)
    {
    }

    public override int Amount
    {
        get
        {
            return base.Amount;
        }
        set
        {
            // The action runs on every set that leaves Amount above zero, not only on the first.
            base.Amount = value;
            CheckHaveToAction();
        }
    }

    /// <summary>
    /// 因為此 Item Class 與   PixelCrushers.DialogueSystem.Item 是合併的 class,
    /// 若直接將 Amount 改為 Action, 可能會覆蓋掉 PixelCrushers.DialogueSystem.Item 中的 Amount 欄位。
    /// </summary>
    public void SetAction(Action action)
    {
        this.action = action;
        // Registering an action when the item is already owned runs it at once.
        CheckHaveToAction();
    }

    void CheckHaveToAction()
    {
        if (action.IsNotNull() && IsHave)
        {
            action();
        }
    }

}
