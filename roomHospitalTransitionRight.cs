/*
 * Sets up the second hospital transition screen, which sits between the hospital exterior on its
 * left and the post office exterior on its right. Start loads the background and level prefab,
 * sets the player scale, music and footstep type, and keeps the GameLogic component that all the
 * other methods call. Update runs down an entry delay that gates both exits. Four character
 * triggers each open their own dialog when interacted with on day 5. OnDestroy deletes the spawned
 * level by name.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class roomHospitalTransitionRight : MonoBehaviour
{
	private GameObject levelObject;
	/// <summary>
	/// Entry delay in seconds; both exits do nothing until it has run down to zero or below.
	/// </summary>
	private float deadZone = 0.1f;
	private GameLogic gameEngine;

	public virtual void Start()
	{
		// Must come before the calls below, which all go through gameEngine.
		gameEngine = (GameLogic)GetComponent("GameLogic");
		gameEngine.ChangeBackground("Backgrounds/34-HospitalTransitionRight");
		levelObject = (GameObject)Instantiate(Resources.Load("Levels/levelHospitalTransitionRight"), new Vector3(0, 0, 0), Quaternion.identity);
		gameEngine.MagnifyPlayer(1f);
		GameObject.Find("sndBGM").SendMessage("PlayTrack", 5, SendMessageOptions.DontRequireReceiver);
		GameObject.Find("sndFootsteps").SendMessage("SetType", 3, SendMessageOptions.DontRequireReceiver);
	}

	public virtual void Update()
	{
		// Counts down by frame time; may overshoot below zero, which the exit checks accept.
		if (!(deadZone <= 0)) deadZone -= Time.deltaTime;
	}

	public virtual void OnTriggerStay(Collider other)
	{
		string otherName = other.name;
		if (otherName == "triggerKeith")
		{
			// Fires only on a step where Interact is reported and GameState is 0 while the player
			// overlaps the trigger.
			if (gameEngine.GameButton("Interact") && gameEngine.GameState == 0)
			{
				int day = gameEngine.GetGlobalVariable("gameDay");
				// Only day 5 opens a dialog.
				if (day == 5) gameEngine.EnterDialog(44);
			}
		}
		else if (otherName == "triggerCatherine")
		{
			if (gameEngine.GameButton("Interact") && gameEngine.GameState == 0)
			{
				int day = gameEngine.GetGlobalVariable("gameDay");
				if (day == 5) gameEngine.EnterDialog(45);
			}
		}
		else if (otherName == "triggerAnne")
		{
			if (gameEngine.GameButton("Interact") && gameEngine.GameState == 0)
			{
				int day = gameEngine.GetGlobalVariable("gameDay");
				if (day == 5) gameEngine.EnterDialog(46);
			}
		}
		else if (otherName == "triggerMrsMartin")
		{
			if (gameEngine.GameButton("Interact") && gameEngine.GameState == 0)
			{
				int day = gameEngine.GetGlobalVariable("gameDay");
				if (day == 5) gameEngine.EnterDialog(47);
			}
		}
	}

	public virtual void ExitRight()
	{
		// Right exit leads to roomPostExternal, whose own left exit leads back here.
		if (!(deadZone > 0)) gameEngine.LoadLevel("roomPostExternal", new Vector3(-1, -1.5f, 4));
	}

	public virtual void ExitLeft()
	{
		if (!(deadZone > 0)) gameEngine.LoadLevel("roomHospitalExternal", new Vector3(-1, -1.2f, -4.4f));
	}

	public virtual void OnDestroy()
	{
		// OnDestroy cleans up only when a level instance exists.
		if (levelObject != null)
		{
			gameEngine.DeleteObject(levelObject.name);
		}
	}
}
