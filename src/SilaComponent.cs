/*
 * Component holding a dialogue-system Location reference; its Start and Update are empty.
 */
using PixelCrushers.DialogueSystem;
using UnityEngine;

public class SilaComponent : MonoBehaviour
{
    public Location location;

    private void Start()
    {
    }

    private void Update()
    {
    }
}
