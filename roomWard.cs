/*
 * Sets up the ward with its background, level, a 1.5 player scale, music track 5 and footstep type
 * 3, and links roomWaitingRoom to the right and roomReception to the left.
 */
using UnityEngine;

public class roomWard : MonoBehaviour {

    private GameObject levelObject;
    private float deadZone = 0.1f;
    private GameLogic gameEngine;

    public virtual void Start() {
    	gameEngine = GetComponent("GameLogic") as GameLogic;

        // Change background        
        gameEngine.ChangeBackground("Backgrounds/31-Ward");
        
        // Create Environment
        levelObject = Instantiate(Resources.Load("Levels/levelWard"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        
        // Magnify player
        gameEngine.MagnifyPlayer(1.5f);
        
        // Setting up audio
        GameObject.Find("sndBGM").SendMessage("PlayTrack", 5, SendMessageOptions.DontRequireReceiver);
        GameObject.Find("sndFootsteps").SendMessage("SetType", 3, SendMessageOptions.DontRequireReceiver);
        
    }
    
    public virtual void Update() {
        if (deadZone > 0) deadZone -= Time.deltaTime;
    }
       
      
    /// <summary>
    /// Empty, so no trigger in the ward starts a dialogue or loads a level.
    /// </summary>
    public virtual void OnTriggerStay(Collider other) {        
    }
    
    public virtual void ExitRight() {
        if(deadZone <= 0) gameEngine.LoadLevel("roomWaitingRoom", new Vector3(-1, 0.24f, 4.4f));
    }

    public virtual void ExitLeft() {
        if(deadZone <= 0) gameEngine.LoadLevel("roomReception", new Vector3(-1, -0.8f, -4.4f));
    }
      
    /// <summary>
    /// When this component is destroyed, asks the engine to delete the level instance by its name;
    /// this is skipped if Start never assigned levelObject.
    /// </summary>
    public virtual void OnDestroy() { if(levelObject != null) gameEngine.DeleteObject(levelObject.name); }
}
