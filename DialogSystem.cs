/*
 * Runs an on-screen conversation UI from a CMEngine. StartDialog opens a conversation, and
 * AdvanceConversation pulls each entry and shows its wrapped or scrambled text, an actor portrait,
 * an optional voice clip and an optional flash sent to the Player object. When the engine offers a
 * menu, the valid links are gathered into ChoiceSetList and shown in the normal choice box, or in
 * separate key boxes if any link is a key choice. Update moves a highlight with Left and Right and
 * commits the pick to the engine. chatMapperState tracks the phase, and at the end the UI hides
 * and ExitDialog is sent to Player.
 */
using UnityEngine;
using System.Collections;

public class DialogSystem : MonoBehaviour {
	/// <summary>
	/// Each value is used directly as an index into newDialogPortImageSet, so the textures in that
	/// array must follow this order.
	/// </summary>
	private enum portraits {girl = 0, mother= 1, elena =2, parkkeeper =3, keith = 4, catherine = 5, trevor = 6, mrsmartin =7, anne = 8, tramp = 9, charityshopman = 10, policewoman = 11, priest =12, father =13, nurse=14};

	//show dialog box fields
	public GameObject newDialogBox;
	public TextMesh newDialogText;
	public GameObject newDialogPortBox;
	public GameObject newDialogPortImage;
	public TextMesh[] newDialogChoices;
	public Texture[] newDialogPortImageSet;
	public GameObject newDialogChoiceBox;
	public GameObject newDialogOverlay;
	public TextMesh[] keyDialogChoices;
	public GameObject[] keyDialogBoxes;
	public GameObject keyDialogOverlay;
	/// <summary>
	/// Set for each menu in AdvanceConversation; when true, ShowChoice and UpdateChoice use the key
	/// boxes and overlay instead of the normal choice box.
	/// </summary>
	private bool keyChoice = false;
	
	public ScrambleText textScrambler;
	
	private float rightCount;
	private float leftCount;
	
	/// <summary>
	/// One-based index of the highlighted menu entry; every read from ChoiceSetList or the TextMesh
	/// arrays subtracts one.
	/// </summary>
	private int dialogChoiceSelected = 1;
	private string dialogChoiceSelectedText = string.Empty;
	private string[] ChoiceSet;
	private ArrayList ChoiceSetList;
	private bool addExtraSkip = false;
	
	public CMEngine chatMapperEngine;
	
	/// <summary>
	/// Update reads this to decide whether a press advances text or works a menu;
	/// AdvanceConversation and the menu commit set it.
	/// </summary>
	public int chatMapperState;	//0 = no dialog, 1 = text, 2 = choice
	
	private float deadZone = 0.1f;
	private float axisTime = 0.15f;
	
	private bool extraInputHack = false;
	public AudioSource voiceOutput;

	void Start () {
		HideText();
	}
	
