/*
 * Tags a tablet button with the app type that TabletMenuController opens.
 */
using UnityEngine;

public class TabletButton : MonoBehaviour
{
    public TabletButtonType buttonType;
}
