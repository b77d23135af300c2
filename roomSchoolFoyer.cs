/*
 * Sets up the school foyer room: on start it swaps the background, spawns the level prefab, starts
 * the room's music and footstep type, and adjusts scenery by the global day variables. A dead-zone
 * timer, counted down each frame, blocks the left and right exits just after entry. Trigger zones
 * start day-dependent dialogs or load neighbouring rooms when Interact is pressed while GameState
 * is 0.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class roomSchoolFoyer : MonoBehaviour {
	private GameObject levelObject;
	/// <summary>
	/// Seconds after entry during which ExitLeft and ExitRight do nothing; at 60 fps, 0.5 reaches
	/// zero after about 30 frames.
	/// </summary>
	private float deadZone = 0.5f;
	// References
	private GameLogic gameEngine;
	
	
	// Virtual Methods
	public virtual IEnumerator Start (){
		SendMessage("ChangeBackground", "Backgrounds/09-SchoolFoyer");
		levelObject = (GameObject)GameObject.Instantiate(Resources.Load("Levels/levelSchoolFoyer"), new Vector3(0, 0, 0), Quaternion.identity);
		
		// Set up game engine for this room
		gameEngine = (GameLogic)GetComponent("GameLogic");
		// Make papers fly if appropriate
		if (gameEngine.GetGlobalVariable("day2done") == 1 && gameEngine.GetGlobalVariable("gameDay") == 2) {
			// The one-second wait also delays the music and footstep setup below on that day.
			yield return new WaitForSeconds(1);
			GameObject.Find("particlePageStream").particleEmitter.emit = true;
			GameObject.Find("particlePageStream").audio.Play();
		}
		
		// Set up ambience sounds for this room
		GameObject.Find("sndBGM").SendMessage("PlayTrack", 1, SendMessageOptions.DontRequireReceiver);
		GameObject.Find("sndFootsteps").SendMessage("SetType", 4, SendMessageOptions.DontRequireReceiver);
		
		// Remove Keith and his trigger on day 5
		if (gameEngine.GetGlobalVariable("gameDay") == 5) {
			Destroy(GameObject.Find("characterKeith"));
			Destroy(GameObject.Find("triggerKeith"));
		}
	}
	
	public virtual void Update (){
		// Adjust deadzone after scene entry
		if (deadZone > 0) {
			deadZone -= Time.deltaTime;
		}
	}
	
	// Virtual Methods
	public virtual void ExitLeft (){
		if (deadZone <= 0) {
			gameEngine.LoadLevel("roomSchoolyard", new Vector3(-1, 0.3f, -4.4f));
		}
	}
	
	// Virtual Methods
	public virtual void ExitRight (){
		if (deadZone <= 0) {
			gameEngine.LoadLevel("roomBikeSheds", new Vector3(-1, -1.5f, 3.4f));
		}
	}
	
	// Virtual Methods
	public virtual void OnDestroy (){
		// Skips the engine call if Start never got to spawn the level.
		if (levelObject != null) {
			gameEngine.DeleteObject(levelObject.name);
		}
	}
	
	// Virtual Methods
	public virtual void OnTriggerStay (Collider other){
		string colName = other.name;
		if (colName == "triggerKeith") {
			if (gameEngine.GameButton("Interact") && gameEngine.GameState == 0) {
				int dayCount = gameEngine.GetGlobalVariable("gameDay");
				// Only days 2, 3 and 4 have a dialog; on any other day Interact at Keith does
				// nothing.
				switch (dayCount) {
					case 2:
					{
						gameEngine.EnterDialog(19);
					}
					break;
					
					case 3:
					{
						gameEngine.EnterDialog(23);
					}
					break;
					
					case 4:
					{
						gameEngine.EnterDialog(51);
					}
					break;
				}
			}
		}
		
		else if (colName == "triggerAssembly") {
			if (gameEngine.GameButton("Interact") && gameEngine.GameState == 0) {
				gameEngine.LoadLevel("roomAssemblyHall", new Vector3(-1, -1.8f, 3.4f));
			}
		}
		
		else if (colName == "triggerStairs") {
			if (gameEngine.GameButton("Interact") && gameEngine.GameState == 0) {
				gameEngine.LoadLevel("roomSchoolCorridor", new Vector3(-1, -1.2f, 3.5f));
			}
		}
	}
}
