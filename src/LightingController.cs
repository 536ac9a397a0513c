/*
 * A component whose only member is a reference to a light group object, assignable in the Unity
 * Inspector.
 */
using UnityEngine;

public class LightingController : MonoBehaviour {

  #region Public Fields

  public GameObject lightGroup;

  #endregion Public Fields
}
