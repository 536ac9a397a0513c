/*
 * Holds the visuals of one bacterium. It swaps between a normal and a dead model, picks a random
 * face material on each spawn, switches to a fixed final face with a faster animation near
 * time-up, and plays the click and explosion particles on request.
 */
using System.Collections.Generic;
using UnityEngine;

public class BacteriaView : MonoBehaviour
{
    [SerializeField]
    private GameObject normalModel;

    [SerializeField]
    private GameObject dieModel;

    [SerializeField]
    private MeshRenderer faceRenderer;

    [SerializeField]
    private List<Material> faceMatList;

    [SerializeField]
    private Material finalFaceMat;

    [SerializeField]
    private ParticleSystem clickParticleSystem;

    [SerializeField]
    private ParticleSystem boomParticleSystem;

    public void ChangeActiveModel(bool normal)
    {
        // Resets the animator speed that FinalFace raises to 5, so a reused bacterium animates at
        // its usual pace again.
        this.normalModel.GetComponent<Animator>().speed = 0.65f;
        normalModel.SetActive(normal);
        dieModel.SetActive(!normal);
    }
    public void OffAllModel()
    {
        normalModel.SetActive(false);
        dieModel.SetActive(false);
    }
    public void NormalFace()
    {
        // The int overload of Random.Range excludes the upper bound, so any index from 0 to
        // Count-1 can be picked.
        faceRenderer.material = faceMatList[Random.Range(0, this.faceMatList.Count)];
    }
    public void FinalFace()
    {
        this.normalModel.GetComponent<Animator>().speed = 5f;
        faceRenderer.material = finalFaceMat;
    }
    public void PlayClickParticle()
    {
        clickParticleSystem.Play();
    }
    public void PlayBoomParticle()
    {
        boomParticleSystem.Play();
    }
}
