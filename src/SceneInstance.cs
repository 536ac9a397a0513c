/*
 * Generic base for per-scene controllers. The inherited init hook calls the scene's own Init.
 * Every scene change goes through a fade: the navigation manager is marked as fading until the
 * fader finishes, then any caller callback runs, then the actual load, unload or reload. The class
 * also recolours emissive objects and plays background music.
 */
using System;
using System.Collections.Generic;
using ProjectMiryn.SceneInstance;
using UnityEngine;

/// <summary>
/// Scene instance.
/// The only class used in the instance of scene on hierarchy.
/// Define specific controller for each scene
/// </summary>
public abstract class SceneInstance<T> : SceneInstanceBase<T> where T : MonoBehaviour
{
    public AudioClip audioClipBGM;

    public abstract void Init();

    #region ISceneInstance

    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor, so new controllers get
    /// the tag automatically.
    /// </summary>
    private void Reset()
    {
        tag = "SceneController";
    }

    protected override void OnInit()
    {
        // The subclass Init runs before the base class's own init step.
        Init();
        base.OnInit();
    }

    public void LoadRootScene(SceneType scene, Action fadeFinishedCallback = null)
    {
        DoLoadScene(() => { Main.NavigationManager.LoadRootScene(scene); }, fadeFinishedCallback);
    }

    public void LoadScene(SceneType scene)
    {
        LoadScene(scene, null);
    }

    public void LoadScene(SceneType scene, Action fadeFinishedCallback)
    {
        DoLoadScene(() => { Main.NavigationManager.LoadScene(scene); }, fadeFinishedCallback);
    }

    public void UnloadScene(Action fadeFinishedCallback = null)
    {
        DoLoadScene(Main.NavigationManager.UnlodScene, fadeFinishedCallback);
    }

    public void ReloadScene(Action fadeFinishedCallback = null)
    {
        DoLoadScene(Main.NavigationManager.ReloadScene, fadeFinishedCallback);
    }

    /// <summary>
    /// Changes the material ambient.
    /// </summary>
    /// <param name="objectList">List of input</param>
    /// <param name="color">Color should output to material.</param>
    public void ChangeMaterialAmbient(List<GameObject> objectList, Color color)
    {
        // Every object in the list must carry a Renderer. Reading materials returns the renderer's
        // own instances, so only this object's copy changes. Objects without the glow shader get
        // their materials written back unchanged.
        objectList.ForEach(obj =>
        {
            var materials = obj.GetComponent<Renderer>().materials;
            var materialList = new List<Material>(materials);
            var mk = materialList.Find(x => x.shader.name == "MK/MKGlow/Emission/Diffuse");
            if (mk)
            {
                mk.name = "Instance";
                mk.SetColor("_MKGlowTexColor", color);
                mk.SetFloat("_MKGlowTexStrength", 1);
                mk.SetFloat("_Emission", 0.3f);
            }

            obj.GetComponent<Renderer>().materials = materialList.ToArray();
        });
    }

    public virtual void PlayBgm()
    {
        if (audioClipBGM != null)
            Main.JallalixSoundManager.PlayMusic(audioClipBGM);
    }

    #endregion

    private void DoLoadScene(Action navigationAction, Action fadeFinishedAction = null)
    {
        Main.NavigationManager.IsSceneFading = true;
        ShowSceneFader(() =>
        {
            Main.NavigationManager.IsSceneFading = false;

            // The caller's callback runs before the navigation call, at a point where
            // IsSceneFading is already false.
            if (fadeFinishedAction.IsNotNull())
                fadeFinishedAction();

            navigationAction();
        });
    }
}
