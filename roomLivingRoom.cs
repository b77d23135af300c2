/*
 * Runs the living room. Start loads the background and level prefab, removes the mother on day 4
 * once her dialog flag is 1, starts a delayed page stream after a finished day, and sets music and
 * footsteps. Talking to the mother opens a dialog chosen by day, and the exits lead to the house
 * and the bedroom.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class roomLivingRoom : MonoBehaviour {

	GameObject levelObject;
	GameLogic gameEngine;

	float deadZone = 0.1f;

	// Use this for initialization
	void Start () {
		gameEngine = GetComponent<GameLogic>();
		gameEngine.ChangeBackground("Backgrounds/02-LivingRoom");
		levelObject = Instantiate(Resources.Load("Levels/levelLivingRoom"), new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
		
		// Both the scenery and its trigger go, so the mother can be neither seen nor talked to
		// while this room is loaded.
		if (gameEngine.GetGlobalVariable("gameDay")==4 && (int)GlobalStorage.dialogVariables["Day4WordsMother"]==1) {
			Destroy(GameObject.Find("sceneryMother"));
			Destroy(GameObject.Find("triggerMother"));
		}
		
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
		GameObject.Find("sndFootsteps").SendMessage("SetType", 1, SendMessageOptions.DontRequireReceiver);

	}
	
	/// <summary>
	/// Delays one second before turning on particlePageStream and its audio.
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
	
	void OnTriggerStay (Collider other) {
		switch (other.name) {
			case "triggerMother":
				if (gameEngine.GameButton("Interact") && gameEngine.GameState==0) {
					// Maps gameDay to a dialog id; for example, day 3 opens dialog 20, and any day
					// outside 1 to 5 opens nothing.
					switch (gameEngine.GetGlobalVariable("gameDay")) {
						case 1:
							gameEngine.EnterDialog(13);
						break;
						
						case 2:
							gameEngine.EnterDialog(1);
						break;
						
						case 3:
							gameEngine.EnterDialog(20);
						break;
						
						case 4:
							gameEngine.EnterDialog(28);
						break;
						
						case 5:
							gameEngine.EnterDialog(33);
						break;
					}
				}
			break;
		}
	}
		
	public void ExitLeft () {
		// Exits wait for deadZone to reach zero, about 0.1 seconds after Start.
		if (deadZone<=0.0f) {
			gameEngine.LoadLevel("roomHouse", new Vector3(-1.0f, -1.7f, -0.3f));
		}
	}
	
	public void ExitRight () {
		if (deadZone<=0.0f) {
			
			//Back to Bedroom
			gameEngine.LoadLevel("roomBedroom", new Vector3(-1.0f, -0.6f, 3.4f));

		}
	}
	
	void OnDestroy () {
		// Passes the spawned instance's name, which Unity suffixes with (Clone), rather than the
		// prefab name.
		if (levelObject!=null) {
			gameEngine.DeleteObject(levelObject.name);
		}
	}
}
