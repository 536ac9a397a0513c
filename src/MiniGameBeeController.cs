/*
 * Moves the bee between its rest spot, one of the three flower groups and the customer's flower by
 * forwarding to the bee view. At Start it passes the customer flower's position to the view.
 * MoveToFlowerGroup maps each of Red, Blue and Yellow to that group's transform and a Unity color.
 * The callbacks run when the view's flight completes.
 */
using UnityEngine;

public class MiniGameBeeController : MonoBehaviour
{
    [SerializeField]
    private MiniGameFlowerBeeView beeView;
    [SerializeField]
    private Transform redFlowerTransform;
    [SerializeField]
    private Transform yellowFlowerTransform;
    [SerializeField]
    private Transform blueFlowerTransform;
    [SerializeField]
    private Transform customerFlowerTransform;

    private void Start()
    {
        // The position is copied once here, so moving the customer flower transform afterwards
        // does not change where the bee flies.
        beeView.customerFlowerPosition = customerFlowerTransform.position;
    }

    public void MoveToNormalPosition()
    {
        beeView.TweenToNormal();
    }

    public void MoveToCustomerFLower(System.Action OnFinishSendColor)
    {
        beeView.TweenToFlowerCustomer(OnFinishSendColor);
    }

    public void MoveToFlowerGroup(MiniGameFlowerColorType color, System.Action OnGetColor)
    {
        Vector3 flowerPosition;
        Color targetColor;
        switch (color)
        {
            case MiniGameFlowerColorType.Red:
                flowerPosition = redFlowerTransform.position;
                targetColor = Color.red;
                break;
            case MiniGameFlowerColorType.Blue:
                flowerPosition = blueFlowerTransform.position;
                targetColor = Color.blue;
                break;
            case MiniGameFlowerColorType.Yellow:
                flowerPosition = yellowFlowerTransform.position;
                targetColor = Color.yellow;
                break;
            // Any other color, white included, has no flower group and throws.
            default:
                throw new System.ArgumentOutOfRangeException("color", "Invalid Color");
        }

        beeView.TweenToFlowerGroup(flowerPosition, targetColor, OnGetColor);
    }

}
