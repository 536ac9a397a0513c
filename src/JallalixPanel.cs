/*
 * Subclasses UIPanel without adding or overriding anything.
 */
using UnityEngine;

public class JallalixPanel : UIPanel
{
}
