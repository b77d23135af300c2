/*
 * Moves the player along a path of marker objects using one distance value, then swaps fixed
 * camera views, teleports between paired regions, starts the final room and plays voiced
 * subtitles. Start builds a table of the cumulative distance at each marker. Update turns input
 * into a change of that distance, clamps it, finds the segment it falls in and interpolates the
 * world position. Jumps run through an iTween value tween that calls back into AdjustHeight. Each
 * subtitle stage marks its dialog line as seen in the shared CMEngine, which lets JournalRecap
 * list it later.
 */
using UnityEngine;

public class FloatingGirl : MonoBehaviour 
{
	public GameObject playerSprite;
	
	public tk2dAnimatedSprite playerAnimation;
	
	/// <summary>
	/// Scale captured at Start; its x is reused with either sign to face the sprite left or right.
	/// </summary>
	private Vector3 playerSize;
	
	/// <summary>
	/// Ordered path points; each consecutive pair forms one straight segment the player walks
	/// along.
	/// </summary>
	public GameObject[] floatMarkers;
	
	public GameObject[] cameras;
	
	public GameLogic gameEngine;
	
	public CMEngine dialogEngine;
	private CMConversation sequenceConversation;
	
	public TextMesh hardSubs;
	public TextMesh hardSubsDrop;
	public GameObject hardSubsBG;
	
	/// <summary>
	/// Index of the next subtitle stage, from 0 to 7; it only rises, so each line plays once.
	/// </summary>
	private int sequenceProgress = 0;
	
	/// <summary>
	/// Path distance at which each marker is reached, in world units; same length as floatMarkers.
	/// </summary>
	private float[] startPoints;
		
	/// <summary>
	/// Distance walked along the path, kept between 0 and totalDistance; every region threshold
	/// below is compared against it.
	/// </summary>
	private float playerPosition;
	private float playerSpeed = 0.6f;
	
	/// <summary>
	/// Vertical lift added to the path position, from 0 up to 0.2 during a jump.
	/// </summary>
	private float heightOffset;
	private bool jumping = false;
	
	private int markerCount;
	private float totalDistance;
	private int currentMarker;
	
	public AudioSource voiceOutput;
	
