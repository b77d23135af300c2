/*
 * Sets up the assembly hall: on start it shows the background, spawns the level prefab, sets music
 * track 1 and footstep type 4, and removes Catherine and her trigger on day 5. Pressing Interact
 * inside Catherine's trigger while game state is 0 opens a dialog chosen by the day. The left exit
 * loads the school foyer, and OnDestroy passes the spawned level's name to GameLogic for removal.
 */
using UnityEngine;

public class roomAssemblyHall : MonoBehaviour {
	
	private GameObject levelObject;
	private float deadZone = 0.5f;
	private GameLogic gameEngine;
	
	void Start () {
		SendMessage("ChangeBackground","Backgrounds/11-AssemblyHall");
		levelObject = Instantiate(Resources.Load("Levels/levelAssemblyHall"),new Vector3(0,0,0),Quaternion.identity) as GameObject;
		gameEngine = GetComponent("GameLogic") as GameLogic;
		
		GameObject.Find("sndBGM").SendMessage("PlayTrack",1, SendMessageOptions.DontRequireReceiver);
		GameObject.Find("sndFootsteps").SendMessage("SetType",4, SendMessageOptions.DontRequireReceiver);
		
		if(gameEngine.GetGlobalVariable("gameDay") == 5){
			Destroy(GameObject.Find("characterCatherine"));
			Destroy(GameObject.Find("triggerCatherine"));
		}
	}
	
	void Update () {
		// Until this reaches zero, ExitLeft does nothing, so an exit is ignored for the first 0.5
		// seconds.
		if(deadZone > 0) deadZone -= Time.deltaTime;
	}
	
	void ExitLeft () {
		if(!(deadZone > 0)) gameEngine.LoadLevel("roomSchoolFoyer",new Vector3(-1,-1.9f,2));
	}
	
	void ExitRight () {}
	
	void OnDestroy() {
		if(levelObject != null) gameEngine.DeleteObject(levelObject.name);
	}
	
	void OnTriggerStay(Collider other) {
		var triggerName = other.name;
			if(triggerName=="triggerCatherine"){
				if(gameEngine.GameButton("Interact")){
					if(gameEngine.GameState == 0)
					{
						//Choose dialog based on story progress.
						var storyDay = gameEngine.GetGlobalVariable("gameDay");
						// Days other than 2, 3 and 4 match no case, so Interact then opens no
						// dialog.
						switch(storyDay)
						{
							case 2: gameEngine.EnterDialog(17); break;
							case 3: gameEngine.EnterDialog(25); break;
							case 4: gameEngine.EnterDialog(49); break;
						}
					}
				}
			}
	}
}
