/*
 * Sets up the charity shop interior with its background, level prefab, music track 2 and footstep
 * type 4. While Day3TheftActive is 1, the globe and its trigger are removed. The shopkeeper opens
 * dialog 3 on day 3 or 54 on day 4 through Interact, and the globe opens dialog 39 on day 3. Only
 * the left exit leads anywhere: it returns to the shop exterior at z 0.
 */
using UnityEngine;

public class roomCharityInternal : MonoBehaviour {
	
	private GameObject levelObject;
	private float deadZone = 0.1f;
	private GameLogic gameEngine;
	
	void Start () {
		gameEngine = GetComponent("GameLogic") as GameLogic;
		gameEngine.ChangeBackground("Backgrounds/16-CharityInternal");
		levelObject = Instantiate(Resources.Load("Levels/levelCharityInternal"),new Vector3(0,0,0),Quaternion.identity) as GameObject;
		
		GameObject.Find("sndBGM").SendMessage("PlayTrack",2, SendMessageOptions.DontRequireReceiver);
		GameObject.Find("sndFootsteps").SendMessage("SetType",4, SendMessageOptions.DontRequireReceiver);
		
		// int.Parse throws if the stored value's text is not an integer.
		if(int.Parse(GlobalStorage.dialogVariables["Day3TheftActive"].ToString())==1){
			Destroy(GameObject.Find("sceneryGlobe"));
			Destroy(GameObject.Find("triggerGlobe"));
		}
	}
	
	void Update () {
		if(deadZone > 0) deadZone -= Time.deltaTime;
	}
	
	void OnTriggerStay(Collider other) {
		var triggerName = other.name;
			if(triggerName=="triggerShopkeeper"){
				if(gameEngine.GameButton("Interact")){
					if(gameEngine.GameState == 0)
					{
						//Choose dialog based on story progress.
						var storyDay = gameEngine.GetGlobalVariable("gameDay");
						switch(storyDay)
						{
							case 3: gameEngine.EnterDialog(3); break;
							case 4: gameEngine.EnterDialog(54); break;
						}
					}
				}
			}
			else if(triggerName == "triggerGlobe"){
				if(gameEngine.GameButton("Interact")){
					if(gameEngine.GameState == 0)
					{
						//Choose dialog based on story progress.
						var storyDay = gameEngine.GetGlobalVariable("gameDay");
						switch(storyDay)
						{
							case 3: gameEngine.EnterDialog(39); break;
						}
					}
				}
			}
	}
	
	void ExitRight () {
		// The right exit does nothing either way, so the shop has no right-hand exit.
		if(!(deadZone > 0)) 
		{
		}
	}
	
	void ExitLeft () {
		if(!(deadZone > 0)) gameEngine.LoadLevel("roomCharityExternal",new Vector3(-1,-1.2f,0));
	}
	
	void OnDestroy() {
		if(levelObject != null) gameEngine.DeleteObject(levelObject.name);
	}
}
