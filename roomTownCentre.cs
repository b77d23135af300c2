/*
 * Sets up the town square: background, level, music track 2, rain on day 5, and removal of the
 * hobo's trigger from day 5 onward. On day 3 or 4, if that day's done flag is 1, the engine fires
 * the paper particles on entry. Pressing Interact in the hobo trigger while GameState is 0 opens a
 * dialogue chosen by day. After a 0.1 s delay the side exits lead to roomCharityExternal and
 * roomPostExternal.
 */
using UnityEngine;

public class roomTownCentre : MonoBehaviour {

    private GameObject levelObject;
    private float deadZone = 0.1f;
    private GameLogic gameEngine;

    public virtual void Start() {
    	gameEngine = GetComponent("GameLogic") as GameLogic;
        
        // Change background        
        gameEngine.ChangeBackground("Backgrounds/20-TownSquare");

        // Create Environment
        levelObject = Instantiate(Resources.Load("Levels/levelTownCentre"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

        // Setting up audio
        GameObject.Find("sndBGM").SendMessage("PlayTrack", 2, SendMessageOptions.DontRequireReceiver);
        GameObject.Find("sndFootsteps").SendMessage("SetType", 0, SendMessageOptions.DontRequireReceiver);

        // Removing hobo after 4th day
        if(gameEngine.GetGlobalVariable("gameDay") >= 5) Destroy(GameObject.Find("triggerHobo"));

        // Start rain
        if(gameEngine.GetGlobalVariable("gameDay") == 5) gameEngine.RainOn();

        // Paper particles
        if(gameEngine.GetGlobalVariable("day3done") == 1 && gameEngine.GetGlobalVariable("gameDay") == 3) gameEngine.FirePaperParticles(1);
        if(gameEngine.GetGlobalVariable("day4done") == 1 && gameEngine.GetGlobalVariable("gameDay") == 4) gameEngine.FirePaperParticles(1);
    }
    
    public virtual void Update() {
        if (deadZone > 0) deadZone -= Time.deltaTime;
    }
    
      
    public virtual void OnTriggerStay(Collider other) {        
        if(other.name == "triggerHobo") {
            if(gameEngine.GameButton("Interact") && gameEngine.GameState == 0) {
	    		// Trigger different dialogues based on day
	    		int day = gameEngine.GetGlobalVariable("gameDay");
	    		// Only days 3 and 4 have a hobo dialogue; on other days the button press does
	    		// nothing.
	    		if( day == 3 ) gameEngine.EnterDialog(6); // Hobo
	    		else if( day == 4 ) gameEngine.EnterDialog(56); // Meetup
            }
       	}
    }
    
    public virtual void ExitRight() {
        if(deadZone <= 0) gameEngine.LoadLevel("roomCharityExternal", new Vector3(-1, -1.2f, 4));
    }
    
    public virtual void ExitLeft() {
        if(deadZone <= 0) gameEngine.LoadLevel("roomPostExternal", new Vector3(-1, -1.2f, -4.4f));
    }  
    
    public virtual void OnDestroy() { if(levelObject != null) gameEngine.DeleteObject(levelObject.name); }
}
