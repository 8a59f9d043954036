using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The player's data, kept in save.txt: a line per episode (1 or 0 for opened, then the stars of
/// its stages), then a line per daily difficulty (its clear time).
/// </summary>
public class DataManager : Singleton<DataManager> {
	public EpisodeData episodeData = new EpisodeData ();
	public DailyQuestData dailyData = new DailyQuestData ();

	static string SavePath {
		get { return Path.Combine (Application.persistentDataPath, "save.txt"); }
	}

	public DataManager () {
		if (File.Exists (SavePath)) {
			string[] lines = File.ReadAllLines (SavePath);
			for (int i = 0; i < episodeData.data.Length; i++) {
				int[] values = lines [i].Split (' ').Select (int.Parse).ToArray ();
				episodeData.data [i].opened = values [0] == 1;
				Array.Copy (values, 1, episodeData.data [i].star, 0, episodeData.data [i].star.Length);
			}
			for (int d = 0; d < dailyData.timeString.Length; d++) {
				dailyData.timeString [d] = lines [episodeData.data.Length + d];
				DateTime.TryParse (dailyData.timeString [d], out dailyData.clearTime [d]);
			}
		} else {
			episodeData.data [0].opened = true;
		}
		dailyData.LoadDone = true;
	}

	public void SaveAllData () {
		var lines = episodeData.data.Select (e => (e.opened ? "1 " : "0 ") + string.Join (" ", e.star));
		File.WriteAllLines (SavePath, lines.Concat (dailyData.timeString));
	}
}

/// <summary>
/// Ten episodes, then two premium ones.
/// </summary>
public class EpisodeData {
	public EpisodeInfo[] data = Enumerable.Range (0, 12).Select (i => new EpisodeInfo ()).ToArray ();
}

public class EpisodeInfo {
	public bool opened;
	public int[] star = new int[80];

	public bool Cleared () {
		return star.All (s => s > 0);
	}
}

/// <summary>
/// A daily difficulty can be played once a day has passed since its clear time.
/// </summary>
public class DailyQuestData {
	public DateTime[] clearTime = new DateTime[4];
	public string[] timeString = new string[4];
	public bool LoadDone;

	public bool CanQuestPlay (int d) {
		return DateTime.Now >= clearTime [d].AddDays (1);
	}

	public void GetTimeDiff (int d, out int hour, out int minute, out int second) {
		TimeSpan left = clearTime [d].AddDays (1) - DateTime.Now;
		hour = (int)left.TotalHours;
		minute = left.Minutes;
		second = left.Seconds;
	}
}
