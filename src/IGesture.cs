/*
 * Declares eight single-method gesture callback interfaces, so a component implements only the
 * gestures it handles; six receive the affected GameObject, while fling and scroll receive their
 * own parameter objects.
 */
using UnityEngine;

public interface IGestureDoubleTab {
    void OnGestureDoubleTap(GameObject go);
}

public interface IGestureDown {
    void OnGestureDown(GameObject go);
}

public interface IGestureFling {
    void OnGestureFling(ParamFlingEvent param);
}

public interface IGestureLongPress {
    void OnGestureLongPress(GameObject go);
}

public interface IGestureScroll {
    void OnGestureScroll(ParamScrollEvent param);
}

public interface IGestureShowPress {
    void OnGestureShowPress(GameObject go);
}

public interface IGestureSingleTapUp {
    void OnGestureSingleTapUp(GameObject go);
}

public interface IGestureUp {
    void OnGestureUp(GameObject go);
}
