/*
 * Spawns columns of pooled obstacle boxes at the right edge of the camera on a timer until
 * scrollSpeed becomes zero. Start computes the spawn point and schedules createBoxes. Each call
 * places a column one box width after the previous column, or back at the screen edge after a gap,
 * and remembers that column's bottom box.
 */
using UnityEngine;
using PathologicalGames;

public class ObsticleManager : MonoBehaviour {

	public float 				scrollSpeed;
	public Transform 			boxGameObject;
	public GameObject			floorColliderObject;
	public float 				boxHeight;


	public int 					maxColumnHeight;
	private int 				columnHeight;

	private Transform[]			boxArray;
	private bool				first;

	private Transform 			spawnPoint;
	private GameObject   		ObsticlePool;
	private Vector2				rightSpawnPosition;
	private float				lastBoxPosition;
	private float				spawnTime;
	private float				startTime;
	private Transform			lastBoxReference;
	private float				boxSize;
	private int					lastHeight;
	private int 				repeatRate;
	private int 				repeatCounter;

	// Use this for initialization
	void Start () {

		// These assignments override any Inspector values for scrollSpeed, maxColumnHeight and
		// boxHeight.
		scrollSpeed = 1f;
		repeatRate = 2;
		repeatCounter = repeatRate;
		maxColumnHeight = 5;
		boxSize = 1.024f;
		ObsticlePool = GameObject.Find("ObsticlePool");
		spawnTime = 0.17066668f;

		boxHeight = 1f;
		boxArray = new Transform[5];
		first = true;
		
		rightSpawnPosition = Camera.main.ViewportToWorldPoint(new Vector3(1,0));
		if(floorColliderObject != null){
			// Raises the spawn height to the top of the floor collider: its centre y plus half its
			// height.
			rightSpawnPosition.y = floorColliderObject.transform.position.y + (0.5f * floorColliderObject.GetComponent<BoxCollider2D>().size.y);
		}

		// The method is called by its name, so renaming createBoxes silently stops spawning.
		InvokeRepeating("createBoxes",spawnTime,spawnTime);
	
	}
	
	// Update is called once per frame
	void Update () {
		if(scrollSpeed == 0){
			CancelInvoke();
		}
	}

	public void createBoxes(){

				if(!first){
					// A new height is drawn only on every third call, as the counter runs 2, 1, 0
					// and then re-rolls. The first three calls therefore use height 1. The int
					// form of Random.Range excludes the upper bound, so heights run from 0 to 4,
					// and 0 leaves a gap.
					if(repeatCounter == 0){
						columnHeight = Random.Range(0,maxColumnHeight);
						repeatCounter = repeatRate;
					}
					else{
						repeatCounter--;
					}
					
				}
				else{
					columnHeight = 1;
				}

				Vector2 spawnPosition;
				if(lastBoxReference != null){
						// Columns sit one box width apart. For example, a last box at x = 10 puts
						// the next column at x = 11.024.
						spawnPosition = new Vector2(lastBoxReference.transform.position.x + boxSize,rightSpawnPosition.y);
				}
				else{
				spawnPosition = new Vector2(rightSpawnPosition.x,rightSpawnPosition.y);
				}

				//want no boxes
				if(columnHeight == 0 && first == false){
					lastBoxReference = null;
					return;
				}

				for(int h =0;h<columnHeight;h++){
					if(h == 0){
						spawnPosition.y = rightSpawnPosition.y;
					}
					else{
						spawnPosition.y += boxSize;
					}
					//first box instatiate
					if(h == 0 && first == true){
						spawnPosition = rightSpawnPosition;
						first = false;
						boxArray[0] = PoolManager.Pools["Obsticles"].Spawn(boxGameObject,spawnPosition,Quaternion.identity);
						lastBoxReference = boxArray[0];
						break;
					}

					boxArray[h] = PoolManager.Pools["Obsticles"].Spawn(boxGameObject,spawnPosition,Quaternion.identity);

				}
				//the left most box is last obsticle
				lastBoxReference = boxArray[0];

				
	}

	
}
