/*
 * Sets a label to a localized string chosen by the hero type of the sibling "CharacterSprite",
 * finding the hero by that sprite's name, and then leaves the label fully transparent.
 */
using UnityEngine;





public class CharacterTypeLabel : MonoBehaviour {






	private UILabel _label;


	// Use this for initialization
	void Start () {

		_label = GetComponent(typeof(UILabel)) as UILabel;


		HeroVO heroVO;
		UISprite charSprite = (transform.parent.FindChild("CharacterSprite").GetComponent(typeof(UISprite)) as UISprite);
		
		heroVO =  HeroManager.GetInstance().GetHeroByName(charSprite.spriteName); 
		if (heroVO != null) {
			// Each type from 1 to 7 has its own LangManager string id. Any other type collapses
			// this object to zero scale. If no hero matches the sprite name, the label text is
			// left unchanged.
			switch (heroVO.HeroType) {
			case 1:
				_label.text = LangManager.GetInstance().GetString(26);
				
				break;
			case 2:
				_label.text = LangManager.GetInstance().GetString(25);
				
				break;
			case 5:
				_label.text = LangManager.GetInstance().GetString(27);
				
				break;
			case 3:
				
				_label.text = LangManager.GetInstance().GetString(23);
				
				break;
			case 4:
				_label.text = LangManager.GetInstance().GetString(24);
				break;
				
			case 6:
				
				_label.text = LangManager.GetInstance().GetString(28);
				break;
			case 7:
				_label.text = LangManager.GetInstance().GetString(29);
				break;
			default:
				transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
				break;
			}
		}


		
		// Runs whether or not a hero was found, so the label always starts invisible.
		_label.alpha = 0.0f;
	}
}
