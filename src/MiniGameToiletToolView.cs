/*
 * Shows the model for the chosen tool and hides the other, so exactly one of brush and bottle is
 * active after a valid call.
 */
using System;
using UnityEngine;

public class MiniGameToiletToolView : MonoBehaviour
{
    [SerializeField]
    private GameObject brush;
    [SerializeField]
    private GameObject cleaningLiquidBottle;


    public void SetToolToShow(MiniGameToiletToolType miniGameToiletToolType)
    {
        GameObject toShow;
        GameObject toHide;

        switch (miniGameToiletToolType)
        {
            case MiniGameToiletToolType.LiquidCleaner:
                toShow = cleaningLiquidBottle;
                toHide = brush;
                break;
            
            case MiniGameToiletToolType.ToiletBrush:
                toShow = brush;
                toHide = cleaningLiquidBottle;
                break;
            
            default:
                // An unknown tool value throws before either object is touched.
                throw new ArgumentOutOfRangeException();
        }
        
        toShow.SetActive(true);
        toHide.SetActive(false);
    }
}
