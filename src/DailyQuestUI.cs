/*
 * Shows four daily quest difficulty buttons, each either offering its star reward or counting down
 * until it can be played again, and starts the chosen quest. Init builds the whole grid from
 * DataManager's episode and daily data. Update waits for the daily data to load, then redraws the
 * countdowns every frame and reruns Init whenever a quest is playable. A click starts the quest
 * through DailyQuestManager, clears the close handlers and saves all data.
 */
using UnityEngine;

public class DailyQuestUI : MonoBehaviour
{

	public UIButton closingButton;
	public UIEventTrigger closingTrigger;
	public GameObject[] buttonGrid;

	/// <summary>
	/// These arrays are indexed by difficulty, like buttonGrid: entry i is the episode index whose
	/// clear unlocks difficulty i, and entry 0 is never read because easy has no lock.
	/// </summary>
	int[] epNum = new int[]{0,2,7,9};
	int[] starsTotal = new int[]{5,11,22,33};
	string[] diffi = new string[]{"EASY","NORMAL","HARD","HELL"};

	/// <summary>
	/// Empties the click lists of both close controls, so once a quest has started the window
	/// cannot be closed through them.
	/// </summary>
	void NoClosing ()
	{
		closingButton.onClick.Clear ();
		closingTrigger.onClick.Clear ();
	}

	public void Init ()
	{
		EpisodeData episodeData = Singleton<DataManager>.Instance.episodeData;
		DailyQuestData dailyData = Singleton<DataManager>.Instance.dailyData;

		// The easy button has no Locked or Unlocked children, so its star and label sit directly
		// under it.
		if (dailyData.CanQuestPlay (0)) {
			buttonGrid [0].transform.FindChild ("star/text").GetComponent<UILabel> ().text = "+" + starsTotal [0].ToString ();
			UILabel tempLabel = buttonGrid [0].transform.FindChild ("Label").GetComponent<UILabel> ();
			tempLabel.text = diffi[0];
			tempLabel.alignment = NGUIText.Alignment.Left;
			buttonGrid[0].transform.FindChild ("star").gameObject.SetActive (true);
		} else { 
			int curHour, curMinute, curSecond;
			// Remaining time is shown zero-padded and centred, with the reward star hidden; for
			// example 1 hour 5 minutes 9 seconds gives "01:05:09".
			dailyData.GetTimeDiff (0, out curHour, out curMinute, out curSecond);
			UILabel tempLabel = buttonGrid [0].transform.FindChild ("Label").GetComponent<UILabel> ();
			tempLabel.text = curHour.ToString ("D2") + ":" + curMinute.ToString ("D2") + ":" + 
				curSecond.ToString ("D2");
			tempLabel.alignment = NGUIText.Alignment.Center;
			buttonGrid[0].transform.FindChild ("star").gameObject.SetActive (false);
		}

		for(int i=1;i<buttonGrid.Length;i++){
			// Difficulty 1 checks episode index 2, difficulty 2 checks index 7 and difficulty 3
			// checks index 9; exactly one of Locked and Unlocked stays active.
			bool isUnlocked = episodeData.data[epNum[i]].Cleared();

			buttonGrid[i].transform.FindChild ("Unlocked").gameObject.SetActive(isUnlocked);
			buttonGrid[i].transform.FindChild ("Locked").gameObject.SetActive(!isUnlocked);

			if (isUnlocked){
				buttonGrid[i].transform.FindChild ("Unlocked/star").gameObject.SetActive(true);
				buttonGrid[i].transform.FindChild ("Unlocked/star/text").GetComponent<UILabel>().text = "+"+starsTotal[i].ToString();
				if(dailyData.CanQuestPlay(i)){
					UILabel tempLabel = buttonGrid[i].transform.FindChild ("Unlocked/Label").GetComponent<UILabel>();
					tempLabel.text = diffi[i];
					tempLabel.alignment = NGUIText.Alignment.Left;
				}else {
					int curHour, curMinute, curSecond;
					dailyData.GetTimeDiff (i, out curHour, out curMinute, out curSecond);
					UILabel tempLabel = buttonGrid[i].transform.FindChild ("Unlocked/Label").GetComponent<UILabel>();
					tempLabel.text = curHour.ToString("D2") + ":" + curMinute.ToString("D2")+":"+
						curSecond.ToString ("D2");
					tempLabel.alignment = NGUIText.Alignment.Center;
					buttonGrid[i].transform.FindChild ("Unlocked/star").gameObject.SetActive(false);
				}
				
			} 
		}
	}

