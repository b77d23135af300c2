/*
 * Sets up the forest shortcut. Start loads its background and level, enlarges the player by 1.3,
 * switches to track 4 and footstep type 2, and adds rain on day 5. Exits lead to roomForest or
 * roomPostExternal after the 0.1 second dead zone.
 */
using UnityEngine;

public class roomShortcut : MonoBehaviour {

	GameObject levelObject;
	GameLogic gameEngine;

	float deadZone = 0.1f;
	
	void Start () {
		gameEngine = GetComponent<GameLogic>();
		gameEngine.ChangeBackground("Backgrounds/37-ForestInBetween");
		levelObject = Instantiate(Resources.Load("Levels/levelShortcut"), new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
		gameEngine.MagnifyPlayer(1.3f);
		
		GameObject.Find("sndBGM").SendMessage("PlayTrack", 4, SendMessageOptions.DontRequireReceiver);
		GameObject.Find("sndFootsteps").SendMessage("SetType", 2, SendMessageOptions.DontRequireReceiver);
		
		if (gameEngine.GetGlobalVariable("gameDay")==5) {
			gameEngine.RainOn();
		}
		}
	
	void Update () {
		if (deadZone > 0.0f) {
			deadZone-=Time.deltaTime;
		}
	}

	void OnTriggerStay (Collider other) {

	}
	
	public void ExitLeft () {
		if (deadZone<=0.0f) {
			gameEngine.LoadLevel("roomForest", new Vector3(-1.0f, -1.0f, 2.0f));

		}
	}
	
	public void ExitRight () {
		if (deadZone<=0.0f) {
			gameEngine.LoadLevel("roomPostExternal", new Vector3(-1.0f, -1.0f, 3.0f));
		}
	}
	
	void OnDestroy () {
		// Removes the spawned level by its instance name when this room script is destroyed.
		if (levelObject!=null) {
			gameEngine.DeleteObject(levelObject.name);
		}
	}
}