	void Update () {
		// While the options screen is open, all dialog input is ignored, so the conversation stays
		// where it is.
		if(GlobalStorage.optionsShowing == false)
		{
			switch(chatMapperState)
			{
				case 1:
					//showing text, key press
					if(cInput.GetKeyDown("Action") || cInput.GetKeyDown("Jump"))
					{

						if(extraInputHack == true)
						{
							Debug.Log("HAX!");
							extraInputHack = false;
						}
						else
						{
							AdvanceConversation();
						}
					}
					break;
				case 2:
				
					//right movement
					if(cInput.GetKeyDown("Right") || rightCount > axisTime)
					{
						rightCount = 0;
						// Selection wraps: with three choices, Right from 3 gives 4, which exceeds
						// the count and returns to 1.
						dialogChoiceSelected += 1;
						if(dialogChoiceSelected > ChoiceSetList.Count)
						{
							dialogChoiceSelected = 1;
						}
						UpdateChoice();
					}
					
					//left movement
					if(cInput.GetKeyDown("Left") || leftCount > axisTime)
					{
						leftCount = 0;
						// Left from 1 gives 0, which wraps to the last entry, for example 3 when
						// three choices are listed.
						dialogChoiceSelected -= 1;
						if(dialogChoiceSelected < 1)
						{
							dialogChoiceSelected = ChoiceSetList.Count;
						}
						UpdateChoice();
					}
				
					if(cInput.GetKeyDown("Action") || cInput.GetKeyDown("Jump"))
					{
						// Clears Unity's input state for the rest of this frame, so other scripts
						// reading Input don't also see the confirming press.
						Input.ResetInputAxes();
						dialogChoiceSelectedText = (string)ChoiceSetList[dialogChoiceSelected-1];
						// The engine is given the zero-based position; the steps below then show
						// the resulting currentLine the same way AdvanceConversation shows an
						// ordinary line.
						chatMapperEngine.SelectConversationMenu(dialogChoiceSelected-1);
						
						if(chatMapperEngine.currentLine.scramble == true)
						{
							textScrambler.StartScramble();
						}
						else
						{
							textScrambler.EndScramble();
							ShowText(chatMapperEngine.currentLine.dialogText);
						}
						
						ShowCMPortraits(chatMapperEngine.currentLine.actor);
						
						if(chatMapperEngine.currentLine.voiceWorkFile != null)
						{
							voiceOutput.clip = Resources.Load(chatMapperEngine.currentLine.voiceWorkFile) as AudioClip;
							voiceOutput.Play();
						}

						if(chatMapperEngine.currentLine.fade == true)
						{
							GameObject.Find("Player").SendMessage("FlashWhite");
						}
						
						// Back to text state, so the next Action or Jump press calls
						// AdvanceConversation.
						chatMapperState = 1;
						
						// Only the slots filled for this menu are hidden, along with the shared
						// choice box and both overlays.
						for(int i = 0; i < ChoiceSetList.Count; i++)
						{
							newDialogChoices[i].gameObject.renderer.enabled = false;
							keyDialogChoices[i].gameObject.renderer.enabled = false;
							keyDialogBoxes[i].renderer.enabled = false;
						}	
						newDialogChoiceBox.renderer.enabled = false;
						newDialogOverlay.renderer.enabled = false;
						keyDialogOverlay.renderer.enabled = false;
					}
					
					
						
					break;
			}
		}
	}
	
	public void StartDialog(int dialogID)
	{
		// The first line is pulled right away, so the conversation appears in the same frame it
		// starts.
		chatMapperEngine.StartConversation(dialogID);
		chatMapperState = 1;	//showing dialog
		AdvanceConversation();
	}
	
	private void AdvanceConversation()
	{
		// The return value is treated as 0 for the end of the conversation, 1 for a text line in
		// currentLine and 2 for a menu listed in validLinks.
		switch(chatMapperEngine.PullNextLine())
		{
			case 0:
				chatMapperState = 0;
				// Needs a GameObject named Player; HideText also gives the key boxes a new random
				// tilt for the next menu.
				GameObject.Find("Player").SendMessage("ExitDialog");
				HideText();
				HidePortrait();

				break;
			case 1:
				//Load text, determine portraits, etc.
				chatMapperState = 1;
				
				if(chatMapperEngine.currentLine.scramble == true)
				{
					textScrambler.StartScramble();
				}
				else
				{
					textScrambler.EndScramble();
					ShowText(chatMapperEngine.currentLine.dialogText);
				}
				
				ShowCMPortraits(chatMapperEngine.currentLine.actor);
				// Voice plays only when the line names a file; a missing or non-audio resource
				// leaves the clip null.
				if(chatMapperEngine.currentLine.voiceWorkFile != null)
				{
					voiceOutput.clip = Resources.Load(chatMapperEngine.currentLine.voiceWorkFile) as AudioClip;
					voiceOutput.Play();
				}

				
				if(chatMapperEngine.currentLine.fade == true)
				{
					GameObject.Find("Player").SendMessage("FlashWhite");
				}
				break;
			case 2:
				//load choice, show choice box

				chatMapperState = 2;
				
				// A new list is built for every menu, and keyChoice is reset so it reflects only
				// this menu's links.
				ChoiceSetList = new ArrayList();
				keyChoice = false;
				
				// ShowChoice runs once all links are listed, with the selection at 1. If any link
				// is marked keyChoice, the whole menu uses the key boxes.
				foreach(int validLinkID in chatMapperEngine.validLinks)
				{
					CMDialogEntry displayDialog = chatMapperEngine.conversationSet[chatMapperEngine.currentConversationID].dialogSet[validLinkID];
					
					if(displayDialog.keyChoice == true)
					{
						keyChoice = true;
					}
					// Empty menu text gets a placeholder, so each link adds exactly one entry and
					// ChoiceSetList stays in the same order as validLinks.
					if(displayDialog.menuText.Length > 0)
					{
						ChoiceSetList.Add(displayDialog.menuText);
					}	
					else
					{
						ChoiceSetList.Add("Text Missing");
					}
				}
				ShowChoice();
				break;
		}
	}
	
