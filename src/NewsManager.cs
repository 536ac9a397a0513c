/*
 * Downloads a news description as JSON, turns it into a NewsPod and then fetches images for its
 * billboard and news entries. Start first loads localized default images from Resources and only
 * then starts the download. On success the parsed pod replaces any previous one. Billboard images
 * always load, and news images load only when the pod's update date is later than the stored
 * last-check date. On failure a pod built from the default lists with a default date is used
 * instead. The last-check date lives as a string in a Dialogue System Lua variable, and callers
 * that need the pod can wait on WaitFinishNewsPodSetupObservable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using PixelCrushers.DialogueSystem;
using UniRx;
using UnityEngine;
using System.Globalization;


public class NewsManager : MonoBehaviour
{
    /// <summary>
    /// Shared by the stored last-check date and the default pod date, always with the invariant
    /// culture so the text round-trips whatever the device locale.
    /// </summary>
    public const string DATE_FORMAT = "yyyy/MM/dd HH:mm:ss";
    const string LAST_NEWS_CHECK_DATE_KEY = "newsLastCheckDate";
    const string URL_NEWS = "https://cdn.example/data/news_v2.json";

    const string URI_NEWS_DATA = "data/news_v2.json";
    const string PATH_DEFAULT_NEWS = "News/News/";
    const string PATH_DEFAULT_BILLBOARD = "News/BillBoard/";

    public NewsPod NewsPod { get; private set; }

    public System.DateTime LastNewsCheckDate
    {
        get
        {

            var timeStampStr = DialogueLua.GetVariable(LAST_NEWS_CHECK_DATE_KEY).AsString;
            // If the variable is missing or doesn't match the format exactly, the result stays
            // default(DateTime), so any real pod date counts as newer.
            System.DateTime.TryParseExact(timeStampStr, DATE_FORMAT, CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var timeStamp);
            return timeStamp;
        }
        set
        {
            var timeStampStr = value.ToString(DATE_FORMAT, CultureInfo.InvariantCulture);
            DialogueLua.SetVariable(LAST_NEWS_CHECK_DATE_KEY, timeStampStr);
        }
    }

    /// <summary>
    /// Strict comparison, so equal dates mean there is no update.
    /// </summary>
    public bool HasUpdateNews => NewsPod.UpdateDate > LastNewsCheckDate;

    public List<GalleryBean> defaultNewList;
    public List<GalleryBean> defaultBillBoardList;

    /// <summary>
    /// Each path is base folder, current language, then a fixed file name; index matches list
    /// position 0 to 3.
    /// </summary>
    public void SetDefaultNewsBean()
    {
        this.defaultNewList = new List<GalleryBean> {
            new GalleryBean { title = "pcr1", index = 0 , texture2D =  Resources.Load<Texture2D>(PATH_DEFAULT_NEWS + Main.LocalizationManager.CurrentLanguage + "/News01") },
            new GalleryBean { title = "pcr2", index = 1, texture2D = Resources.Load<Texture2D>(PATH_DEFAULT_NEWS + Main.LocalizationManager.CurrentLanguage + "/News02") },
            new GalleryBean { title = "pcr3", index = 2, texture2D = Resources.Load<Texture2D>(PATH_DEFAULT_NEWS + Main.LocalizationManager.CurrentLanguage + "/News03") },
            new GalleryBean { title = "pcr4", index = 3, texture2D = Resources.Load<Texture2D>(PATH_DEFAULT_NEWS + Main.LocalizationManager.CurrentLanguage + "/News04") },
        };
        this.defaultBillBoardList = new List<GalleryBean> {
            new GalleryBean { title = "pcr1", index = 0 , texture2D =  Resources.Load<Texture2D>(PATH_DEFAULT_BILLBOARD + Main.LocalizationManager.CurrentLanguage + "/News01") },
            new GalleryBean { title = "pcr2", index = 1, texture2D = Resources.Load<Texture2D>(PATH_DEFAULT_BILLBOARD + Main.LocalizationManager.CurrentLanguage + "/News02") },
            new GalleryBean { title = "pcr3", index = 2, texture2D = Resources.Load<Texture2D>(PATH_DEFAULT_BILLBOARD + Main.LocalizationManager.CurrentLanguage + "/News03") },
            new GalleryBean { title = "pcr4", index = 3, texture2D = Resources.Load<Texture2D>(PATH_DEFAULT_BILLBOARD + Main.LocalizationManager.CurrentLanguage + "/News04") },
        };
    }

    void Start()
    {
        this.SetDefaultNewsBean();
        // Defaults must exist before the download starts, because the error path builds the pod
        // from these lists.
        this.CheckDownloadImage();
    }



    public void CheckDownloadImage()
    {
        // Timeout sits after Retry, so it bounds all attempts together rather than each one.
        ObservableWWW
            .GetWWW(URL_NEWS)
            .Retry(3) // max retry count is 3. 
            .Timeout(MirynConstants.defaultTimeoutTimeSpan) // throws TimeoutException, it is Observable<WWW> Timeout(this IObservable<WWW>, TimeSpan) extension
            .Subscribe(
                onNext: (www) =>
                {
                    this.UpdatePodAndLoadImage(www.text);
                    return;
                },
                onError: (ex) =>
                {
                    Debug.LogError(ex);

                    // The default date is default(DateTime), so HasUpdateNews stays false whatever
                    // the stored date.
                    SetDefaultPod();
                    this.NewsPod.Map();
                })
            .AddTo(this);
    }

    public UniRx.IObservable<NewsPod> WaitFinishNewsPodSetupObservable()
        => Observable.FromMicroCoroutine(this.WaitFinishNewsPodSetup).Select(x => this.NewsPod);

    IEnumerator WaitFinishNewsPodSetup()
    {

        // Polls once per frame; the observable emits once either path of CheckDownloadImage has
        // assigned the pod.
        while (this.NewsPod.IsNull())
        {
            yield return null;
        }
        yield break;
    }

    private void SetDefaultPod()
    {
        var dateStr = default(System.DateTime).ToString(DATE_FORMAT, System.Globalization.CultureInfo.InvariantCulture); ;

        this.NewsPod = new NewsPod
        {
            updateDateStr = dateStr,
            news = this.defaultNewList,
            billboard = this.defaultBillBoardList
        };
    }

    private void UpdatePodAndLoadImage(string data)
    {
        this.NewsPod = JsonUtility.FromJson<NewsPod>(data);
        // Map runs before the loaders, which read BillboardDict and NewsDict from the pod.
        this.NewsPod.Map();

        this.LoadImageToBillBoard();

        if (this.HasUpdateNews)
        {
            this.LoadImageToNews();
        }
    }

    public void LoadImageToNews()
    {
        foreach (var newsData in this.NewsPod.NewsDict.Values)
        {
            // One request per entry; texture2D stays as it was until the image arrives, and a
            // failed entry only logs and keeps it.
            ObservableWWW
            .GetWWW(newsData.ImageUrl())
            .Retry(3)
            .Timeout(MirynConstants.defaultTimeoutTimeSpan)
            .Subscribe(
                onNext: (www) => { newsData.texture2D = this.CreateTextureFromWWW(www); },
                onError: (ex) => { Debug.LogError(ex); })
            .AddTo(this);
        }
    }

    public void LoadImageToBillBoard()
    {
        foreach (var billboardData in this.NewsPod.BillboardDict.Values)
        {
            ObservableWWW
            .GetWWW(billboardData.ImageUrl())
            .Retry(3)
            .Timeout(MirynConstants.defaultTimeoutTimeSpan)
            .Subscribe(
                onNext: (www) => { billboardData.texture2D = this.CreateTextureFromWWW(www); },
                onError: (ex) => { Debug.LogError(ex); })
            .AddTo(this);
        }
    }

    Texture2D CreateTextureFromWWW(WWW www)
    {
        // Start size is a placeholder; LoadImageIntoTexture resizes the texture to the downloaded
        // image.
        var texture = new Texture2D(4, 4, TextureFormat.ARGB32, false);
        www.LoadImageIntoTexture(texture);
        return texture;
    }

    public GalleryBean GetRandomBillboard()
    {
        var items = this.NewsPod.BillboardDict.Values.ToList<GalleryBean>();
        // The integer Random.Range excludes its upper bound, so with four items the index is 0 to
        // 3; an empty dictionary gives 0 and the indexer throws.
        return items[UnityEngine.Random.Range(0, items.Count)];
    }

    public GalleryBean GetRandomDefaultBillboard()
    {
        // Draws from the bundled list only, whatever the download did.
        var items = this.defaultBillBoardList;
        return items[UnityEngine.Random.Range(0, items.Count)];
    }

}
