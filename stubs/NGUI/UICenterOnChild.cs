// Stand-in for NGUI's UICenterOnChild: which child of a scroll view is centred; centring happens at
// once (no spring), then onCenter and onFinished run.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public OnCenterCallback onCenter;
    public SpringPanel.OnFinished onFinished;

    private GameObject mCenteredObject;

    public GameObject centeredObject
    {
        get { return mCenteredObject; }
    }

    /// <summary>Registers with the scroll view above and centres on the first active child.</summary>
    private void OnEnable()
    {
        UIScrollView scrollView = GetComponentInParent<UIScrollView>();
        if (scrollView != null)
        {
            scrollView.centerOnChild = this;
        }
        Recenter();
    }

    /// <summary>Keeps the centred child if it is still an active child, else takes the first active one.</summary>
    public void Recenter()
    {
        if (mCenteredObject != null && mCenteredObject.activeSelf && mCenteredObject.transform.parent == transform)
        {
            return;
        }
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.gameObject.activeSelf)
            {
                CenterOn(child);
                return;
            }
        }
    }

    public void CenterOn(Transform target)
    {
        mCenteredObject = target != null ? target.gameObject : null;
        if (onCenter != null && mCenteredObject != null)
        {
            onCenter(mCenteredObject);
        }
        if (onFinished != null)
        {
            onFinished();
        }
    }
}
