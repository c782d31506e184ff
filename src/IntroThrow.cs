using UnityEngine;

/// <summary>
/// Unfreezes every child body and pushes each right, so the intro ragdoll is thrown as soon as the
/// scene starts.
/// </summary>
public class IntroThrow : MonoBehaviour {

	bool once;
	// Use this for initialization
	void Start () {

		Rigidbody2D[] rigidComponents  = GetComponentsInChildren<Rigidbody2D>();
		foreach(Rigidbody2D rigid in rigidComponents){
			rigid.isKinematic = false;
			// The force is per body, so the total push grows with the number of limbs.
			rigid.AddForce(new Vector2(500,0));
		}
		if(audio){
			audio.PlayDelayed(0.5f);
		}


	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
