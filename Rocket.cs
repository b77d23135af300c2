/*
 * Chases the Player-tagged object found at start, keeping only its yaw, and destroys that object
 * on contact. It dies after 5 s or as soon as the target is gone.
 */
using UnityEngine;

public class Rocket : MonoBehaviour {
	public GameObject explosionPrefab;
	GameObject target;
	float _startTime;
	float _speed;

	// Use this for initialization
	void Start () 
	{	
		_startTime = Time.time;
		target = GameObject.FindWithTag("Player");
		gameObject.name = "Missile";
		Destroy(gameObject, 5.0f);
	}
	
	void OnTriggerEnter(Collider col){
		if(col.tag == "Player")
		{
			Destroy(gameObject);
			// Destroy takes effect at the end of the frame, so target's position can still be read
			// for the explosion.
			Destroy(target.gameObject);
			Instantiate(explosionPrefab, target.transform.position, Quaternion.identity);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
			if(target != null)
			{
				// _speed starts at 0 and the lower bound grows with flight time, so 2 s after
				// launch _speed is raised to 8.
				_speed = Mathf.Clamp(_speed, Time.time - _startTime + 6, 10);
			
				transform.LookAt (target.transform);
				transform.Translate (Vector3.forward * _speed * Time.deltaTime);
				transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
			}
			else
			{
				Destroy(gameObject);
			}
	}
}
