/*
 * Gallery entry with one image URL per language. ImageUrl returns the TH URL only when the
 * language is exactly "th" and the EN URL otherwise. texture2D caches the downloaded image.
 */
using System;
using UnityEngine;

[Serializable]
public class GalleryBean
{
    public string title;
    public string imageUrlTH;
    public string imageUrlEN;
    public int index;
    public Texture2D texture2D;

    public string ImageUrl()
    {
        if(Main.LocalizationManager.CurrentLanguage == "th")
        {
            return imageUrlTH;
        }

        return imageUrlEN;
    }
}
