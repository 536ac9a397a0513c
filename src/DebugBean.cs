/*
 * Holds one debug code string, the action it triggers and the label shown after it runs.
 */
using System;

public class DebugBean {

    public string num;
    public Action action;
    public string text;

    public DebugBean (string num, Action action, string text) {
        this.num = num;
        this.action = action;
        this.text = text;
    }
}
