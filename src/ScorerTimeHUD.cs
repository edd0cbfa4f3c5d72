using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Match clock and score. The clock runs only while the match is PLAYING; PlayerPrefs "Time" is
/// the index Final_Selection_.changeTime stores, and index i makes each half last i + 1 real
/// minutes. Reaching 45:00 starts half time and 90:00 full time, each once.
/// </summary>
public class ScorerTimeHUD : MonoBehaviour {
	public int minutes;
	public float seconds;
	public Text timeText;
	public Text scoreText;
	public InGameState_Script inGame;
	public AnimationController animationController;
	
	void Update () {
		if(inGame.state == InGameState_Script.InGameState.PLAYING){
			float before = minutes*60+seconds;
			// 45 match minutes in (i+1) real minutes: 45/(i+1) match seconds a real second.
			float after = before + Time.deltaTime*45.0f/(PlayerPrefs.GetInt("Time")+1);
			minutes = (int)(after/60);
			seconds = after-minutes*60;
			// Only crossing the mark counts, so the clock put back to 45:00 after half time goes on.
			if(before < 45*60 && after >= 45*60){
				minutes = 45;
				seconds = 0;
				enabled = false;
				animationController.setMode(3);
			}else if(before < 90*60 && after >= 90*60){
				minutes = 90;
				seconds = 0;
				enabled = false;
				if(inGame.score_local > inGame.score_visiting)
					animationController.setResult("win");
				else if(inGame.score_local < inGame.score_visiting)
					animationController.setResult("loss");
				else
					animationController.setResult("draw");
				animationController.setMode(4);
			}
		}
		timeText.text = minutes.ToString("00")+":"+((int)seconds).ToString("00");
		scoreText.text = PlayerPrefs.GetString("Local")+" "+inGame.score_local+" - "+inGame.score_visiting+" "+PlayerPrefs.GetString("Visit");
	}
}
