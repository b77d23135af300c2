/*
 * Plays a timed opening of seven camera shots over credit texts, then loads the Splash level; any
 * key or the Action input loads it at once. Start fades a full-screen white overlay out and fills
 * the table of shot start times. Update advances a marker through that table and calls the
 * matching cut. Each cut enables only its own camera, places it at a start point and tweens it
 * linearly for the length of the shot. It also moves the credit texts it finds by name and
 * destroys those of the previous shot.
 */
using UnityEngine;

public class Intro : MonoBehaviour 
{
	/// <summary>
	/// Start times in seconds of shots 0 to 6; index 7 is the time to leave the intro.
	/// </summary>
	private float[] timings;
	/// <summary>
	/// Index of the shot now running; it stays at -1 until the first Update compares the timer with
	/// timings[0].
	/// </summary>
	private int currentMarker = -1;
	public GameObject[] cameras;
	public GameObject whiteScreen;
	
	private float timerVal = 0.0f;
	
	// Use this for initialization
	void Start () 
	{
		whiteScreen.guiTexture.enabled = true;
		// One pixel larger than the screen in each direction, so no edge is left uncovered.
		whiteScreen.guiTexture.pixelInset = new Rect(0, 0, Screen.width + 1, Screen.height + 1);
		
		iTween.FadeTo(whiteScreen, 0.0f, 2.0f);
		
		Cut1();
		timings = new float[8];
		timings[0] = 0.0f;
		timings[1] = 8.0f;
		timings[2] = 14.0f;
		timings[3] = 22.5f;
		timings[4] = 31.0f;
		timings[5] = 37.0f;
		timings[6] = 43.2f;
		timings[7] = 49.5f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.anyKeyDown || cInput.GetKeyDown("Action"))
		{
			LoadNext();	
		}
		timerVal += Time.deltaTime;
		
