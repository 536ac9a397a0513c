/*
 * Holds news and billboard entries loaded from JSON. Map must run afterwards to parse the update
 * date and index both lists by title.
 */
using System.Collections.Generic;
using System.Globalization;
using System;
using System.Linq;
using UnityEngine;

public class NewsPod
{
    public string updateDateStr;
    public DateTime UpdateDate { get; private set;}
    public Dictionary<string,GalleryBean> NewsDict { get; private set;}
    public Dictionary<string,GalleryBean> BillboardDict { get; private set;}
    
    public List<GalleryBean> news;
    public List<GalleryBean> billboard;

    public void Map()
    {
        MapUpdateDate();
        // ToDictionary throws if two entries share a title.
        NewsDict = news.ToDictionary(news => news.title);
        BillboardDict = billboard.ToDictionary(billboard => billboard.title);
    }

    private void MapUpdateDate()
    {
        string updateDateFormat = "yyyy/MM/dd HH:mm:ss";
        CultureInfo provider = CultureInfo.InvariantCulture;
        // ParseExact throws FormatException unless the text matches this pattern exactly.
        UpdateDate = DateTime.ParseExact(updateDateStr, updateDateFormat, provider);
    }
}
