using UnityEngine;

/// <summary>
/// Plays one track from musicTracks at a time; -1 means silence.
/// </summary>
public class MusicPlayer : MonoBehaviour {

    public AudioClip[] musicTracks;

    private int currentTrack = -1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Asking for the current track again does nothing, so it keeps playing rather than restarting.
    /// </summary>
    public void PlayTrack(int trackID) {
        if (trackID != currentTrack) {
            audio.Stop();
            // Any negative ID stops the music; an ID past the array end throws.
            if (trackID > -1) {
                audio.clip = musicTracks[trackID];
                audio.Play();
            }
            currentTrack = trackID;
        }
    }
}