	public void ShowCMPortraits(int portID)
	{
		// Maps engine actor IDs to portrait slots. For example, actor 3 gives portraits.mother,
		// which is 1, and so shows newDialogPortImageSet[1]. Actor 2 hides the portrait, and IDs
		// with no case, such as 14, leave the current portrait showing.
		switch(portID)
		{
			case 3:
				ShowPortrait((int)portraits.mother);
				break;
			case 4:
				ShowPortrait((int)portraits.girl);
				break;
			case 1:
				ShowPortrait((int)portraits.elena);
				break;
			case 2:
				HidePortrait();
				break;
				
			case 5:
				ShowPortrait((int)portraits.mrsmartin);
				break;
			case 6:
				ShowPortrait((int)portraits.catherine);
				break;
			case 7:
				ShowPortrait((int)portraits.anne);
				break;
			case 8:
				ShowPortrait((int)portraits.keith);
				break;
			case 9:
				ShowPortrait((int)portraits.trevor);
				break;
			case 10:
				ShowPortrait((int)portraits.parkkeeper);
				break;
			case 11:
				ShowPortrait((int)portraits.tramp);
				break;
			case 12:
				ShowPortrait((int)portraits.charityshopman);
				break;
			case 13:
				ShowPortrait((int)portraits.policewoman);
				break;
			case 19:
				ShowPortrait((int)portraits.priest);
				break;
			case 20:
				ShowPortrait((int)portraits.father);
				break;
			case 21:
				ShowPortrait((int)portraits.nurse);
				break;
		}		
	}
	
	private void ShowText(string displayText)
	{
		newDialogBox.renderer.enabled = true;
		newDialogText.gameObject.renderer.enabled = true;
		newDialogText.text = ResolveTextSize(displayText,60);
	}
	
	/// <summary>
	/// Greedy word wrap. Each word is added with a leading space while the line stays within
	/// lineLength; a word that would overflow starts a new line after five newline characters. Only
	/// the first line keeps a leading space, which Substring(1) removes. With lineLength 5 and "aa
	/// bb", " aa" fits, but " aa bb" has 6 characters, so the result is "aa", five newlines, then
	/// "bb". Empty input returns an empty string.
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
	
