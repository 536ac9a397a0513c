/*
 * Builds and animates the seed bag panel. Start hides the main UI, loads the sprite sheet and lays
 * out one tile per seed, skipping six excluded names; seeds are ordered by IsHave, so false sorts
 * before true. Each tile gets a start offset and, after a short wait, its laid-out position as a
 * target. Show and Hide spring the tiles between these two points while scaling the panel in or
 * out and switching the directional light off or on.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SeedBagController : MonoBehaviour
{
    public GameObject seedPref;
    public GameObject seedPanel;
    public GameObject diretionalLight;
    public UIGrid grid;

    private List<SeedComponent> seedObjects;

    private readonly HashSet<string> seedExceptionList;

    public SeedBagController()
    {
        // Names in this set never get a tile.
        seedExceptionList = new HashSet<string>();
        seedExceptionList.Add("seed_garlic");
        seedExceptionList.Add("seed_lemon");
        seedExceptionList.Add("seed_mulberry");
        seedExceptionList.Add("seed_cabbage");
        seedExceptionList.Add("seed_carrot");
        seedExceptionList.Add("seed_potato");
    }

    private void Start()
    {
        Main.UIManager.SetActiveMainUIPanel(false);
        MonoInstance<SpriteSheetManager>.Instance.Init("GreenHouse");
        List<SeedBean> seedBeans = Main.ItemManager.ItemPod.SeedBeanList
            .FindAll((seed) => !seedExceptionList.Contains(seed.Name))
            .OrderBy((x) => x.IsHave)
            .ToList();
        Draw(seedBeans);
    }
    
    public void SelectSeed(SeedComponent seedComponent)
    {
        // Only the clicked tile is selected. Every other tile is deselected, which also greys
        // those with no seeds left.
        seedObjects.ForEach((x) =>
        {
            if (x != seedComponent)
            {
                x.DeSelect();
                return;
            }
           
            x.Select();
        });
    }

    private void Draw(List<SeedBean> seedList)
    {
        seedObjects = seedList.Select((seed) => 
            {
                GameObject tile = MonoSingleton<GameObjectUtil>.Instance.AddChild(grid.gameObject, seedPref);
                TabletComponet tabletCom = tile.AddComponent<TabletComponet>();
                tabletCom.fromPos = new Vector3(100, 0, 0);
                SeedComponent component = tile.GetComponent<SeedComponent>();
                component.Draw(seed);
                // Tiles with zero or fewer seeds start greyed.
                if (seed.Amount <= 0)
                {
                    component.Disable();
                }
                return component;
            }
        ).ToList();

        // Enabling the grid lets it lay out the new tiles before their positions are read.
        grid.enabled = true;
        SetComponentPosition(seedObjects);
    }

    private void SetComponentPosition(List<SeedComponent> seedList)
    {
        // The 0.1 second wait lets the grid finish positioning, so toPos records each tile's
        // laid-out spot; Show and Hide spring to or from that spot.
        MonoInstance<CoroutineUtil>.Instance.Wait(0.1f, delegate(Routine routine)
        {
            seedList.ForEach((x) => 
            {
                x.GetComponent<TabletComponet>().toPos = x.transform.localPosition;
            });
        });
    }

    public void UpdateSeed(SeedBean seed)
    {
        // Find gives null if no tile has this seed's ID.
        SeedComponent seedComponent = seedObjects.Find((x) => x.Seed.ID == seed.ID);
        seedComponent.UpdateAmount();
        if (seed.Amount <= 0)
        {
            seedComponent.Disable();
        }
    }

    public void Show()
    {
        seedPanel.transform.localScale = Vector3.zero;
        SetPanel(true);
        seedObjects.ForEach((x) => 
        {
            TabletComponet tablet = x.GetComponent<TabletComponet>();
            Vector3 originPos = tablet.toPos;
            x.transform.localPosition = tablet.fromPos;
            // Normal resets every tile's colour first, and then the empty ones are greyed again.
            x.GetComponent<SeedComponent>().Normal();
            SpringPosition.Begin(x.gameObject, originPos, 10);
            if (x.Seed.Amount <= 0)
            {
                x.Disable();
            }
        });

        TweenScale.Begin(seedPanel, 0.2f, Vector3.one);
        diretionalLight.SetActive(false);
    }

    public void Hide()
    {
        seedObjects.ForEach((x) => 
        {
            TabletComponet tablet = x.GetComponent<TabletComponet>();
            Vector3 originPos = tablet.fromPos;
            x.transform.localPosition = tablet.toPos;
            SpringPosition.Begin(x.gameObject, originPos, 10);
        });

        EventDelegate disableObject = new EventDelegate(() => SetPanel(false));
        // Scaling x to 0 collapses the panel, and the alpha is set to 0 only once the tween
        // finishes.
        TweenScale.Begin(seedPanel, 0.2f, new Vector3(0, 1, 1)).AddOnFinished(disableObject);

        diretionalLight.SetActive(true);
    }

    private void SetPanel(bool isActive)
    {
        seedPanel.GetComponent<UIWidget>().alpha = isActive ? 1 : 0;
    }
}
