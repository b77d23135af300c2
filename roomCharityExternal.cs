/*
 * Sets up the charity shop exterior: background, level prefab, music, footsteps, rain on day 5,
 * and either the shop door trigger or the boarded front depending on the day. The bee bobs in a
 * ping-pong tween until the player touches its particle trigger, which sends it upward once.
 * Interact at the door loads the shop interior, while the side exits load the car park or the town
 * centre after the dead zone.
 */
using UnityEngine;

public class roomCharityExternal : MonoBehaviour {
	
	private GameObject levelObject;
	private float deadZone = 0.1f;
	private GameLogic gameEngine;
	
	public GameObject bee;
	public bool beeFlown;
	
	void Start () {
		gameEngine = GetComponent("GameLogic") as GameLogic;
		gameEngine.ChangeBackground("Backgrounds/17-CharityExternal");
		
		levelObject = Instantiate(Resources.Load("Levels/levelCharityExternal"),new Vector3(0,0,0),Quaternion.identity) as GameObject;
		GameObject.Find("sndBGM").SendMessage("PlayTrack",2, SendMessageOptions.DontRequireReceiver);
		GameObject.Find("sndFootsteps").SendMessage("SetType",0, SendMessageOptions.DontRequireReceiver);
		
		if(gameEngine.GetGlobalVariable("gameDay") == 5) gameEngine.RainOn();
		
		// Before day 5 the boards are removed and the door stays usable; from day 5 the door
		// trigger is removed instead.
		if(gameEngine.GetGlobalVariable("gameDay") >= 5)
			Destroy(GameObject.Find("triggerCharity"));
		else
			Destroy(GameObject.Find("sceneryBoards"));
			
		bee = GameObject.Find("sceneryBee");
		// Moves the bee toward y -0.4 and z 1 over 1 second and back, looping until it is stopped.
		iTween.MoveTo(bee,iTween.Hash("y",-0.4f,"z",1,"time",1,"looptype",iTween.LoopType.pingPong,"easetype",iTween.EaseType.easeInOutSine));
		
		// Same rule as the car park: the done flag must match the current day.
		if((gameEngine.GetGlobalVariable("day3done") == 1)&&(gameEngine.GetGlobalVariable("gameDay") == 3)) gameEngine.FirePaperParticles(1);
		if((gameEngine.GetGlobalVariable("day4done") == 1)&&(gameEngine.GetGlobalVariable("gameDay") == 4)) gameEngine.FirePaperParticles(1);
	}
	
	void Update () {
		if(deadZone > 0) deadZone -= Time.deltaTime;
	}
	
	void OnTriggerStay(Collider other) {
		var triggerName = other.name;
			if(triggerName=="triggerCharity"){
				if(gameEngine.GameButton("Interact")){
					if(gameEngine.GameState == 0)
					{
						//Enter the shop.
						gameEngine.LoadLevel("roomCharityInternal",new Vector3(-1,-1.5f,4));
					}
				}
			}
			else if(triggerName == "particleBee"){
				if(!beeFlown)
				{
					beeFlown = true;
					// The looping tween must be stopped first, or it would keep competing with the
					// flight tween.
					iTween.Stop(bee);
					iTween.MoveTo(bee,iTween.Hash("y",3.3f,"z",0,"time",1.3f,"easetype",iTween.EaseType.easeInSine));
				}
			}
	}
	
	void ExitRight () {
		if(!(deadZone > 0)) gameEngine.LoadLevel("roomCarPark",new Vector3(-1,-1.2f,4.4f));
	}
	
	void ExitLeft () {
		if(!(deadZone > 0)) gameEngine.LoadLevel("roomTownCentre",new Vector3(-1,-1.2f,-4.4f));
	}
	
	void OnDestroy() {
		if(levelObject != null) gameEngine.DeleteObject(levelObject.name);
	}
}
