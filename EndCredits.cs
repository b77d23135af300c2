/*
 * Runs the end-credits scene. On start it sets a finished flag in PlayerPrefs, deletes the save
 * file, fills creditRoll with a fixed credit list and moves it with iTween to y = offset over time
 * seconds. playMovie decides whether this object's movie texture and audio play, and which
 * achievement ID is sent to a SteamWorks object if one exists. Update counts the same time value
 * and loads the Kiosk scene when it runs out, so the scroll and the scene last equally long.
 */
using UnityEngine;

public class EndCredits : MonoBehaviour {
	
	public TextMesh creditRoll;
	
	public bool playMovie = true;
	
	/// <summary>
	/// World y position the credit roll reaches at the end of the move.
	/// </summary>
	public float offset = 50f;
	/// <summary>
	/// Seconds for both the scroll and the scene. With 120, the roll reaches y 50 at 120 seconds,
	/// and Update loads Kiosk on the first frame past 120.
	/// </summary>
	public float time = 120f;
	
	private float endTimer;

	void Start () {
		PlayerPrefs.SetInt("JournalFinished",1);
		// The relative path resolves against the process working directory, and the file is
		// deleted only when present.
		if(System.IO.File.Exists("JournalSave.sav") == true) {System.IO.File.Delete("JournalSave.sav");}
		
		creditRoll.text = CreditText();
		
		GameObject steamWorks = GameObject.Find("SteamWorks");
		
		// When playMovie is true, this object needs a MovieTexture as its material's main texture
		// and an AudioSource.
		if(playMovie == true)
		{
			((MovieTexture)renderer.material.mainTexture).Play();
			audio.Play();
			// DontRequireReceiver stops SendMessage from reporting an error if nothing handles
			// TriggerAchievement; the null check covers scenes without the object.
			if(steamWorks != null){steamWorks.SendMessage("TriggerAchievement","journal_day5done", SendMessageOptions.DontRequireReceiver);}
		}
		else
		{
			if(steamWorks != null){steamWorks.SendMessage("TriggerAchievement","journal_comedy", SendMessageOptions.DontRequireReceiver);}
		}
		
		
		
		
		// Linear easing gives a constant speed: the distance to offset divided by time.
		iTween.MoveTo( creditRoll.gameObject, iTween.Hash("y", offset, "time", time, "easetype", iTween.EaseType.linear)); 
	}
	
	void Update () {
		endTimer += Time.deltaTime;
		if(endTimer > time)
		{
			// Reset so the load is requested once rather than again on later frames.
			endTimer = 0;
			Application.LoadLevel("Kiosk");
		}	
	}
	
	/// <summary>
	/// Builds the roll as one string with each entry ending in a newline; bare newline entries add
	/// the gaps between sections.
	/// </summary>
	private string CreditText()
	{
		string newCreditText = string.Empty;		
				
		newCreditText += "Journal\n";
		newCreditText += "\n";
		newCreditText += "\n";
		newCreditText += "a game by\n";
		newCreditText += "Quiet Lantern Games\n";
		newCreditText += "\n";
		newCreditText += "\n";
		newCreditText += "design, code and co-writing by\n";
		newCreditText += "Morgan Hale\n";
		newCreditText += "\n";
		newCreditText += "\n";
		newCreditText += "art and co-writing by\n";
		newCreditText += "Jordan Vale\n";
		newCreditText += "\n";
		newCreditText += "\n";
		newCreditText += "music by\n";
		newCreditText += "Casey Lorne\n";
		newCreditText += "\n";
		newCreditText += "\n";
		newCreditText += "voices by\n";
		newCreditText += "Taylor Brook\n";
		newCreditText += "Quinn Marsh\n";
		newCreditText += "\n";
		newCreditText += "\n";
		newCreditText += "secret ending song by\n";
		newCreditText += "Dale Fenwick\n";
		newCreditText += "Sam Holloway\n";
		newCreditText += "\n";
		newCreditText += "\n";
		newCreditText += "special thanks to\n";
		newCreditText += "Priya Lang\n";
		newCreditText += "\n";
		newCreditText += "\n";
		newCreditText += "dedicated to\n";
		newCreditText += "Elliot Hale\n";
		newCreditText += "\n";
		newCreditText += "\n";
		newCreditText += "\n";
		newCreditText += "\n";
		newCreditText += "patrons\n";
		newCreditText += "thank you for believing in this project\n";
		newCreditText += "Noel Birch\n";
		newCreditText += "Luca Ferrand\n";		
		newCreditText += "\n";
		newCreditText += "\n";
		newCreditText += "\n";
		newCreditText += "\n";
		newCreditText += "personal thanks to friends\n";
		newCreditText += "whose support has meant a lot\n";
		newCreditText += "\n";
		newCreditText += "Quinn Marsh\n";
		newCreditText += "Lee Dorran\n";
		newCreditText += "Rowan Price Ellery\n";
		newCreditText += "Tess Grove\n";
		newCreditText += "Nina Colt\n";
		newCreditText += "Owen Thorne\n";
		newCreditText += "Glen Murray\n";
		newCreditText += "Wai Lun Tse\n";
		newCreditText += "Dan Tse\n";
		newCreditText += "Ruth Penrose\n";
		newCreditText += "Marco Delaney\n";
		newCreditText += "Ivy Hanlon\n";
		newCreditText += "Beth Lowry\n";
		newCreditText += "Kit Lowry\n";
		newCreditText += "Toby Renshaw\n";
		newCreditText += "Brett Ames\n";
		newCreditText += "Joan Mercer\n";
		newCreditText += "Neil Hodder\n";
		newCreditText += "Jon Platt\n";
		newCreditText += "Hugo Barlow\n";
		newCreditText += "Silas Wren\n";
		newCreditText += "Faye Kendal\n";
		newCreditText += "Rob Kendal\n";
		newCreditText += "Paolo Venti\n";
		newCreditText += "Cara Jane Moffat\n";
		newCreditText += "Danny Crane\n";
		newCreditText += "Ira Lindqvist\n";
		newCreditText += "Paul Denby\n";
		newCreditText += "Victor Lam\n";
		newCreditText += "Frank Tilley\n";
		newCreditText += "Megan Sayer\n";
		newCreditText += "Dana Rue\n";
		newCreditText += "Lola Anne Devereux\n";
		newCreditText += "Martin Cole\n";
		newCreditText += "Gwen Farley\n";
		newCreditText += "Laura Novak\n";
		newCreditText += "Aya Tanabe\n";
		newCreditText += "Yuki Ross\n";
		newCreditText += "Isla Fraser\n";
		newCreditText += "Hattie Crewe\n";
		newCreditText += "Liam Ormsby\n";
		newCreditText += "Claire Dunmore\n";
		newCreditText += "Fraser Wyatt\n";
		newCreditText += "Declan Wyatt\n";
		newCreditText += "Molly Wyatt\n";
		newCreditText += "Adam Keller\n";
		newCreditText += "Sophie Vale\n";
		newCreditText += "Gordon Vale\n";
		newCreditText += "Eva Kowalczyk\n";
		newCreditText += "Harry Pell\n";
		newCreditText += "Drew Rook\n";
		newCreditText += "Theo Banks\n";
		newCreditText += "Mei Ling Chow\n";
		newCreditText += "Taylor Brook\n";
		newCreditText += "Wen Li\n";
		newCreditText += "\n";
		newCreditText += "\n";
		newCreditText += "ending footage contains clips from\n";
		newCreditText += "The Ostrander Family - The Wichita Years\n";
		newCreditText += "by Carl Ostrander\n";
		return newCreditText;
	}
}
