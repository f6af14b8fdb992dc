/*
 * On Start, finds the hero whose name equals this sprite's sprite name and tints the sprite by the
 * hero's type, 1 through 7. Any other type keeps the current colour but still marks the sprite
 * changed. If no hero matches, nothing changes.
 */
using UnityEngine;

public class CharacterMask : MonoBehaviour {
	private UISprite _sprite;
	// Use this for initialization
	void Start () {
		_sprite	= (UISprite)(this.GetComponent("UISprite"));
		HeroVO vo		= HeroManager.GetInstance().GetHeroByName(_sprite.spriteName);
		if(vo != null) {
			switch(vo.HeroType) {
			case 1:
				_sprite.color	= new Color(1f, 0.38f, 0.38f, 1.0f);
				break;
			case 2:
				_sprite.color	= new Color(0.38f, 0.38f, 1f, 1.0f);
				break;
			case 5:
				_sprite.color	= new Color(1f, 1f, 0.3f, 1.0f);
				break;
			case 3:
				_sprite.color	= new Color(0.2f, 1f, 1f, 1.0f);
				break;
			case 4:
				_sprite.color	= new Color(0f, 0.8f, 0f, 1.0f);
				break;
				
			case 6:
				_sprite.color	= new Color(0.5f, 0.5f, 0.5f, 1.0f);
				break;
			case 7:
				_sprite.color	= new Color(0.64f, 0.25f, 1f, 1.0f);
				break;
			}
			
			_sprite.MarkAsChanged();
		}
	}
}
