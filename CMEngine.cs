/*
 * Runs a branching dialog: Start seeds the shared variable table, marks every line unseen and
 * available, and parses an XML resource into conversations stored at their ID. StartConversation
 * sets the position. PullNextLine filters the current line's links by availability and condition,
 * then stops, moves through a single link, or asks for a menu that SelectConversationMenu
 * resolves. Condition and code text is rewritten and handed to Evil.uate against the Hashtable
 * that GlobalStorage.dialogVariables also points to, so every replacement of that table is
 * re-shared. SaveGame and LoadGame move the table, seven day flags and both matrices through one
 * binary file.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Xml;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
 
 
public class CMEngine : MonoBehaviour
{
    public string XMLFile;
    public GUIText debugOutput;
    /// <summary>
    /// Each name is seeded to 0 on Start; after a load only names missing from the file are seeded,
    /// so loaded values win.
    /// </summary>
    public string[] variableNames;
 

   
    
    /// <summary>
    /// 0 means the conversation ended, 1 that a line is showing, and 2 that a menu of validLinks is
    /// waiting.
    /// </summary>
    private int dialogState;
    
    public int currentConversationID;
    public int currentLineID;
    
    public CMDialogEntry currentLine;
    
    public CMConversation[] conversationSet;
    
    /// <summary>
    /// Both matrices are indexed [conversation ID, line ID] and sized 100 by 200 in Start, so an ID
    /// at or above those bounds throws IndexOutOfRangeException when it is checked or marked.
    /// </summary>
    public bool[,] dialogSeen;
    public bool[,] dialogAvailable;
    /// <summary>
    /// Rebuilt on every PullNextLine call; SelectConversationMenu indexes it by menu position, so
    /// item numbers refer to the list from the latest pull.
    /// </summary>
    public List<int> validLinks = new List<int>();
    
    /// <summary>
    /// Keys are variable names and values are mostly boxed ints; while saving it also carries both
    /// matrices under the keys dialogSeen and dialogAvailable.
    /// </summary>
    public Hashtable globalVariables = new Hashtable();
    
	 
 
 
 
    void Start()
    {
        // initialise dialog status matrix
        // 100 conversations, maximum of 200 items in each
        dialogSeen = new bool[100,200];
        dialogAvailable = new bool[100,200];

        // Every line starts unseen and available; a onceOnly line becomes unavailable once it is
        // shown.
        for (int i=0; i < 100; i++)
        {
            for (int j=0; j < 200; j++)
            {
                dialogSeen[i,j] = false;
                dialogAvailable[i,j] = true;
            }
        }
        
        foreach (var varName in variableNames)
        {
            globalVariables[varName] = 0;
        }
		
		   // This PlayerPrefs flag is kept apart from the save file and forces GameFinished to 1
		   // on every start, whatever the variable list seeded.
		   if (PlayerPrefs.GetInt("JournalFinished", 0) == 1){
			globalVariables["GameFinished"] = 1;
		}
        
        // GlobalStorage.dialogVariables refers to this same Hashtable, so later in-place changes
        // show through it without reassignment.
        GlobalStorage.dialogVariables = globalVariables;
        
        
        // conversationSet stays null until this parse finishes, so conversations can only be
        // started after Start has run.
        ScanScript(XMLFile);
        
    }
 
 
 
 
    void Update()
    {
    }
    
    /// <summary>
    /// Copies seven day flags from GlobalStorage.globalVariables into the dialog table, adds both
    /// matrices, and serialises the whole Hashtable to JournalSave.sav in the working directory.
    /// FileMode.Create overwrites any earlier save. The matrices stay in the table afterwards.
    /// </summary>
    public void SaveGame()
    {
        BinaryFormatter bf = new BinaryFormatter();
        using (Stream stream = File.Open("JournalSave.sav", FileMode.Create))
        {
            
            globalVariables["gameDay"] = GlobalStorage.globalVariables["gameDay"];
            globalVariables["day1done"] = GlobalStorage.globalVariables["day1done"];
            globalVariables["day2done"] = GlobalStorage.globalVariables["day2done"];
            globalVariables["day3done"] = GlobalStorage.globalVariables["day3done"];
            globalVariables["day4done"] = GlobalStorage.globalVariables["day4done"];
            globalVariables["day5done"] = GlobalStorage.globalVariables["day5done"];
            globalVariables["Day5Escape"] = GlobalStorage.globalVariables["Day5Escape"];

            globalVariables["dialogSeen"] = dialogSeen;
            globalVariables["dialogAvailable"] = dialogAvailable;
            
            bf.Serialize(stream, globalVariables);            
            stream.Close();
        }
    }
    
    /// <summary>
    /// Replaces globalVariables with the deserialised table, so keys set since Start but absent
    /// from the file are dropped, apart from names in variableNames, which are re-seeded to 0.
    /// FileMode.Open throws FileNotFoundException when no save exists. If a stored matrix is
    /// missing or has another type, the as cast leaves that field null.
    /// </summary>
    public void LoadGame()
    {
        BinaryFormatter bf = new BinaryFormatter();
        // The binder throws SerializationException for any type outside its list before an object
        // of that type is built.
        bf.Binder = new SaveFileBinder();
        using (Stream stream = File.Open("JournalSave.sav", FileMode.Open))
        {


            
            globalVariables = (Hashtable)bf.Deserialize(stream);   
            stream.Close();

            // Copies the day flags back under the same keys SaveGame read them from; a key missing
            // from the file copies null.
            GlobalStorage.globalVariables["gameDay"] = globalVariables["gameDay"];
            GlobalStorage.globalVariables["day1done"] = globalVariables["day1done"];
            GlobalStorage.globalVariables["day2done"] = globalVariables["day2done"];
            GlobalStorage.globalVariables["day3done"] = globalVariables["day3done"];
            GlobalStorage.globalVariables["day4done"] = globalVariables["day4done"];
            GlobalStorage.globalVariables["day5done"] = globalVariables["day5done"];
            GlobalStorage.globalVariables["Day5Escape"] = globalVariables["Day5Escape"];
            

            
            dialogSeen = globalVariables["dialogSeen"] as bool[,];
            dialogAvailable = globalVariables["dialogAvailable"] as bool[,];
        }
        
        foreach (var varName in variableNames)
        {
            if (!globalVariables.Contains(varName))
            {
                globalVariables[varName] = 0;
            }
        }
        
        if (PlayerPrefs.GetInt("JournalFinished", 0) == 1){
			globalVariables["GameFinished"] = 1;
			
		}			
        // Deserialize produced a different Hashtable than the one GlobalStorage held, so it must
        // be re-shared.
        GlobalStorage.dialogVariables = globalVariables;
    }
 
 
    public void StartConversation(int conversationID) 
    {
        currentConversationID = conversationID;
        currentLineID = 0;
        dialogState = 1;
    }
    
   
 
    private void AdvanceConversation()
    {

        // The return code from PullNextLine maps one to one onto dialogState.
        switch(PullNextLine())
        {
            case 0: // end of dialog
                dialogState = 0;
                break;
            case 1: // no menu required
                dialogState = 1;
                break;
            case 2: // menu required
                dialogState = 2;
            
                CMDialogEntry tempLine;
                string linkText = string.Empty;
               
                // Joins the menu text of each valid link with " / " and puts a placeholder in
                // place of any empty text.
                foreach (var link in validLinks)
                {
                    tempLine = conversationSet[currentConversationID].dialogSet[link];
                    if (tempLine.menuText.Length > 0) 
                    {
                        linkText = linkText + tempLine.menuText + " / ";
                    }
                    else 
                    {
                        linkText += "MENU TEXT MISSING / ";
                    }
            
                }
               
                break;
        }
    }
    
    /// <summary>
    /// Gives the chosen menu entry the same treatment PullNextLine gives a single valid link: mark
    /// it seen, run its code, retire it if onceOnly. Unlike that path, it does not skip a line with
    /// empty dialogText, so the caller pulls again. An itemNumber outside validLinks throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public void SelectConversationMenu(int itemNumber) 
    {
        currentLineID = validLinks[itemNumber];
        currentLine = conversationSet[currentConversationID].dialogSet[currentLineID];
        
        dialogSeen[currentConversationID, currentLineID] = true;
        
        if (currentLine.code.Length > 0) 
        {
            RunCode(currentLine.code);
            Debug.Log("Running Code : " + currentLine.code);
        }
        
        if (currentLine.onceOnly) 
        {
            dialogAvailable[currentConversationID, currentLineID] = false;
        }
        
        dialogState = 1;
    }
 
 
 
 
 
 
 
    public int PullNextLine()
    {
		// Runs before the scan, so achievements key on the line whose links are being checked, not
		// the line being moved to.
		CheckAchievements(currentConversationID, currentLineID);
        currentLine = conversationSet[currentConversationID].dialogSet[currentLineID];
        
        validLinks.Clear();
        // check validly to display
        
        CMDialogEntry tempLine;
        
        foreach (var link in currentLine.links)
        {
            tempLine = conversationSet[currentConversationID].dialogSet[link];
            
            if (dialogAvailable[currentConversationID, link])
            {
                if (tempLine.condition.Length > 0)
                {
                    if (CheckCondition(tempLine.condition)) 
                    {
                        validLinks.Add(link);   
                    }
                }
                else 
                {
                    validLinks.Add(link);
                }
                
            }
            
        }
        
        
        
        // cycle through validly
        
        if (validLinks.Count == 0) 
        {
            return 0;
        }
        
        if (validLinks.Count == 1) 
        {
            currentLineID = validLinks[0];
            currentLine = conversationSet[currentConversationID].dialogSet[currentLineID];
            
            dialogSeen[currentConversationID, currentLineID] = true;
            
            if (currentLine.code.Length > 0) 
            {
                RunCode(currentLine.code);
                Debug.Log("Running Code : " + currentLine.code);
            }
            
            if (currentLine.onceOnly) 
            {
                dialogAvailable[currentConversationID, currentLineID] = false;
            }
            
            // if no dialog, simply run code and links
            if (currentLine.dialogText.Length <= 0) 
            {
                return PullNextLine();
            }
            return 1;
        }
        
        
        if (validLinks.Count > 1)
        {
            return 2;
        }
        
        
        return 0;
    }
   
	/// <summary>
	/// The parameters shadow the fields of the same names. When the pair matches either fixed
	/// position, it finds a scene object by name and sends it TriggerAchievement with a key. The
	/// null check skips scenes that lack the object, and DontRequireReceiver avoids an error when
	/// nothing handles the message.
	/// </summary>
	private void CheckAchievements(int currentConversationID, int currentLineID){
			
		
		if(currentConversationID == 56 && currentLineID == 23){
			GameObject steamWorks = GameObject.Find("SteamWorks");
			if(steamWorks != null){
				steamWorks.SendMessage("TriggerAchievement", "journal_hobo", SendMessageOptions.DontRequireReceiver);
			}
		}
		
		if(currentConversationID == 48 && currentLineID == 37){
			GameObject steamWorks = GameObject.Find("SteamWorks");
			if(steamWorks != null){
				steamWorks.SendMessage("TriggerAchievement", "journal_elena", SendMessageOptions.DontRequireReceiver);
			}
		
		}
		
	}

    /// <summary>
    /// Rewrites condition text into an assignment. For example, "Variable[x] = 1 and Variable[y] =
    /// 2" becomes "Evil.boolVal = (Evil.Variable[x] == 1 &amp;&amp; Evil.Variable[y] == 2);". That
    /// string is passed to Evil.uate, and the result is read back from Evil.boolVal. The
    /// replacements match only when =, and and or have spaces on both sides.
    /// </summary>
    private bool CheckCondition(string condition)
    {
        Evil.Variable = globalVariables;
        condition = condition.Replace(" = ", " == ");
        condition = condition.Replace(" and ", " && ");
        condition = condition.Replace(" or ", " || ");
        condition = condition.Replace("Variable[", "Evil.Variable[");
        condition = "Evil.boolVal = (" +condition+ ");";
        Evil.uate(condition);   
        return Evil.boolVal;
        
    }
    
    /// <summary>
    /// Rewrites "Variables[" (plural, unlike conditions) to Evil.Variable[ and points SendMessage
    /// at the object named Player. It runs the text, adopts Evil.Variable as the table and
    /// re-shares it. The day checks that follow run on every call, so a day message is sent again
    /// each time code runs while its condition holds. The unboxing casts need each checked key to
    /// hold an int.
    /// </summary>
    private void RunCode(string code)
    {
        Evil.Variable = globalVariables;
        code = code.Replace("Variables[", "Evil.Variable[");
        code = code.Replace("SendMessage", "GameObject.Find(\"Player\").SendMessage");
        Evil.uate(code);
        globalVariables = Evil.Variable;
        GlobalStorage.dialogVariables = globalVariables;
		
		
		
			if(  
			(int)globalVariables["Day2TestDone"] == 1  
			
			&& (int)globalVariables["Day2RelationshipDone"] == 1
			
			)
		{
			GameObject.Find("Player").SendMessage("Day2Done");
		}
		
		// Day 3 needs all three: a globe outcome (returned or denied), a package outcome (failed
		// or collected), and the relationship flag.
		if(
			(
			((int)globalVariables["Day3GlobeReturned"] == 1) 
			
			|| ((int)globalVariables["Day3TheftDenied"] == 1)		
			)
			
			&&
			(
			((int)globalVariables["Day3PackageFail"] == 1) 
			
			|| ((int)globalVariables["Day3PackageCollected"] == 1)		
			)
			
			&& 
				(
				(int)globalVariables["Day3RelationshipDone"] == 1
				)
			
			)
		{
			GameObject.Find("Player").SendMessage("Day3Done");
		}
		
		if(
			(int)globalVariables["Day4DivorceDone"] == 1
			&& (int)globalVariables["Day4WordsDone"] ==1  
			)
		{
			GameObject.Find("Player").SendMessage("Day4Done");
		}
		
			if(
			(int)globalVariables["Day5SisterDone"] == 1
			)
		{
			GameObject.Find("Player").SendMessage("Day5Done");
		}
		
    }
 
    
    
    /// <summary>
    /// Loads a TextAsset from Resources and takes the document's last child as the root, reading
    /// Assets/Conversations beneath it. Each conversation is stored at the index given by its ID
    /// attribute, not in file order. The array has 20 slots beyond the count: with 10
    /// conversations, IDs 0 to 29 fit and a higher ID throws IndexOutOfRangeException. A duplicate
    /// ID overwrites the earlier entry, and unfilled slots stay null.
    /// </summary>
    void ScanScript(string scriptFile)
    {        
        TextAsset scriptAsset =(TextAsset) Resources.Load(scriptFile);
        
        XmlDocument scriptXML = new XmlDocument();
        // With no resolver, the parser does not fetch external resources such as DTDs.
        scriptXML.XmlResolver = null;
        scriptXML.LoadXml(scriptAsset.text);
        
        XmlNode xmlNode;
        XmlNode xmlParent;
        XmlNode xmlAssets;
        
        xmlParent = scriptXML.LastChild;
        
        xmlAssets = xmlParent["Assets"];
        
        xmlNode = xmlAssets["Conversations"];        
        
        int numConversations = xmlNode.ChildNodes.Count;
       
        conversationSet = new CMConversation[numConversations+20];

        
        CMConversation tempConversation;
        
        int tempID = 0;
        
        foreach(XmlNode xmlCon in xmlNode.ChildNodes)
        {
            tempID = int.Parse(xmlCon.Attributes["ID"].Value);
            
            tempConversation = new CMConversation();
            tempConversation.id = tempID;
            tempConversation.ScanNode(xmlCon);
            conversationSet[tempID] = tempConversation;
            
        }

        
    }

    // only lets the save file restore the plain types the game writes into it
    private sealed class SaveFileBinder : SerializationBinder
    {
        /// <summary>
        /// Type names as the binary formatter records them in the stream.
        /// </summary>
        private static readonly string[] allowedTypes = new string[]
        {
            "System.Collections.Hashtable",
            "System.Int32",
            "System.Single",
            "System.Double",
            "System.Boolean",
            "System.String",
            "System.Boolean[,]"
        };

        public override Type BindToType(string assemblyName, string typeName)
        {
            // Both conditions must hold: the assembly name starts with mscorlib and the exact type
            // name is listed. For example, "System.Boolean[,]" passes and a generic List fails.
            if (assemblyName != null && assemblyName.StartsWith("mscorlib") && Array.IndexOf(allowedTypes, typeName) >= 0)
            {
                return Type.GetType(typeName);
            }
            throw new SerializationException("Unexpected type in save file: " + typeName);
        }
    }
}
