/*
 * Moves an enemy forward at 5 units per second and fires a three-bullet spread every 1.5 seconds
 * while it is on screen and a player target is set. It destroys itself once it has no renderer to
 * test visibility with.
 */
using UnityEngine;

public class Boss : MonoBehaviour {
	public GameObject bulletPrefab;
	public Renderer renderedMesh;
	public Transform playerTransform;
	private float bulletTimer = 0.0f;
	
	// Use this for initialization
	void Start ()
	{
		// Prefers the object's own renderer over one assigned in the inspector.
		if (renderer != null)
		{
			renderedMesh = renderer;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (renderedMesh == null)
		{
			Destroy(gameObject);
			return;
		}
		transform.Translate(Vector3.forward * 5 * Time.deltaTime);
		// bulletTimer starts at 0, so the first volley comes after 1.5 s of game time, and a
		// volley at 3.0 s holds the next one until after 4.5 s.
		if(playerTransform != null && renderedMesh.isVisible && Time.time > bulletTimer + 1.5f)
		{
			GameObject bullet = (GameObject)Instantiate(bulletPrefab, transform.position, Quaternion.identity);
			bullet.transform.LookAt(playerTransform);
			bullet.tag = "Enemy";
			
			bullet = (GameObject)Instantiate(bulletPrefab, transform.position, Quaternion.identity);
			// The two side bullets aim 10 units left and right of the player along world x.
			Vector3 sideTarget = new Vector3(playerTransform.position.x-10f, playerTransform.position.y, playerTransform.position.z);
			bullet.transform.LookAt(sideTarget);
			bullet.tag = "Enemy";
			
			bullet = (GameObject)Instantiate(bulletPrefab, transform.position, Quaternion.identity);
			sideTarget = new Vector3(playerTransform.position.x+10f, playerTransform.position.y, playerTransform.position.z);
			bullet.transform.LookAt(sideTarget);
			bullet.tag = "Enemy";
			
			bulletTimer = Time.time;
		}
	}
}
