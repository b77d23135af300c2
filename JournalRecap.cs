/*
 * Shows a two-sided journal that recaps, day by day, the dialog lines the player has already seen.
 * Each day fills a pair of page numbers. UpdatePage builds that day's text from CheckDialogLine
 * calls, which read seen flags and text from the shared CMEngine and word-wrap each line.
 * ResolveTextLines then cuts the result into 70-line chunks and puts two chunks on the two text
 * meshes. Forward and Back step the page within 1 to maxPage and rebuild it, and each arrow marker
 * shows only where a further page exists.
 */
using UnityEngine;

public class JournalRecap : MonoBehaviour 
{
	public GameObject journalBackground;
	public TextMesh textSide1;
	public TextMesh textSide2;
	public GameObject forwardMarker;
	public GameObject backMarker;
	
	public CMEngine chatMapperEngine;
	
	/// <summary>
	/// Pages 1–2, 3–4 and so on show the same day; the odd page shows that day's first two chunks
	/// and the even page the next two.
	/// </summary>
	public int currentPage = 1;
	private const int maxPage = 10;
	private bool visible = false;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void ShowJournal()
	{
		journalBackground.renderer.enabled = true;
		textSide1.gameObject.renderer.enabled = true;
		textSide2.gameObject.renderer.enabled = true;
		UpdatePage();
	}
	
	public void HideJournal()
	{
		journalBackground.renderer.enabled = false;
		textSide1.gameObject.renderer.enabled = false;
		textSide2.gameObject.renderer.enabled = false;
		forwardMarker.renderer.enabled = false;
		backMarker.renderer.enabled = false;
	}
	
	public void Forward()
	{
		currentPage +=1;
		// Because of the clamp, Forward on page 10 stays there but still rebuilds the page.
		currentPage = Mathf.Clamp(currentPage, 1, maxPage);
		UpdatePage();
	}
	 
	public void Back()
	{
		currentPage -=1;
		currentPage = Mathf.Clamp(currentPage, 1, maxPage);
		UpdatePage();
	}
	
