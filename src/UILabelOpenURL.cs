/*
 * On click, opens the link under the last touch point on the label, if there is one.
 */
using UnityEngine;

public class UILabelOpenURL : MonoBehaviour
{
	[SerializeField] UILabel label;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = (_) => { OpenUrl(); };
    }

    void OpenUrl()
	{
		string url = label.GetUrlAtPosition(UICamera.lastWorldPosition);
		Debug.Log("open url: " + url);
        if (url.IsNotNullOrEmpty())
		{
			Application.OpenURL(url);
        }
	}
}
