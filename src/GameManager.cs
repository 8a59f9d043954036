/// <summary>
/// Holds the episode and stage screens, which the scene builder assigns, and shows or hides each.
/// </summary>
public class GameManager : Singleton<GameManager> {
	public EpisodeSelectUI episodeUI;
	public StageSelectUI stageUI;

	public void ShowEpisodeSelectUI (bool show) {
		episodeUI.gameObject.SetActive (show);
	}

	public void ShowStageSelectUI (bool show) {
		stageUI.gameObject.SetActive (show);
	}
}
