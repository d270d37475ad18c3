// Stands in for NGUI's UILabel: a widget with a text.
public class UILabel : UIWidget
{
	public string text = "";
}
