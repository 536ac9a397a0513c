// Stand-in for DOTween's Ease, LoopType and AxisConstraint enums and its callback delegates.
namespace DG.Tweening
{
    /// <summary>
    /// Easing names; Linear is linear, the In*, Out* and InOut* families all run as quadratic curves.
    /// </summary>
    public enum Ease
    {
        Unset, Linear,
        InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo,
        InCirc, OutCirc, InOutCirc, InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack,
        InBounce, OutBounce, InOutBounce
    }

    /// <summary>
    /// Restart starts each loop from the beginning; Yoyo runs every other loop backwards (Incremental runs as Restart).
    /// </summary>
    public enum LoopType
    {
        Restart, Yoyo, Incremental
    }

    public enum AxisConstraint
    {
        None, X, Y, Z
    }

    public delegate void TweenCallback();

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}
