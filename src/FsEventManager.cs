/*
 * Shows one particle effect at a clicked or dragged position. The effect is created from a prefab
 * as a child of this object on first use, and both show methods restart that same instance.
 * DebugMarker instead adds a new red-tinted copy on every call and keeps no reference to it.
 */
using UnityEngine;

public class FsEventManager : MonoBehaviour
{
    public GameObject pointerEfxPref;
    private GameObject pointerEfx;
    private bool isInited;

    private void Init()
    {
        this.pointerEfx = MonoSingleton<GameObjectUtil>.Instance.AddChild(this.gameObject, this.pointerEfxPref);
        this.isInited = true;
    }

    public void ShowClickPosition(Vector3 pos)
    {
        if (!this.isInited)
            this.Init();
        var particleSystem = this.pointerEfx.GetComponent<ParticleSystem>();
        // Clear before Play restarts the effect from empty, so a new position doesn't keep old
        // particles.
        particleSystem.Clear();
        particleSystem.Play();
        this.pointerEfx.transform.position = pos;
    }
    public void ShowDragPosition(Vector3 pos)
    {
        if (!this.isInited)
            this.Init();
        var particleSystem = this.pointerEfx.GetComponent<ParticleSystem>();
        particleSystem.Clear();
        particleSystem.Play();
        this.pointerEfx.transform.position = pos;
    }

    public void DebugMarker (Vector3 pos)
    {
        var p = MonoSingleton<GameObjectUtil>.Instance.AddChild(this.gameObject, this.pointerEfxPref);
        p.GetComponent<Renderer>().material.color = Color.red;
        p.transform.position = pos;
    }
}
