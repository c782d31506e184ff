using UnityEngine;

/// <summary>
/// On the first trigger contact with an obstacle it plays the crash sound, swaps the skater for a
/// thrown ragdoll and stops all scrolling.
/// </summary>
public class SkaterCollision : MonoBehaviour {


	public GameObject 				ragDollPrefab;
	public GameObject				bloodSplat;
	public AudioClip				crashAudio1;
	private bool					once;
	
	private GameObject 				skater;
	private GameObject 				PlayerSideColliders;
	private Vector2					playerPosition;
	private GameObject				skyScrapers;
	private GameObject				floor;
	private GameObject				obsticleManager;
	private GameObject				playerCollider;
	private GameObject				skateboard;
	// Use this for initialization
	void Start () {
		once = true;
		skater = GameObject.Find("Skater");
		skateboard = GameObject.Find("Skateboard");
		PlayerSideColliders = GameObject.Find("PlayerSideColliders");
		skyScrapers = GameObject.Find("SkyScrapers");
		floor = GameObject.Find("Floor_Front");
		obsticleManager = GameObject.Find("ObsticleManager");
		playerCollider = GameObject.Find("BoundsCollider");
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter2D(Collider2D coll) {
				// once is cleared on the first obstacle hit only, so other triggers never spend it.
				if(once && coll.CompareTag("Obsticle")){
					audio.PlayOneShot(crashAudio1);
					once = false;
						if(skater != null){

							Instantiate(bloodSplat,transform.position,Quaternion.identity);
							// Marks the crash before the skater is destroyed so SkaterControls
							// stops taking jumps.
							skateboard.GetComponent<Skater>().setCrashStatus();
							playerPosition = skater.transform.position;
							// Spawns the ragdoll one unit above the skater.
							playerPosition.y += 1;
							Destroy(skater);
							Destroy(playerCollider);
							Destroy(PlayerSideColliders);
							GameObject ragDoll = Instantiate(ragDollPrefab,playerPosition,Quaternion.identity) as GameObject;
							ragDoll.GetComponent<RagDollThrow>().throwRagdoll(new Vector2(250,200));
							// Setting the spawner's speed to 0 makes its Update cancel spawning.
							obsticleManager.GetComponent<ObsticleManager>().scrollSpeed = 0f;
							skyScrapers.GetComponent<Scroll>().scrollSpeed = 0;
							floor.GetComponent<Scroll>().scrollSpeed = 0f;

						}
				}


	}
}
