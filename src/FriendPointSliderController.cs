/*
 * Picks the bar by the sign of the friend points and passes the ratio to the matching limit; 0
 * counts as positive and gives an empty positive bar.
 */
using UnityEngine;
public class FriendPointSliderController : MonoBehaviour {

    [SerializeField]
    private FriendPointSliderView view;

    public void Init(int friendPoint) {
        if (friendPoint >= 0) {
            view.DrawPositiveBar((float)friendPoint / MirynConstants.MAX_FRIEND_POINT);
        } else {
            view.DrawNegativeBar((float)friendPoint / MirynConstants.MIN_FRIEND_POINT);
        }
    }
}
