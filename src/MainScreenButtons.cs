/*
 * Handles main-menu taps according to this GameObject's name. PLAY loads the game scene,
 * LEADERBOARD reports the saved score and shows the Play Games leaderboard, and MOREGAMES opens
 * the store page.
 */
using UnityEngine;
using GooglePlayGames;

public class MainScreenButtons : MonoBehaviour {

	private dfSprite button;

	// Use this for initialization
	void Start () {
		// Activate makes PlayGamesPlatform the Social.Active backend, and the cast in the
		// leaderboard branch relies on that.
		PlayGamesPlatform.Activate();
		button = GetComponent<dfSprite>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void OnMouseDown(dfControl control,dfMouseEventArgs mouseEvent){
		
		if(name == "PLAY"){
			Application.LoadLevel("Level");
		}
		else if(name == "LEADERBOARD"){

			Social.localUser.Authenticate((bool success) =>
			                              {
				if(success)
				{
					Social.ReportScore((long)PlayerPrefs.GetFloat("Score"),"LEADERBOARD_ID_PLACEHOLDER",(bool success2) => 
					                   {

					});

					((PlayGamesPlatform)Social.Active).ShowLeaderboardUI("LEADERBOARD_ID_PLACEHOLDER");
				}
			});	
		}
		else if(name == "MOREGAMES"){
			Application.OpenURL("market://search?q=pub:belmevan");
		}
		
	}
}
