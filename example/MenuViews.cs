/*
 * Builds the main, about and store views as UIPanels under the given root and returns each for
 * ExampleScenes to store in UIManager. The buttons are SceneKit image buttons whose behaviour is
 * the extra component type, most of them also with UIButtonSplash. The main view holds an options
 * object whose checkboxes report to it by method name.
 */
using System;
using UnityEngine;

/// <summary>
/// The main, about and store views, each a UIPanel under the UI root.
/// </summary>
public static class MenuViews {

	public static UIPanel MainMenu(GameObject root) {
		UIPanel view = SceneKit.Panel("MainView", root);
		GameObject go = view.gameObject;
		SceneKit.Button("NewGameButton", go, typeof(NewGameButton), typeof(UIButtonSplash));
		SceneKit.Button("ContinueButton", go, typeof(ContinueButton), typeof(UIButtonSplash));
		SceneKit.Button("StoreButton", go, typeof(StoreButton), typeof(UIButtonSplash));
		SceneKit.Button("AboutButton", go, typeof(AboutButton), typeof(UIButtonSplash));

		// The checkboxes and back button exist before OptionsPanel is added to their parent.
		GameObject options = SceneKit.Obj("OptionsPanel", go);
		Checkbox(options, "MagicEffectCheckbox", "OnActivateMagic");
		Checkbox(options, "BGMCheckbox", "OnActivateBGM");
		Checkbox(options, "SECheckbox", "OnActivateSE");
		SceneKit.Button("OptionsBackButton", options, typeof(OptionsBackButton));
		options.AddComponent(typeof(OptionsPanel));
		return view;
	}

	static void Checkbox(GameObject options, string name, string functionName) {
		// Each checkbox sends to the options object, which gets OptionsPanel, naming the method to
		// call.
		UICheckbox checkbox = SceneKit.Get<UICheckbox>(SceneKit.Obj(name, options, typeof(UICheckbox)));
		checkbox.eventReceiver = options;
		checkbox.functionName = functionName;
	}

	public static UIPanel About(GameObject root) {
		UIPanel view = SceneKit.Panel("AboutView", root);
		// The text rolls up through the clip window of its panel.
		UIPanel text = SceneKit.Panel("TextPanel", view.gameObject);
		// An NGUI clip range: centre 0,0, size 560 by 600.
		text.clipRange = new Vector4(0, 0, 560, 600);
		// ScreenText.Show prints this panel's y while the about view is current.
		SceneKit.Label("AboutLabel", text.gameObject, "Swap gems to line up three or more. Every line turns its tiles gold; turn every tile gold to clear the stage.", typeof(AutoScrollLabel));
		SceneKit.Button("AboutBackButton", view.gameObject, typeof(AboutBackButton), typeof(UIButtonSplash));
		return view;
	}

	public static UIPanel Store(GameObject root) {
		UIPanel view = SceneKit.Panel("StoreView", root);
		// Same name and script as the game view's corn label, so both show the count.
		SceneKit.Label("Corns-Label", view.gameObject, "0", typeof(CornsLabel));
		// Fifteen buttons, each named by its type, so click paths read like
		// "UI2DRoot/StoreView/StoreBackButton".
		foreach (Type t in new Type[] { typeof(Purchase2000Corns), typeof(Purchase5000Corns), typeof(Purchase12000Corns),
				typeof(Purchase21000Corns), typeof(Purchase32000Corns), typeof(Purchase45000Corns), typeof(Purchase99999Corns),
				typeof(Purchase2Minutes), typeof(Purchase5Minutes), typeof(PurchaseFullPackage), typeof(PurchaseiAD),
				typeof(PurchaseRestoreButton), typeof(StoreEnableButton), typeof(StoreRemoveIADButton), typeof(StoreBackButton) }) {
			SceneKit.Button(t.Name, view.gameObject, t);
		}
		return view;
	}
}
