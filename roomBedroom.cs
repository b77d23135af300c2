/*
 * Sets up the bedroom scene on the same object as GameLogic. Start loads its background and level
 * prefab, starts the word particle stream once the current day is done, and picks music and
 * footstep sounds. Exits and the journal trigger hand control back to GameLogic, and OnDestroy
 * removes the spawned level.
 */
using UnityEngine;

public class roomBedroom : MonoBehaviour {

	GameObject levelObject;
	GameLogic gameEngine;

	/// <summary>
	/// Seconds after Start during which exits are ignored, so the player is not sent straight back
	/// out on arrival; at 60 fps that is about six frames.
	/// </summary>
	float deadZone = 0.1f;

	// Use this for initialization
	void Start () {
		gameEngine = GetComponent<GameLogic>();
		gameEngine.ChangeBackground("Backgrounds/01-Bedroom");
		levelObject = Instantiate(Resources.Load("Levels/levelBedroom"), new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
		
		// Only one of these four checks can match, since gameDay holds one value; the stream shows
		// only when the current day's done flag is 1.
		if (gameEngine.GetGlobalVariable("day1done")==1 && gameEngine.GetGlobalVariable("gameDay")==1) {
			GameObject.Find ("particleWordStream").particleEmitter.emit=true;
		}
		
		if (gameEngine.GetGlobalVariable("day2done")==1 && gameEngine.GetGlobalVariable("gameDay")==2) {
			GameObject.Find ("particleWordStream").particleEmitter.emit=true;
		}
		
		if (gameEngine.GetGlobalVariable("day3done")==1 && gameEngine.GetGlobalVariable("gameDay")==3) {
			GameObject.Find ("particleWordStream").particleEmitter.emit=true;
		}
		
		if (gameEngine.GetGlobalVariable("day4done")==1 && gameEngine.GetGlobalVariable("gameDay")==4) {
			GameObject.Find ("particleWordStream").particleEmitter.emit=true;
		}

		GameObject.Find("sndBGM").SendMessage("PlayTrack", 0, SendMessageOptions.DontRequireReceiver);
		GameObject.Find("sndFootsteps").SendMessage("SetType", 1, SendMessageOptions.DontRequireReceiver);
	}
	
	// Update is called once per frame
	void Update () {
		if (deadZone > 0.0f) {
			deadZone-=Time.deltaTime;
		}
	}
	
	public void ExitRight () {
		if (deadZone<=0.0f) {
		}
	}
	
	public void ExitLeft () {
		if (deadZone<=0.0f) {
			gameEngine.LoadLevel("roomLivingRoom", new Vector3(-1.0f, 0.24f, -3.8f));
		}
	}
	
	void OnTriggerStay (Collider other) {
		switch (other.name) {
			case "triggerJournal":
				// Runs each physics step while inside the trigger, so nothing happens unless
				// Interact reports true and GameState is 0.
				if (gameEngine.GameButton("Interact") && gameEngine.GameState==0) {
					// A finished current day plays that day's dream; otherwise the journal opens.
					if (gameEngine.GetGlobalVariable("day1done")==1 && gameEngine.GetGlobalVariable("gameDay")==1) {
						gameEngine.PlayDream(1);
					} else if (gameEngine.GetGlobalVariable("day2done")==1 && gameEngine.GetGlobalVariable("gameDay")==2) {
						gameEngine.PlayDream(2);
					} else if (gameEngine.GetGlobalVariable("day3done")==1 && gameEngine.GetGlobalVariable("gameDay")==3) {
						gameEngine.PlayDream(3);
					} else if (gameEngine.GetGlobalVariable("day4done")==1 && gameEngine.GetGlobalVariable("gameDay")==4) {
						gameEngine.PlayDream(4);
					} else {
						gameEngine.ShowJournal();
					}
				}
			break;
		}
	}
	
	void OnDestroy () {
		if (levelObject!=null) {
			gameEngine.DeleteObject(levelObject.name);
		}
	}
}
