using UnityEngine;

/// <summary>
/// Pushes every rigid body of a spawned ragdoll with the same force.
/// </summary>
public class RagDollThrow : MonoBehaviour {

	private Component[] rigidComponents;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void throwRagdoll(Vector2 throwVector){

		rigidComponents  = GetComponentsInChildren<Rigidbody2D>();
		// The force applies per body, so a ragdoll with more limbs takes more total push.
		foreach(Rigidbody2D rigid in rigidComponents){
			rigid.AddForce(throwVector);
		}


	}

}