	private void UpdatePage()
	{
		string pageContent = string.Empty;
		// Each call names a conversation and a dialog index in CMEngine; unseen lines add nothing,
		// so the text grows as the player progresses.
		switch(currentPage)
		{
		case 1:
		case 2:
			pageContent += "Wednesday 8th October 1997\n\n\n\n\n\n";			
			pageContent += CheckDialogLine(13, 1);
			pageContent += CheckDialogLine(13, 44);
			pageContent += CheckDialogLine(13, 46);			
			pageContent += CheckDialogLine(12, 1);
			pageContent += CheckDialogLine(12, 53);
			pageContent += CheckDialogLine(12, 54);
			pageContent += CheckDialogLine(12, 86);
			pageContent += CheckDialogLine(14, 1);
			pageContent += CheckDialogLine(14, 55);
			pageContent += CheckDialogLine(14, 58);
			pageContent += CheckDialogLine(12, 109);
			pageContent += CheckDialogLine(12, 111);
			pageContent += CheckDialogLine(12, 117);	
			pageContent += CheckDialogLine(13, 72);
			pageContent += CheckDialogLine(13, 73);
			pageContent += "...\n\n\n\n";
			break;
		case 3:
		case 4:
			pageContent += "Thursday 9th October 1997\n\n\n\n";	
			pageContent += CheckDialogLine(1, 27);
			pageContent += CheckDialogLine(16, 1);
			pageContent += CheckDialogLine(16, 34);
			pageContent += CheckDialogLine(16, 101);
			pageContent += CheckDialogLine(17, 1);
			pageContent += CheckDialogLine(17, 85);
			pageContent += CheckDialogLine(18, 1);
			pageContent += CheckDialogLine(18, 82);
			pageContent += CheckDialogLine(18, 83);
			pageContent += CheckDialogLine(18, 60);
			pageContent += CheckDialogLine(18, 62);
			pageContent += CheckDialogLine(16, 83);
			pageContent += CheckDialogLine(16, 84);
			pageContent += CheckDialogLine(16, 88);
			pageContent += CheckDialogLine(16, 100);
			pageContent += CheckDialogLine(1, 26);
			pageContent += CheckDialogLine(17, 117);
			pageContent += CheckDialogLine(17, 132);
			pageContent += CheckDialogLine(17, 133);
			pageContent += CheckDialogLine(15, 1);
			pageContent += CheckDialogLine(15, 130);
			pageContent += CheckDialogLine(15, 80);
			pageContent += CheckDialogLine(15, 103);
			pageContent += CheckDialogLine(15, 116);
			pageContent += CheckDialogLine(19, 1);
			pageContent += CheckDialogLine(19, 55);
			pageContent += CheckDialogLine(19, 79);
			pageContent += CheckDialogLine(19, 102);
			pageContent += CheckDialogLine(19, 116);
			pageContent += CheckDialogLine(19, 127);
			pageContent += CheckDialogLine(15, 129);
			pageContent += "...\n\n\n\n";
			break;
		case 5:
		case 6:
			pageContent += "Friday 10th October 1997\n\n\n\n";
			pageContent += CheckDialogLine(20, 79);
			pageContent += CheckDialogLine(27, 96);
			pageContent += CheckDialogLine(27, 97);
			pageContent += CheckDialogLine(20, 34);
			pageContent += CheckDialogLine(20, 45);
			pageContent += CheckDialogLine(3, 1);
			pageContent += CheckDialogLine(3, 91);
			pageContent += CheckDialogLine(3, 92);
			pageContent += CheckDialogLine(22, 44);
			pageContent += CheckDialogLine(3, 93);
			pageContent += CheckDialogLine(20, 78);
			pageContent += CheckDialogLine(20, 81);
			pageContent += CheckDialogLine(3, 90);
			pageContent += CheckDialogLine(23, 44);
			pageContent += CheckDialogLine(49, 26);
			pageContent += CheckDialogLine(49, 27);
			pageContent += CheckDialogLine(50, 36);
			pageContent += CheckDialogLine(50, 37);
			pageContent += CheckDialogLine(4, 56);
			pageContent += CheckDialogLine(4, 57);
			pageContent += "...\n\n\n\n";
			break;
		case 7:
		case 8:
			pageContent += "Saturday 11th October 1997\n\n\n\n";
			pageContent += CheckDialogLine(28, 23);
			pageContent += CheckDialogLine(29, 85);
			pageContent += CheckDialogLine(30, 38);
			pageContent += CheckDialogLine(30, 39);
			pageContent += CheckDialogLine(30, 40);
			pageContent += CheckDialogLine(28, 68);
			pageContent += CheckDialogLine(31, 33);
			pageContent += CheckDialogLine(30, 67);
			pageContent += CheckDialogLine(28, 67);
			pageContent += CheckDialogLine(30, 73);
			pageContent += CheckDialogLine(32, 23);
			pageContent += CheckDialogLine(32, 42);
			pageContent += CheckDialogLine(30, 107);
			pageContent += CheckDialogLine(30, 108);
			pageContent += CheckDialogLine(30, 109);
			pageContent += CheckDialogLine(48, 37);
			pageContent += CheckDialogLine(54, 13);
			pageContent += CheckDialogLine(54, 19);
			pageContent += "...\n\n\n\n";
			break;
		case 9:
		case 10:
			pageContent += "Sunday 12th October 1997\n\n\n\n";
			pageContent += CheckDialogLine(33, 18);
			pageContent += CheckDialogLine(40, 10);
			pageContent += CheckDialogLine(41, 12);
			pageContent += CheckDialogLine(42, 6);
			pageContent += CheckDialogLine(43, 9);
			pageContent += CheckDialogLine(44, 11);
			pageContent += CheckDialogLine(45, 10);
			pageContent += CheckDialogLine(46, 9);
			pageContent += CheckDialogLine(47, 11);
			pageContent += CheckDialogLine(34, 25);
			pageContent += CheckDialogLine(37, 6);
			// These are the lines FloatingGirl flags as seen during its walking sequence.
			pageContent += CheckDialogLine(36, 1);
			pageContent += CheckDialogLine(36, 2);
			pageContent += CheckDialogLine(36, 3);
			pageContent += CheckDialogLine(36, 4);
			pageContent += CheckDialogLine(36, 5);
			pageContent += CheckDialogLine(36, 6);
			pageContent += CheckDialogLine(36, 7);
			pageContent += CheckDialogLine(38, 19);
			pageContent += "...\n\n\n\n";
			break;
		}
		
		// Picks which half of the day's text to show: visiblePage 1 for odd pages, 2 for even
		// ones.
		switch(currentPage)
		{
		case 1:
		case 3:
		case 5:
		case 7:
		case 9:
			ResolveTextLines(pageContent, 70, 1);
			break;
		case 2:
		case 4:
		case 6:
		case 8:
		case 10:
			ResolveTextLines(pageContent, 70, 2);
			break;
		}
		// set arrows
		
		if (currentPage > 1)
		{
			backMarker.renderer.enabled = true;
		}
		else
		{
			backMarker.renderer.enabled = false;	
		}
		
		if (currentPage < maxPage)
		{
			forwardMarker.renderer.enabled = true;
		}
		else
		{
			forwardMarker.renderer.enabled = false;
		}
		
	}
	
