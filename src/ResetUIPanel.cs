/*
 * Hides this object after every scene load, through a handler registered in Start.
 */
using UnityEngine;

public class ResetUIPanel : MonoBehaviour
{
	void Start ()
	{
	    Main.NavigationManager.OnAfterSceneLoaded += (() =>
	    {
	        gameObject.SetActive(false);
	    });
	}
}
