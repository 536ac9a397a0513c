/*
 * Clicking saves, passing true, and then quits the application.
 */
using UnityEngine;

public class ExitButton : MonoBehaviour {

    void OnClick () {
        Main.SaveManager.Save(true);
        Application.Quit();
    }
}
