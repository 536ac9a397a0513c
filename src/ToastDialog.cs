/*
 * Queues toast messages and shows them one at a time through a ToastController created under the
 * general UI root. The static ShowObtain methods build a localized message with an NGUI colour tag
 * for the icon type and enqueue it on the singleton. Dequeue passes itself as the toast's
 * callback, so each finished toast pulls the next one until the queue is empty.
 */
using System;
using System.Collections.Generic;
using PixelCrushers.DialogueSystem;
using UnityEngine;

public class ToastDialog : MonoSingleton<ToastDialog>
{
    private const string PREFAB_PATH = "Prefabs/Toast/ToastDialog";

    /// <summary>
    /// NGUI colour codes per icon type; a type missing here throws KeyNotFoundException when its
    /// message is built.
    /// </summary>
    private static Dictionary<ToastIconType, string> bbCodeItemTypeDict = new Dictionary<ToastIconType, string>()
    {
        {ToastIconType.Key, "[F90707]"},
        {ToastIconType.Consumable, "[FF7900]"},
        {ToastIconType.Seed, "[18EB09]"},
        {ToastIconType.Equipment, "[1681FB]"},
        {ToastIconType.Money, "[FFF468]"},
        {ToastIconType.Column, "[FB00FF]"},
        {ToastIconType.FriendPoint, "[00edff]"},
    };

    private ToastController toastController;

    private Queue<ToastBean> toastBeans;

    protected override void Awake()
    {
        base.Awake();
        var prefab = Resources.Load<ToastController>(PREFAB_PATH);
        toastController = MonoSingleton<GameObjectUtil>.Instance.AddChild(Main.UIManager.generalRoot.gameObject, prefab);

        toastBeans = new Queue<ToastBean>();
    }

    public static void ShowObtainItem(ItemTradeBean itemTrade)
    {
        var itemBean = itemTrade.ItemBean;
        // Item types are cast straight to icon types, so their numeric values must match.
        var iconType = (ToastIconType)itemBean.ItemType;
        var name = DialogueManager.GetLocalizedText(itemBean.Name);
        ShowObtainDialog(iconType, name, itemTrade.Amount);
    }

    public static void ShowObtainMoney(int money)
    {
        var name = DialogueManager.GetLocalizedText("currency_money");
        ShowObtainDialog(ToastIconType.Money, name, money);
    }

    public static void ShowObtainColumn(LocationBean column)
    {
        var name = DialogueManager.GetLocalizedText(column.Title);
        ShowObtainDialog(ToastIconType.Column, name, 1);
    }

    public static void ShowObtainFriendPoint(NpcBean npc)
    {
        var name = DialogueManager.GetLocalizedText(npc.Name);
        ShowObtainDialogFriendPoint(ToastIconType.FriendPoint, name);
    }

    private static void ShowObtainDialog(ToastIconType iconType, string name, int val)
    {
        // Localized format: {0} is the name, {1} the amount, {2} the colour tag.
        var message = string.Format(DialogueManager.GetLocalizedText("dialogue_obtain"),
                                    name,
                                    val,
                                    bbCodeItemTypeDict[iconType]);

        var bean = new ToastBean(iconType, message);

        MonoSingleton<ToastDialog>.Instance.Enqueue(bean);
    }

    private static void ShowObtainDialogFriendPoint(ToastIconType iconType, string name)
    {
        // The friend point format takes only {0}, the name, and {1}, the colour tag.
        var message = string.Format(DialogueManager.GetLocalizedText("dialogue_obtain_friendpoint"),
                                    name,
                                    bbCodeItemTypeDict[iconType]);

        var bean = new ToastBean(iconType, message);

        MonoSingleton<ToastDialog>.Instance.Enqueue(bean);
    }

    private static Sprite GetItemTypeIcon(ToastIconType iconType)
    {
        // ToastIconType.Money becomes "toast_icon_money".
        var spriteName = "toast_icon_" + iconType.ToString().ToLower();
        return MonoInstance<SpriteSheetManager>.Instance.GetSpriteByName(spriteName);
    }

    private void Enqueue(ToastBean bean)
    {
        toastBeans.Enqueue(bean);
        Dequeue();
    }

    private void Dequeue()
    {
        // Stops here while a toast is still animating or the queue is empty; the running toast's
        // callback resumes the queue.
        if (toastController.isAnimating || !toastBeans.IsNotNullOrEmpty()) return;
        var toastBean = toastBeans.Dequeue();
        var sprite = GetItemTypeIcon(toastBean.IconType);
        var message = toastBean.Message;
        // With three quick pickups, the first shows and the other two wait, and each follows about
        // 2.3 s after the one before.
        toastController.Show(sprite, message, Dequeue);
    }
}
