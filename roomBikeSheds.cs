/*
 * Builds the bike-sheds room from GameLogic's gameDay: background, level prefab, music and
 * footsteps, rain on day 5, which right-edge pieces exist, and whether Trevor stays. Once the
 * 0.5-second dead zone has passed, the left exit loads the school foyer and the right exit loads
 * the forest. Trevor's dialog opens only on day 2 through Interact, and touching the crow's
 * particle trigger sends the crow flying.
 */
using UnityEngine;

public class roomBikeSheds : MonoBehaviour {
	
	public GameObject	crow;			//Prefab for the bird.
	public bool 		crowFlown;		//Has player interacted with this scene asset?
	private GameObject	levelObject;	//For deletion later.
	private float		deadZone = 0.5f; //Time for which the player can't leave the room.
	private GameLogic	gameEngine;		//Handles levels, dialog and story state.

	void Start () {
		SendMessage("ChangeBackground","Backgrounds/10-BikeSheds");
		levelObject = Instantiate(Resources.Load("Levels/levelBikeSheds"),new Vector3(0,0,0),Quaternion.identity) as GameObject;
		gameEngine = GetComponent("GameLogic") as GameLogic;
		
		GameObject.Find("sndBGM").SendMessage("PlayTrack",1, SendMessageOptions.DontRequireReceiver);
		GameObject.Find("sndFootsteps").SendMessage("SetType",0, SendMessageOptions.DontRequireReceiver);
		
		if(gameEngine.GetGlobalVariable("gameDay") == 5) gameEngine.RainOn();
		
		// Exactly one right-edge piece is removed: from day 4 the right-exit collider and plaster
		// go, while earlier days remove the right-exit trigger instead.
		if(gameEngine.GetGlobalVariable("gameDay") >= 4){
			Destroy(GameObject.Find("collisionRightExit"));
			Destroy(GameObject.Find("sceneryPlaster"));
		}
		else
			Destroy(GameObject.Find("triggerRightExit"));
			
		// The crow field is replaced here by the scene object, so any prefab assigned in the
		// inspector is not used.
		crow = GameObject.Find("sceneryCrow");
		if(gameEngine.GetGlobalVariable("gameDay") > 2){
			Destroy(GameObject.Find("characterTrevor"));
			Destroy(GameObject.Find("triggerTrevor"));
		}
	}
	
	void Update () {
		if(deadZone > 0) deadZone -= Time.deltaTime;
	}
	
	void ExitLeft () {
		if(!(deadZone > 0)) gameEngine.LoadLevel("roomSchoolFoyer",new Vector3(-1,-1.9f,-4.3f));
	}
	
	void ExitRight () {
		if(!(deadZone > 0)) gameEngine.LoadLevel("roomForest",new Vector3(-1,-1.5f,4.3f));
	}
	
	void OnDestroy() {
		if(levelObject != null) gameEngine.DeleteObject(levelObject.name);
	}
	
	void OnTriggerStay(Collider other) {
		var triggerName = other.name;
			if(triggerName=="triggerTrevor"){
				if(gameEngine.GameButton("Interact")){
					if(gameEngine.GameState == 0)
					{
						//Choose dialog based on story progress.
						var storyDay = gameEngine.GetGlobalVariable("gameDay");
						switch(storyDay){case 2: gameEngine.EnterDialog(18); break;}
					}
				}
			}
			else if(triggerName == "particleCrow"){
				// crowFlown keeps the flight from restarting on later trigger frames in this room.
				if(!crowFlown)
				{
					crowFlown = true;
					crow.SendMessage("StartFlipping");
					// Raises the crow to y 3.3 and z -3 over 1.3 seconds, easing in.
					iTween.MoveTo(crow,iTween.Hash("y",3.3f,"z",-3,"time",1.3f,"easetype",iTween.EaseType.easeInSine));
				}
			}
	}
}
