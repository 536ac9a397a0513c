using System.Linq;
using UnityEngine;

public class MiniGameTimeboxController : MonoBehaviour
{
    [SerializeField]
    MiniGameTimeboxView miniGameTimeboxView;

    public string CurrentTimeBoxText { get; private set; }

    public void UpdateTimeView(float time)
    {
        // The format gives at least two digits on each side, so 5.3f becomes "05.30" and is shown
        // as "05:30", seconds then hundredths; the dot is kept whatever the device's locale.
        var text = time.ToString("00.00", System.Globalization.CultureInfo.InvariantCulture);
        var splitText = text.Split('.');
        var firstValue = splitText.First();
        var secondText = splitText.Last();
        CurrentTimeBoxText = string.Format("{0}:{1}", firstValue, secondText);
        miniGameTimeboxView.TimeboxText = CurrentTimeBoxText;
    }
}
