/*
 * Plays the visuals of a dirt spot: particles, plus DOTween shake and color tweens on the mesh
 * layer it is given. SetReadyToWash calls its callback once the shake loops finish, and
 * SetDryDirty hides the dirt particle and fades the layer back to white.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class DirtyObjectView : MonoBehaviour
{
    [SerializeField]
    private int washLoopTime;
    [SerializeField]
    private Color tweenerColor;
    [SerializeField]
    private float washShakeScaleDuration;
    [SerializeField]
    private float washShakeStrength;
    [SerializeField]
    private float washColorDuration;
    [SerializeField]
    private float dryColorDuration;
    
    [SerializeField]
    private GameObject dirtyParticle;
    
    [SerializeField]
    private ParticleSystem cleanParticle;
    
    [SerializeField]
    private ParticleSystem splashParticle;

    public void SetReadyToWash(MeshRenderer mesh,Action onComplete)
    {
        dirtyParticle.SetActive(true);

        mesh.transform.DOShakeScale(washShakeScaleDuration, washShakeStrength, 10, 90, true)
            .SetLoops(washLoopTime).OnComplete(()=>onComplete());
        
        // With Yoyo loops the tint goes to tweenerColor and back every two loops, so an even
        // washLoopTime ends on the starting color and an odd one on tweenerColor.
        mesh.material.DOColor(tweenerColor, washColorDuration).SetLoops(washLoopTime, LoopType.Yoyo);
    }

    public void SetDryDirty(MeshRenderer mesh)
    {
        dirtyParticle.SetActive(false);
        mesh.material.DOColor(Color.white, dryColorDuration);
    }

    public void PlayCleanParticle()
    {
        cleanParticle.Play();
    }

    public void PlaySplashParticle()
    {
        splashParticle.Play();
    }
    
}
