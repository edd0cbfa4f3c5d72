using UnityEngine;

/// <summary>
/// Ends the level: stores how it ended for LevelCompleteScript and PointTable, then shows the
/// level-complete panel.
/// </summary>
public class GameController : MonoBehaviour {
	public GameObject levelCompletePanel;

	public void LevelCompleted(){
		EndLevel("LevelComplete",0);
	}

	public void LevelFailed(){
		EndLevel("GameOver",0);
	}

	/// <summary>
	/// A draw: stored as "GameOver" with timeUp 1.
	/// </summary>
	public void TimesUp(){
		EndLevel("GameOver",1);
	}

	void EndLevel(string levelEnd,int timeUp){
		PlayerPrefs.SetString("LevelEnd",levelEnd);
		PlayerPrefs.SetInt("timeUp",timeUp);
		levelCompletePanel.SetActive(true);
	}
}
