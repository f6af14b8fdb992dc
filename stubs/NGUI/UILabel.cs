// Stand-in for NGUI's UILabel: a widget holding text and its font.
public class UILabel : UIWidget {
	public string text = "";
	public UIFont font;
}
