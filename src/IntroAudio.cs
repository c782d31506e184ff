/*
 * On the first 2D collision only, plays the collide clip, then one second later sets the
 * AudioSource volume to half and plays the win clip.
 */
using UnityEngine;
using System.Collections;

public class IntroAudio : MonoBehaviour {

	public AudioClip collideAudio;
	public AudioClip winAudio;
	bool once;

	// Use this for initialization
	void Start () {
		once = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void OnCollisionEnter2D(Collision2D collision) {
		if(once){
			once = false;
			audio.PlayOneShot(collideAudio);
			StartCoroutine(playDelayed());
		}

	}
	
	IEnumerator playDelayed(){
		yield return new WaitForSeconds(1f);
		audio.volume = 0.5f;
		audio.PlayOneShot(winAudio);
	}
}