	/// <summary>
	/// Called at Start and when a conversation ends; it expects newDialogChoices, keyDialogChoices
	/// and keyDialogBoxes to hold at least six elements each.
	/// </summary>
	private void HideText()
	{
		newDialogBox.renderer.enabled = false;
		newDialogText.gameObject.renderer.enabled = false;
		
		newDialogChoices[0].gameObject.renderer.enabled = false;
		newDialogChoices[1].gameObject.renderer.enabled = false;
		newDialogChoices[2].gameObject.renderer.enabled = false;
		newDialogChoices[3].gameObject.renderer.enabled = false;
		newDialogChoices[4].gameObject.renderer.enabled = false;
		newDialogChoices[5].gameObject.renderer.enabled = false;

		
		
		newDialogChoiceBox.renderer.enabled = false;
		newDialogOverlay.renderer.enabled = false;
		
		keyDialogChoices[0].gameObject.renderer.enabled = false;
		keyDialogBoxes[0].renderer.enabled = false;
		keyDialogChoices[1].gameObject.renderer.enabled = false;
		keyDialogBoxes[1].renderer.enabled = false;
		keyDialogChoices[2].gameObject.renderer.enabled = false;
		keyDialogBoxes[2].renderer.enabled = false;
		keyDialogChoices[3].gameObject.renderer.enabled = false;
		keyDialogBoxes[3].renderer.enabled = false;
		keyDialogChoices[4].gameObject.renderer.enabled = false;
		keyDialogBoxes[4].renderer.enabled = false;
		keyDialogChoices[5].gameObject.renderer.enabled = false;
		keyDialogBoxes[5].renderer.enabled = false;
		keyDialogOverlay.renderer.enabled = false;
		
		
		// Each key box gets a new random tilt about local z between -10 and 10 degrees, with y
		// kept at 90.
		keyDialogBoxes[0].transform.localEulerAngles = new Vector3(0,90,Random.Range(0f,20f)-10f);
		keyDialogBoxes[1].transform.localEulerAngles = new Vector3(0,90,Random.Range(0f,20f)-10f);
		keyDialogBoxes[2].transform.localEulerAngles = new Vector3(0,90,Random.Range(0f,20f)-10f);
		keyDialogBoxes[3].transform.localEulerAngles = new Vector3(0,90,Random.Range(0f,20f)-10f);
		keyDialogBoxes[4].transform.localEulerAngles = new Vector3(0,90,Random.Range(0f,20f)-10f);
		keyDialogBoxes[5].transform.localEulerAngles = new Vector3(0,90,Random.Range(0f,20f)-10f);

		
	}
	
	
	private void ShowPortrait(int portNumber)
	{

		newDialogPortBox.renderer.enabled = true;
		
		newDialogPortImage.renderer.enabled = true;
		newDialogPortImage.renderer.material.mainTexture = newDialogPortImageSet[portNumber];
	}
	
	private void HidePortrait()
	{
		newDialogPortBox.renderer.enabled = false;
		newDialogPortImage.renderer.enabled = false;
	}
	
	private void ShowChoice()
	{
		// Every menu opens with its first entry highlighted; the choice box backdrop is shown only
		// in non-key mode.
		dialogChoiceSelected = 1;
		if(keyChoice == false)
		{
			newDialogChoiceBox.renderer.enabled = true;
		}
		UpdateChoice();
	}
	
	/// <summary>
	/// Rewrites and shows every listed entry, then moves the overlay onto the selected one. Called
	/// when a menu opens and on each Left or Right press.
	/// </summary>
	private void UpdateChoice()
	{
		if(keyChoice == true)
		{
			for(int i = 0; i<ChoiceSetList.Count; i++)
			{
				keyDialogChoices[i].text = (string)ChoiceSetList[i];
				keyDialogChoices[i].gameObject.renderer.enabled = true;
				keyDialogBoxes[i].renderer.enabled = true;
			}		
			
			// The key overlay sits 0.1 units left of the selected text, while the normal overlay
			// sits 0.1 units below it.
			keyDialogOverlay.transform.position = keyDialogChoices[dialogChoiceSelected-1].transform.position + new Vector3(-0.1f,0,0);
			keyDialogOverlay.renderer.enabled = true;
			
		}
		else
		{
			for(int i = 0; i<ChoiceSetList.Count; i++)
			{
				
				newDialogChoices[i].text = (string)ChoiceSetList[i];
				newDialogChoices[i].gameObject.renderer.enabled = true;
			}		
		
			newDialogOverlay.transform.position = newDialogChoices[dialogChoiceSelected-1].transform.position + new Vector3(0,-0.1f,0);
			newDialogOverlay.renderer.enabled = true;
		}
	}
}
