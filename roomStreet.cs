/*
 * Builds the street scene between roomHouse and roomSchoolyard, turning on rain on day 5. Start is
 * a coroutine, so on day 1 or day 2, once that day's done flag is 1, it waits one second before
 * starting the page particle stream and its sound. Background music and footsteps are set up only
 * after that wait. Both exits ignore calls during the first 0.1 s.
 */
using System.Collections;
using UnityEngine;

public class roomStreet : MonoBehaviour {

    private GameObject levelObject;
    private float deadZone = 0.1f;
    private GameLogic gameEngine;

    public virtual IEnumerator Start() {
    	gameEngine = GetComponent("GameLogic") as GameLogic;

        // Change background        
        gameEngine.ChangeBackground("Backgrounds/04-Street");
        
        // Create Environment
        levelObject = Instantiate(Resources.Load("Levels/levelStreet"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

        // Start rain
        if(gameEngine.GetGlobalVariable("gameDay") == 5) gameEngine.RainOn();
        
        // Day 1 getting paper particles
        if(gameEngine.GetGlobalVariable("day1done") == 1 && gameEngine.GetGlobalVariable("gameDay") == 1) {
        	// Unity resumes this coroutine after the pause, and Update keeps running meanwhile, so
        	// deadZone may already be spent.
        	yield return new WaitForSeconds(1);
	        GameObject.Find("particlePageStream").particleEmitter.emit = true;
    	    GameObject.Find("particlePageStream").audio.Play();
        }    
        
        // Day 2 litter: page stream
        if(gameEngine.GetGlobalVariable("day2done") == 1 && gameEngine.GetGlobalVariable("gameDay") == 2) {
        	yield return new WaitForSeconds(1);
	        GameObject.Find("particlePageStream").particleEmitter.emit = true;
    	    GameObject.Find("particlePageStream").audio.Play();
        }       
        
        // Setting up audio
        GameObject.Find("sndBGM").SendMessage("PlayTrack", 0, SendMessageOptions.DontRequireReceiver);
        GameObject.Find("sndFootsteps").SendMessage("SetType", 0, SendMessageOptions.DontRequireReceiver);
    }
    
    public virtual void Update() {
        if (deadZone > 0) deadZone -= Time.deltaTime;
    }
    
    
    public virtual void ExitLeft() {
        if(deadZone <= 0) gameEngine.LoadLevel("roomHouse", new Vector3(-1, -1.7f, -4.4f));
    }
    
    
    public virtual void ExitRight() {
        if(deadZone <= 0) gameEngine.LoadLevel("roomSchoolyard", new Vector3(-1, -0.8f, 3.8f));
    }
      
    
    public virtual void OnDestroy() { if(levelObject != null) gameEngine.DeleteObject(levelObject.name); }
    
}
