/*
 * Sets up the carnival with its background, level prefab, music track 5 and footstep type 2, with
 * no day-based changes. On day 5, Interact at the police trigger opens dialog 37. The left exit
 * loads the waiting room, and the right exit depends on the Day5Escape variable.
 */
using UnityEngine;

public class roomCarnival : MonoBehaviour {
	
	private GameObject levelObject;
	private float deadZone = 0.1f;
	private GameLogic gameEngine;
	
	void Start () {
		gameEngine = GetComponent("GameLogic") as GameLogic;
		gameEngine.ChangeBackground("Backgrounds/32-Carnival");
		levelObject = Instantiate(Resources.Load("Levels/levelCarnival"),new Vector3(0,0,0),Quaternion.identity) as GameObject;
		GameObject.Find("sndBGM").SendMessage("PlayTrack",5, SendMessageOptions.DontRequireReceiver);
		GameObject.Find("sndFootsteps").SendMessage("SetType",2, SendMessageOptions.DontRequireReceiver);
	}
	
	void Update () {
		if(deadZone > 0) deadZone -= Time.deltaTime;
	}
	
	void OnTriggerStay(Collider other) {
		var triggerName = other.name;
			if(triggerName=="triggerPolice"){
				if(gameEngine.GameButton("Interact")){
					if(gameEngine.GameState == 0)
					{
						//Choose dialog based on story progress.
						var storyDay = gameEngine.GetGlobalVariable("gameDay");
						switch(storyDay)
						{
							case 5: gameEngine.EnterDialog(37); break;
						}
					}
				}
			}
	}
	
	void ExitRight () {
		if(!(deadZone > 0)) 
		{
			
			// When Day5Escape is 0, the right exit plays dream 5 instead of loading a room; any
			// other value loads the final bedroom.
			if(gameEngine.GetGlobalVariable("Day5Escape") == 0) gameEngine.PlayDream(5);
			else gameEngine.LoadLevel("roomFinalBedroom",new Vector3(-1,0.39f,3));
		}
	}
	
	void ExitLeft () {
		if(!(deadZone > 0)) gameEngine.LoadLevel("roomWaitingRoom",new Vector3(-1,0.24f,-4.4f));
	}
	
	void OnDestroy() {
		if(levelObject != null) gameEngine.DeleteObject(levelObject.name);
	}
}
