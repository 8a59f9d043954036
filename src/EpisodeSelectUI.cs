/*
 * Start gives each episode entry its 1-based number, its title and a kind: NORMAL for indexes 0 to
 * 9, PREMIUM after that.
 */
using UnityEngine;

public class EpisodeSelectUI : MonoBehaviour {
	public EpisodeSelector[] episodeSelectors;
	public string[] titles;

	void Start () {
		init ();
	}

	public void init () {
		for (int i = 0; i < episodeSelectors.Length; i++) {
			episodeSelectors [i].InitializeEpisodeSelector (i + 1, i < 10 ? EpisodeSelector.STAGE_TYPE.NORMAL : EpisodeSelector.STAGE_TYPE.PREMIUM, titles [i]);
		}
	}
}
