/*
 * Handles the in-game top buttons according to this GameObject's name. Leaderboards reports the
 * saved score and opens the Play Games leaderboard. Mute toggles the global audio pause and swaps
 * the sprite to match.
 */
using UnityEngine;
using GooglePlayGames;
public class TopButtons : MonoBehaviour {


	private	dfSprite	sprite;
	// Use this for initialization
	void Start () {
		// Syncs the Mute sprite with AudioListener.pause, which is static and so keeps its value
		// across scene loads.
		sprite = GetComponent<dfSprite>();
		if(name == "Mute"){
			if(AudioListener.pause == true){
				sprite.SpriteName = "MutePressd";
				
			}
			else{
				sprite.SpriteName = "Mute";
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnMouseDown(dfControl control,dfMouseEventArgs mouseEvent){

		if(name == "Leaderboards"){
			Social.localUser.Authenticate((bool success) =>
			                              {
				if(success)
				{
					// The float score is truncated to a long, so 12.9 is reported as 12. The
					// leaderboard opens without waiting for the report callback.
					Social.ReportScore((long)PlayerPrefs.GetFloat("Score"),"LEADERBOARD_ID_PLACEHOLDER",(bool success2) => 
					                   {
						
					});
					
					((PlayGamesPlatform)Social.Active).ShowLeaderboardUI("LEADERBOARD_ID_PLACEHOLDER");
				}
			});	
		}
		else if(name == "Mute"){
			
			AudioListener.pause = !AudioListener.pause;
			
			if(AudioListener.pause == true){
				sprite.SpriteName = "MutePressd";
				
			}
			else{
				sprite.SpriteName = "Mute";
			}
		}
	}
}
