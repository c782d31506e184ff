using UnityEngine;

/// <summary>
/// Moves this object left each physics step and snaps it back once it has travelled scrollDistance,
/// which makes a repeating background loop.
/// </summary>
public class Scroll : MonoBehaviour {
	

	public float 	  scrollDistance;
	public float	  scrollSpeed;
	private Vector2			startPosition;
	// Use this for initialization
	void Start () {
		startPosition = transform.position;
	
	}
	
	// Update is called once per frame
	void Update () {

		// scrollDistance must be negative for the reset to fire later; at 0 or above the object
		// resets on the first frame.
		if(transform.position.x <= (startPosition.x + scrollDistance)){
			transform.position = startPosition;
		}
	}

	void FixedUpdate(){
		transform.Translate(-Vector2.right * scrollSpeed * Time.fixedDeltaTime);
	}
}
