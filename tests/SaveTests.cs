using PixelCrushers.DialogueSystem;
using UnityEngine;
using Xunit;

public class SaveTests
{
    private static GameObject UI(string path)
    {
        return Main.UIManager.permanentRoot.transform.Find(path).gameObject;
    }

    [Fact]
    public void SaveShowsTheIndicatorLoadBringsTheStateBackAndResetWipesIt()
    {
        Game.Boot();
        Engine.Step();
        PlayerBean player = Main.PlayerManager.Player.PlayerBean;
        player.Coin = 777;
        string savedAt = Main.ClockManager.CurrentTime.ToString();

        Main.SaveManager.Save(true);
        Engine.Step();
        Assert.True(UI("SavePanel/SaveContainer").activeSelf);
        Engine.Run(1f);
        Assert.False(UI("SavePanel/SaveContainer").activeSelf);

        player.Coin = 5;
        Main.SaveManager.Load();
        Assert.Equal(777, player.Coin);
        Assert.Equal(savedAt, DialogueLua.GetVariable("currentTime").AsString);

        Main.SaveManager.Reset();
        Assert.False(PlayerPrefs.HasKey("savedgame"));
        Assert.True(Application.QuitRequested);
    }

    [Fact]
    public void AnOldSaveIsStampedWithTheCurrentVersion()
    {
        Game.Boot();
        Assert.Equal(MirynConstants.BUNDLE_VERSION, DialogueLua.GetVariable(Patcher.VERSION_KEY).AsString);

        DialogueLua.SetVariable(Patcher.VERSION_KEY, "1.0.0");
        Main.SaveManager.Save();
        Main.SaveManager.Load();
        Assert.Equal(1000000, new Patcher().CurrentVersionNumber);
        new Patcher().RunPatch();
        Assert.Equal(MirynConstants.BUNDLE_VERSION, DialogueLua.GetVariable(Patcher.VERSION_KEY).AsString);
    }

    [Fact]
    public void EscapeAsksBeforeExitingAndExitSavesThenQuits()
    {
        Game.Boot();
        Game.LoadScene("Login");
        GameObject confirm = UI("ExitPanel/Confirm");

        Input.SetKey(KeyCode.Escape, true);
        Engine.Step();
        Input.SetKey(KeyCode.Escape, false);
        Assert.True(confirm.activeSelf);

        UI("ExitPanel/Confirm/Cancel").SendMessage("OnClick");
        Assert.False(confirm.activeSelf);

        Main.NavigationManager.IsSceneFading = true;
        Input.SetKey(KeyCode.Escape, true);
        Engine.Step();
        Input.SetKey(KeyCode.Escape, false);
        Assert.False(confirm.activeSelf);
        Main.NavigationManager.IsSceneFading = false;

        DialogueManager.StartConversation("mom");
        Input.SetKey(KeyCode.Escape, true);
        Engine.Step();
        Input.SetKey(KeyCode.Escape, false);
        Assert.False(confirm.activeSelf);
        DialogueManager.Instance.StopConversation();

        Input.SetKey(KeyCode.Escape, true);
        Engine.Step();
        Input.SetKey(KeyCode.Escape, false);
        Assert.False(PlayerPrefs.HasKey("savedgame"));
        UI("ExitPanel/Confirm/Exit").SendMessage("OnClick");
        Assert.True(PlayerPrefs.HasKey("savedgame"));
        Assert.True(Application.QuitRequested);
    }
}
