// The engine's part: lays out the objects that the scene would hold, runs frames, clicks each
// object named on the command line and prints the active objects as a tree.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Lays out every object the scripts expect, in creation order, and drives them through
/// Engine.Frame; Main and the tests both call Build once and then Frames.
/// </summary>
public static class Scene {
	/// <summary>
	/// Three frames after Build let each active behaviour run Start before any click; each argument
	/// then gets a click followed by three more frames.
	/// </summary>
	public static void Main (string[] args) {
		Build ();
		Frames ();
		foreach (string name in args) {
			Find (name).SendMessage ("OnClick");
			Frames ();
		}
		// Roots are objects without a parent, taken in creation order, so the tree starts with
		// PopupParent, DailyNew and EpisodeSelect.
		foreach (GameObject root in GameObject.all.Where (g => g.transform.parent == null).ToArray ()) {
			Print (root.transform, "");
		}
	}

	public static void Frames () {
		for (int i = 0; i < 3; i++) {
			Engine.Frame ();
		}
	}

	public static GameObject Find (string name) {
		// Takes the first object with that name in creation order, inactive ones included; names
		// such as Label or Locked repeat, so only unique names work here.
		return GameObject.all.First (g => g.name == name);
	}

	/// <summary>
	/// Setting parent also appends to the parent's child list, so child order follows creation
	/// order; a null parent leaves a root.
	/// </summary>
	static GameObject Child (Transform parent, string name) {
		GameObject go = new GameObject (name);
		go.transform.parent = parent;
		return go;
	}

	static T Add<T> (Transform parent, string name) where T : Component, new () {
		return Child (parent, name).AddComponent<T> ();
	}

	static UIButton Button (Transform parent, string name, EventDelegate.Callback onClick) {
		UIButton button = Add<UIButton> (parent, name);
		button.onClick.Add (new EventDelegate (onClick));
		return button;
	}

	public static void Build () {
		Child (null, "PopupParent").tag = "PopupParent";
		UISprite badge = Add<UISprite> (null, "DailyNew");
		badge.gameObject.AddComponent<DailyNew> ().label = Add<UILabel> (badge.transform, "Label");
		badge.GetComponent<DailyNew> ().label.text = "NEW";

		EpisodeSelectUI episodeUI = Add<EpisodeSelectUI> (null, "EpisodeSelect");
		// Twelve entries, one per EpisodeData episode; D2 pads the number, so i = 0 gives
		// Episode01 and i = 11 gives Episode12.
		episodeUI.episodeSelectors = new EpisodeSelector[12];
		episodeUI.titles = new string[12];
		for (int i = 0; i < 12; i++) {
			EpisodeSelector entry = Add<EpisodeSelector> (episodeUI.transform, "Episode" + (i + 1).ToString ("D2"));
			entry.episodeNumber = Add<UILabel> (entry.transform, "Number");
			entry.epTitle = Add<UILabel> (entry.transform, "Title");
			entry.episodeInfo = Add<UILabel> (entry.transform, "Info");
			entry.bg = Add<UISprite> (entry.transform, "Bg");
			entry.Unlocked = Child (entry.transform, "Unlocked");
			entry.Locked = Child (entry.transform, "Locked");
			// Price, star icon and lock text sit under Locked, so deactivating Locked drops them
			// from the printed tree.
			entry.price = Add<UILabel> (entry.Locked.transform, "Price");
			entry.starIcon = Add<UISprite> (entry.Locked.transform, "StarIcon");
			entry.lockText = Add<UILabel> (entry.Locked.transform, "LockText");
			episodeUI.episodeSelectors [i] = entry;
			episodeUI.titles [i] = "Maze " + (i + 1);
		}

		StageSelectUI stageUI = Add<StageSelectUI> (null, "StageSelect");
		stageUI.spring = Add<SpringPanel> (stageUI.transform, "Panel");
		stageUI.center = Add<UICenterOnChild> (stageUI.transform, "ScrollGrid");
		// Disabled so Engine.Frame skips its Update, which would center on the first child, Page1,
		// as soon as it ran.
		stageUI.center.enabled = false;
		for (int i = 0; i < 5; i++) {
			Transform page = Child (stageUI.center.transform, "Page" + (i + 1)).transform;
			for (int j = 0; j < 16; j++) {
				// Five pages of sixteen give the 80 stages of EpisodeInfo.star; i = 1, j = 3 gives
				// Stage20. The UILabel sits on the same object because SetMazeInfo writes through
				// GetComponent<UILabel>.
				Add<StageSelect> (page, "Stage" + (i * 16 + j + 1).ToString ("D2")).gameObject.AddComponent<UILabel> ();
			}
		}
		Button (stageUI.transform, "Back", stageUI.BackToEpisodeSelect);
		Button (stageUI.transform, "Shop", stageUI.OpenShop);
		// Inactive, so its behaviours get no Start or Update and Print skips it until the stage
		// screen is shown.
		stageUI.gameObject.SetActive (false);

		DailyQuestUI popup = Add<DailyQuestUI> (null, "DailyQuest");
		popup.closingButton = Button (popup.transform, "Close", () => popup.gameObject.SetActive (false));
		popup.closingTrigger = Add<UIEventTrigger> (popup.transform, "Dim");
		popup.closingTrigger.onClick.Add (new EventDelegate (() => popup.gameObject.SetActive (false)));
		string[] names = { "Easy", "Normal", "Hard", "Hell" };
		popup.buttonGrid = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			UIButton button = Add<UIButton> (popup.transform, names [i]);
			// button is declared inside the loop, so each lambda captures its own button rather
			// than the last one.
			button.onClick.Add (new EventDelegate (() => popup.OnQuestButtonClick (button.gameObject)));
			// Easy keeps its labels on the button itself; the others put them under Unlocked
			// beside a Locked child, matching the paths the tests read.
			Transform face = i == 0 ? button.transform : Child (button.transform, "Unlocked").transform;
			Add<UILabel> (face, "Label");
			Add<UILabel> (Child (face, "star").transform, "text");
			if (i > 0) {
				Child (button.transform, "Locked");
			}
			popup.buttonGrid [i] = button.gameObject;
		}

		GameManager.Instance.episodeUI = episodeUI;
		GameManager.Instance.stageUI = stageUI;
	}

	/// <summary>
	/// Depth-first, two spaces per level; an object whose activeSelf is false is dropped with its
	/// whole subtree.
	/// </summary>
	static void Print (Transform transform, string indent) {
		GameObject go = transform.gameObject;
		if (!go.activeSelf) {
			return;
		}
		string line = indent + go.name;
		UILabel label = go.GetComponent<UILabel> ();
		if (label != null) {
			line += label.enabled ? " \"" + label.text + "\"" : " (label hidden)";
		}
		UISprite sprite = go.GetComponent<UISprite> ();
		if (sprite != null) {
			line += sprite.enabled ? " (sprite shown, alpha " + sprite.color.a + ")" : " (sprite hidden)";
		}
		if (go.GetComponent<SpringPanel> () != null) {
			line += " x=" + transform.localPosition.x;
		}
		UICenterOnChild center = go.GetComponent<UICenterOnChild> ();
		if (center != null && center.centeredObject != null) {
			line += " centered on " + center.centeredObject.name;
		}
		Console.WriteLine (line);
		for (int i = 0; i < transform.childCount; i++) {
			Print (transform.GetChild (i), indent + "  ");
		}
	}
}
