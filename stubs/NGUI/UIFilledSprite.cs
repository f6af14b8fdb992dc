// Stand-in for NGUI's UIFilledSprite: a sprite drawn partly filled (0..1).
public class UIFilledSprite : UISprite {
	public float fillAmount { get; set; } = 1;
}
