// Stand-in for NGUI's UIWidgetContainer: the base of grids, tables, toggles and progress bars.
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}
