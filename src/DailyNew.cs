using UnityEngine;

/// <summary>
/// Shows its sprite and label only while at least one unlocked daily difficulty can be played right
/// now.
/// </summary>
public class DailyNew : MonoBehaviour {

	DailyQuestData data;
	EpisodeData epData;
	public UILabel label;

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// The data is fetched one frame at a time and the frame that fetches it returns early, so
		// drawing starts on the third frame.
		if (data == null) {
			data = Singleton<DataManager>.Instance.dailyData;
			return;
		}
		if (epData == null) {
			epData =Singleton<DataManager>.Instance.episodeData;
			return;
		}

		int unlocked = 1;
		
		// Each of these cleared episodes unlocks one more difficulty, so unlocked runs from 1 (easy
		// only) to 4.
		if (epData.data [2].Cleared()) {
			unlocked += 1;
		}
		if (epData.data [7].Cleared()) {
			unlocked += 1;
		}
		if (epData.data [9].Cleared()) {
			unlocked += 1;
		}
		for (int i = 0; i < unlocked; i ++) {
			if (data.CanQuestPlay (i)) {
				gameObject.GetComponent<UISprite> ().enabled = true;
				label.enabled = true;
				return ;
			}
		}
		
		gameObject.GetComponent<UISprite> ().enabled = false;
		label.enabled = false;
	}
	
}
