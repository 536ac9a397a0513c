/*
 * Abstract base for object-type NPC behaviours, adding nothing to NpcBehaviourBase.
 */
using UnityEngine;

public abstract class ObjectNpcBehaviour : NpcBehaviourBase {

}
