/*
 * Covers the mini-game started by an NPC, entered from dialogue with mom, with friend points,
 * items and the clock checked on the way out. It also plays single rounds of the toilet, bacteria
 * and exam games, loaded directly. Input comes from event controllers called with hand-built
 * PointerEventData or, for the exam, from the test Input's mouse position and button, stepped
 * frame by frame in Swipe.
 */
using System.Globalization;
using System.Linq;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class MiniGameTests
{
    [Fact]
    public void PlayAnNpcsMiniGameGetTheResultAndLeave()
    {
        Game.Boot();
        // Splash first, as the game starts: the clock is set up before mom's scene spawns her.
        Engine.SceneLoading += PutPortalInLivingRoom;
        Game.LoadScene("Splash");
        Game.LoadScene("PlayerLivingRoom");
        Engine.Run(1.5f);
        NpcBean mom = Main.NpcManager.NpcPod.NpcBeanDict["mom"];

        Game.Talk(GameObject.Find("mom").GetComponent<NpcController>(), "Help out");
        Engine.Run(1f);
        Assert.Equal("MiniGameBacteria", SceneManager.GetActiveScene().name);
        // Going into the mini-game leaves the clock at hour 8, and the later check shows that the
        // round does not move it either.
        Assert.Equal(8, Main.ClockManager.CurrentTime.Hour);
        MiniGameRoundTests.CloseTutorialAndGo();
        // Nothing is tapped: the round clock runs out with no score, one star.
        Engine.Run(25f);

        Transform result = MonoInstance<MiniGameBacteriaSceneController>.Instance.transform.Find("Result/Panel");
        Assert.True(result.Find("Header/Star1").gameObject.activeSelf);
        Assert.False(result.Find("Header/Star2").gameObject.activeSelf);
        Assert.Equal(1, result.Find("Items/grid").childCount);
        // The no-score, one-star round pays 12 friend points and leaves 2 of item 31 in the pod.
        Assert.Equal(12, mom.FriendPoint);
        Assert.Equal(2, Main.ItemManager.ItemPod.ItemBeanIdDict[31].Amount);
        Assert.Equal(8, Main.ClockManager.CurrentTime.Hour);

        result.Find("Confirm").gameObject.SendMessage("OnClick");
        Engine.Run(1f);
        Assert.Equal("PlayerLivingRoom", SceneManager.GetActiveScene().name);
        // Confirm returns to the living room and clears the stored NPC mini-game.
        Assert.Null(Main.MiniGameManager.LastNpcMiniGameBehaviourBean);
    }

    [Fact]
    public void ToiletWetEachStainThenScrubItAway()
    {
        // On a device whose locale writes decimals with a comma.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Game.Boot();
        Game.LoadScene("MiniGameToilet");
        var scene = MonoInstance<MiniGameToiletController>.Instance;
        // The stains land on the zone's model, which art placeholders leave empty.
        scene.transform.Find("Zone").GetComponent<MeshFilter>().mesh = new Mesh
        {
            vertices = new[] { Vector3.zero, Vector3.right, Vector3.up },
            triangles = new[] { 0, 1, 2 }
        };
        MiniGameRoundTests.CloseTutorialAndGo();
        var stain = Object.FindObjectOfType<DirtyObjectController>().gameObject;
        // A delta of (30, 40) has a length of 50 (3-4-5), one full drag over the stain; hovered
        // puts the stain under the pointer.
        var data = new PointerEventData(null) { delta = new Vector2(30, 40) };
        data.hovered.Add(stain);
        var dragArea = scene.GetComponentInChildren<MinigameRayCastBehaviour>();

        // The round starts with the cleaner, which wets the stain; the brush then scrubs off one layer
        // per drag goal.
        dragArea.OnDrag(data);
        scene.transform.Find("toiletBrush").gameObject.SendMessage("OnClick");
        dragArea.OnDrag(data);
        Assert.False(scene.IsGameOver);
        // The next layer takes a whole drag goal of its own: a rub of 1 leaves it on.
        var rub = new PointerEventData(null) { delta = new Vector2(1, 0) };
        rub.hovered.Add(stain);
        dragArea.OnDrag(rub);
        Assert.True(stain.transform.Find("Layer2").gameObject.activeSelf);
        dragArea.OnDrag(data);
        Engine.Run(1f);

        Assert.True(scene.IsGameOver);
        Assert.True(scene.transform.Find("Result/Panel/Header/Star3").gameObject.activeSelf);
        Assert.StartsWith("59:", scene.transform.Find("resultLabel").GetComponent<UILabel>().text);
    }

    [Fact]
    public void BacteriaTapTheGermsBeforeTheClockRunsOut()
    {
        Game.Boot();
        Game.LoadScene("MiniGameBacteria");
        var scene = MonoInstance<MiniGameBacteriaSceneController>.Instance;
        MiniGameRoundTests.CloseTutorialAndGo();
        var germ = Object.FindObjectOfType<BacteriaController>();
        // The tap's press raycast names the germ.
        var tap = new PointerEventData(null) { pointerPressRaycast = new RaycastResult { gameObject = germ.gameObject } };

        scene.GetComponentInChildren<MiniGameBacteriaEventController>().OnPointerClick(tap);
        // One germ tapped is worth 10 points.
        Assert.Equal(10, scene.Score);
        // The germs left alone burst and take time off the clock, which runs out.
        Engine.Run(20f);

        Assert.Equal("10", scene.transform.Find("resultScoreLabel").GetComponent<UILabel>().text);
        Assert.True(scene.transform.Find("Result/Panel/Header/Star1").gameObject.activeSelf);
        Assert.False(scene.transform.Find("Result/Panel/Header/Star2").gameObject.activeSelf);
    }

    [Fact]
    public void ExamSwipeEachPaperToItsPile()
    {
        Game.Boot();
        Game.LoadScene("MiniGameExam");
        var scene = MonoInstance<MiniGameExamSceneController>.Instance;
        var clock = scene.GetComponentInChildren<MiniGameTimeController>();
        MiniGameRoundTests.CloseTutorialAndGo();
        Engine.Run(1f);
        // Sorting the papers by height, top first, gives the order in which they are swiped.
        ExamType[] pack = scene.transform.Find("Pack1").GetComponentsInChildren<ExamPaperComponent>()
            .OrderByDescending(paper => paper.transform.position.y).Select(paper => paper.type).ToArray();

        // The first paper goes to the wrong pile, the others where they belong.
        Swipe(pack[0] == ExamType.Correct ? ExamType.Wrong : ExamType.Correct);
        Assert.Equal(0, scene.Score);
        // The wrong swipe scores nothing, and 50 to 52 s are left on the clock.
        Assert.InRange(clock.RemainingTime, 50f, 52f);
        Swipe(pack[1]);
        Swipe(pack[2]);

        Assert.Equal(2, scene.Score);
        Assert.Equal("2", scene.transform.Find("resultScoreLabel").GetComponent<UILabel>().text);
        Engine.Step();
        Assert.True(scene.transform.Find("Result/Panel/Header/Star1").gameObject.activeSelf);
        Assert.False(scene.transform.Find("Result/Panel/Header/Star2").gameObject.activeSelf);
    }

    private static void Swipe(ExamType pile)
    {
        // Correct swipes to the right and Wrong to the left, by a third of the screen width; a
        // 1920-pixel-wide screen gives 640 pixels.
        float direction = pile == ExamType.Correct ? 1f : -1f;
        // Press, move and release each get their own frame, so the scene sees the button go down,
        // the drag and the button go up in separate updates.
        Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        Input.SetMouseButton(0, true);
        Engine.Step();
        Input.mousePosition += new Vector3(direction * Screen.width / 3f, 0, 0);
        Engine.Step();
        Input.SetMouseButton(0, false);
        Engine.Step();
    }

    private static void PutPortalInLivingRoom(Scene scene)
    {
        if (scene.name == "PlayerLivingRoom")
        {
            Object.Instantiate(Resources.Load<GameObject>("Prefabs/World/WarpPortal"), new Vector3(0, 0, -6), Quaternion.identity);
        }
    }
}
