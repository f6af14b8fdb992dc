// Stand-in for NGUI's UISlicedSprite: a sprite drawn with nine slices.
public class UISlicedSprite : UISprite {
}
