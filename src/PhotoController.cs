/*
 * Builds the photo album panel. Init spawns one PhotoCell per photo in the location pod, shows the
 * panel while hiding the main UI and bark panel, and registers OnBack for scene unload. OnBack
 * reverses all of this: it hides the panel, destroys the cells and unregisters. OpenAndShowPhoto
 * draws the album first when it isn't drawn, then opens the big view of the matching photo with
 * its reveal animation.
 */
using System.Linq;
using UnityEngine;

public class PhotoController : MonoBehaviour
{
    [SerializeField]
    GameObject container;
    [SerializeField]
    UIGrid grid;
    [SerializeField]
    PhotoCell cellPref;
    [SerializeField]
    UIButton backButton;
    [SerializeField]
    BigPhotoController bigPhotoCtrl;
    [SerializeField]
    UIScrollView scrollView;
    bool isDraw;

    void Start()
    {
        EventDelegate.Add(backButton.onClick, OnBack);
    }

    /// <summary>
    /// Each call adds a new cell per photo and an OnBeforeSceneUnload handler that OnBack removes,
    /// so it is guarded by isDraw in OpenAndShowPhoto.
    /// </summary>
    public void Init()
    {
        var photoList = Main.LocationManager.LocationPod.PhotoDict.Values.ToList<LocationBean>();
        photoList.ForEach(x => { Draw(x); });
        grid.enabled = true;
        SetActivePanel(true);
        isDraw = true;
        // Any big photo left open from before is closed, so the album always opens on the grid.
        bigPhotoCtrl.CloseBigPhoto();
        // Clears scroll momentum left over from the last time the panel was used.
        scrollView.currentMomentum = Vector3.zero;
        Main.NavigationManager.OnBeforeSceneUnload += OnBack;
    }

    void Draw(LocationBean photo)
    {
        PhotoCell obj = MonoSingleton<GameObjectUtil>.Instance.AddChild<PhotoCell>(grid.gameObject, cellPref);
        // Only available photos get a click handler, so locked photos can't be enlarged.
        if (photo.IsAvailable)
        {
            UIEventListener.Get(obj.gameObject).onClick = x =>
            {
                bigPhotoCtrl.Show(photo);
            };
        }
        obj.Init(photo);
    }

    private void OnBack()
    {
        SetActivePanel(false);
        MonoSingleton<GameObjectUtil>.Instance.DestroyAllChildren(grid.gameObject);
        isDraw = false;
        Main.NavigationManager.OnBeforeSceneUnload -= OnBack;
    }

    void SetActivePanel(bool isActive)
    {
        // The main UI and the bark panel are always set opposite to the album container, so they
        // are hidden while the album shows.
        Main.UIManager.SetActiveMainUIPanel(!isActive);
        Main.UIManager.generalRoot.barkPanel.SetActive(!isActive);
        container.SetActive(isActive);
    }

    public void OpenAndShowPhoto(LocationBean photoData)
    {
        if (!isDraw) Init();
        // Cells are matched by photo Name. When no cell matches, Find returns null and nothing
        // opens.
        Transform cellTransform = grid.GetChildList().Find(x => x.GetComponent<PhotoCell>().photoData.Name == photoData.Name);
        if (cellTransform)
        {
            bigPhotoCtrl.Show(cellTransform.GetComponent<PhotoCell>().photoData, true);
        }
    }
}
