/*
 * Tests the chapter view's character card and the hero stat formulas. The card tests boot the main
 * scene, trigger card actions and step frames through Host. They then check the sprite's scale and
 * colour, the focus dots, the card's pose and its labels. The formula tests call HeroVO methods
 * directly or by reflection, and the chance test seeds UnityEngine.Random so that its hit counts
 * repeat.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CharacterTests {

	/// <summary>
	/// Path of the card under the 2D UI root; the sprite, mask, labels, KO and AttackTarget lookups
	/// are paths below it.
	/// </summary>
	const string Card = "UI2DRoot/ChapterView/CharacterCard";

	static T Part<T>(string path) where T : Component {
		return TypedInput.Find(path).GetComponent(typeof(T)) as T;
	}

	/// <summary>
	/// Keeps only direct children of the card named exactly "FocusDot(Clone)", in child order, so
	/// dots[0] is the first such child.
	/// </summary>
	static List<Transform> Dots(Transform card) {
		List<Transform> dots = new List<Transform>();
		for (int i = 0; i < card.childCount; i++) {
			if (card.GetChild(i).name == "FocusDot(Clone)") dots.Add(card.GetChild(i));
		}
		return dots;
	}

	[Fact]
	public void TheCardShowsItsHeroAndEveryActionRestoresIt() {
		TestGame.BootMain();
		UIManager.GetInstance().ShowView(UIManager.VIEW_CHAPTER);
		TestGame.Run("wait 2.2");
		CharacterAction action = Part<CharacterAction>(Card);
		Transform card = action.transform;
		UISprite sprite = Part<UISprite>(Card + "/CharacterSprite");
		Assert.Equal("RGBA(1, 0.38, 0.38, 1)", Part<UISprite>(Card + "/CharacterMask").color.ToString());
		Assert.Equal("火系", Part<UILabel>(Card + "/CharacterTypeLabel").text);

		// One step after the scale-big action, four dots exist and the sprite is at 1.1.
		action.TriggerAction(CharacterAction.ACTION_TYPE_SCALE_BIG);
		Host.Step();
		List<Transform> dots = Dots(card);
		Assert.Equal(4, dots.Count);
		Assert.Equal("(1.1, 1.1, 1.1)", sprite.transform.localScale.ToString());
		Host.Step(40);
		// The first dot has gone up the left edge and turned right along the top.
		Assert.Equal(99f, dots[0].localPosition.y);
		Assert.True(dots[0].localPosition.x > 0);
		// One step after the scale-normal action, every dot is gone and the sprite is back at
		// scale 1.
		action.TriggerAction(CharacterAction.ACTION_TYPE_SCALE_NORMAL);
		Host.Step();
		Assert.Empty(Dots(card));
		Assert.Equal("(1, 1, 1)", sprite.transform.localScale.ToString());

		// Three steps into the attack action, the card is already tilted about z.
		action.TriggerAction(CharacterAction.ACTION_TYPE_ATTACK);
		Host.Step(3);
		Assert.NotEqual(0f, card.localEulerAngles.z);
		// Each of these bare action numbers, run for 12 steps, must leave the card at zero
		// position and rotation. The first pass also shows that the attack tilt was undone.
		foreach (int type in new int[] { 3, 4, 6, 8, 9 }) {
			action.TriggerAction(type);
			Host.Step(12);
			Assert.Equal("(0, 0, 0)", card.localPosition.ToString());
			Assert.Equal("(0, 0, 0)", card.localEulerAngles.ToString());
		}

		// No step follows this action, so the dark sprite, the KO at scale 1 and the hidden
		// AttackTarget must all be set during the call itself.
		action.TriggerAction(CharacterAction.ACTION_TYPE_DEAD);
		Assert.Equal("RGBA(0.1, 0.1, 0.1, 1)", sprite.color.ToString());
		Assert.Equal("(1, 1, 1)", TypedInput.Find(Card + "/KO").transform.localScale.ToString());
		Assert.Equal("(0, 0, 0)", TypedInput.Find(Card + "/AttackTarget").transform.localScale.ToString());

		// A hero of a type with no name hides the label of a card that shows it.
		HeroVO hero = HeroManager.GetInstance().GetHeroByName(sprite.spriteName);
		hero.HeroType = 9;
		GameObject copy = Object.Instantiate(card.gameObject) as GameObject;
		Host.Step();
		// Put back before the assertion, so a failing assertion still leaves the shared hero at
		// type 1.
		hero.HeroType = 1;
		Assert.Equal("(0, 0, 0)", copy.transform.FindChild("CharacterTypeLabel").localScale.ToString());
	}

	[Fact]
	public void TheCardsHeroFollowsTheFormulasOfItsComments() {
		TestGame.BootMain();
		HeroVO hero = HeroManager.GetInstance().GetHeroByName(Part<UISprite>(Card + "/CharacterSprite").spriteName);
		Assert.Equal(1, hero.HeroType);
		hero.LifeBase = 100;
		hero.LifeFactor = 10;
		hero.LifeFactorLevel = 1;
		// 210 fits (100 + 10 × (5 − 1)) × 1.5. The theory's 15 = 10 × 1.5 and 21 = (10 + 2 × 2) ×
		// 1.5 fit the same form.
		Assert.Equal(210, hero.GetLifeCount(5));
		hero.CritRate = 0.1f;
		hero.CritFactor = 0.01f;
		hero.CritFactorLevel = 1;
		// 0.12 = 0.1 + 0.01 × (3 − 1), compared to 4 decimal places.
		Assert.Equal(0.12f, hero.GetCriticalRate(3), 4);
		hero.SputteringAmt = 0.9f;
		hero.SputteringFactor = 0.1f;
		// 1.4 = 0.9 + 0.1 × 5: with SputteringFactorLevel not set, growth counts over all five
		// levels.
		Assert.Equal(1.4f, hero.GetSputteringAmt(5), 4);
	}

	[Theory]
	[InlineData("GetLifeCount", 15, 15, 21)]
	[InlineData("GetAttackMin", 10, 10, 14)]
	[InlineData("GetAttackMax", 20, 20, 24)]
	[InlineData("GetCriticalRate", 0.1, 0.1, 0.14)]
	[InlineData("GetVampireAmt", 0.1, 0.1, 0.14)]
	[InlineData("GetSputteringAmt", 0.1, 0.1, 0.14)]
	[InlineData("GetDodgeAmt", 0.1, 0.1, 0.14)]
	[InlineData("GetAttackSuperimposedAmt", 10, 10, 14)]
	[InlineData("GetHealAmt", 10, 10, 14)]
	[InlineData("GetAttackPlusAmt", 10, 10, 14)]
	[InlineData("GetProtectionAmt", 0.1, 0.1, 0.14)]
	public void GrowthStartsAfterItsFactorLevel(string formula, double below, double at, double above) {
		// Base 10 (0.1), factor 2 (0.02) from level 3; DodgeAmt is not the dodge base.
		HeroVO h = new HeroVO { LifeBase = 10, LifeFactor = 2, LifeFactorLevel = 3, AttackRangeMin = 10, AttackRangeMax = 20,
			AttackFactor = 2, AttackFactorLevel = 3, CritRate = .1f, CritFactor = .02f, CritFactorLevel = 3,
			VampireAmt = .1f, VampireFactor = .02f, VampireFactorLevel = 3, SputteringAmt = .1f, SputteringFactor = .02f,
			SputteringFactorLevel = 3, DodgeRate = .1f, DodgeAmt = .5f, DodgeFactor = .02f, DodgeFactorLevel = 3,
			AttackSuperimposedAmt = 10, AttackSuperimposedFactor = 2, AttackSuperimposedFactorLevel = 3,
			HealAmt = 10, HealFactor = 2, HealFactorLevel = 3, AttackPlusAmt = 10, AttackPlusFactor = 2, AttackPlusFactorLevel = 3,
			ProtectionPercent = .1f, ProtectionFactor = .02f, ProtectionFactorLevel = 3 };
		// Each row expects levels 2 and 3 to give the base, and level 5 to add two factor steps:
		// 10 + 2 × 2 = 14, or 0.1 + 0.02 × 2 = 0.14. The method is found by name and invoked with
		// the level. Its result is widened to double and compared to 4 places, so float results
		// such as 0.14f pass.
		double[] expected = { below, at, above };
		int[] levels = { 2, 3, 5 };
		for (int i = 0; i < 3; i++) {
			Assert.Equal(expected[i], System.Convert.ToDouble(typeof(HeroVO).GetMethod(formula).Invoke(h, new object[] { levels[i] })), 4);
		}
	}

	[Theory]
	[InlineData("crit", 0, 2, 0)]
	[InlineData("crit", 1, 0.5, 0)]
	[InlineData("crit", 0.999, 2, 200)]
	[InlineData("dodge", 0, 0, 0)]
	[InlineData("dodge", 1, 0, 200)]
	[InlineData("sputtering", -0.5, 0, 0)]
	[InlineData("sputtering", 1.5, 0, 200)]
	public void ChancesKeepTheirBounds(string stat, float rate, float amt, int hits) {
		// The fixed seed makes the 200 draws the same on every run, so exact hit counts can be
		// asserted. In the rows, a rate of 0 or below never hits, while 1.5 and 0.999 hit all 200
		// times. The crit row with amount 0.5 expects no call to return 0.5, even at rate 1.
		UnityEngine.Random.seed = 7;
		HeroVO h = new HeroVO { CritRate = rate, CritAmt = amt, DodgeRate = rate, SputteringAmt = rate, SputteringFactor = 1 };
		int n = 0;
		for (int i = 0; i < 200; i++) {
			// The nested conditional picks the stat. For sputtering, only a result of exactly 1
			// counts as a hit.
			if (stat == "crit" ? h.GetCriticalAmt(5) == amt : stat == "dodge" ? h.Dodge(5) : h.GetSputteringAmt(5) == 1) {
				n++;
			}
		}
		Assert.Equal(hits, n);
	}
}
