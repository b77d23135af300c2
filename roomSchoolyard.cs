using UnityEngine;

/// <summary>
/// Room script for the schoolyard. Start builds the room for the current day, and the exits to
/// neighbouring rooms are ignored until deadZone has run out.
/// </summary>
public class roomSchoolyard : MonoBehaviour {

    private GameObject levelObject;
    /// <summary>
    /// Seconds after the room starts during which ExitLeft does nothing. Update counts it down each
    /// frame.
    /// </summary>
    private float deadZone = 0.1f;
    private GameLogic gameEngine;

    public virtual void Start() {
    	// This must run first, because every later call in Start goes through gameEngine.
    	gameEngine = GetComponent("GameLogic") as GameLogic;

        // Change background        
        gameEngine.ChangeBackground("Backgrounds/05-SchoolYard");
        
        // Create Environment
        levelObject = Instantiate(Resources.Load("Levels/levelSchoolYard"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

        // Destroy not relevant objects
        if(gameEngine.GetGlobalVariable("gameDay") == 1) Destroy(GameObject.Find("triggerSchoolDoor"));
        else Destroy(GameObject.Find("sceneryTape"));
        
        // Setting up audio
        GameObject.Find("sndBGM").SendMessage("PlayTrack", 0, SendMessageOptions.DontRequireReceiver);
        GameObject.Find("sndFootsteps").SendMessage("SetType", 0, SendMessageOptions.DontRequireReceiver);

        // Remove Elena permanently after day 4, and motivation
        if(gameEngine.GetGlobalVariable("gameDay") == 5) {
        	// This runs only on day 5 (== 5), not from day 5 onward.
        	Destroy(GameObject.Find("sceneryElena"));
        	Destroy(GameObject.Find("triggerElena"));
        }
        
        // Start rain
        if(gameEngine.GetGlobalVariable("gameDay") == 5) gameEngine.RainOn();
    }
    
    public virtual void Update() {
        if (deadZone > 0) deadZone -= Time.deltaTime;
    }
    
    public virtual void OnTriggerStay(Collider other) {        
        if(other.name == "triggerElena") {
            // OnTriggerStay runs on every physics step while inside the trigger, so the button and
            // playable-state (0) check keeps it from starting a dialogue on each step.
            if(gameEngine.GameButton("Interact") && gameEngine.GameState == 0) {
	    		// Trigger different dialogues based on day
	    		int day = gameEngine.GetGlobalVariable("gameDay");
	    		// On any other day, pressing Interact here starts nothing.
	    		if( day == 1 ) gameEngine.EnterDialog(12); // Introduction
	    		else if( day == 2 ) gameEngine.EnterDialog(2); // Paper cutter alert
	    		else if( day == 3 ) gameEngine.EnterDialog(4); // Paper events
	    		else if( day == 4 ) gameEngine.EnterDialog(48); // Motivation
            }
       	}
       	
       	else if(other.name == "triggerSchoolDoor") {
            if(gameEngine.GameButton("Interact") && gameEngine.GameState == 0) {
		        // This trigger is destroyed in Start on day 1, so the school door only works from
		        // day 2 on.
		        gameEngine.LoadLevel("roomSchoolFoyer", new Vector3(-1, -1.8f, 3.8f));
            }  		
       	}
    }

    
    public virtual void ExitLeft() {
        if(deadZone <= 0) gameEngine.LoadLevel("roomStreet", new Vector3(-1, -0.8f, -4.4f));
    }
    
    
    /// <summary>
    /// Nothing happens here, so leaving to the right never changes room.
    /// </summary>
    public virtual void ExitRight() { }
      

    public virtual void OnDestroy() { if(levelObject != null) gameEngine.DeleteObject(levelObject.name); }
}
