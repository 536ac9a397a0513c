/*
 * Singleton front end for Unity's Resources folder. A missing asset gives null from LoadResource
 * and an empty list from LoadResourceAll.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class LoadResourceUtil : MonoSingleton<LoadResourceUtil>
{
    public T LoadResource<T>(string path) where T : UnityEngine.Object
    {
        return Resources.Load<T>(path);
    }

    public List<T> LoadResourceAll<T>(string path) where T : UnityEngine.Object
    {
        return Resources.LoadAll<T>(path)
            .ToList();
    }
}
