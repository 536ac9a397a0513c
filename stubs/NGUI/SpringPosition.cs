// Stand-in for NGUI's SpringPosition: eases the object's local position toward a target each frame
// and finishes (onFinished) when it is close.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public bool ignoreTimeScale;
    public OnFinished onFinished;

    private void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        Vector3 pos = transform.localPosition;
        float step = 1f - Mathf.Exp(-strength * delta);
        pos += (target - pos) * step;
        bool done = (target - pos).sqrMagnitude < 0.01f;
        transform.localPosition = done ? target : pos;
        if (done)
        {
            enabled = false;
            if (onFinished != null)
            {
                onFinished();
            }
        }
    }

    public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPosition sp = go.GetComponent<SpringPosition>();
        if (sp == null)
        {
            sp = go.AddComponent<SpringPosition>();
        }
        // An onFinished left from an earlier Begin stays set and runs when this move ends, whereas
        // NGUI's Begin clears it.
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }
}
