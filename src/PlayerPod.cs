/// <summary>
/// Holds the player's data; PlayerManager makes one at Init with an empty PlayerBean.
/// </summary>
public class PlayerPod
{
    public PlayerBean PlayerBean { get; set; }
}
