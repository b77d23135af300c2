/*
 * Sets up the school corridor, whose doors lead to the staff room and up to three classrooms.
 * Start runs as a coroutine: it sets the background, spawns the level, removes the third classroom
 * door unless a dialog variable equals 3, sets music and footsteps, and on day 2 with day2done set
 * waits one second before starting a page particle stream and its sound. Update runs down a longer
 * entry delay of 0.5 seconds that gates the left exit to the foyer. OnDestroy deletes the spawned
 * level by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;

[System.Serializable]
public class roomSchoolCorridor : MonoBehaviour
{
	private GameObject levelObject;
	/// <summary>
	/// Longer than the 0.1 second delay set in the other room scripts, so the left exit stays
	/// inactive for half a second after entering.
	/// </summary>
	private float deadZone = 0.5f;
	private GameLogic gameEngine;

	/// <summary>
	/// Returning IEnumerator lets the engine run Start as a coroutine, so it can pause partway
	/// through.
	/// </summary>
	public virtual IEnumerator Start()
	{
		// Background goes through SendMessage to this object's components, so it does not depend
		// on gameEngine, which is only fetched two lines later.
		SendMessage("ChangeBackground", "Backgrounds/12-SchoolCorridor");
		levelObject = (GameObject)Instantiate(Resources.Load("Levels/levelSchoolCorridor"), new Vector3(0, 0, 0), Quaternion.identity);
		gameEngine = (GameLogic)GetComponent("GameLogic");
		// Value is converted to text and parsed; any result other than exactly 3 removes the third
		// classroom trigger.
		if (!(UnityBuiltins.parseInt(System.Convert.ToString(GlobalStorage.dialogVariables["SecretEndingChain"])) == 3))
		{
			Destroy(GameObject.Find("triggerClass3"));
		}
		GameObject.Find("sndBGM").SendMessage("PlayTrack", 1, SendMessageOptions.DontRequireReceiver);
		GameObject.Find("sndFootsteps").SendMessage("SetType", 4, SendMessageOptions.DontRequireReceiver);
		// If this check fails, the coroutine ends here with no wait.
		if (gameEngine.GetGlobalVariable("day2done") == 1 && gameEngine.GetGlobalVariable("gameDay") == 2)
		{
			// Particles and sound start one second after the rest of Start has finished.
			yield return new WaitForSeconds(1);
			// Object is looked up by name twice, once for the emitter and once for its audio
			// source.
			GameObject.Find("particlePageStream").particleEmitter.emit = true;
			GameObject.Find("particlePageStream").audio.Play();
		}
	}

	public virtual void Update()
	{
		if (!(deadZone <= 0)) deadZone -= Time.deltaTime;
	}

	public virtual void ExitLeft()
	{
		// Leads to roomSchoolFoyer after the 0.5 second entry delay.
		if (!(deadZone > 0)) gameEngine.LoadLevel("roomSchoolFoyer", new Vector3(-1, -1.9f, -2.7f));
	}

	public virtual void ExitRight()
	{
	}

	public virtual void OnDestroy()
	{
		if (levelObject != null)
		{
			gameEngine.DeleteObject(levelObject.name);
		}
	}

	public virtual void OnTriggerStay(Collider other)
	{
		string otherName = other.name;
		// Each door needs Interact and GameState 0 on the same physics step; the third classroom
		// door only exists when Start kept its trigger.
		if (otherName == "triggerStaffRoom")
		{
			if (gameEngine.GameButton("Interact") && gameEngine.GameState == 0) gameEngine.LoadLevel("roomStaffRoom", new Vector3(-1, -1.8f, 4.3f));
		}
		else if (otherName == "triggerClass1")
		{
			if (gameEngine.GameButton("Interact") && gameEngine.GameState == 0) gameEngine.LoadLevel("roomClass1", new Vector3(-1, -2.1f, 4.3f));
		}
		else if (otherName == "triggerClass2")
		{
			if (gameEngine.GameButton("Interact") && gameEngine.GameState == 0) gameEngine.LoadLevel("roomClass2", new Vector3(-1, -2.1f, 4.3f));
		}
		else if (otherName == "triggerClass3")
		{
			if (gameEngine.GameButton("Interact") && gameEngine.GameState == 0) gameEngine.LoadLevel("roomClass3", new Vector3(-1, -2.1f, 4.3f));
		}
	}
}
