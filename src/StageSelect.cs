using UnityEngine;

/// <summary>
/// A stage's button: its maze number and the player's stars on it, in its UILabel.
/// </summary>
public class StageSelect : MonoBehaviour {
	public void SetMazeInfo (int episode, int mazeID) {
		int star = DataManager.Instance.episodeData.data [episode - 1].star [mazeID - 1];
		GetComponent<UILabel> ().text = mazeID.ToString () + " " + new string ('*', star);
	}
}
