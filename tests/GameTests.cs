/*
 * Checks the game scripts against the scene Scene.Build lays out: save round trips, the daily
 * badge and popup, episode entries, stage paging, the shop and episode purchase. The static
 * constructor builds that scene once, so all tests share its objects and the DataManager
 * singleton. Most tests begin with Player, which overwrites stars, locks and clear times, reshows
 * the popup and runs frames so the scripts refresh. Click imitates a tap and then runs the same
 * three frames.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scene as the example lays it out; the engine stand-in keeps it in static lists, so the tests
// share it and run one at a time in this class.
public class GameTests {
	/// <summary>
	/// save.txt is deleted before anything reads it, so the shared DataManager starts from defaults
	/// rather than from an earlier run's file.
	/// </summary>
	static GameTests () {
		File.Delete ("save.txt");
		Scene.Build ();
		Scene.Frames ();
	}

	static EpisodeInfo[] Episodes {
		get { return DataManager.Instance.episodeData.data; }
	}

	static DailyQuestData Daily {
		get { return DataManager.Instance.dailyData; }
	}

	// Every episode locked but the first, each episode's first stars stages starred, each
	// difficulty played hoursAgo hours ago, and the popup shown.
	static void Player (int stars, double hoursAgo, params int[] cleared) {
		for (int i = 0; i < Episodes.Length; i++) {
			Episodes [i].opened = i == 0;
			for (int s = 0; s < 80; s++) {
				// For example Player(3, 30, 4) stars the first three stages of every episode and
				// all 80 of episode index 4.
				Episodes [i].star [s] = s < stars || Array.IndexOf (cleared, i) >= 0 ? 1 : 0;
			}
		}
		for (int d = 0; d < 4; d++) {
			// 30 hours ago is past the one-day wait, so CanQuestPlay holds; 1 hour ago leaves
			// about 23 hours.
			Daily.clearTime [d] = DateTime.Now.AddHours (-hoursAgo);
			Daily.timeString [d] = Daily.clearTime [d].ToString ();
		}
		Scene.Find ("DailyQuest").SetActive (true);
		Scene.Frames ();
	}

	static string Text (string name, string path) {
		return Scene.Find (name).transform.FindChild (path).GetComponent<UILabel> ().text;
	}

	static void Click (string name) {
		Scene.Find (name).SendMessage ("OnClick");
		Scene.Frames ();
	}

	[Fact]
	public void EpisodeIsClearedOnlyWithEveryStageStarred () {
		EpisodeInfo episode = new EpisodeInfo ();
		Array.Fill (episode.star, 2);
		Assert.True (episode.Cleared ());
		episode.star [40] = 0;
		Assert.False (episode.Cleared ());
	}

	[Fact]
	public void SaveTxtKeepsThePlayersData () {
		File.Delete ("save.txt");
		EpisodeInfo[] fresh = new DataManager ().episodeData.data;
		Assert.True (fresh [0].opened && !fresh [1].opened);
		Player (3, 30, 4);
		Episodes [4].opened = true;
		// StartDailyQuest sets Hard's clear time to now; it round-trips through DateTime.ToString
		// and TryParse, which drops fractions of a second, hence the two-second range below.
		Singleton<DailyQuestManager>.Instance.StartDailyQuest (DIFFICULTY.HARD);
		DataManager.Instance.SaveAllData ();
		DataManager loaded = new DataManager ();
		Assert.True (loaded.episodeData.data [4].opened && loaded.episodeData.data [4].Cleared ());
		Assert.False (loaded.episodeData.data [5].opened);
		Assert.Equal (Episodes [2].star, loaded.episodeData.data [2].star);
		Assert.InRange ((DateTime.Now - loaded.dailyData.clearTime [2]).TotalSeconds, 0, 2);
		Assert.True (loaded.dailyData.CanQuestPlay (1) && loaded.dailyData.LoadDone);
	}

	[Fact]
	public void BadgeShowsWhileAnUnlockedDifficultyCanBePlayed () {
		GameObject badge = Scene.Find ("DailyNew");
		Player (0, 30);
		Assert.True (badge.GetComponent<UISprite> ().enabled && badge.GetComponent<DailyNew> ().label.enabled);
		// Only Easy is played just now: the assertion expects the badge off although the other
		// three were played 30 hours ago, since no episode is cleared to unlock them.
		Daily.clearTime [0] = DateTime.Now;
		Scene.Frames ();
		Assert.False (badge.GetComponent<UISprite> ().enabled || badge.GetComponent<DailyNew> ().label.enabled);
		Player (0, 1, 2);
		// With episode index 2 cleared, Normal's clear time two days back is expected to show the
		// badge again.
		Daily.clearTime [1] = DateTime.Now.AddDays (-2);
		Scene.Frames ();
		Assert.True (badge.GetComponent<UISprite> ().enabled);
	}

	[Fact]
	public void PopupShowsLockedPlayableAndWaitingDifficulties () {
		Player (0, 30, 2, 7);
		Daily.clearTime [0] = DateTime.Now.AddHours (-1);
		Scene.Frames ();
		// One hour ago leaves 24h minus 1h minus a few milliseconds, about 22:59:59, so the hours
		// are 22 and the minutes 59.
		Assert.Matches ("^22:59:[0-9]{2}$", Text ("Easy", "Label"));
		Assert.Equal ("NORMAL", Text ("Normal", "Unlocked/Label"));
		Assert.Equal ("+11", Text ("Normal", "Unlocked/star/text"));
		Assert.True (Scene.Find ("Hard").transform.FindChild ("Unlocked").gameObject.activeSelf);
		Assert.True (Scene.Find ("Hell").transform.FindChild ("Locked").gameObject.activeSelf);
		Assert.False (Scene.Find ("Hell").transform.FindChild ("Unlocked").gameObject.activeSelf);
	}

	[Fact]
	public void StartingAQuestSavesItAndKeepsThePopupOpen () {
		Player (0, 30, 2);
		File.Delete ("save.txt");
		// With only episode index 2 cleared, Hard is expected to be locked, so clicking it saves
		// nothing.
		Click ("Hard");
		Assert.False (File.Exists ("save.txt"));
		Click ("Normal");
		Assert.Matches ("^23:59:[0-9]{2}$", Text ("Normal", "Unlocked/Label"));
		Assert.InRange ((DateTime.Now - new DataManager ().dailyData.clearTime [1]).TotalSeconds, 0, 2);
		string saved = File.ReadAllText ("save.txt");
		Click ("Normal");
		Assert.Equal (saved, File.ReadAllText ("save.txt"));
		Click ("Close");
		Click ("Dim");
		Assert.True (Scene.Find ("DailyQuest").activeSelf);
	}

	[Fact]
	public void EpisodeEntryShowsNumberStarsAndLock () {
		Player (0, 30, 0);
		Episodes [1].opened = true;
		Array.Fill (Episodes [1].star, 1, 0, 5);
		// Start already ran during the static constructor's frames, so init is called directly to
		// redraw with the new stars.
		GameManager.Instance.episodeUI.init ();
		Assert.Equal ("Episode 01", Text ("Episode01", "Number"));
		Assert.Equal ("80/80", Text ("Episode01", "Info"));
		Assert.Equal (0.9f, Scene.Find ("Episode01").GetComponent<EpisodeSelector> ().bg.color.a);
		Assert.Equal ("5/80", Text ("Episode02", "Info"));
		Assert.Equal (0.6f, Scene.Find ("Episode02").GetComponent<EpisodeSelector> ().bg.color.a);
		EpisodeSelector premium = Scene.Find ("Episode12").GetComponent<EpisodeSelector> ();
		Assert.Equal ("Premium 02", premium.episodeNumber.text);
		Assert.True (premium.IsLocked && premium.Locked.activeSelf);
		Assert.Equal (0x3d / 255f, premium.bg.color.r);
	}

	[Fact]
	public void StageScreenOpensOnThePageOfTheFirstUnstarredStage () {
		StageSelectUI stages = GameManager.Instance.stageUI;
		Player (20, 30);
		stages.init (1);
		Scene.Frames ();
		// SetMazeInfo writes the maze number and one asterisk per star: maze 20 with 1 star gives
		// "20 *".
		Assert.Equal ("20 *", Scene.Find ("Stage20").GetComponent<UILabel> ().text);
		// The first unstarred stage is 21, on page 2; the expected x values fit 960 per page, -960
		// here and -3840 for page 5 when all 80 are starred.
		Assert.Equal (-960f, stages.spring.transform.localPosition.x);
		Assert.Equal ("Page2", stages.center.centeredObject.name);
		Player (80, 30);
		stages.init (1);
		Scene.Frames ();
		Assert.Equal (-3840f, stages.spring.transform.localPosition.x);
		Assert.Equal ("Page5", stages.center.centeredObject.name);
	}

	[Fact]
	public void ShopOpensUnderPopupParentOnlyWhenConnected () {
		Transform parent = GameObject.FindGameObjectWithTag ("PopupParent").transform;
		// Instantiate appends each clone to the parent's children, so a new shop lands at index
		// count.
		int count = parent.childCount;
		Net_ST.I.connected = false;
		GameManager.Instance.stageUI.OpenShop ();
		Assert.Equal (count, parent.childCount);
		Net_ST.I.connected = true;
		GameManager.Instance.stageUI.OpenShop ();
		Assert.Equal ("PopupShopLite(Clone)", parent.GetChild (count).gameObject.name);
		Assert.Equal (5, parent.GetChild (count).gameObject.layer);
	}

	[Fact]
	public void ClickingAnOpenedEpisodeShowsItsStagesAndBackReturns () {
		Player (0, 30);
		GameManager.Instance.ShowEpisodeSelectUI (true);
		Click ("Episode01");
		Assert.False (GameManager.Instance.episodeUI.gameObject.activeSelf);
		Assert.True (GameManager.Instance.stageUI.gameObject.activeSelf);
		Click ("Back");
		Assert.True (GameManager.Instance.episodeUI.gameObject.activeSelf);
		Assert.False (GameManager.Instance.stageUI.gameObject.activeSelf);
	}

	[Fact]
	public void LockedEpisodeOpensOnlyWhenTheServerAddsIt () {
		Player (0, 30);
		GameManager.Instance.ShowEpisodeSelectUI (true);
		GameManager.Instance.ShowStageSelectUI (false);
		GameManager.Instance.episodeUI.init ();
		// Episode index 3 is locked, so the click is expected to leave the stage screen hidden and
		// wait on the server.
		Click ("Episode04");
		Assert.False (GameManager.Instance.stageUI.gameObject.activeSelf);
		Assert.False (Episodes [3].opened);
		// Receive hands the message to the handler BuyEpisode last stored; a fresh DataManager
		// reads save.txt, so the opened flag must have been saved.
		Net_ST.I.Receive (MSG_TYPE.INVEN_ADD, new MSG_paser ());
		Assert.True (new DataManager ().episodeData.data [3].opened);
		Assert.False (Scene.Find ("Episode04").GetComponent<EpisodeSelector> ().IsLocked);
	}
}
