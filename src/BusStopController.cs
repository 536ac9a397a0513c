/*
 * Runs a bus stop. OpenUI works only with the bus ticket; it opens the town map panel and pauses
 * the game. The panel's choice comes back through CallBus, which raises OnCallBus, plays the bus
 * leaving animation, stores the target scene on the sibling WarpPortalNpcController and locks
 * player input. End loads that scene through the same warp controller. ComeWithBus plays the
 * arrival animation, and the SetActive methods hide or restore the player and the following NPCs
 * around the ride.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;

public class BusStopController : MonoBehaviour
{
    const float PLAYER_DISTANCE = 3f;

    public event System.Action OnCallBus;

    GameObject busStopMapPrefab;

    BusStopMapPanelController busStopMap;

    public GameObject bus;

    void Start()
    {
        busStopMapPrefab = Resources.Load<GameObject>("Prefabs/BusStop/BusStopMapPanel");
        // Needs a WarpPortalNpcController on the same object; its distance is set to 3 here.
        GetComponent<WarpPortalNpcController>().distance = PLAYER_DISTANCE;
    }

    public void OpenUI()
    {
        if ( ! Main.ItemManager.ItemPod.ItemBeanDict["tool_item_busticket"].IsHave )
        {
            return;
        }

        busStopMap = MonoSingleton<GameObjectUtil>.Instance.AddChild<BusStopMapPanelController>(Main.UIManager.generalRoot.gameObject, busStopMapPrefab.GetComponent<BusStopMapPanelController>());
        busStopMap.Open(this);

        Time.timeScale = 0;
    }

    public void CallBus(SceneType targetScene)
    {
        if (OnCallBus != null)
        {
            OnCallBus();
        }

        Main.UIManager.generalRoot.barkPanel.GetComponent<BusStopBarkController>().Clear();

        Animator busAnimator = GetComponent<Animator>();
        busAnimator.Play("BusAnimationOut");
        busAnimator.enabled = true;

        // BUS機能をWarpPortalManagerに寄せたので、こっちでターゲットシーン指定してる
        GetComponent<WarpPortalNpcController>().targetScene = targetScene;

        Main.CharacterManager.PlayerMovement.handleInput = false;
    }

    public void ComeWithBus() {
        Animator busAnimator = GetComponent<Animator>();
        busAnimator.Play("BusAnimationIn");
        busAnimator.enabled = true;

        Main.CharacterManager.PlayerMovement.handleInput = false;
    }

    public void End()
    {        
        Main.UIManager.generalRoot.barkPanel.GetComponent<BusStopBarkController>().Clear();

        GetComponent<WarpPortalNpcController>().LoadScene();
    }

    public void SetInActivePlayer()
    {
        GameObject player = Main.CharacterManager.PlayerMovement.gameObject;
        player.SetActive(false);

        Main.CharacterManager.NpcControllerOfFollowList.ForEach(x => x.gameObject.SetActive(false));
    }

    public void SetActivePlayer()
    {
        GameObject player = Main.CharacterManager.PlayerMovement.gameObject;
        player.SetActive(true);
        // Detaches the player from any parent so it moves on its own again, then returns input to
        // it and clears isComeWithBus.
        player.transform.parent = null;
        Main.CharacterManager.PlayerMovement.handleInput = true;
        Main.PlayerManager.isComeWithBus = false;

        Main.CharacterManager.NpcControllerOfFollowList.ForEach(x => x.gameObject.SetActive(true));

        // The Dialogue System's PersistentDataManager.Apply has scene objects reapply their saved
        // data once the player is back.
        PersistentDataManager.Apply();
    }
}
