/*
 * Runs a hidden keypad for debug commands. Number buttons feed digits into a stack, and after six
 * presses the digits are joined into a code. The code is looked up among the registered commands,
 * or checked against two prefixes that add friend points to a single NPC. The panel is shown and
 * hidden through its alpha, and one second after each check it clears the input and hides itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DebugPanelController : MonoBehaviour {

    [SerializeField]
    private UIPanel debugPanel;
    [SerializeField]
    private UILabel numLabel;

    /// <summary>
    /// Digits in the order they were pressed; StringStackNum reverses the stack to read them oldest
    /// first.
    /// </summary>
    private Stack<int> stackNum = new Stack<int>();
    /// <summary>
    /// Counts button presses, not characters, so six presses trigger a check.
    /// </summary>
    private int clickCount;
    private Dictionary<string, DebugBean> dicCheat;

    void Start () {
        var list = new List<DebugBean>() {
            new DebugBean("021666", Main.DebugManager.ClearData,"Clear"),
            new DebugBean("870044", Main.DebugManager.OpenDebugMode,"Debug"),
            new DebugBean("144516", Main.DebugManager.IncreaseSpeed,"Speed"),
            new DebugBean("006300", Main.DebugManager.GetItem,"Item99"),
            new DebugBean("003600", Main.DebugManager.GetSeed,"Seed99"),
            new DebugBean("003300", Main.DebugManager.GetTool,"Tool99"),
            new DebugBean("006600", Main.DebugManager.GetKey,"Key+1"),
            new DebugBean("001100", Main.DebugManager.RemoveItemSeed,"RemoveSeed"),
            new DebugBean("002200", Main.DebugManager.RemoveKey,"RemoveKey"),
            new DebugBean("004240", Main.DebugManager.GetMoney,"Money"),
            new DebugBean("713385", Main.DebugManager.SkipTime8Hour,"Skip8hr"),
            new DebugBean("713310", Main.DebugManager.SkipTime1Day,"Skip1day"),
            new DebugBean("713335", Main.DebugManager.SkipTime3Hour,"Skip3hr"),
            new DebugBean("028465", Main.DebugManager.SetSave,"SetSave"),
            new DebugBean("285472", Main.DebugManager.QuestSuccess,"QuestSuccess"),
            new DebugBean("174258", Main.DebugManager.GlyphSuccess,"GlyphSuccess"),
            new DebugBean("174259", Main.DebugManager.UnlockAllPhoto,"UnlockPhoto"),
            new DebugBean("132100", ()=>Main.DebugManager.AddFriendPointAllNpc(10),"AllFp10"),
            new DebugBean("932100", ()=>Main.DebugManager.AddFriendPointAllNpc(100),"AllFp100"),
            new DebugBean("111111", Main.DebugManager.SkipTutorial,"SkipTutorial"),
            new DebugBean("222222", Main.DebugManager.OpenSkipMode,"SkipMode"),
            new DebugBean("165243", Main.DebugManager.EndGameItem,"EndGameItem"),
        };

        // Codes are dictionary keys, so two commands with the same code would make ToDictionary
        // throw.
        dicCheat = list.ToDictionary(debugBean => debugBean.num);

    }

    public void InputNum(int num) {
        stackNum.Push(num);
        DisplayText();
        clickCount += 1;
        // On the sixth press the code is checked, and then the input is reset for the next code.
        if (clickCount >= 6) {
            CheckNum();
            stackNum.Clear();
            clickCount = 0;
        }
    }

    public void DisplayText() {
        numLabel.text = StringStackNum();
    }

    public void CheckNum() {

        var num = StringStackNum();

        if (dicCheat.ContainsKey(num)) {
            var dicValue = dicCheat[num];
            dicValue.action.Invoke();
            numLabel.text = dicValue.text;
        } else {
            // A code missing from the dictionary may still target one NPC by its last two digits:
            // presses 1,3,2,1,0,7 give 132107, which adds 20 points to NPC 7 and shows 7Fp20. The
            // 9321 prefix adds 100 points instead.
            if (num.StartsWith("1321")) {
                var value = int.Parse(num.Substring(num.Length - 2));
                Main.DebugManager.AddFriendPointNpc(value, 20);
                numLabel.text = value + "Fp20";
            }
            if (num.StartsWith("9321")) {
                var value = int.Parse(num.Substring(num.Length - 2));
                Main.DebugManager.AddFriendPointNpc(value, 100);
                numLabel.text = value + "Fp100";
            }
        }
        // Shows the result label for one second before clearing and hiding.
        StartCoroutine(WaitClose());
    }

    string StringStackNum() {
        // A stack enumerates newest first, so reversing it rebuilds the press order: presses 0,2,1
        // give 021.
        return stackNum.Reverse().Aggregate(string.Empty, (str, num) => {
            str = str + num;
            return str;
        });
    }

    /// <summary>
    /// Waits one second, then clears the label and the input and hides the panel by setting its
    /// alpha to 0.
    /// </summary>
    IEnumerator WaitClose () {
        yield return new WaitForSeconds(1);
        numLabel.text = string.Empty;
        stackNum.Clear();
        clickCount = 0;
        debugPanel.alpha = 0;
    }

    public void OpenDebugPanel() {
        numLabel.text = string.Empty;
        debugPanel.alpha = 1;
    }

    public void CloseDebugPanel() {
        debugPanel.alpha = 0;
    }
}
