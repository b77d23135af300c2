/*
 * Sets up the outside of the house. Start loads the background and level prefab, turns rain on for
 * day 5, and after a finished day starts a delayed page particle stream with sound. Exits lead to
 * the park entrance and the street, the door trigger leads to the living room, and OnDestroy
 * removes the spawned level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class roomHouse : MonoBehaviour {

	GameObject levelObject;
	GameLogic gameEngine;

	float deadZone = 0.1f;

	// Use this for initialization
	void Start () {
		gameEngine = GetComponent<GameLogic>();
		gameEngine.ChangeBackground("Backgrounds/03-House");
		levelObject = Instantiate(Resources.Load("Levels/levelHouse"), new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
		
		if (gameEngine.GetGlobalVariable("gameDay")==5) {
			gameEngine.RainOn();
		}
		
		// At most one of these matches, and each starts the same coroutine.
		if (gameEngine.GetGlobalVariable("day1done")==1 && gameEngine.GetGlobalVariable("gameDay")==1) {
			StartCoroutine(ParticleStream());
		}
		
		if (gameEngine.GetGlobalVariable("day2done")==1 && gameEngine.GetGlobalVariable("gameDay")==2) {
			StartCoroutine(ParticleStream());
		}
		
		if (gameEngine.GetGlobalVariable("day3done")==1 && gameEngine.GetGlobalVariable("gameDay")==3) {
			StartCoroutine(ParticleStream());
		}
		
		if (gameEngine.GetGlobalVariable("day4done")==1 && gameEngine.GetGlobalVariable("gameDay")==4) {
			StartCoroutine(ParticleStream());
		}
		
		GameObject.Find("sndBGM").SendMessage("PlayTrack", 0, SendMessageOptions.DontRequireReceiver);
		GameObject.Find("sndFootsteps").SendMessage("SetType", 0, SendMessageOptions.DontRequireReceiver);

	}
	
	/// <summary>
	/// Waits one second before turning on the emitter and its audio, so the stream begins a second
	/// after the room loads.
	/// </summary>
	IEnumerator ParticleStream () {
		yield return new WaitForSeconds(1.0f);
		GameObject.Find("particlePageStream").particleEmitter.emit=true;
		GameObject.Find("particlePageStream").audio.Play();
	}
	
	// Update is called once per frame
	void Update () {
		if (deadZone > 0.0f) {
			deadZone-=Time.deltaTime;
		}
	}
	
	// EXIT LEVEL
	
	public void ExitLeft () {
		// Exits do nothing until deadZone has run down from 0.1 seconds.
		if (deadZone<=0.0f) {
			gameEngine.LoadLevel("roomParkEntrance", new Vector3(-1.0f, -1.5f, -4.3f));
		}
	}
	
	public void ExitRight () {
		if (deadZone<=0.0f) {
			gameEngine.LoadLevel("roomStreet", new Vector3(-1.0f, -0.8f, 4.3f));
		}
	}

	void OnDestroy () {
		if (levelObject!=null) {
			gameEngine.DeleteObject(levelObject.name);
		}
	}

	void OnTriggerStay (Collider other) {
		switch (other.name) {
			case "triggerDoor":
				// Opening the door needs Interact and GameState 0; it reuses LoadLevel like the
				// exits, with a spawn point inside the living room.
				if (gameEngine.GameButton("Interact") && gameEngine.GameState==0) {
					gameEngine.LoadLevel("roomLivingRoom", new Vector3(-1.0f, -1.0f, 3.0f));
				}
			break;
		}
	}
}
