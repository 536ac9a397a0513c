/*
 * Opens the news gallery with every news item, records the pod's update date as the last check
 * date, and hides the notification badge.
 */
using System.Linq;
using UnityEngine;

public class NewsPanelController : MonoBehaviour
{
    [SerializeField]
    GalleryPanelController galleryPanelController;

    [SerializeField]
    GameObject notificationGameObject;

    public void Init()
    {

        NewsManager newsManager = Main.NewsManager;
        NewsPod newsPod = newsManager.NewsPod;
        newsManager.LastNewsCheckDate = newsPod.UpdateDate;
        galleryPanelController.Open(newsPod.NewsDict.Values.ToList());
        notificationGameObject.SetActive(false);
    }
}
