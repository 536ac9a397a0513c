/*
 * Drives the in-game panels by sending OnClick to their buttons and checking visibility,
 * Time.timeScale and the game state they change. The panels covered are the wardrobe and vanity,
 * tablet apps, bag, town map, contacts, columns, photo album, help gallery and settings. Child
 * finds a component by path under a parent and is imported statically by NewsTests. UnloadHandlers
 * reads NavigationManager's private OnBeforeSceneUnload delegate through reflection, so a test can
 * compare its handler count before and after a panel closes.
 */
using System;
using System.Linq;
using System.Reflection;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class PanelTests
{
    /// <summary>
    /// The component on the object at a path under a panel: a blank prefab names each child after
    /// the field that holds it.
    /// </summary>
    internal static T Child<T>(Component parent, string path) where T : Component
    {
        // A missing path makes Find return null and this line throw. A path that exists but lacks
        // T yields null.
        return parent.transform.Find(path).GetComponent<T>();
    }

    /// <summary>How many handlers the navigation manager runs before the next scene unloads.</summary>
    internal static int UnloadHandlers()
    {
        // The backing field is private, hence the reflection. With no handler attached the field
        // is null and GetInvocationList throws, so callers need at least one handler subscribed.
        var handlers = (Action)typeof(NavigationManager).GetField(nameof(NavigationManager.OnBeforeSceneUnload), BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Main.NavigationManager);
        return handlers.GetInvocationList().Length;
    }

    [Fact]
    public void TheWardrobeAndTheVanityDressThePlayerInWhatWasPicked()
    {
        Game.Boot();
        Game.EnterRoom("PlayerBedRoom");
        var wardrobe = Object.Instantiate(Resources.Load<WardRobeNpcController>("Prefabs/World/WardRobe"), new Vector3(1, 0, 0), Quaternion.identity);
        var vanity = Object.Instantiate(Resources.Load<VanityNpcController>("Prefabs/World/Vanity"), new Vector3(-1, 0, 0), Quaternion.identity);
        // Both items are given an amount of 1 before the step that precedes opening either piece
        // of furniture.
        Main.ItemManager.ItemPod.ItemBeanDict["body_school"].Amount = 1;
        Main.ItemManager.ItemPod.ItemBeanDict["hair_punk"].Amount = 1;
        Engine.Step();

        // Opening the wardrobe stops the game clock, and closing it with Back starts the clock
        // again.
        wardrobe.SendMessage("OnClick");
        Engine.Run(0.5f);
        Assert.True(Main.ClockManager.IsTimeStop);
        var panel = wardrobe.behaviour.costume.GetComponent<CostumePanelController>();
        CostumeItemCell school = panel.mainItemGrid.GetComponentsInChildren<CostumeItemCell>()
            .Single(cell => cell.equipment != null && cell.equipment.Name == "body_school");
        // The first click dresses the preview character. After the second click on the same cell
        // and Back, the school body is equipped on the player.
        school.button.SendMessage("OnClick");
        Assert.NotNull(panel.previewCharacterController.playerCostume.fittingController.transform.Find("body_school(Clone)"));
        school.button.SendMessage("OnClick");
        panel.backButton.SendMessage("OnClick");
        Engine.Step();
        Assert.Equal("body_school", Main.ItemManager.ItemPod.PlayerEquipped.Body.Name);
        Assert.False(Main.ClockManager.IsTimeStop);

        vanity.SendMessage("OnClick");
        Engine.Run(0.5f);
        panel = vanity.behaviour.costume.GetComponent<CostumePanelController>();
        Camera previewCamera = panel.previewCharacterController.previewCamera;
        // The vanity preview camera starts at a field of view of 33, and the camera toggle changes
        // it to 50.
        Assert.Equal(33f, previewCamera.fieldOfView);
        panel.camToggleButton.SendMessage("OnClick");
        Assert.Equal(50f, previewCamera.fieldOfView);
        CostumeItemCell punk = panel.subItemGrid.GetComponentsInChildren<CostumeItemCell>()
            .Single(cell => cell.equipment != null && cell.equipment.Name == "hair_punk");
        punk.button.SendMessage("OnClick");
        punk.button.SendMessage("OnClick");
        panel.backButton.SendMessage("OnClick");
        Engine.Step();
        // The vanity's hair change keeps the wardrobe's body, and the punk hair is instantiated on
        // the player's own model.
        Assert.Equal("hair_punk", Main.ItemManager.ItemPod.PlayerEquipped.Hair.Name);
        Assert.Equal("body_school", Main.ItemManager.ItemPod.PlayerEquipped.Body.Name);
        Transform model = Main.PlayerManager.PlayerCharacterController.playerCostume.fittingController.transform;
        Assert.NotNull(model.Find("hair_punk(Clone)"));
    }

    [Fact]
    public void TheTabletOpensAnAppAndTheBagShowsOwnedItems()
    {
        Game.Boot();
        GeneralRootController root = Main.UIManager.generalRoot;
        TabletMenuController tablet = root.tabletController;
        // Tablet buttons are told apart by their TabletButton type.
        UIButton app = tablet.buttons.Single(button => button.GetComponent<TabletButton>().buttonType == TabletButtonType.Contact);
        Engine.Step();

        // Opening the tablet fades its panel to full alpha and moves the Contact button to its
        // toPos.
        root.tabletButton.SendMessage("OnClick");
        Engine.Run(1f);
        Assert.Equal(1f, tablet.panel.alpha);
        Assert.Equal(app.GetComponent<TabletComponet>().toPos, app.transform.localPosition);
        // Message opens nothing, so the game goes on.
        tablet.buttons.Single(button => button.GetComponent<TabletButton>().buttonType == TabletButtonType.Message).SendMessage("OnClick");
        Assert.Equal(1f, Time.timeScale);

        app.SendMessage("OnClick");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Child<Transform>(tablet.contactController, "container").gameObject.activeSelf);

        // Two breads show as a bag cell labelled x2. Closing the bag hides it and puts time back
        // to 1.
        Main.ItemManager.ItemPod.ItemBeanDict["food_item_bread"].Amount = 2;
        root.bagButton.SendMessage("OnClick");
        Engine.Step();
        var cells = Child<UIGrid>(root.bagController, "grid").GetComponentsInChildren<BagItemCell>();
        Assert.Contains(cells, cell => cell.counterLabel.text == "x2");
        Assert.True(root.bagController.gameObject.activeSelf);
        Child<UIButton>(root.bagController, "closeButton").SendMessage("OnClick");
        Assert.False(root.bagController.gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheTownMapPinsThePlayersPlaceAndTheContactPicked()
    {
        Game.Boot();
        Game.LoadScene("PlayerBedRoom");
        TabletMenuController tablet = Main.UIManager.generalRoot.tabletController;
        TownMapController map = tablet.townmapController;
        // The clock is set to 10:00 before the map opens, and neng's pin is expected in
        // PlayerHouse at that time.
        Main.ClockManager.CurrentTime = new DateTime(2020, 1, 1, 10, 0, 0);
        Engine.Step();
        tablet.OpenPanel(TabletButtonType.Contact);
        ContactCellView neng = Child<UIGrid>(tablet.contactController, "grid").GetComponentsInChildren<ContactCellView>()
            .Single(cell => Child<UILabel>(cell, "npcNameLabel").text == DialogueManager.GetLocalizedText("neng"));

        // The contact's button opens the town map and hides the main UI. The player's marker is
        // parented under the PlayerBedRoom grid.
        Child<UIButton>(neng.GetComponentInParent<ContactCellController>(), "button").SendMessage("OnClick");
        Engine.Run(0.5f);

        Assert.False(Main.UIManager.mainUIPanel.activeSelf);
        Assert.Same(Child<UIGrid>(map, "widget/PlayerBedRoom/grid").transform, map.CurrentLocation.transform.parent);
        Transform pin = map.transform.Find("widget/PlayerHouse/grid/npcIcon");
        Assert.True(pin.gameObject.activeSelf);

        map.transform.Find("widget/close").SendMessage("OnClick");
        Engine.Run(0.5f);
        Assert.True(Main.UIManager.mainUIPanel.activeSelf);
        // Closing the map brings the main UI back, but time stays at 0.
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void TheContactListShowsTheTownsPeopleFriendsFirst()
    {
        Game.Boot();
        GeneralRootController root = Main.UIManager.generalRoot;
        Engine.Step();
        ContactController contacts = root.tabletController.contactController;
        // With neng made a friend before Init, neng is listed first and undimmed and the next cell
        // is dimmed. Sister is listed and fern is not, and the counter reads 1 over the listed
        // count.
        Main.NpcManager.NpcPod.NpcBeanDict["neng"].IsFriend = true;

        contacts.Init();
        Engine.Step();

        UIGrid grid = Child<UIGrid>(contacts, "grid");
        var cells = grid.GetComponentsInChildren<ContactCellView>().ToList();
        var names = cells.Select(cell => Child<UILabel>(cell, "npcNameLabel").text).ToList();
        Assert.Equal(DialogueManager.GetLocalizedText("neng"), names[0]);
        Assert.False(Child<Transform>(cells[0], "dim").gameObject.activeSelf);
        Assert.True(Child<Transform>(cells[1], "dim").gameObject.activeSelf);
        Assert.Contains(DialogueManager.GetLocalizedText("sister"), names);
        Assert.DoesNotContain(DialogueManager.GetLocalizedText("fern"), names);
        Assert.Equal("1/" + names.Count, Child<UILabel>(contacts, "contactNpcCounterView/counterLabel").text);

        // Closing hides the container and empties the grid of its cells.
        Child<UIButton>(contacts, "closeButton").SendMessage("OnClick");
        Engine.Step();
        Assert.False(Child<Transform>(contacts, "container").gameObject.activeSelf);
        Assert.Empty(grid.GetComponentsInChildren<ContactCellView>());
    }

    [Fact]
    public void AColumnUnlockedFromDialogueShowsInTheCollection()
    {
        Game.Boot();
        NpcController doctor = Game.Meet("ClockTower", "drkhamthorn", 2);
        ColumnPanelController panel = Main.UIManager.columnPanel;
        Engine.Step();
        // The dialogue choice sets column_1's Lua isAvailable field and opens the collection at 1
        // of 2. The main UI is hidden and time is paused.
        Assert.False(Main.LocationManager.LocationPod.GlyphDict["column_1"].IsAvailable);

        Game.Talk(doctor, "Read your column");
        Engine.Run(1f);

        Assert.True(DialogueLua.GetLocationField("column_1", "isAvailable").AsBool);
        Assert.True(Child<Transform>(panel, "container").gameObject.activeSelf);
        Assert.Equal("1/2", Child<UILabel>(panel, "amountLabel").text);
        Assert.Equal("column_1_title", Child<UILabel>(panel, "detailView/titleLabel").text);
        Assert.False(Main.UIManager.mainUIPanel.activeSelf);
        Assert.Equal(0f, Time.timeScale);

        // Backing out empties the grid and restores the UI and time. The doctor then no longer
        // offers the choice.
        Child<UIButton>(panel, "container/backButton").SendMessage("OnClick");
        Engine.Step();
        Assert.False(Child<Transform>(panel, "container").gameObject.activeSelf);
        Assert.Empty(Child<UIGrid>(panel, "grid").GetComponentsInChildren<ColumnCellView>());
        Assert.True(Main.UIManager.mainUIPanel.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Game.Talk(doctor);
        Assert.DoesNotContain("Read your column", Game.Replies);
    }

    [Fact]
    public void APhotoGivenByAFriendOpensInTheAlbum()
    {
        Game.Boot();
        NpcController sister = Game.Meet("School", "sister");
        GeneralRootController root = Main.UIManager.generalRoot;
        PhotoController photos = root.tabletController.photoController;
        GameObject bigPhoto = Child<Transform>(photos, "bigPhotoCtrl/container").gameObject;
        // Taken before the album opens, so the count can be compared after it closes.
        int handlers = UnloadHandlers();

        // Only a friend shows her photo: a greeting makes her one.
        Game.Talk(sister);
        Assert.DoesNotContain("Show me a photo", Game.Replies);
        // The greeting is what makes the photo choice appear.
        Game.Reply("Hello!");
        Game.Talk(sister, "Show me a photo");
        Engine.Run(1f);

        // The request unlocks photo_1 and opens the album on the full-size view at full alpha.
        Assert.True(Main.LocationManager.LocationPod.PhotoDict["photo_1"].IsAvailable);
        Assert.True(Child<Transform>(photos, "container").gameObject.activeSelf);
        Assert.True(bigPhoto.activeSelf);
        Assert.Equal(1f, Child<UI2DSprite>(photos, "bigPhotoCtrl/cell/image").alpha);

        Child<UIButton>(photos, "backButton").SendMessage("OnClick");
        Engine.Step();
        Assert.False(Child<Transform>(photos, "container").gameObject.activeSelf);
        // The album closes itself before a scene unloads only while it is open.
        Assert.Equal(handlers, UnloadHandlers());
        // Reopened from the tablet, the album starts at the grid. Its single cell is photo_1, and
        // clicking it brings the big view back.
        root.tabletController.OpenPanel(TabletButtonType.Photo);
        Assert.False(bigPhoto.activeSelf);
        PhotoCell cell = Child<UIGrid>(photos, "grid").GetComponentsInChildren<PhotoCell>().Single();
        Assert.Equal("photo_1", cell.photoData.Name);
        cell.SendMessage("OnClick");
        Assert.True(bigPhoto.activeSelf);
    }

    [Fact]
    public void TheHelpButtonOpensTheTutorialGallery()
    {
        Game.Boot();
        // The fitness round shows its tutorial on the first visit.
        Game.LoadScene("MiniGameFitness");
        // The help button is shown in this scene. Its gallery opens at 1 of 24 with the left
        // button hidden on the first page.
        Transform help = Main.UIManager.generalRoot.transform.Find("helpButton");
        var gallery = help.Find("galleryPanelController").GetComponent<GalleryPanelController>();
        UILabel amount = Child<UILabel>(gallery, "container/amountLabel");
        Assert.True(help.gameObject.activeSelf);

        help.SendMessage("OnClick");
        Engine.Step();
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("1/24", amount.text);
        Assert.False(Child<Transform>(gallery, "container/leftButton").gameObject.activeSelf);
        // Half a second on, with the time held, the gallery turns to the fitness tutorial's page.
        Engine.Run(0.5f);
        Assert.Equal("12/24", amount.text);

        // Right moves to 13/24, the item with Index 12, so Index counts from 0 while the label
        // counts from 1.
        Child<Transform>(gallery, "container/rightButton").SendMessage("OnClick");
        Assert.Equal("13/24", amount.text);
        Assert.Equal(12, Child<UICenterOnChild>(gallery, "container/items").centeredObject.GetComponent<GalleryItemController>().Index);
        Assert.True(Child<Transform>(gallery, "container/leftButton").gameObject.activeSelf);

        // Closing the gallery restores time and the main UI.
        Child<Transform>(gallery, "container/closeButton").SendMessage("OnClick");
        Engine.Step();
        Assert.False(Child<Transform>(gallery, "container").gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Main.UIManager.mainUIPanel.activeSelf);
    }

    [Fact]
    public void TheSettingsSwitchSoundOffShowHelpAndOpenTheFanPage()
    {
        Game.Boot();
        // The settings panel sits under the permanent root, while its button is under the general
        // root.
        SettingController settings = Child<SettingController>(Main.UIManager.permanentRoot.transform, "SettingPanel");
        UIToggle musicOff = Child<UIToggle>(settings, "container/BGMOffToggle");
        UIToggle effectsOn = Child<UIToggle>(settings, "container/FXOnToggle"), effectsOff = Child<UIToggle>(settings, "container/FXOffToggle");
        FacebookPanelController fanPage = Main.UIManager.facebookPanelController;
        GameObject confirm = Child<Transform>(fanPage, "Confirm").gameObject;
        var link = Object.Instantiate(Resources.Load<UILabelOpenURL>("Prefabs/UI/LinkLabel"));
        // The label's url markup is what the click opens.
        Child<UILabel>(link, "label").text = "Like us: [url=https://fanpage.example/fs]here[/url]";
        Engine.Step();

        Child<UIButton>(Main.UIManager.generalRoot, "settingButton").SendMessage("OnClick");
        Engine.Step();
        Assert.Equal(0f, Time.timeScale);
        // Turning music and effects off sets the bgmOff Lua variable and zeroes both global
        // volumes. Turning effects back on clears fxOff and restores sounds to 1.
        musicOff.SendMessage("OnClick");
        effectsOff.SendMessage("OnClick");
        Assert.True(DialogueLua.GetVariable("bgmOff").AsBool);
        Assert.Equal(0f, Main.JallalixSoundManager.GlobalMusicVolume);
        Assert.Equal(0f, Main.JallalixSoundManager.GlobalSoundsVolume);
        effectsOn.SendMessage("OnClick");
        Assert.False(DialogueLua.GetVariable("fxOff").AsBool);
        Assert.Equal(1f, Main.JallalixSoundManager.GlobalSoundsVolume);

        GameObject panel = Child<Transform>(settings, "container").gameObject;
        // Help hides the settings container while its gallery is up, and closing the gallery shows
        // the container again.
        Child<UIButton>(settings, "container/helpButton").SendMessage("OnClick");
        Assert.False(panel.activeSelf);
        Assert.True(Child<Transform>(settings, "galleryPanelController/container").gameObject.activeSelf);
        Child<UIButton>(settings, "galleryPanelController/container/closeButton").SendMessage("OnClick");
        Assert.True(panel.activeSelf);

        // The fan-page button shows a confirmation first. OK hides it and opens the page, which
        // Application.LastOpenedUrl records.
        Child<UIButton>(settings, "container/FanPageButton").SendMessage("OnClick");
        Assert.True(confirm.activeSelf);
        Child<UIButton>(fanPage, "Confirm/OK").SendMessage("OnClick");
        Assert.False(confirm.activeSelf);
        Assert.Equal("https://www.facebook.com/ExampleGamePage/", Application.LastOpenedUrl);
        link.SendMessage("OnClick");
        Assert.Equal("https://fanpage.example/fs", Application.LastOpenedUrl);

        // Back closes settings and resumes time.
        Child<UIButton>(settings, "container/backButton").SendMessage("OnClick");
        Assert.False(panel.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }
}
