/*
 * Owns the skateboard's physics. It makes every child rigidbody dynamic at start, applies the
 * kickflip forces, and keeps a one-way crash flag that other scripts set and read.
 */
using UnityEngine;
using System.Collections;

public class Skater : MonoBehaviour {

	public Transform 			frontForcePosition;
	public Transform			backForcePosition;


	private bool				hasCrashed;
	private Component[] 		rigidComponents;

	// Use this for initialization
	void Start () {

		rigidComponents  = GetComponentsInChildren<Rigidbody2D>();
		hasCrashed = false;
		setKinematic(false);
	}

	void FixedUpdate(){

	}

	
	// Update is called once per frame
	void Update () {
		
	}

	private void setKinematic(bool kin){
		if(kin){
			foreach(Rigidbody2D rigid in rigidComponents){
				rigid.isKinematic = true;
			}
		}
		else{
			foreach(Rigidbody2D rigid in rigidComponents){
				rigid.isKinematic = false;
			}
		}
	}
	/// <summary>
	/// Power below 0.6 is raised to 0.6, so even a quick tap jumps. Power 0.3 becomes 0.6, which
	/// gives an upward force of 600 plus 18 at the front; 0.2 seconds later a fixed 30 pushes the
	/// front back down.
	/// </summary>
	public void doKickFlip(float powerFactor){
		if(powerFactor < 0.6f){
			powerFactor = 0.6f;
		}
		rigidbody2D.AddForce(new Vector2(0,1000f * powerFactor));
		rigidbody2D.AddForceAtPosition(new Vector2(0,30f * powerFactor),frontForcePosition.position);//make kickflips a little easier on the player
		StartCoroutine(waitForForce());
	}

	public bool getCrashStatus(){
		return hasCrashed;
	}

	public void setCrashStatus(){
		hasCrashed = true;
	}

	IEnumerator waitForForce(){
		yield return new WaitForSeconds(0.2f);
		rigidbody2D.AddForceAtPosition(new Vector2(0,-30),frontForcePosition.position);
	}
}
