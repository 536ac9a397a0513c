/// <summary>
/// Draws one bubble entry with the base drawing, then shows the count as "x" followed by the value,
/// such as x2.
/// </summary>
public class MiniGameGroceryNpcBubbleItemView : MiniGameNpcBubbleItemViewBase
{
	public UILabel labelValue;
	
	public override void Draw(MiniGameNpcBubbleViewBean miniGameNpcBubbleViewBean)
	{
		base.Draw(miniGameNpcBubbleViewBean);
		UpdateValue(miniGameNpcBubbleViewBean.Value);
	}

	public void UpdateValue(int value)
	{
		labelValue.text = "x" + value.ToString();
	}
}