	/// <summary>
	/// A seen line gets six trailing newlines before it is wrapped at 45 characters. Wrapping
	/// splits only on spaces, so those newlines stay attached to the last word and count toward its
	/// line's length. An unseen line yields an empty string.
	/// </summary>
	private string CheckDialogLine(int conversationID, int dialogID)
	{
		string returnString = string.Empty;
		
		if (chatMapperEngine.dialogSeen[conversationID, dialogID])
		{
			returnString += chatMapperEngine.conversationSet[conversationID].dialogSet[dialogID].dialogText;
			returnString += "\n\n\n\n\n\n";
		}
		
		return ResolveTextSize(returnString, 45);
	}
	
	/// <summary>
	/// Same greedy wrap as in FloatingGirl, but each line is closed with four newlines; the final
	/// Substring removes the first line's leading space.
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
				returnValue += newLine + "\n\n\n\n";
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
	
	/// <summary>
	/// Every newline counts as a line, blank ones included. The first chunk holds a leading empty
	/// line plus 70 lines. When the counter passes lineMax, the overflowing line opens the next
	/// chunk and the counter resets to 0, so later chunks hold 71 lines. visiblePage 1 shows chunks
	/// 0 and 1, and visiblePage 2 shows chunks 2 and 3. Chunks never filled stay null, and the
	/// method returns the index of the last chunk filled.
	/// </summary>
	private int ResolveTextLines(string input, int lineMax, int visiblePage)
	{
		// count lines
		string[] textPages = new string[maxPage];
		int workingPage = 0;
		
		string[] splitLines = input.Split("\n"[0]);
		string returnValue = string.Empty;
		string newLine = string.Empty;
		
		int lineBuffer = 0;
		
		foreach(string line in splitLines)
		{
			string testLine = newLine + "\n" + line;
		
			lineBuffer++;
			if (lineBuffer > lineMax)
			{
				textPages[workingPage] = newLine;
				workingPage++;
				lineBuffer = 0;
				newLine = line;
			}
			else
			{
				newLine = testLine;
			}
		}
		
		textPages[workingPage] = newLine;
		textSide1.text = textPages[(visiblePage - 1) * 2];
		textSide2.text = textPages[((visiblePage - 1) * 2) + 1];
		return workingPage;
	}
}
