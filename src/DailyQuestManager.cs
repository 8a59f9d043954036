using System;

public enum DIFFICULTY { EASY, NORMAL, HARD, HELL }

/// <summary>
/// Keeps the daily quest being played and starts its difficulty's day of waiting.
/// </summary>
public class DailyQuestManager : Singleton<DailyQuestManager> {
	public DIFFICULTY difficulty;

	public void StartDailyQuest (DIFFICULTY difficulty) {
		DailyQuestData data = DataManager.Instance.dailyData;
		this.difficulty = difficulty;
		data.clearTime [(int)difficulty] = DateTime.Now;
		data.timeString [(int)difficulty] = data.clearTime [(int)difficulty].ToString ();
	}
}
