/*
 * Sets up the park tree screen between the park entrance on its right and the fountain on its
 * left. Start loads the background and level, sets music and footsteps, and on day 5 removes the
 * park keeper and its trigger and starts rain. While the keeper is present, interacting with it
 * opens a different dialog on each of days 1 to 4. Update runs down the entry delay that gates
 * both exits, and OnDestroy deletes the spawned level by name.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class roomParkTree : MonoBehaviour
{
	private GameObject levelObject;
	private float deadZone = 0.1f;
	private GameLogic gameEngine;

	public virtual void Start()
	{
		gameEngine = (GameLogic)GetComponent("GameLogic");
		gameEngine.ChangeBackground("Backgrounds/07-ParkTree");
		levelObject = (GameObject)Instantiate(Resources.Load("Levels/levelParkTree"), new Vector3(0, 0, 0), Quaternion.identity);
		GameObject.Find("sndBGM").SendMessage("PlayTrack", 0, SendMessageOptions.DontRequireReceiver);
		GameObject.Find("sndFootsteps").SendMessage("SetType", 0, SendMessageOptions.DontRequireReceiver);
		// On day 5 the keeper trigger is gone, so the dialog branch below cannot fire that day.
		if (gameEngine.GetGlobalVariable("gameDay") == 5)
		{
			Destroy(GameObject.Find("sceneryParkKeeper"));
			Destroy(GameObject.Find("triggerParkKeeper"));
		}
		if (gameEngine.GetGlobalVariable("gameDay") == 5) gameEngine.RainOn();
	}

	public virtual void Update()
	{
		if (!(deadZone <= 0)) deadZone -= Time.deltaTime;
	}

	public virtual void OnTriggerStay(Collider other)
	{
		string otherName = other.name;
		if (otherName == "triggerParkKeeper")
		{
			if (gameEngine.GameButton("Interact") && gameEngine.GameState == 0)
			{
				int day = gameEngine.GetGlobalVariable("gameDay");
				// Mapping is day 1 to 14, day 2 to 8, day 3 to 5, day 4 to 32; any other day opens
				// nothing.
				if (day == 1) gameEngine.EnterDialog(14);
				else if (day == 2) gameEngine.EnterDialog(8);
				else if (day == 3) gameEngine.EnterDialog(5);
				else if (day == 4) gameEngine.EnterDialog(32);
			}
		}
	}

	public virtual void ExitRight()
	{
		// Ignored during the entry delay.
		if (!(deadZone > 0)) gameEngine.LoadLevel("roomParkEntrance", new Vector3(-1, 0.39f, 3));
	}

	public virtual void ExitLeft()
	{
		if (!(deadZone > 0)) gameEngine.LoadLevel("roomParkFountain", new Vector3(-1, -0.8f, -4.4f));
	}

	public virtual void OnDestroy()
	{
		if (levelObject != null)
		{
			gameEngine.DeleteObject(levelObject.name);
		}
	}
}
