/*
 * Exception built from the inner exception's message, appended to a note that the SceneFader
 * prefab path is wrong.
 */
using System;
using UnityEngine;

public class SceneFaderPrefabIsNotExistException : Exception {
    public SceneFaderPrefabIsNotExistException(Exception e) : base("SceneFader prefab isn't exist, please define corrected path, " + e.Message) { }
}
