/*
 * Lets the player turn and zoom a character preview by touch, and switch the camera framing and
 * the gender model shown. One pointer, tracked by ID from press to release, spins the container
 * about the world Y axis by its horizontal drag distance. A two-finger drag instead changes the
 * camera's field of view, clamped to the range of the current framing. The zoom-in and zoom-out
 * presets set the camera's local position, tilt and field of view, and record which framing is
 * active, which picks the clamp range.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PreviewCharacterController : MonoBehaviour,
                                            IPointerDownHandler,
                                            IDragHandler,
                                            IPointerUpHandler {

    private const string NONE_PATH = "none";
    public PlayerCostume playerCostume;

    public GameObject playerObjectContainer;
    public GameObject maleCharacterObject;
    public GameObject femaleCharacterObject;

    public Camera previewCamera;

    private Vector2 origin = new Vector2();
    private Vector2 lastFramePointer = new Vector2();
    private Vector2 direction = new Vector2();
    private Vector2 smoothDirection = new Vector2();
    private bool touched = false;
    private int pointerID = 0;
    private bool isCameraZoomIn = false;

    public float perspectiveZoomSpeed = 0.5f;
    public float MinPerspectiveZoomOut = 25f;
    public float MaxPerspectiveZoomOut = 50f;
    public float MinPerspectiveZoomIn = 20f;
    public float MaxPerspectiveZoomIn = 33f;

    void Awake() {
        direction = Vector2.zero;
        touched = false;
    }

    /// <summary>
    /// Only the first pointer is captured. Later pointers are ignored until it is released, so a
    /// second finger never takes over rotation.
    /// </summary>
    public void OnPointerDown(PointerEventData data) {
        if (touched == false) {
            touched = true;
            pointerID = data.pointerId;
            origin = data.position;
            lastFramePointer = origin;
        }
    }

    /// <summary>
    /// Pinch example: fingers 200 pixels apart that move to 180 give a difference of 20. At the
    /// default speed of 0.5 this widens the view by 10 degrees, which is then clamped to 20–33 when
    /// zoomed in or 25–50 when zoomed out.
    /// </summary>
    public void OnDrag(PointerEventData data) {
        if (Input.touchCount == 2) {
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);

            Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
            Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

            float prevMagnitude = (touchZeroPrevPos - touchOnePrevPos).magnitude;
            float currentMagnitude = (touchZero.position - touchOne.position).magnitude;

            float difference = prevMagnitude - currentMagnitude;

            previewCamera.fieldOfView += difference * perspectiveZoomSpeed;
            if (isCameraZoomIn) {
                previewCamera.fieldOfView = Mathf.Clamp(previewCamera.fieldOfView, MinPerspectiveZoomIn, MaxPerspectiveZoomIn);
            } else {
                previewCamera.fieldOfView = Mathf.Clamp(previewCamera.fieldOfView, MinPerspectiveZoomOut, MaxPerspectiveZoomOut);
            }
        } else if (data.pointerId == pointerID) {
            var currentPointer = data.position;
            var diffPointer = currentPointer - lastFramePointer;
            direction = diffPointer.normalized;
            // Only horizontal movement sets the angle. direction.x becomes the Y component of the
            // rotation axis, so a leftward drag flips the axis and therefore the turn.
            var speed = Mathf.Abs(diffPointer.x);
            SetRotateByDirectionAndSpeed(direction, speed);
            lastFramePointer = data.position;
        }
    }

    /// <summary>
    /// Releasing any other pointer leaves the captured one active.
    /// </summary>
    public void OnPointerUp(PointerEventData data) {
        if (data.pointerId == pointerID) {
            direction = Vector3.zero;
            touched = false;
        }
    }

    public void SetRotateByDirectionAndSpeed(Vector2 direction, float speed) {
        playerObjectContainer.transform
                             .Rotate(new Vector3(0, direction.x, 0), -speed, Space.World);
    }

    public void TogglePreviewCamera() {
        if (isCameraZoomIn) {
            SetPreviewCameraZoomOut();
        } else {
            SetPreviewCameraZoomIn();
        }
    }

    /// <summary>
    /// Dress-up uses the full-body framing and make-up the close framing; any other type leaves the
    /// camera unchanged.
    /// </summary>
    public void SetDefaultPreviewCamera(CostumeType customType) {
        switch (customType) {
            case CostumeType.DressUp:
                SetPreviewCameraZoomOut();
                break;
            case CostumeType.MakeUp:
                SetPreviewCameraZoomIn();
                break;
        }
    }

    public void SetPreviewCameraZoomIn() {
        isCameraZoomIn = true;
        var localPosition = new Vector3(0, 1.4f, -2.5f);
        var rotation = Quaternion.Euler(new Vector3(15, 0, 0));
        var fieldOfView = 33;
        SetPriviewCamera(localPosition, rotation, fieldOfView);
    }

    public void SetPreviewCameraZoomOut() {
        isCameraZoomIn = false;
        var localPosition = new Vector3(0, 0.05f, -2.5f);
        var rotation = Quaternion.Euler(Vector3.zero);
        var fieldOfView = 50;
        SetPriviewCamera(localPosition, rotation, fieldOfView);
    }

    private void SetPriviewCamera(Vector3 localPosition, Quaternion rotation, int fieldOfView) {
        var cameraTransform = previewCamera.transform;
        cameraTransform.localPosition = localPosition;
        cameraTransform.localRotation = rotation;
        previewCamera.fieldOfView = fieldOfView;
    }

    /// <summary>
    /// Only the other gender's model is hidden. The chosen one is shown and its PlayerCostume
    /// becomes the current one.
    /// </summary>
    public void SetGenderPlayerObject(GenderType gender) {
        GameObject selectGenderObject = null;
        switch (gender) {
            case GenderType.Male:
                selectGenderObject = maleCharacterObject;
                femaleCharacterObject.SetActive(false);
                break;
            case GenderType.Female:
                selectGenderObject = femaleCharacterObject;
                maleCharacterObject.SetActive(false);
                break;
        }
        selectGenderObject.SetActive(true);
        playerCostume = selectGenderObject.GetComponent<PlayerCostume>();
    }
}
