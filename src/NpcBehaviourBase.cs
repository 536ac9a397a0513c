/*
 * Root MonoBehaviour for NPC behaviours, each of which supplies its own Execute action.
 */
using UnityEngine;

public abstract class NpcBehaviourBase : MonoBehaviour {

  public abstract void Execute();
}
