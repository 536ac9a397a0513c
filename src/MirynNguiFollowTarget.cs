using PixelCrushers.DialogueSystem.NGUI;

/// <summary>
/// The game's own name for the Dialogue System's NGUI follow target: keeps a bubble on the UI over
/// its world target.
/// </summary>
public class MirynNguiFollowTarget : NGUIFollowTarget
{
}
