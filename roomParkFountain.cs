/*
 * Sets up the park fountain screen and chooses its layout by game day. From day 3 on, Start
 * removes a collision block and a note prop; before day 3 it removes the left exit trigger, so the
 * left exit to roomCarPark only exists from day 3. Rain starts on day 5. Update runs down the
 * entry delay that gates both exits, and OnDestroy deletes the spawned level by name.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class roomParkFountain : MonoBehaviour
{
	private GameObject levelObject;
	private float deadZone = 0.1f;
	private GameLogic gameEngine;

	public virtual void Start()
	{
		gameEngine = (GameLogic)GetComponent("GameLogic");
		gameEngine.ChangeBackground("Backgrounds/08-ParkFountain");
		levelObject = (GameObject)Instantiate(Resources.Load("Levels/levelParkFountain"), new Vector3(0, 0, 0), Quaternion.identity);
		GameObject.Find("sndBGM").SendMessage("PlayTrack", 0, SendMessageOptions.DontRequireReceiver);
		GameObject.Find("sndFootsteps").SendMessage("SetType", 0, SendMessageOptions.DontRequireReceiver);
		// Example: on day 2 the else branch runs and the left exit trigger is removed; on day 3 or
		// later the block and the note are removed instead.
		if (gameEngine.GetGlobalVariable("gameDay") >= 3)
		{
			Destroy(GameObject.Find("collisionBlock"));
			Destroy(GameObject.Find("sceneryPostIt"));
		}
		else
		{
			Destroy(GameObject.Find("triggerLeftExit"));
		}
		// Separate from the check above: day 5 gets both the open layout and rain.
		if (gameEngine.GetGlobalVariable("gameDay") == 5) gameEngine.RainOn();
	}

	public virtual void Update()
	{
		if (!(deadZone <= 0)) deadZone -= Time.deltaTime;
	}

	public virtual void ExitRight()
	{
		// Both exits are ignored until deadZone has counted down past zero.
		if (!(deadZone > 0)) gameEngine.LoadLevel("roomParkTree", new Vector3(-1, -0.8f, 3.8f));
	}

	public virtual void ExitLeft()
	{
		if (!(deadZone > 0)) gameEngine.LoadLevel("roomCarPark", new Vector3(-1, -0.8f, -3.8f));
	}

	public virtual void OnDestroy()
	{
		if (levelObject != null)
		{
			gameEngine.DeleteObject(levelObject.name);
		}
	}
}
