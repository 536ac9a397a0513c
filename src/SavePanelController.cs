/*
 * Shows the save indicator for half a second, then hides it; ShowSaveUI starts the coroutine that
 * does this.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SavePanelController : MonoBehaviour
{
    [SerializeField]
    private GameObject saveContainer;

    public void ShowSaveUI()
    {
        StartCoroutine(ShowSave());
    }

    IEnumerator ShowSave()
    {
        saveContainer.SetActive(true);
        yield return new WaitForSeconds(.5f);
        saveContainer.SetActive(false);
    }
}
