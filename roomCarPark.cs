/*
 * Sets up the car park for the current day: background, level prefab, music and footsteps, rain on
 * day 5, and no police on days 4 and 5. While the player is in the police trigger, dialog 22 opens
 * on its own if the theft is active and unreported, or through Interact on day 3. Exits lead to
 * the park fountain or the charity shop exterior after a 0.1-second dead zone.
 */
using UnityEngine;

public class roomCarPark : MonoBehaviour {
	
	private GameObject levelObject;
	private float deadZone = 0.1f;
	private GameLogic gameEngine;
	
	void Start () {
		// GameLogic is fetched first because the next line calls ChangeBackground on it directly.
		gameEngine = GetComponent("GameLogic") as GameLogic;
		gameEngine.ChangeBackground("Backgrounds/15-Carpark");
		
		levelObject = Instantiate(Resources.Load("Levels/levelCarPark"),new Vector3(0,0,0),Quaternion.identity) as GameObject;
		
		GameObject.Find("sndBGM").SendMessage("PlayTrack",2, SendMessageOptions.DontRequireReceiver);
		GameObject.Find("sndFootsteps").SendMessage("SetType",0, SendMessageOptions.DontRequireReceiver);
		
		if(gameEngine.GetGlobalVariable("gameDay") == 5) gameEngine.RainOn();
		
		if((gameEngine.GetGlobalVariable("gameDay") == 5) || (gameEngine.GetGlobalVariable("gameDay") == 4)){
			Destroy(GameObject.Find("sceneryPolice"));
			Destroy(GameObject.Find("triggerPolice"));
		}
		
		// Particles fire only when the done flag matches the current day; for example, day3done =
		// 1 on day 4 fires nothing.
		if((gameEngine.GetGlobalVariable("day3done") == 1)&&(gameEngine.GetGlobalVariable("gameDay") == 3)) gameEngine.FirePaperParticles(1);
		if((gameEngine.GetGlobalVariable("day4done") == 1)&&(gameEngine.GetGlobalVariable("gameDay") == 4)) gameEngine.FirePaperParticles(1);
	}
	
	void Update () {
		if(deadZone > 0) deadZone -= Time.deltaTime;
	}
	
	void OnTriggerStay(Collider other) {
		var triggerName = other.name;
			if(triggerName=="triggerPolice"){
				
				// The stored values are turned into text and parsed, so a value that is not an
				// integer makes int.Parse throw. The Interact check below can still run in the
				// same frame.
				if(((int.Parse(GlobalStorage.dialogVariables["Day3TheftActive"].ToString())==1)&&(int.Parse(GlobalStorage.dialogVariables["Day3TheftReported"].ToString())==0))&&
				(gameEngine.GameState == 0))
						gameEngine.EnterDialog(22);

				if(gameEngine.GameButton("Interact")){
					if(gameEngine.GameState == 0)
					{
						//Choose dialog based on story progress.
						var storyDay = gameEngine.GetGlobalVariable("gameDay");
						switch(storyDay)
						{
							case 3: gameEngine.EnterDialog(22); break;
						}
					}
				}
			}
	}
	
	void ExitRight () {
		if(!(deadZone > 0)) gameEngine.LoadLevel("roomParkFountain",new Vector3(-1,-1,3));
	}
	
	void ExitLeft () {
		if(!(deadZone > 0)) gameEngine.LoadLevel("roomCharityExternal",new Vector3(-1,-1.2f,-4.4f));
	}
	
	void OnDestroy() {
		if(levelObject != null) gameEngine.DeleteObject(levelObject.name);
	}
}
