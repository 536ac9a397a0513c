/*
 * Cleans one dirt spot in layers through drag input, with OnDragging routing each drag by the
 * toilet controller's current tool. The cleaner sets isReadyToWash and starts the view's wet
 * animation, whose end calls SetDryDirty to clear the flag. While the spot is wet, brush drag
 * distance builds up. Each time it passes deltaDragGoal, the front MeshRenderer of dirtyStateList
 * is hidden and removed and the next one shown. Once none remain, a point is scored and the object
 * is destroyed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class DirtyObjectController : MonoBehaviour,IDragable
{
    [SerializeField]
    private float deltaDragGoal;
    [SerializeField]
    private List<MeshRenderer> dirtyStateList;
    [SerializeField]
    private DirtyObjectView dirtyObjectView;
    
    private bool isReadyToWash = false;
    private float deltaDrag = 0;
    
    public void OnDragging(Vector2 delta)
    {
        switch (MonoInstance<MiniGameToiletController>.Instance.ToolType)
        {
            case MiniGameToiletToolType.LiquidCleaner:
                DraggingLiquidCleaner();
                break;
            case MiniGameToiletToolType.ToiletBrush:
                DraggingToiletBrush(delta);
                break;
        }
    }

    public void DraggingLiquidCleaner()
    {
        if (!isReadyToWash)
        {
            dirtyObjectView.PlaySplashParticle();
            SetReadyToWash();
        }
    }

    public void DraggingToiletBrush(Vector2 delta)
    {
        if (isReadyToWash)
        {
            // Drag length is measured as |x| + |y|, so a delta of (3, -4) adds 7; progress is kept
            // when the spot dries and only a wash resets it.
            deltaDrag += Mathf.Abs(delta.x) + Mathf.Abs(delta.y);
            if (deltaDrag > deltaDragGoal)
            {
                Washed();
            }
        }
    }
    
    private void Washed()
    {
        // Each layer takes a drag goal of its own.
        deltaDrag = 0;
        if (dirtyStateList.IsNotNullOrEmpty())
        {
            MeshRenderer meshRenderer = GetFirstMesh();
            meshRenderer.gameObject.SetActive(false);
            dirtyStateList.Remove(meshRenderer);
            if(dirtyStateList.IsNullOrEmpty())
            {
                Death();
            }    
            else
            {
                GetFirstMesh().gameObject.SetActive(true);
            }
        }
    }

    private void Death()
    {
        MonoInstance<MiniGameToiletController>.Instance.AddScore();
        
        dirtyObjectView.PlayCleanParticle();
        MonoInstance<CoroutineUtil>.Instance.Wait(1f, x =>
        {
           Destroy(gameObject);
        });
    }

    private void SetReadyToWash()
    {
        isReadyToWash = true;
        // SetDryDirty is handed to the view as the callback for the end of the wet animation.
        dirtyObjectView.SetReadyToWash(GetFirstMesh(), SetDryDirty);
    }

    private void SetDryDirty()
    {
        isReadyToWash = false;
        // The last layer can be washed off before the wet shake ends; then no layer is left to dry.
        if (dirtyStateList.IsNotNullOrEmpty())
        {
            dirtyObjectView.SetDryDirty(GetFirstMesh());
        }
    }

    private MeshRenderer GetFirstMesh()
    {
        return dirtyStateList.First();
    }
}
