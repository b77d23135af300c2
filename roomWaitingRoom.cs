/*
 * Sets up the hospital waiting room. Start loads the background and level, enlarges the player by
 * 1.3, and sets track 5 and footstep type 3. The father trigger opens dialog 55 only on day 5, and
 * the exits lead to roomWard and roomCarnival once the dead zone runs out.
 */
using UnityEngine;

public class roomWaitingRoom : MonoBehaviour {

	GameObject levelObject;
	GameLogic gameEngine;

	float deadZone = 0.1f;
	
	void Start () {
		gameEngine = GetComponent<GameLogic>();
		gameEngine.ChangeBackground("Backgrounds/36-HospitalWaitingRoom");
		levelObject = Instantiate(Resources.Load("Levels/levelWaitingRoom"), new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
		gameEngine.MagnifyPlayer(1.3f);
		
		GameObject.Find("sndBGM").SendMessage("PlayTrack", 5, SendMessageOptions.DontRequireReceiver);
		GameObject.Find("sndFootsteps").SendMessage("SetType", 3, SendMessageOptions.DontRequireReceiver);
		}
	
	void Update () {
		if (deadZone > 0.0f) {
			deadZone-=Time.deltaTime;
		}
	}

	void OnTriggerStay (Collider other) {
		switch (other.name) {
			case "triggerFather":
				if (gameEngine.GameButton("Interact") && gameEngine.GameState==0) {
					// Days other than 5 fall through the switch, so no dialog opens then.
					switch (gameEngine.GetGlobalVariable("gameDay")) {
						case 5:
							gameEngine.EnterDialog(55);
						break;
					}
				}
			break;
		}
	}
	
	public void ExitLeft () {
		if (deadZone<=0.0f) {
			gameEngine.LoadLevel("roomWard", new Vector3(-1.0f, -0.8f, -4.4f));

		}
	}
	
	public void ExitRight () {
		if (deadZone<=0.0f) {
			gameEngine.LoadLevel("roomCarnival", new Vector3(-1.0f, -1.1f, 4.4f));
		}
	}
	
	void OnDestroy () {
		// Cleans up the instantiated level through GameLogic.
		if (levelObject!=null) {
			gameEngine.DeleteObject(levelObject.name);
		}
	}
}
