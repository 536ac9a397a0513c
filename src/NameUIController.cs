using PixelCrushers.DialogueSystem;
using UnityEngine;

public class NameUIController : MonoBehaviour
{
    public UILabel label;
    
    // Start is called before the first frame update
    void Start()
    {
        // Reads the name once at start, so a later rename shows only after SetPlayerName is called
        // again.
        SetPlayerName(Main.PlayerManager.Player.PlayerBean.Name);
        
    }

    public void SetPlayerName(string name)
    {
        label.text = name;
        
    }
    
}