	// Use this for initialization
	void Start () 
	{
		playerSize = playerSprite.transform.localScale;
		markerCount = floatMarkers.Length;
		startPoints = new float[markerCount];
		startPoints[0] = 0.0f;
		if (markerCount > 0)
		{
			// Accumulates segment lengths: with markers 3 and then 4 units apart, startPoints
			// becomes {0, 3, 7} and totalDistance 7.
			for (int i = 0; i < markerCount - 1; i++)
			{
				totalDistance += MarkerLength(i);
				startPoints[i + 1] = totalDistance; 
			}
		}
		
		// UpdateSubs reads dialogSet entries 1 to 7 of this conversation and flags the same
		// indices of conversation 36 in dialogSeen.
		sequenceConversation = dialogEngine.conversationSet[36];
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Raw axis value times speed, so full input moves 0.6 path units per second in either
		// direction.
		playerPosition = playerPosition + (Time.deltaTime * playerSpeed * cInput.GetAxisRaw("Movement"));
		
		// The sprite flips only when input passes 0.5 against its current facing, so small axis
		// values do not flip it.
		if ((playerSprite.transform.localScale.x > 0) && (cInput.GetAxisRaw("Movement") < -0.5f))
		{
			playerSprite.transform.localScale = new Vector3(-playerSize.x, playerSprite.transform.localScale.y, playerSprite.transform.localScale.z);	
		}
		
		if ((playerSprite.transform.localScale.x < 0) && (cInput.GetAxisRaw("Movement") > 0.5f))
		{
			playerSprite.transform.localScale = new Vector3(playerSize.x, playerSprite.transform.localScale.y, playerSprite.transform.localScale.z);	
		}
		
		
		// A clip is started only when a different one is playing, which keeps the walk cycle from
		// restarting every frame.
		if ((cInput.GetAxisRaw("Movement") > 0.5f) || (cInput.GetAxisRaw("Movement") < -0.5f))
		{
			if (!playerAnimation.IsPlaying("Walk"))
			{
				playerAnimation.Play("Walk");
			}
		}
		else
		{
			if (!playerAnimation.IsPlaying("Idle"))
			{
				playerAnimation.Play("Idle");
			}
		}
		
		// jump 
		if (!jumping && cInput.GetKey("Jump"))
		{
			// The flag blocks new jumps until AdjustHeight sees the tween reach 2.
			jumping = true;
			
			// iTween calls AdjustHeight by name each frame, with a value going linearly from 0 to
			// 2 over half a second.
			iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 2f, "time", 0.5f, "onupdate", "AdjustHeight", "easetype", iTween.EaseType.linear));
		}
		
		// Clamping first keeps reverseMarker below the last index, so currentMarker + 1 is always
		// a valid marker.
		playerPosition = Mathf.Clamp(playerPosition, 0.0f, totalDistance);
		currentMarker = reverseMarker(playerPosition);
		
		// Fraction of the way through the segment: with startPoints 3 and 7 and position 5 this is
		// 0.5, which places the object midway between the two markers.
		var thisLerp = Mathf.InverseLerp(startPoints[currentMarker], startPoints[currentMarker + 1], playerPosition);
		var newposition = Vector3.Lerp(floatMarkers[currentMarker].transform.position, floatMarkers[currentMarker + 1].transform.position, thisLerp);
		transform.position = newposition + new Vector3(0, heightOffset, 0);
		// Rotation snaps to the segment's starting marker rather than blending between the two.
		transform.localEulerAngles = floatMarkers[currentMarker].transform.localEulerAngles;
		
		// Returns -1 in the gaps between camera regions, which leaves the camera where it was.
		int checkCam = CheckCameraRegion(playerPosition);
		if (checkCam > -1)
		{
			SwitchCam(checkCam);
		}
		
		// Runs after the object has been placed, so a teleport shows in the next frame's position.
		playerPosition = CheckLeapRegions(playerPosition);
		
		// Checked every frame, so PlayFinalRoom is called again on each frame the position stays
		// above 31.
		if (playerPosition > 31.0f)
		{
			gameEngine.PlayFinalRoom();
		}
		
		UpdateSubs(playerPosition);
	}
	
	/// <summary>
	/// Maps the tween value to a triangle: 0 gives 0, 1 gives the 0.2 peak and 2 gives 0 again; 0.5
	/// gives 0.1.
	/// </summary>
	private void AdjustHeight(float newHeight)
	{
		heightOffset = (1 - Mathf.Abs(newHeight - 1)) * 0.2f;
		if (newHeight >= 2.0f)
		{
			jumping = false;	
		}
	}
	
	/// <summary>
	/// Seven stages fire at rising position thresholds. Each one loads its voice clip from
	/// Resources, plays it, wraps the text at 60 characters into both subtitle meshes and shows the
	/// background. The checks are sequential, so if one frame passes two thresholds, both stages
	/// fire and the later line wins.
	/// </summary>
	private void UpdateSubs(float position)
	{
		CMDialogEntry currentDialog;
		
		if ((sequenceProgress == 0) && (playerPosition > 1.0f))
		{
			sequenceProgress = 1;	
			currentDialog = sequenceConversation.dialogSet[1];
			// Setting this flag is what lets JournalRecap show the line on its last pages.
			dialogEngine.dialogSeen[36,1] = true;
			voiceOutput.clip = Resources.Load(currentDialog.voiceWorkFile) as AudioClip;
			voiceOutput.Play();
			hardSubs.text = ResolveTextSize(currentDialog.dialogText, 60);
			hardSubsDrop.text = ResolveTextSize(currentDialog.dialogText, 60);
			hardSubsBG.renderer.enabled = true;
		}
		
		if ((sequenceProgress == 1) && (playerPosition > 7.0f))
		{
			sequenceProgress = 2;	
			currentDialog = sequenceConversation.dialogSet[2];
			dialogEngine.dialogSeen[36,2] = true;
			voiceOutput.clip = Resources.Load(currentDialog.voiceWorkFile) as AudioClip;
			voiceOutput.Play();
			hardSubs.text = ResolveTextSize(currentDialog.dialogText, 60);
			hardSubsDrop.text = ResolveTextSize(currentDialog.dialogText, 60);
			hardSubsBG.renderer.enabled = true;
		}
		
		if ((sequenceProgress == 2) && (playerPosition > 10.0f))
		{
			sequenceProgress = 3;	
			currentDialog = sequenceConversation.dialogSet[3];
			dialogEngine.dialogSeen[36,3] = true;
			voiceOutput.clip = Resources.Load(currentDialog.voiceWorkFile) as AudioClip;
			voiceOutput.Play();
			hardSubs.text = ResolveTextSize(currentDialog.dialogText, 60);
			hardSubsDrop.text = ResolveTextSize(currentDialog.dialogText, 60);
			hardSubsBG.renderer.enabled = true;
		}
		
		if ((sequenceProgress == 3) && (playerPosition > 18.0f))
		{
			sequenceProgress = 4;	
			currentDialog = sequenceConversation.dialogSet[4];
			dialogEngine.dialogSeen[36,4] = true;
			voiceOutput.clip = Resources.Load(currentDialog.voiceWorkFile) as AudioClip;
			voiceOutput.Play();
			hardSubs.text = ResolveTextSize(currentDialog.dialogText, 60);
			hardSubsDrop.text = ResolveTextSize(currentDialog.dialogText, 60);
			hardSubsBG.renderer.enabled = true;
		}
		
		if ((sequenceProgress == 4) && (playerPosition > 27.0f))
		{
			sequenceProgress = 5;	
			currentDialog = sequenceConversation.dialogSet[5];
			dialogEngine.dialogSeen[36,5] = true;
			voiceOutput.clip = Resources.Load(currentDialog.voiceWorkFile) as AudioClip;
			voiceOutput.Play();
			hardSubs.text = ResolveTextSize(currentDialog.dialogText, 60);
			hardSubsDrop.text = ResolveTextSize(currentDialog.dialogText, 60);
			hardSubsBG.renderer.enabled = true;
		}
		
		if ((sequenceProgress == 5) && (playerPosition > 29.0f))
		{
			sequenceProgress = 6;	
			currentDialog = sequenceConversation.dialogSet[6];
			dialogEngine.dialogSeen[36,6] = true;
			voiceOutput.clip = Resources.Load(currentDialog.voiceWorkFile) as AudioClip;
			voiceOutput.Play();
			hardSubs.text = ResolveTextSize(currentDialog.dialogText, 60);
			hardSubsDrop.text = ResolveTextSize(currentDialog.dialogText, 60);
			hardSubsBG.renderer.enabled = true;
		}
		
		if ((sequenceProgress == 6) && (playerPosition > 30.9f))
		{
			sequenceProgress = 7;	
			currentDialog = sequenceConversation.dialogSet[7];
			dialogEngine.dialogSeen[36,7] = true;
			voiceOutput.clip = Resources.Load(currentDialog.voiceWorkFile) as AudioClip;
			voiceOutput.Play();
			hardSubs.text = ResolveTextSize(currentDialog.dialogText, 60);
			hardSubsDrop.text = ResolveTextSize(currentDialog.dialogText, 60);
			hardSubsBG.renderer.enabled = true;
		}
	}
	
	/// <summary>
	/// Each test is true when the position lies inside the closed range. Every landing point sits
	/// just outside its partner range: 2.5–2.7 sends to 6.55, which is above 6.3–6.5. This keeps
	/// the player from being sent straight back.
	/// </summary>
	private float CheckLeapRegions(float position)
	{
		// There are three pairs of glowing sections that allow you to move
		// from section to section: 2.5-2.7 and 6.3-6.5,
		// 14.3-14.5 and 17.2-17.45, 24.0-24.2 and 26.0-26.25
		
		float updateVal = position;
		
		if (position == Mathf.Clamp(position, 2.5f, 2.7f))
		{
			updateVal = 6.55f;
		}
		
		if (position == Mathf.Clamp(position, 6.3f, 6.5f))
		{
			updateVal = 2.45f;
		}
		
		if (position == Mathf.Clamp(position, 14.3f, 14.5f))
		{
			updateVal = 17.5f;
		}
		
		if (position == Mathf.Clamp(position, 17.2f, 17.45f))
		{
			updateVal = 14.25f;
		}
		
		if (position == Mathf.Clamp(position, 24.0f, 24.2f))
		{
			updateVal = 26.3f;
		}
		
		if (position == Mathf.Clamp(position, 26.0f, 26.25f))
		{
			updateVal = 23.95f;
		}
		
		return updateVal;
	}
		
	/// <summary>
	/// Later checks overwrite earlier ones, though the ranges do not overlap. A position in a gap,
	/// such as 4.0, returns -1.
	/// </summary>
	private int CheckCameraRegion(float position)
	{
		// Game Console - 0 - 2.4
		// computer - 6.6 - 9.1
		// painting - 9.2 - 14.2
		// tv - 17.6 - 23.5
		// wire coffin - 26.4 - 31.5
		int newCam = -1;
		if (position == Mathf.Clamp(position, 0.0f, 2.4f))
		{
			newCam = 0;
		}
		
		if (position == Mathf.Clamp(position, 6.6f, 9.1f))
		{
			newCam = 1;
		}
		
		if (position == Mathf.Clamp(position, 9.2f, 14.2f))
		{
			newCam = 2;
		}
		
		if (position == Mathf.Clamp(position, 17.6f, 23.5f))
		{
			newCam = 3;
		}
		
		if (position == Mathf.Clamp(position, 26.4f, 31.5f))
		{
			newCam = 4;
		}
		
		return newCam;
	}
	
	/// <summary>
	/// Copies the pose of a placeholder object onto the main camera instead of enabling another
	/// camera.
	/// </summary>
	private void SwitchCam(int cameraNumber)
	{
		Camera.main.gameObject.transform.position = cameras[cameraNumber].transform.position;
		Camera.main.gameObject.transform.eulerAngles = cameras[cameraNumber].transform.eulerAngles;
	}
	
	private float MarkerLength(int markerNumber)
	{
		return Vector3.Distance(floatMarkers[markerNumber].transform.position, floatMarkers[markerNumber + 1].transform.position);	
	}
	
	/// <summary>
	/// Returns the last marker whose start is strictly below the distance. With startPoints {0, 3,
	/// 7}, this gives 0 for 0, 0 for 3 itself and 1 for 5.
	/// </summary>
	private int reverseMarker(float distance)
	{
		int targetId = 0;
		for (int i = 0; i < markerCount; i++)
		{
			 if (startPoints[i] < distance)
			 {
				targetId = i;
			 }
		}
		return targetId;
	}
	
	/// <summary>
	/// Greedy word wrap: a word joins the line while the line stays within lineLength; otherwise
	/// the line is closed with five newlines. With a limit of 10, "aa bbb cccc dd" becomes " aa
	/// bbb", then "cccc dd". Only the first line starts with a space, which the final Substring
	/// removes, and empty input returns an empty string.
	/// </summary>
	private string ResolveTextSize(string input, int lineLength)
	{
		string[] wordSplit = input.Split(" "[0]);
		string returnValue = string.Empty;
		string newLine = string.Empty;
		
		foreach(string thisWord in wordSplit)
		{
			string testLine = newLine + " " + thisWord;
			if (testLine.Length > lineLength)
			{
				returnValue += newLine + "\n\n\n\n\n";
				newLine = thisWord;
			}
			else
			{
				newLine = testLine;
			}
		}
		
		returnValue += newLine;
		
		return returnValue.Substring(1, returnValue.Length - 1);
	}
}
