/*
 * Sets up the hospital reception screen between the hospital exterior on its left and the ward on
 * its right. Start loads the background and level, sets the player scale, music and footsteps, and
 * keeps the GameLogic component for later calls. One reception trigger opens a dialog when
 * interacted with on day 5. Update runs down the entry delay that gates both exits, and OnDestroy
 * deletes the spawned level by name.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class roomReception : MonoBehaviour
{
	private GameObject levelObject;
	/// <summary>
	/// Seconds to wait after entering before either exit responds.
	/// </summary>
	private float deadZone = 0.1f;
	private GameLogic gameEngine;

	public virtual void Start()
	{
		gameEngine = (GameLogic)GetComponent("GameLogic");
		gameEngine.ChangeBackground("Backgrounds/30-Reception");
		levelObject = (GameObject)Instantiate(Resources.Load("Levels/levelReception"), new Vector3(0, 0, 0), Quaternion.identity);
		gameEngine.MagnifyPlayer(1.5f);
		GameObject.Find("sndBGM").SendMessage("PlayTrack", 5, SendMessageOptions.DontRequireReceiver);
		GameObject.Find("sndFootsteps").SendMessage("SetType", 3, SendMessageOptions.DontRequireReceiver);
	}

	public virtual void Update()
	{
		if (!(deadZone <= 0)) deadZone -= Time.deltaTime;
	}

	public virtual void OnTriggerStay(Collider other)
	{
		string otherName = other.name;
		if (otherName == "triggerReception")
		{
			// Requires Interact and GameState 0 on the same physics step as the overlap.
			if (gameEngine.GameButton("Interact") && gameEngine.GameState == 0)
			{
				int day = gameEngine.GetGlobalVariable("gameDay");
				// Days other than 5 open nothing.
				if (day == 5) gameEngine.EnterDialog(34);
			}
		}
	}

	public virtual void ExitRight()
	{
		// Both exits are ignored until deadZone has run down to zero or below.
		if (!(deadZone > 0)) gameEngine.LoadLevel("roomWard", new Vector3(-1, -0.5f, 4));
	}

	public virtual void ExitLeft()
	{
		if (!(deadZone > 0)) gameEngine.LoadLevel("roomHospitalExternal", new Vector3(-1, -1.2f, 0));
	}

	public virtual void OnDestroy()
	{
		if (levelObject != null)
		{
			gameEngine.DeleteObject(levelObject.name);
		}
	}
}
