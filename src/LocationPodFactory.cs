/*
 * Converts Dialogue System locations to beans through LocationBeanFactory, keeping order, and
 * builds a LocationPod from them. Errors from either step propagate to the caller.
 */
using System.Collections.Generic;
using System.Linq;
using PixelCrushers.DialogueSystem;
using UnityEngine;

public class LocationPodFactory : MonoBehaviour {
  #region Public Methods

  public static LocationPod Create(List<Location> locationList) {
    var locationBeanList = locationList.Select(LocationBeanFactory.Create)
                                       .ToList();

    return new LocationPod(locationBeanList);
  }

  #endregion Public Methods
}
