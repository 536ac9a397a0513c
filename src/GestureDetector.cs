/*
 * Turns presses of mouse button 0 on this object's collider into gesture messages, broadcast to
 * this object and its children. EventDown raycasts at the press point and claims the gesture in go
 * only when this widget is hit at its own raycast depth and no hit widget has a greater depth.
 * While go is set, Update fires show press, scroll and long press from timers and distances, and
 * on release fires up and then fling or a counted tap. ClearFlag resets per-press state after
 * every release. Counted taps are resolved later as single or double when the double-tap timer
 * runs out.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class GestureDetector : MonoBehaviour
{
	/// <summary>
	/// Member names are sent as message names through ToString, so renaming one changes which
	/// receiver methods get called.
	/// </summary>
	private enum MethodName
	{
		OnGestureDown,
		OnGestureShowPress,
		OnGestureSingleTapUp,
		OnGestureDoubleTap,
		OnGestureScroll,
		OnGestureLongPress,
		OnGestureFling,
		OnGestureUp,
	}

	private const float SHOWPRESS_TIME = 0.1f;
	private const float LONGPRESS_TIME = 0.2f;
	private const float DOUBLE_TAP_TIME = 0.3f;
	/// <summary>
	/// These are not const because Start multiplies them by ScreenUtil.Dpi once; at a factor of 2,
	/// scrolling needs 40 and a fling needs 200.
	/// </summary>
	private float SCROLL_DISTANCE = 20;
	private float FLING_DISTANCE = 100;

	private GameObject go;
	private Camera uiCam;
	private Vector3 oldMousePos;
	private Vector3 mouseDownPosition;
	/// <summary>
	/// Set only on press, so at release it still holds the press position for the fling distance
	/// test.
	/// </summary>
	private Vector3 lastMousePos;
	private float startTime;
	private float deltaPos;

	/// <summary>
	/// Counts seconds while taps are pending; each extra tap pulls it back by 0.15.
	/// </summary>
	private float doubleTapTime;
	private int tapCount;

	private bool isScroll;
	private bool isShowPressTime;
	private bool isLongPress;

	private JallalixWidget widget;
	private BoxCollider mCollider;

	private void Awake()
	{
		widget = GetComponent<JallalixWidget>();
		mCollider = GetComponent<BoxCollider>();
	}

	void Start()
	{
		SCROLL_DISTANCE *= ScreenUtil.Dpi;
		FLING_DISTANCE *= ScreenUtil.Dpi;

		uiCam = UICamera.mainCamera;
		// Sizes the collider to the widget so the press raycast can hit anywhere over it.
		mCollider.size = new Vector3(widget.localSize.x, widget.localSize.y);
	}
	
	void Update ()
	{
		if(InputUtil.GetMouseButtonDown(0))
		{
            oldMousePos = InputUtil.MousePosition();
			lastMousePos = oldMousePos;
			EventDown();
        }
		
		if (go)
		{
			if(InputUtil.GetMouseButton(0))
			{
				// This is movement since the previous frame, because oldMousePos is refreshed at
				// the end of each held frame; scrolling starts only when a single frame's move
				// exceeds SCROLL_DISTANCE.
				deltaPos = Vector3.Distance(oldMousePos, InputUtil.MousePosition());
				float deltaTime = Time.time - startTime;

				if (deltaTime > SHOWPRESS_TIME)
				{
					EventShowPress();
				}

				if (deltaPos > SCROLL_DISTANCE)
				{
					isScroll = true;
				}

				// isScroll stays latched until release, so a scroll message goes out on every
				// frame with movement; a long press that already fired blocks them.
				if (isScroll && deltaPos > 0 && !isLongPress)
				{
					EventScroll();
				}

				// Fires only if no scroll has started yet, and EventLongPress sends it at most
				// once per press.
				if (deltaTime > LONGPRESS_TIME && !isScroll)
				{
					EventLongPress();
				}

				oldMousePos = InputUtil.MousePosition();
			}

			if (InputUtil.GetMouseButtonUp(0))
			{
				// 不管三七二十一 先调用
				EventUp();

				// 最后一次move的位置距离第一次下压的位置的距离
				float lastDeltaPos = Vector3.Distance(lastMousePos, InputUtil.MousePosition());

				// A fling takes precedence over a tap. A press that scrolled or long-pressed but
				// ended less than FLING_DISTANCE from the press point counts as neither.
				if (lastDeltaPos >= FLING_DISTANCE && !isLongPress)
				{
					EventFling();
				}
				else if(!isScroll && !isLongPress)
				{
					tapCount += 1;

					if (tapCount > 1)
					{
						// Example: first tap at 0 s and second at 0.2 s leave the timer near 0.05,
						// so resolution waits about 0.25 s more and a third tap can still join.
						doubleTapTime -= .15f;
					}
				}

				// 清除标记位
				ClearFlag();
			}
		}

		// Runs even when go is null, so pending taps still resolve after the release.
		if (tapCount > 0)
		{
			doubleTapTime += Time.deltaTime;

			if (doubleTapTime >= DOUBLE_TAP_TIME)
			{
				CalculateSingleOrDoubleTap();
			}
		}
	}

	private float GetDeltaPosition()
	{
		return Vector3.Distance(oldMousePos, InputUtil.MousePosition());
	}

	private void ClearFlag()
	{
		isScroll = false;
		isLongPress = false;
		isShowPressTime = false;
		go = null;
	}

	private void CalculateSingleOrDoubleTap()
	{
		if (tapCount > 1)
		{
			EventDoubleTap();
		}
		else
		{
			EventSingleTapUp();
		}

		doubleTapTime = 0;
		tapCount = 0;
    }

	private void EventDown()
	{
		mouseDownPosition = InputUtil.MousePosition();
		startTime = Time.time;

		float maxDistance = 10;
		int raycastDepth = GetComponent<UIWidget>().raycastDepth;

		Ray ray = uiCam.ScreenPointToRay(mouseDownPosition);
		RaycastHit[] hits = Physics.RaycastAll(ray, maxDistance);
		
		foreach (RaycastHit hit in hits)
		{
			UIWidget widget = hit.collider.gameObject.GetComponent<UIWidget>();
			if(widget.IsNull())
				continue;

			// A hit with a greater raycastDepth cancels the claim and stops the loop, whether it
			// comes before or after this object's own hit.
			if (widget.gameObject == gameObject && widget.raycastDepth == raycastDepth)
			{
				go = widget.gameObject;
			}
			else if (widget.raycastDepth > raycastDepth)
			{
				go = null;
				break;
			}
		}

		if (go)
		{
			BroadcastMessage(MethodName.OnGestureDown.ToString(), go, SendMessageOptions.DontRequireReceiver);
		}
	}

	private void EventUp()
	{
		BroadcastMessage(MethodName.OnGestureUp.ToString(), go, SendMessageOptions.DontRequireReceiver);
	}

	private void EventShowPress()
	{
		if (!isShowPressTime)
		{
			isShowPressTime = true;
			BroadcastMessage(MethodName.OnGestureShowPress.ToString(), go, SendMessageOptions.DontRequireReceiver);
		}
	}

	private void EventSingleTapUp()
	{
		// go is cleared on release, before the tap is resolved; a tap is only counted on this object.
		BroadcastMessage(MethodName.OnGestureSingleTapUp.ToString(), gameObject, SendMessageOptions.DontRequireReceiver);
	}

	private void EventScroll()
	{
		// The offset is measured from the press point, so receivers get the total drag so far, not
		// the per-frame move.
		float deltaX = InputUtil.MousePosition().x - mouseDownPosition.x;
		float deltaY = InputUtil.MousePosition().y - mouseDownPosition.y;
		var param = new ParamScrollEvent(go, new Vector2(deltaX, deltaY));
		BroadcastMessage(MethodName.OnGestureScroll.ToString(), param, SendMessageOptions.DontRequireReceiver);
	}

	private void EventLongPress()
	{
		if (!isLongPress)
		{
			isLongPress = true;
			BroadcastMessage(MethodName.OnGestureLongPress.ToString(), go, SendMessageOptions.DontRequireReceiver);
		}
	}

	private void EventFling()
	{
		// The press-to-release offset over the press-to-release time.
		float deltaTime = Time.time - startTime;
		float deltaX = InputUtil.MousePosition().x - mouseDownPosition.x;
		float deltaY = InputUtil.MousePosition().y - mouseDownPosition.y;

		Vector2 velocity = new Vector2(deltaX / deltaTime, deltaY / deltaTime);
		Vector2 distance = new Vector2(Mathf.Abs(deltaX), Mathf.Abs(deltaY));

		var param = new ParamFlingEvent(go, distance, mouseDownPosition, InputUtil.MousePosition(), velocity);
		BroadcastMessage(MethodName.OnGestureFling.ToString(), param, SendMessageOptions.DontRequireReceiver);
	}

	private void EventDoubleTap()
	{
		BroadcastMessage(MethodName.OnGestureDoubleTap.ToString(), gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
