/*
 * Sets up the post office exterior and builds its layout from the game day and from per-day
 * completion flags. Start removes or keeps the post office door, the alley shortcut, the left exit
 * and a character with its trigger, starts rain on day 5, and fires paper particles once the
 * current day is marked done. OnTriggerStay handles the door, the alley and the character dialog.
 * Update runs down the entry delay that gates the exits to the town centre and the hospital
 * transition. OnDestroy deletes the spawned level by name.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class roomPostExternal : MonoBehaviour
{
	private GameObject levelObject;
	private float deadZone = 0.1f;
	private GameLogic gameEngine;

	public virtual void Start()
	{
		gameEngine = (GameLogic)GetComponent("GameLogic");
		gameEngine.ChangeBackground("Backgrounds/19-PostOfficeExternal");
		levelObject = (GameObject)Instantiate(Resources.Load("Levels/levelPostExternal"), new Vector3(0, 0, 0), Quaternion.identity);
		GameObject.Find("sndBGM").SendMessage("PlayTrack", 2, SendMessageOptions.DontRequireReceiver);
		GameObject.Find("sndFootsteps").SendMessage("SetType", 0, SendMessageOptions.DontRequireReceiver);
		if (gameEngine.GetGlobalVariable("gameDay") == 5) gameEngine.RainOn();
		// Example: on day 5 the ruler props and the door trigger are removed and the left exit
		// stays; on days 1 to 4 the left exit trigger and boards are removed instead, so the left
		// exit only exists from day 5.
		if (gameEngine.GetGlobalVariable("gameDay") >= 5)
		{
			Destroy(GameObject.Find("collisionRuler"));
			Destroy(GameObject.Find("sceneryRuler"));
			Destroy(GameObject.Find("triggerPost"));
		}
		else
		{
			Destroy(GameObject.Find("triggerLeftExit"));
			Destroy(GameObject.Find("sceneryBoards"));
		}
		// From day 4 the stamp prop goes and the alley trigger stays; before day 4 the alley
		// trigger is removed, so the shortcut opens on day 4.
		if (gameEngine.GetGlobalVariable("gameDay") >= 4 )
		{
			Destroy(GameObject.Find("sceneryStamp"));
		}
		else
		{
			Destroy(GameObject.Find("triggerAlley"));
		}
		// Character and trigger are kept only on days 3 and 4, the only days with a dialog branch
		// below.
		if (!(gameEngine.GetGlobalVariable("gameDay") == 3) && !(gameEngine.GetGlobalVariable("gameDay") == 4))
		{
			Destroy(GameObject.Find("characterTrevor"));
			Destroy(GameObject.Find("triggerTrevor"));
		}
		// Particles fire only when the flag for the current day is 1; day3done has no effect on
		// day 4, and day4done none on day 3.
		if (gameEngine.GetGlobalVariable("day3done") == 1 && gameEngine.GetGlobalVariable("gameDay") == 3) gameEngine.FirePaperParticles(1);
		if (gameEngine.GetGlobalVariable("day4done") == 1 && gameEngine.GetGlobalVariable("gameDay") == 4) gameEngine.FirePaperParticles(1);
	}

	public virtual void Update()
	{
		if (!(deadZone <= 0)) deadZone -= Time.deltaTime;
	}

	public virtual void OnTriggerStay(Collider other)
	{
		string otherName = other.name;
		if (otherName == "triggerPost")
		{
			// Door exists only before day 5 because Start removes its trigger from then on.
			if (gameEngine.GameButton("Interact") && gameEngine.GameState == 0) gameEngine.LoadLevel("roomPostInternal", new Vector3(-1, -1f, 4));
		}
		else if (otherName == "triggerAlley")
		{
			if (gameEngine.GameButton("Interact") && gameEngine.GameState == 0) gameEngine.LoadLevel("roomShortcut", new Vector3(-1, -0.5f, -4f));
		}
		else if (otherName == "triggerTrevor")
		{
			if (gameEngine.GameButton("Interact") && gameEngine.GameState == 0)
			{
				// Any day other than 3 or 4 opens no dialog; on those days Start has already
				// removed the trigger.
				int day = gameEngine.GetGlobalVariable("gameDay");
				if (day == 3)
				{
					gameEngine.EnterDialog(27);
				}
				else if (day == 4)
				{
					gameEngine.EnterDialog(52);
				}
			}
		}
	}

	public virtual void ExitRight()
	{
		if (!(deadZone > 0)) gameEngine.LoadLevel("roomTownCentre", new Vector3(-1, -1f, 4));
	}

	public virtual void ExitLeft()
	{
		// Goes to roomHospitalTransitionRight, whose right exit returns here.
		if (!(deadZone > 0)) gameEngine.LoadLevel("roomHospitalTransitionRight", new Vector3(-1, -1.2f, -4.4f));
	}

	public virtual void OnDestroy()
	{
		if (levelObject != null)
		{
			gameEngine.DeleteObject(levelObject.name);
		}
	}
}
