/*
 * Sets up a hospital transition screen and routes the player out of it. Start sets the background,
 * spawns the level prefab, sets the player scale, music and footstep type, and keeps the GameLogic
 * component from the same object for all later calls. Update runs down a short delay during which
 * both exits are ignored. OnTriggerStay opens a dialog when the player interacts with one of four
 * character triggers, but only on day 5. OnDestroy removes the spawned level by its name.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class roomHospitalTransitionLeft : MonoBehaviour
{
	/// <summary>
	/// Level prefab instance spawned in Start; OnDestroy passes its name to DeleteObject.
	/// </summary>
	private GameObject levelObject;
	/// <summary>
	/// Seconds left before ExitLeft or ExitRight take effect; at about 60 frames per second, 0.1
	/// lasts roughly six frames.
	/// </summary>
	private float deadZone = 0.1f;
	private GameLogic gameEngine;

	public virtual void Start()
	{
		// Fetched first because the rest of Start, and every other method, calls through it.
		gameEngine = (GameLogic)GetComponent("GameLogic");
		gameEngine.ChangeBackground("Backgrounds/35-HospitalTransitionLeft");
		levelObject = (GameObject)Instantiate(Resources.Load("Levels/levelHospitalTransitionLeft"), new Vector3(0, 0, 0), Quaternion.identity);
		gameEngine.MagnifyPlayer(1f);
		GameObject.Find("sndBGM").SendMessage("PlayTrack", 5, SendMessageOptions.DontRequireReceiver);
		GameObject.Find("sndFootsteps").SendMessage("SetType", 3, SendMessageOptions.DontRequireReceiver);
	}

	public virtual void Update()
	{
		// Subtraction stops once the value reaches zero or below, so it can end slightly negative,
		// which the exits still treat as expired.
		if (!(deadZone <= 0)) deadZone -= Time.deltaTime;
	}

	public virtual void OnTriggerStay(Collider other)
	{
		string otherName = other.name;
		if (otherName == "triggerElena")
		{
			// Runs on every physics step while the overlap lasts, so an interaction needs the
			// button and GameState 0 on that same step.
			if (gameEngine.GameButton("Interact") && gameEngine.GameState == 0)
			{
				int day = gameEngine.GetGlobalVariable("gameDay");
				// On any other day, interacting here does nothing.
				if (day == 5) gameEngine.EnterDialog(40);
			}
		}
		else if (otherName == "triggerParkKeeper")
		{
			if (gameEngine.GameButton("Interact") && gameEngine.GameState == 0)
			{
				int day = gameEngine.GetGlobalVariable("gameDay");
				if (day == 5) gameEngine.EnterDialog(41);
			}
		}
		else if (otherName == "triggerTrevor")
		{
			if (gameEngine.GameButton("Interact") && gameEngine.GameState == 0)
			{
				int day = gameEngine.GetGlobalVariable("gameDay");
				if (day == 5) gameEngine.EnterDialog(42);
			}
		}
		else if (otherName == "triggerPriest")
		{
			if (gameEngine.GameButton("Interact") && gameEngine.GameState == 0)
			{
				int day = gameEngine.GetGlobalVariable("gameDay");
				if (day == 5) gameEngine.EnterDialog(43);
			}
		}
	}

	public virtual void ExitRight()
	{
		// Ignored while deadZone is still above zero, right after entering the room.
		if (!(deadZone > 0)) gameEngine.LoadLevel("roomHospitalExternal", new Vector3(-1, -1.1f, 4.3f));
	}

	public virtual void ExitLeft()
	{
		if (!(deadZone > 0)) gameEngine.LoadLevel("roomFlatExternal", new Vector3(-1, -1.5f, -4.4f));
	}

	public virtual void OnDestroy()
	{
		// Skips the cleanup when there is no level instance.
		if (levelObject != null)
		{
			gameEngine.DeleteObject(levelObject.name);
		}
	}
}
