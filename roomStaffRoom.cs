/*
 * Sets up the staff room: background, level geometry, a 1.4 player scale and indoor audio, and on
 * day 5 it removes Mrs. Martin. Pressing Interact inside her trigger opens a dialogue picked by
 * the current day, and the only exit leads back to roomSchoolCorridor once the entry delay has run
 * out.
 */
using UnityEngine;

public class roomStaffRoom : MonoBehaviour {

    private GameObject levelObject;
    private float deadZone = 0.5f;
    private GameLogic gameEngine;

    public virtual void Start() {
        // Change background        
        SendMessage("ChangeBackground", "Backgrounds/13-TeachersRoom");
        
        // Create Environment
        levelObject = Instantiate(Resources.Load("Levels/levelTeachersRoom"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        

        // Get Game Engine
        gameEngine = GetComponent("GameLogic") as GameLogic;
        
        // Magnify player
        gameEngine.MagnifyPlayer(1.4f);
        
        // Setting up audio
        GameObject.Find("sndBGM").SendMessage("PlayTrack", 1, SendMessageOptions.DontRequireReceiver);
        GameObject.Find("sndFootsteps").SendMessage("SetType", 1, SendMessageOptions.DontRequireReceiver);
       
        // Remove Mrs. Martin permanently after day 4, and motivation
        if(gameEngine.GetGlobalVariable("gameDay") == 5) {
        	Destroy(GameObject.Find("characterMrsMartin"));
        	Destroy(GameObject.Find("triggerMrsMartin"));
        }
    }
    
    public virtual void Update() {
        // Counts down 0.5 s of frame time, which at 60 fps is about 30 frames before ExitLeft will
        // act.
        if (deadZone > 0) deadZone -= Time.deltaTime;
    }

    
    public virtual void ExitLeft() {
        if(deadZone <= 0) gameEngine.LoadLevel("roomSchoolCorridor", new Vector3(-1, -1.2f, 2.2f));
    }
    
    
    public virtual void ExitRight() { }
      
    
    public virtual void OnDestroy() { if(levelObject != null) gameEngine.DeleteObject(levelObject.name); }
    
    
    public virtual void OnTriggerStay(Collider other) {        
        if(other.name == "triggerMrsMartin") {
            if(gameEngine.GameButton("Interact") && gameEngine.GameState == 0) {
	    		// Trigger different dialogues based on day
	    		int day = gameEngine.GetGlobalVariable("gameDay");
	    		// Any day other than 2 to 4 opens no dialogue here.
	    		if( day == 2 ) gameEngine.EnterDialog(16); // Chatter
	    		else if( day == 3 ) gameEngine.EnterDialog(26); // Computer keyboard
	    		else if( day == 4 ) gameEngine.EnterDialog(53); // Motivation
            }
       	}
    }
}
