// Stand-in for the 2D Toolkit animated sprite (tk2dAnimatedSprite): nothing is drawn; it only
// remembers which named clip was last started, so IsPlaying answers for it.
// Only what the game's scripts call. Own code, written from the callers.
using UnityEngine;

public class tk2dAnimatedSprite : MonoBehaviour
{
    private string playing;

    /// <summary>Starts the named clip (it loops until another one is played).</summary>
    public void Play(string name) { playing = name; }

    public bool IsPlaying(string name) { return playing == name; }

    /// <summary>The clip last started, or null (stand-in only, for the host's screen).</summary>
    public string Playing() { return playing; }
}
