using UnityEngine;

public class Boss_js : MonoBehaviour {
	
	public GameObject	bulletPrefab;	//Prefab of bullet that the NPC will be firing
	public Renderer		renderedMesh;	//So the NPC is only firing when they are on screen.
	public Transform	playerTransform;//So we can face the player.
	
	private float		bulletTimer;	//Timer to control bullet firing rate.
	
	void Start () {
		// The object's own Renderer, if it has one, replaces the one set in the inspector.
		if (GetComponent<Renderer>())
			renderedMesh = GetComponent<Renderer>();
	}
	
	void Update () {
		// Without a renderer there is no visibility check, so the NPC removes itself.
		if(!renderedMesh)
			Destroy(gameObject);
		else
		{
			//Run forward
			transform.Translate(Vector3.forward*5*Time.deltaTime);
		
			//Fire bullets when NPC is onscreen and the fire delay has passed.
			if(playerTransform && renderedMesh.isVisible && Time.time > bulletTimer + 1.5f)
			{
				//Bullet fired at player
				GameObject bullet = Instantiate(bulletPrefab,transform.position,Quaternion.identity) as GameObject;
				bullet.transform.LookAt(playerTransform);
				// The tag marks every bullet in the volley as enemy fire.
				bullet.tag = "Enemy";
				
				//Bullet fired to the left of player
				bullet = Instantiate(bulletPrefab,transform.position,Quaternion.identity) as GameObject;
				// The side shots aim 10 units left and right of the player on x, so the spread
				// narrows as the player gets farther away.
				Vector3 position = new Vector3(playerTransform.position.x - 10, playerTransform.position.y, playerTransform.position.z);
				bullet.transform.LookAt(position);
				bullet.tag = "Enemy";
				
				//Bullet fired to the right of player
				bullet = Instantiate(bulletPrefab,transform.position,Quaternion.identity) as GameObject;
				position = new Vector3(playerTransform.position.x + 10, playerTransform.position.y, playerTransform.position.z);
				bullet.transform.LookAt(position);
				bullet.tag = "Enemy";
				
				// Set once after all three shots, so the next volley comes at least 1.5 s later.
				bulletTimer = Time.time;
			}
		}
	}
}