	void Start ()
	{	
		Init();
	}
	
	// Update is called once per frame
	void Update ()
	{
		DailyQuestData dailyData = Singleton<DataManager>.Instance.dailyData;

		// Nothing is redrawn until the daily data reports that it has loaded.
		if (!dailyData.LoadDone) {
			return;
		}
		int curHour, curMinute, curSecond;
		//Easy
		if (!dailyData.CanQuestPlay (0)) {
			dailyData.GetTimeDiff (0, out curHour, out curMinute, out curSecond);
			UILabel tempLabel = buttonGrid [0].transform.FindChild ("Label").GetComponent<UILabel> ();
			tempLabel.text = curHour.ToString ("D2") + ":" + curMinute.ToString ("D2") + ":" + 
				curSecond.ToString ("D2");
			tempLabel.alignment = NGUIText.Alignment.Center;
		} else {
			// A playable quest rebuilds the whole grid through Init, so a countdown that has run
			// out turns back into the difficulty name and reward star.
			Init ();
		}

		for (int i = 1; i < buttonGrid.Length; i++) {	//normal, hard, hell
			if (!dailyData.CanQuestPlay (i)) {
				dailyData.GetTimeDiff (i, out curHour, out curMinute, out curSecond);
				UILabel tempLabel = buttonGrid [i].transform.FindChild ("Unlocked/Label").GetComponent<UILabel> ();
				tempLabel.text = curHour.ToString ("D2") + ":" + curMinute.ToString ("D2") + ":" + 
					curSecond.ToString ("D2");
				tempLabel.alignment = NGUIText.Alignment.Center;
				buttonGrid [i].transform.FindChild ("Unlocked/star").gameObject.SetActive (false);
			} else {
				Init ();
			}
		}
			
	}

	public void StartQuest (DIFFICULTY difficulty)
	{
		Singleton<DailyQuestManager>.Instance.StartDailyQuest (difficulty);
	}

	public void OnQuestButtonClick (GameObject sender)
	{
		EpisodeData episodeData = Singleton<DataManager>.Instance.episodeData;
		DailyQuestData dailyData = Singleton<DataManager>.Instance.dailyData;

		// Each button repeats its unlock rule before starting. A locked difficulty returns early
		// and skips the save, while a click that is unplayable or matches no button still reaches
		// SaveAllData.
		if (sender == buttonGrid [0]) {
			if(dailyData.CanQuestPlay(0)){
				// Only the easy path copies its clear time into the time string before the quest
				// starts.
				dailyData.timeString[0] = dailyData.clearTime[0].ToString();
				EasyButton ();
				NoClosing ();
			}
		} else if (sender == buttonGrid [1]) {
			if(episodeData.data[2].Cleared()){
				if(dailyData.CanQuestPlay(1)){
					NormalButton();
					NoClosing();
				}
			} else return;
		} else if (sender == buttonGrid [2]) {
			if(episodeData.data[7].Cleared()){
				if(dailyData.CanQuestPlay(2)){
					HardButton();
					NoClosing();
				}
			}else return;
		} else if (sender == buttonGrid [3]) {
			if(episodeData.data[9].Cleared()){
				if(dailyData.CanQuestPlay(3)){
					HellButton();
					NoClosing();
				}
			}else return;

		} 
		Singleton<DataManager>.Instance.SaveAllData ();
	}

	public void EasyButton ()
	{	

		StartQuest (DIFFICULTY.EASY);
	}

	public void NormalButton ()
	{
		StartQuest (DIFFICULTY.NORMAL);
	}
	
	public void HardButton ()
	{
		StartQuest (DIFFICULTY.HARD);
	}
	
	public void HellButton ()
	{
		StartQuest (DIFFICULTY.HELL);
	}

}
