using UnityEngine;

/// <summary>
/// Holds a set of footstep clips, one of which is loaded onto the attached AudioSource.
/// </summary>
public class Footsteps : MonoBehaviour 
{
	public AudioClip[] stepSet;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void SetType(int stepType)
	{
		// stepType must be a valid index into stepSet. Only the clip is assigned here; the sound
		// does not play from this method.
		audio.clip = stepSet[stepType];
	}
}
