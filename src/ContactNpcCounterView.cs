/*
 * Writes the friend count over the maximum into the counter label, for example 5/12.
 */
using UnityEngine;
public class ContactNpcCounterView : MonoBehaviour {

    [SerializeField]
    private UILabel counterLabel;

    public void SetCount(int friendCount, int maxNpc) {
        counterLabel.text = $"{friendCount}/{maxNpc}";
    }
}
