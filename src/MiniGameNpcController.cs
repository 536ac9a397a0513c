/*
 * Base for mini-game NPCs, giving subclasses an inspector-set reference to the NPC's bubble view
 * controller.
 */
using UnityEngine;

public class MiniGameNpcController : MonoBehaviour
{
    [SerializeField]
    protected MiniGameNpcBubbleViewController miniGameNpcBubbleViewController;
}
