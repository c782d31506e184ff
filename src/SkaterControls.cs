/*
 * Reads the first touch to charge and release kickflips, and casts a ray under each wheel every
 * frame to track whether the board is grounded. Holding the touch builds a power factor in the
 * startPowerUp coroutine. Releasing while grounded and not crashed passes that factor to
 * Skater.doKickFlip.
 */
using UnityEngine;
using System.Collections;

public class SkaterControls : MonoBehaviour {

	public AudioClip[] 			kickflipAudio;
	private Transform 			leftWheel;
	private Transform			rightWheel;
	private Skater				skaterScript;
	private Animator			anim;
	private bool 				grounded;
	private float				factor;
	private float				timeToPower;
	private bool				poweringUp;
	private int					randomClip;


	// Use this for initialization
	void Start () {

		timeToPower = 0.7f;
		factor = 0;
		poweringUp = false;
		leftWheel = GameObject.Find("Skateboard_Wheel").transform;
		rightWheel = GameObject.Find("Skateboard_WheelFront").transform;
		skaterScript = GetComponent<Skater>();
		anim = GetComponentInChildren<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		// All touch input is ignored when no Animator is found among the children.
		if(anim){
			if(Input.touchCount > 0){
				if(Input.GetTouch(0).phase == TouchPhase.Began){
						anim.SetBool("buttonPressed",true);
						anim.SetBool("buttonReleased",false);
						poweringUp = true;
						StartCoroutine(startPowerUp());
				}
				else if(Input.GetTouch(0).phase == TouchPhase.Ended && grounded == true && !skaterScript.getCrashStatus()){


						randomClip = Random.Range(0,kickflipAudio.Length);
						audio.PlayOneShot(kickflipAudio[randomClip]);

						anim.SetBool("buttonPressed",false);
						anim.SetBool("buttonReleased",true);
						skaterScript.doKickFlip(factor);
						poweringUp = false;
						StopCoroutine("startPowerUp");
						factor = 0f;
				}
				else if(Input.GetTouch(0).phase == TouchPhase.Ended && grounded == false  && !skaterScript.getCrashStatus()){
						poweringUp = false;
						StopCoroutine("startPowerUp");
						factor = 0f;
				}
			}
		}


		RaycastHit2D leftHit = Physics2D.Raycast(leftWheel.position, -Vector2.up,0.2f, 1024);
		RaycastHit2D rightHit = Physics2D.Raycast(rightWheel.position, -Vector2.up,0.2f, 1024);
		Debug.DrawRay(leftWheel.position, -Vector2.up * 0.2f);
		Debug.DrawRay(rightWheel.position, -Vector2.up * 0.2f);

		// grounded becomes true when either ray hits a collider tagged Obsticle or Floor, and
		// false only when neither ray hits anything. A hit on any other tag keeps the previous
		// value.
		if(leftHit || rightHit){
			if(leftHit){
				if(leftHit.collider.tag == "Obsticle" || leftHit.collider.tag == "Floor"){
					grounded = true;
				}
			}

			if(rightHit){
				if(rightHit.collider.tag == "Obsticle" || rightHit.collider.tag == "Floor"){
					grounded = true;
				}
			}


		}
		else{
			grounded = false;
		}

		// isGrounded is only ever set to true here.
		if(grounded){
			if(anim != null){
			anim.SetBool("isGrounded",true);
			}
		}

	}

	public float getPowerFactor(){
		return this.factor;
	}
	IEnumerator startPowerUp(){
		float timer = Time.time + timeToPower;
		while(Time.time < timer && poweringUp == true){ 
			// The factor rises linearly from 0 to 1 over timeToPower; for example, 0.35 seconds
			// after the press it is 1 - 0.35/0.7 = 0.5. The loop ends at full time or once
			// poweringUp is cleared, leaving factor at its last value.
			factor = 1f - ((timer - Time.time) / timeToPower);
			yield return null;
		}
	}
}
