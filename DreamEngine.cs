using UnityEngine;
using System.Collections;

/// <summary>
/// Plays a dream in the theatre: each sprite of the dream's dreamSpriteList is shown in turn with
/// its paired voice clip for the clip's length. Dreams 1-4 then start the next day, dream 5 the
/// breakout.
/// </summary>
public class DreamEngine : MonoBehaviour {

    // One list per dream, dream 1 first.
    public dreamSpriteList[] dreams;

    public void StartDream(int dreamNumber) {
        StartCoroutine(PlayDream(dreamNumber));
    }

    IEnumerator PlayDream(int dreamNumber) {
        dreamSpriteList dream = dreams[dreamNumber - 1];
        for (int i = 0; i < dream.spriteSet.Length; i++) {
            dream.spriteSet[i].renderer.enabled = true;
            audio.clip = dream.voiceSet[i];
            audio.Play();
            yield return new WaitForSeconds(audio.clip.length);
            dream.spriteSet[i].renderer.enabled = false;
        }
        if (dreamNumber < 5) GameObject.Find("Player").SendMessage("PlayDay", dreamNumber + 1);
        else GameObject.Find("Player").SendMessage("PlayBreakout");
    }
}
