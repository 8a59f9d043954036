/*
 * Draws one episode tile and handles clicks on it. InitializeEpisodeSelector turns a one-based
 * episode number into a zero-based index, then sets the heading, lock state, background colour,
 * cleared count and normal or premium mode from DataManager's episode data. Clicking an opened
 * tile hides the episode list and opens its stages. Clicking a locked tile sends a purchase whose
 * EpisodeBuy handler, on INVEN_ADD, opens the episode, saves and reinitialises the episode list.
 */
using UnityEngine;

internal class EpisodeBuy : MonoBehaviour_Event {
	private int episode;
	public EpisodeBuy(int ep) { this.episode = ep; }

	public void Event(MSG_TYPE _msg_type, MSG_paser _msg) {
		if(_msg_type == MSG_TYPE.INVEN_ADD){
			// Both changes are written by SaveAllData before episodeUI.init redraws the list.
			Singleton<DataManager>.Instance.episodeData.data[episode].opened = true;
			Singleton<DataManager>.Instance.episodeData.data[episode].star[0] = 0;
			Singleton<DataManager>.Instance.SaveAllData();
			Singleton<GameManager>.Instance.episodeUI.init();
		}
	}
}

public class EpisodeSelector : MonoBehaviour
{
	
	public UILabel episodeInfo;	
	public GameObject Locked;
	public GameObject  Unlocked;
	public UILabel price;
	public UISprite starIcon;
	public UILabel lockText;
	public UILabel episodeNumber;
	public UILabel epTitle;
	public UISprite bg;
	private  const int MAX_ONE_EPISODE_STAR = 80;
	private int episode;
	private bool isLocked;
	private STAGE_TYPE type;
	
	public bool IsLocked
	{
		get{
			return isLocked;
		}
	}
	public STAGE_TYPE StageType{
		get{
			return type;
		}
	}
	
	public enum STAGE_TYPE : int
	{
		NORMAL,PREMIUM
	}
	
	public void InitializeEpisodeSelector(int ep , STAGE_TYPE type , string title)
	{
		// Numbers above 10 are premium: ep 12 becomes index 11 and the heading "Premium 02", while
		// ep 3 gives index 2 and "Episode 03".
		episode = ep - 1;
		int cleared = CountCleared (episode);
		// 팜프리미엄일경우 에피소드번호 +10
		if(ep > 10) {
			episodeNumber.text = "Premium " + (ep - 10).ToString("D2");
		}else {
			episodeNumber.text = "Episode "+ ep.ToString("D2");
		}
		
		if (!Singleton< DataManager>.Instance.episodeData.data [episode].opened) {
			Lock (true);
			Color col = GetColor("3d4045");
			col.a = 0.6f;
			bg.color = col;
		}else{
			
			// Opened tiles use e68c17, with alpha 0.9 when the cleared count equals
			// MAX_ONE_EPISODE_STAR and 0.6 otherwise.
			if(cleared == MAX_ONE_EPISODE_STAR){
				Lock(false);
				Color col = GetColor("e68c17");
				col.a = 0.9f;
				bg.color = col;
			}else{
				Lock (false);
				Color col = GetColor ("e68c17");
				col.a = 0.6f;
				bg.color = col;
			}
			
		}
		epTitle.text = title;
		
		EpisodeInfo[] data = Singleton<DataManager>.Instance.episodeData.data;
		int count = 0;
		// This repeats CountCleared for index ep - 1, which equals episode.
		for (int i = 0; i < data [episode].star.Length; i ++) {
			if (data [ep - 1].star [i] > 0) {
				count ++;
			} else {
				break;
			}
		}
		SetClearedEpisodeNumber (count);
		if(type == STAGE_TYPE.NORMAL)
		{
			SetAsNormal();
		}else{
			SetAsPremium();
		}
	}
	
	private int CountCleared(int ep)
	{
		// Counts leading stages with a positive star value and stops at the first zero, so stars
		// {3,1,0,2} give 2.
		EpisodeInfo[] data = Singleton<DataManager>.Instance.episodeData.data;
		int count = 0;
		for (int i = 0; i < data [ep].star.Length; i ++) {
			if (data [ep].star [i] > 0) {
				count ++;
			} else {
				break;
			}
		}
		return count;
	}
	
	public void SetClearedEpisodeNumber(int n)
	{
		episodeInfo.text = n.ToString() + "/" + MAX_ONE_EPISODE_STAR.ToString ();
	}
	
	private Color GetColor(string hex)
	{
		float r , g , b;
		// Expects six hex digits with no '#', read in pairs: "e68c17" gives red 230/255, green
		// 140/255 and blue 23/255, with alpha 1.
		string dat = hex.Substring(0,2);
		r = int.Parse(dat , System.Globalization.NumberStyles.HexNumber)/255f;
		dat = hex.Substring(2,2);
		g = int.Parse(dat , System.Globalization.NumberStyles.HexNumber)/255f;
		dat = hex.Substring(4,2);
		b = int.Parse(dat , System.Globalization.NumberStyles.HexNumber)/255f;
		return new Color(r , g , b);
	}
	
	public void Lock(bool isLocked)
	{
		this.isLocked = isLocked;
		Locked.SetActive(isLocked);
		Unlocked.SetActive(!isLocked);
	}
	
	public void SetPrice(int price)
	{
		this.price.text = price.ToString();
	}
	
	/// <summary>
	/// This and SetAsNormal differ only in the stored type; both show the price and star icon and
	/// hide the lock text.
	/// </summary>
	public void SetAsPremium()
	{
		type = STAGE_TYPE.PREMIUM;
		price.gameObject.SetActive(true);
		starIcon.gameObject.SetActive(true);
		lockText.gameObject.SetActive(false);
	}
	
	public void SetAsNormal()
	{
		type = STAGE_TYPE.NORMAL;
		price.gameObject.SetActive(true);
		starIcon.gameObject.SetActive(true);
		lockText.gameObject.SetActive(false);
	}
	
	public void SetTitle(int ep , string title )
	{
		epTitle.text = title;
	}

	/// <summary>
	/// An opened episode opens its stages; a locked one asks the server to buy it.
	/// </summary>
	void OnClick()
	{
		if (isLocked) {
			Net_ST.I.BuyEpisode(episode, new EpisodeBuy(episode));
		} else {
			Singleton<GameManager>.Instance.ShowEpisodeSelectUI(false);
			// stageUI.init takes the one-based episode number, hence episode + 1.
			Singleton<GameManager>.Instance.stageUI.init(episode + 1);
		}
	}
}
