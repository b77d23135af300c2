using UnityEngine;

public class Epilogue : MonoBehaviour {

	private CMEngine dialogEngine;
	private TextMesh displayText;
	private float timer;
	private bool conversationRunning;
	private bool advanceAvailable;
	private bool sequenceDone;
	
	public AudioSource voiceOutput;
	
	// Use this for initialization
	void Start () {
		dialogEngine = GetComponent<CMEngine>();
		displayText = GetComponent<TextMesh>();
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		// conversationRunning makes this start once, on the first frame past one second.
		if(timer > 1f && conversationRunning == false)
		{
			conversationRunning = true;
			dialogEngine.StartConversation(35);
		
			NextLine();
		}
	
		if(advanceAvailable == true && Input.GetKeyDown(KeyCode.Space))
		{
			NextLine();
		}
		
		// When NextLine ends the conversation, sequenceDone is set during the same Space press, so
		// this check also passes and EndCredits loads on that press.
		if(sequenceDone == true && Input.GetKeyDown(KeyCode.Space))
		{
			Application.LoadLevel("EndCredits");
		}
	}
	
	void NextLine()
	{
		switch(dialogEngine.PullNextLine())
		{
			case 0:
				advanceAvailable = false;
				sequenceDone = true;
				break;
			case 1:
				ShowText(dialogEngine.currentLine.dialogText);
				voiceOutput.clip = Resources.Load(dialogEngine.currentLine.voiceWorkFile) as AudioClip;
				voiceOutput.Play();
				advanceAvailable = true;
				if(dialogEngine.currentLineID == 14)
				{
					iTween.ValueTo(this.gameObject, iTween.Hash("from", 0f, "to" , 1f,"time",2.0f,"onupdate","AdjustNonColours","easetype", iTween.EaseType.linear));
				}
				break;
			case 2:
				break;
		}	
	
	}
	
	/// <summary>
	/// Called by iTween each frame with values from 0 to 1. At 0.25 the text is 0.25 grey and the
	/// background is 0.75 grey.
	/// </summary>
	public void AdjustNonColours(float scale)
	{
		scale = Mathf.Clamp(scale, 0f,1f);
		displayText.color = new Color(scale,scale,scale,1f);
		Camera.main.backgroundColor = new Color(1-scale,1-scale,1-scale,1f);
	}

	private void ShowText(string displayMessage)
	{
		displayText.text = ResolveTextSize(displayMessage,60);
	}	
	
	/// <summary>
	/// Same wrap as in DialogSystem: lines are joined by five newlines, and the first line's
	/// leading space is dropped.
	/// </summary>
	private string ResolveTextSize(string input, int lineLength)
	{
		string[] strArray = input.Split (" "[0]);
		string returnString = string.Empty;
		string line = string.Empty;
		foreach (string word in strArray)
		{
			string TempString = (line + " " + word);
			if (TempString.Length > lineLength)
			{
				returnString = returnString + line + "\n\n\n\n\n";
				line = word;
			}
			else
			{
				line = TempString;
			}
		}
		
		returnString += line;
		return returnString.Substring(1,returnString.Length-1);
	}
}
