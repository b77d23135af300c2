/*
 * Builds dialogue data from an XML export. A conversation reads its DialogEntries node, creates
 * one CMDialogEntry per child and stores each entry at the index given by its ID attribute. Each
 * entry reads its text, actor, menu text and flag fields, its outgoing link IDs, and its condition
 * and script text. It then looks up an optional voice clip named from both IDs, so id must be set
 * before ScanNode runs.
 */
using System;
using System.Xml;
using UnityEngine;

[Serializable]
public class CMConversation
{
	public int id;
	public CMDialogEntry[] dialogSet;
	static string fullScript = string.Empty;

	public void ScanNode(XmlNode convNode) 
	{
		XmlNode dialogEntries = convNode["DialogEntries"];
		// Twenty spare slots beyond the child count allow gaps in the IDs: with 5 entries, IDs 0
		// to 24 fit, a larger ID throws, and slots with no entry stay null.
		dialogSet = new CMDialogEntry[dialogEntries.ChildNodes.Count + 20];
		int dialogID = 0;
		CMDialogEntry newEntry;
		foreach (XmlNode dialogNode in dialogEntries.ChildNodes)
		{
			dialogID = int.Parse(dialogNode.Attributes["ID"].Value);
			newEntry = new CMDialogEntry();
			newEntry.ScanNode(dialogNode);
			newEntry.ScanAudio(id, dialogID);
			dialogSet[dialogID] = newEntry;
		}
	}
}

[Serializable]
public class CMDialogEntry
{
	public string dialogText = string.Empty;
	public int[] links;
	public string condition;
	public string code;
	public int actor;
	public string menuText;
	public string voiceWorkFile;
	public bool onceOnly;
	public bool scramble;
	public bool keyChoice;
	public bool fade;
	
	public void ScanNode(XmlNode dialogNode) 
	{
		foreach(XmlNode element in dialogNode["Fields"].ChildNodes)
		{
			switch(element["Title"].InnerText)
			{
			case "Dialogue Text":
				dialogText = element["Value"].InnerText;
				// A | in the source text becomes a line break.
				dialogText = dialogText.Replace("|", "\n");
				break;
			case "Actor":
				actor = int.Parse(element["Value"].InnerText);
				break;
			case "Menu Text":
				menuText = element["Value"].InnerText;
				break;
			case "Parenthetical":
				if (element["Value"].InnerText == "once") { onceOnly = true; }
				if (element["Value"].InnerText == "scramble") { scramble = true; }
				if (element["Value"].InnerText == "key") { keyChoice = true; }
				if (element["Value"].InnerText == "fade") { fade = true; }
				break;
			}
		}

		links = new int[dialogNode["OutgoingLinks"].ChildNodes.Count];
		int j = 0;
		foreach (XmlNode node in dialogNode["OutgoingLinks"].ChildNodes)
		{
			links[j] = int.Parse(node.Attributes["DestinationDialogID"].Value);
			j++;
		}
		condition = dialogNode["ConditionsString"].InnerText;
		code = dialogNode["UserScript"].InnerText;
	}

	public void ScanAudio(int convID, int dialogID)
	{
		// Conversation 3, entry 12 looks for Resources/Voice/3-12; voiceWorkFile keeps that path
		// only when the clip loads and otherwise stays null.
		AudioClip voiceTake = Resources.Load("Voice/" + convID + "-" + dialogID) as AudioClip;
		if (voiceTake)
		{
			voiceWorkFile = "Voice/" + convID + "-" + dialogID;
		}
	}
}
