/*
 * Sets up the park entrance screen: Start sets the background, spawns the level, sets music and
 * footsteps, starts rain on day 5 and looks up the leaf scenery object. OnTriggerStay sends the
 * player through the park door on interaction, and plays a one-time falling-leaf animation with
 * iTween when the player touches the leaf trigger. Update runs down the entry delay that gates
 * ExitRight, which leads to roomHouse. OnDestroy deletes the spawned level by name.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class roomParkEntrance : MonoBehaviour
{
	private GameObject levelObject;
	private float deadZone = 0.1f;
	private GameLogic gameEngine;
	/// <summary>
	/// Looked up by name in Start, so any value assigned in the inspector is replaced.
	/// </summary>
	public GameObject leaf;
	/// <summary>
	/// Set on the first leaf contact so the tweens start only once rather than on every physics
	/// step of the overlap.
	/// </summary>
	public bool leafFallen;

	public virtual void Start()
	{
		gameEngine = (GameLogic)GetComponent("GameLogic");
		gameEngine.ChangeBackground("Backgrounds/06-ParkEntrance");
		levelObject = (GameObject)Instantiate(Resources.Load("Levels/levelParkEntrance"), new Vector3(0, 0, 0), Quaternion.identity);
		GameObject.Find("sndBGM").SendMessage("PlayTrack", 0, SendMessageOptions.DontRequireReceiver);
		GameObject.Find("sndFootsteps").SendMessage("SetType", 0, SendMessageOptions.DontRequireReceiver);
		if (gameEngine.GetGlobalVariable("gameDay") == 5) gameEngine.RainOn();
		// Looked up after the level is instantiated; GameObject.Find only finds objects that are
		// already in the scene.
		leaf = GameObject.Find("sceneryLeaf");
	}

	public virtual void Update()
	{
		if (!(deadZone <= 0)) deadZone -= Time.deltaTime;
	}

	public virtual void OnTriggerStay(Collider other)
	{
		string otherName = other.name;
		if (otherName == "triggerParkDoor")
		{
			// Door transition needs Interact and GameState 0 on the same physics step.
			if (gameEngine.GameButton("Interact") && gameEngine.GameState == 0) gameEngine.LoadLevel("roomParkTree", new Vector3(-1, -0.8f, -4f));
		}
		else if (otherName == "particleLeaf")
		{
			if (!leafFallen)
			{
				leafFallen = true;
				Hashtable moveArgs = new Hashtable();
				// With only y given, MoveTo changes just the height, reaching -1.183683 over 1.3
				// seconds.
				moveArgs.Add("y", -1.183683f);
				moveArgs.Add("time", 1.3f);
				moveArgs.Add("easetype", iTween.EaseType.easeInSine);
				iTween.MoveTo(leaf, moveArgs);
				Hashtable rotateArgs = new Hashtable();
				// RotateBy counts in whole turns, so 0.3 spins the leaf 108 degrees around z over
				// the same 1.3 seconds.
				rotateArgs.Add("z", 0.3f);
				rotateArgs.Add("time", 1.3f);
				rotateArgs.Add("easetype", iTween.EaseType.linear);
				iTween.RotateBy(leaf, rotateArgs);
			}
		}
	}

	public virtual void ExitRight()
	{
		if (!(deadZone > 0)) gameEngine.LoadLevel("roomHouse", new Vector3(-1, -1.7f, 3.8f));
	}

	public virtual void ExitLeft()
	{
		if (!(deadZone > 0))
		{
		}
	}

	public virtual void OnDestroy()
	{
		if (levelObject != null)
		{
			gameEngine.DeleteObject(levelObject.name);
		}
	}
}