		// Compares only against the next start time. At timerVal 8.1 with currentMarker 0, it
		// checks timings[1] = 8, moves to 1 and runs Cut2.
		if (timerVal > timings[currentMarker + 1])
		{
			currentMarker ++;
			switch(currentMarker)
			{
			case 0:
				Cut1();
				break;
			case 1:
				Cut2();
				break;
			case 2:
				Cut3();
				break;
			case 3:
				Cut4();
				break;
			case 4:
				Cut5();
				break;
			case 5:
				Cut6();
				break;
			case 6:
				Cut7();
				break;
			case 7:
				LoadNext();
				break;
			}
		}
	}
	
	public void Cut1()
	{
		SwitchCamera(0);
		cameras[0].transform.position = new Vector3(-0.9067959f, 0.6279699f, -2.797816f);
		// Tween lengths equal the gaps between timings (8, 6, 8.5, 8.5, 6, 6.2 and 6.3 seconds),
		// so each camera stops moving as the next cut starts.
		iTween.MoveTo(cameras[0], iTween.Hash("position", new Vector3(-2.110177f, 0.6279699f, -2.797816f), "time", 8f, "easetype", iTween.EaseType.linear));
		// Texts are looked up with GameObject.Find, so each must be an active scene object with
		// exactly this name; this pair is destroyed by Cut2 before its 15-second drift ends.
		iTween.MoveBy(GameObject.Find("textGame"), new Vector3(0.3f, 0, 0), 15);
		iTween.MoveBy(GameObject.Find("textPersonA"), new Vector3(0.2f, 0, 0), 15);
	}
	
	public void Cut2()
	{
		SwitchCamera(1);
		cameras[1].transform.position = new Vector3(1.738207f, 0.9955465f, -3.701847f);
		iTween.MoveTo(cameras[1], iTween.Hash("position", new Vector3(1.48687f, 0.4260095f, -3.011044f), "time", 6f, "easetype", iTween.EaseType.linear));
		// Removes the credits shown during Cut1 before this shot's pair starts moving.
		Destroy(GameObject.Find("textGame"));
		Destroy(GameObject.Find("textPersonA"));
		iTween.MoveBy(GameObject.Find("textArt"), new Vector3(-0.1f, -0.15f, 0), 15);
		iTween.MoveBy(GameObject.Find("textPersonB"), new Vector3(0, -0.15f, 0), 15);
	}
	
	public void Cut3()
	{
		SwitchCamera(2);
		cameras[2].transform.position = new Vector3(-2.617933f, 1.027088f, -3.934481f);
		iTween.MoveTo(cameras[2], iTween.Hash("position", new Vector3(-2.617933f, 1.32452f, -4.502929f), "time", 8.5f, "easetype", iTween.EaseType.linear));
		Destroy(GameObject.Find("textArt"));
		Destroy(GameObject.Find("textPersonB"));
	}
	
	public void Cut4()
	{
		SwitchCamera(3);
		cameras[3].transform.position = new Vector3(2.371117f, 1.25588f, -4.265368f);
		iTween.MoveTo(cameras[3], iTween.Hash("position", new Vector3(3.059652f, 1.363016f, -4.576381f), "time", 8.5f, "easetype", iTween.EaseType.linear));
	}
	
	public void Cut5()
	{
		SwitchCamera(4);
		cameras[4].transform.position = new Vector3(1.441049f, -1.377118f, 1.484215f);
		iTween.MoveTo(cameras[4], iTween.Hash("position", new Vector3(2.973097f, -1.377118f, 1.484215f), "time", 6f, "easetype", iTween.EaseType.linear));
		
		iTween.MoveBy(GameObject.Find("textMusic"), new Vector3(0.1f, 0, 0), 15);
		iTween.MoveBy(GameObject.Find("textPersonC"), new Vector3(0.2f, 0, 0), 15);
	}
	
	public void Cut6()
	{
		SwitchCamera(5);
		cameras[5].transform.position = new Vector3(-2.77856f, -1.535842f, 1.730045f);
		iTween.MoveTo(cameras[5], iTween.Hash("position", new Vector3(-3.741957f, -1.980325f, 2.342535f), "time", 6.2f, "easetype", iTween.EaseType.linear));
		
		Destroy(GameObject.Find("textMusic"));
		Destroy(GameObject.Find("textPersonC"));
		
		iTween.MoveBy(GameObject.Find("textPersonD"), new Vector3(0.1f, 0, 0), 15);
		iTween.MoveBy(GameObject.Find("textVoices"), new Vector3(0.2f, 0, 0), 15);
	}
	
	public void Cut7()
	{
		SwitchCamera(6);
		cameras[6].transform.position = new Vector3(-2.67362f, -0.7633333f, -0.05377958f);
		iTween.MoveTo(cameras[6], iTween.Hash("position", new Vector3(-2.67362f, -0.3803904f, -0.8334036f), "time", 6.3f, "easetype", iTween.EaseType.linear));
		
		Destroy(GameObject.Find("textPersonD"));
		Destroy(GameObject.Find("textVoices"));
		iTween.MoveBy(GameObject.Find("textSpecial"), new Vector3(0f, 0.2f, 0), 15);
		iTween.MoveBy(GameObject.Find("textPersonE"), new Vector3(0.1f, 0.2f, 0), 15);
	}
	
	public void LoadNext()
	{
		// Starts the fade to white, then requests the Splash level.
		iTween.FadeTo(whiteScreen, 1.0f, 2.0f);
		Application.LoadLevel("Splash");	
	}
	
	/// <summary>
	/// Disabling every camera first leaves exactly one enabled; camNum must be within the cameras
	/// array.
	/// </summary>
	public void SwitchCamera(int camNum)
	{
		for (int i = 0; i < cameras.Length; i++)
		{
			cameras[i].camera.enabled = false;	
		}	
		
		cameras[camNum].camera.enabled = true;
	}
}
