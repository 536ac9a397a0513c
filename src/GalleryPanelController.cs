/*
 * Paged image gallery. Open builds one item per bean in bean-index order, lays them out, and
 * creates a fresh reactive index that drives the buttons, the counter label and the centering. It
 * then links the scroll's center callback back to that index, pauses the game and shows the panel.
 * Close destroys the grid's children, restores time and the main UI, and runs DoAfterClose once.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UniRx;
using System;

public class GalleryPanelController : MonoBehaviour
{
    [SerializeField]
    private GalleryItemController galleryItemPrefab;
    [SerializeField]
    private GameObject container;
    [SerializeField]
    private GalleryButtonController leftButton;
    [SerializeField]
    private GalleryButtonController rightButton;
    [SerializeField]
    private UILabel amountLabel;
    [SerializeField]
    private UIGrid grid;
    [SerializeField]
    private UICenterOnChild centerOnChild;
    private List<GalleryBean> galleryBeanList;
    private List<GalleryItemController> galleryItemControllerList;
    private ReactiveProperty<int> currentIndexRxProperty;

    /// <summary>
    /// Close runs this once and then clears it, so it has to be assigned again before each Open
    /// that needs it.
    /// </summary>
    public System.Action DoAfterClose;

    public int CurrentIndex
    {
        get
        {
            return currentIndexRxProperty.Value;
        }
        set
        {
            // Clamped to 0..MaxIndex. With three beans MaxIndex is 2, so setting 5 gives 2 and
            // setting -1 gives 0.
            currentIndexRxProperty.Value = Mathf.Clamp(value, 0, MaxIndex);
        }
    }

    private int MaxIndex => galleryBeanList.IsNotNull() ? galleryBeanList.Count - 1 : 0;



    public void Open(List<GalleryBean> galleryBeanList)
    {
        this.galleryBeanList = galleryBeanList;
        // Items must exist before Reposition, and the index property must exist before onCenter is
        // set, because that callback writes CurrentIndex.
        CreateGalleryItemControllerList();
        grid.Reposition();
        SetCurrentIndexRxProperty();
        SetCurrentIndexOnCenter();
        SetActivePanel(true);
        // Close removes the handler again, so only an open gallery closes itself on a scene unload.
        Main.NavigationManager.OnBeforeSceneUnload += Close;
    }

    public void Close()
    {
        MonoSingleton<GameObjectUtil>.Instance.DestroyAllChildren(grid.gameObject);
        SetActivePanel(false);
        Main.NavigationManager.OnBeforeSceneUnload -= Close;
        if(DoAfterClose != null)
        {
            DoAfterClose();
            DoAfterClose = null;
        }
    }

    void CreateGalleryItemControllerList()
    {
        galleryItemControllerList = galleryBeanList.OrderBy(galleryBean => galleryBean.index)
                                                   .Select((galleryBean, index) =>
                                                   {
                                                       var galleryItemController = MonoSingleton<GameObjectUtil>.Instance.AddChild<GalleryItemController>(centerOnChild.gameObject, galleryItemPrefab);
                                                       galleryItemController.Init(galleryBean, index);
                                                       return galleryItemController;
                                                   }).ToList();
    }

    void SetCurrentIndexRxProperty()
    {
        // Each Open disposes the previous property, ending its subscription, before making a new
        // one.
        if(currentIndexRxProperty.IsNotNull())
        {
            currentIndexRxProperty.Dispose();
        }

        currentIndexRxProperty = new ReactiveProperty<int>();
        // ReactiveProperty publishes its current value on subscribe, so the buttons and label are
        // set for index 0 at once. With three items the label shows "1/3" and the left button is
        // hidden.
        currentIndexRxProperty.Subscribe(index => 
        {
            leftButton.gameObject.SetActive(index != 0);
            rightButton.gameObject.SetActive(index != MaxIndex);
            amountLabel.text = string.Format("{0}/{1}", index + 1, MaxIndex + 1);
            SetSureCenterOnChildIsSameIndex(index);
        });
    }

    void SetSureCenterOnChildIsSameIndex(int index)
    {
        if (centerOnChild.centeredObject != null)
        {
            var galleryItemControllerIndex = centerOnChild.centeredObject.GetComponent<GalleryItemController>().Index;
            // When the change came from onCenter, the indices already match and CenterOn is
            // skipped, so only button changes move the scroll.
            if (index != galleryItemControllerIndex)
            {
                var targetItemController = galleryItemControllerList.Find(galleryItemController => galleryItemController.Index == index);
                centerOnChild.CenterOn(targetItemController.transform);
            }
        }
    }

    void SetCurrentIndexOnCenter()
    {
        centerOnChild.onCenter = (centeredObject) =>
        {
            var index = centeredObject.GetComponent<GalleryItemController>().Index;
            CurrentIndex = index;
        };
    }

    void SetActivePanel(bool isActive)
    {
        // A time scale of 0 pauses the game while the gallery is open, and closing resets it to 1.
        Time.timeScale = isActive ? 0 : 1;
        Main.UIManager.SetActiveMainUIPanel(!isActive);
        Main.UIManager.generalRoot.barkPanel.SetActive(!isActive);
        container.SetActive(isActive);
    }
}
