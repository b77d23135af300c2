/*
 * Sets up the post office interior, where five ghost triggers each open their own dialog on day 3.
 * Start sets the background, spawns the level, sets the player scale, music and footsteps, then
 * reads two dialog variables; if either shows the package was failed or collected, all five ghost
 * triggers are removed. Update runs down the entry delay that gates the left exit back to the
 * exterior, and OnDestroy deletes the spawned level by name.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class roomPostInternal : MonoBehaviour
{
	private GameObject levelObject;
	private float deadZone = 0.1f;
	private GameLogic gameEngine;

	public virtual void Start()
	{
		gameEngine = (GameLogic)GetComponent("GameLogic");
		gameEngine.ChangeBackground("Backgrounds/18-PostOfficeInternal");
		levelObject = (GameObject)Instantiate(Resources.Load("Levels/levelPostInternal"), new Vector3(0, 0, 0), Quaternion.identity);
		gameEngine.MagnifyPlayer(1.5f);
		GameObject.Find("sndBGM").SendMessage("PlayTrack", 2, SendMessageOptions.DontRequireReceiver);
		GameObject.Find("sndFootsteps").SendMessage("SetType", 3, SendMessageOptions.DontRequireReceiver);
		// Stored values are turned into text and then parsed, so only a value that parses to
		// exactly 1 counts as set.
		int packageFail = UnityBuiltins.parseInt(System.Convert.ToString(GlobalStorage.dialogVariables["Day3PackageFail"]));
		int packageCollected = UnityBuiltins.parseInt(System.Convert.ToString(GlobalStorage.dialogVariables["Day3PackageCollected"]));
		// Either flag alone removes all five triggers, ending the ghost dialogs for the rest of
		// the visit.
		if (packageFail == 1 || packageCollected == 1)
		{
			Destroy(GameObject.Find("triggerGhost1"));
			Destroy(GameObject.Find("triggerGhost2"));
			Destroy(GameObject.Find("triggerGhost3"));
			Destroy(GameObject.Find("triggerGhost4"));
			Destroy(GameObject.Find("triggerGhost5"));
		}
	}

	public virtual void Update()
	{
		if (!(deadZone <= 0)) deadZone -= Time.deltaTime;
	}

	public virtual void OnTriggerStay(Collider other)
	{
		string otherName = other.name;
		// Each ghost branch requires Interact and GameState 0 on the same physics step.
		if (otherName == "triggerGhost1")
		{
			if (gameEngine.GameButton("Interact") && gameEngine.GameState == 0)
			{
				int day = gameEngine.GetGlobalVariable("gameDay");
				// Ghost dialogs are 7, 9, 10, 11 and 21 in trigger order; on days other than 3 a
				// ghost trigger does nothing.
				if (day == 3) gameEngine.EnterDialog(7);
			}
		}
		else if (otherName == "triggerGhost2")
		{
			if (gameEngine.GameButton("Interact") && gameEngine.GameState == 0)
			{
				int day = gameEngine.GetGlobalVariable("gameDay");
				if (day == 3) gameEngine.EnterDialog(9);
			}
		}
		else if (otherName == "triggerGhost3")
		{
			if (gameEngine.GameButton("Interact") && gameEngine.GameState == 0)
			{
				int day = gameEngine.GetGlobalVariable("gameDay");
				if (day == 3) gameEngine.EnterDialog(10);
			}
		}
		else if (otherName == "triggerGhost4")
		{
			if (gameEngine.GameButton("Interact") && gameEngine.GameState == 0)
			{
				int day = gameEngine.GetGlobalVariable("gameDay");
				if (day == 3) gameEngine.EnterDialog(11);
			}
		}
		else if (otherName == "triggerGhost5")
		{
			if (gameEngine.GameButton("Interact") && gameEngine.GameState == 0)
			{
				int day = gameEngine.GetGlobalVariable("gameDay");
				if (day == 3) gameEngine.EnterDialog(21);
			}
		}
	}

	public virtual void ExitRight()
	{
		if (!(deadZone > 0))
		{
		}
	}

	public virtual void ExitLeft()
	{
		// Returns to roomPostExternal after the entry delay has run out.
		if (!(deadZone > 0)) gameEngine.LoadLevel("roomPostExternal", new Vector3(-1, -1.2f, -4.4f));
	}

	public virtual void OnDestroy()
	{
		// Cleanup runs only when a level instance exists.
		if (levelObject != null)
		{
			gameEngine.DeleteObject(levelObject.name);
		}
	}
}
