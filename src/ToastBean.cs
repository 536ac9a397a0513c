/// <summary>
/// Read-only pair of icon type and formatted message for one queued toast.
/// </summary>
public class ToastBean
{
    public ToastBean(ToastIconType iconType, string message)
    {
        IconType = iconType;
        Message = message;
    }

    public ToastIconType IconType { get; private set; }

    public string Message { get; private set; }
}
