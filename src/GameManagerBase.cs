/*
 * Base class whose pause flag subclasses may override.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class GameManagerBase : MonoBehaviour
{
    public virtual bool IsGamePaused {get;set;}
}
