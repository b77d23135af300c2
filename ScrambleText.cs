/*
 * Fills a TextMesh with random characters while scrambling is on. StartScramble builds a pattern
 * of up to seven placeholder words. Update then replaces each word with random characters of the
 * same length every 0.03 s and wraps the result at 60 characters.
 */
using UnityEngine;

public class ScrambleText : MonoBehaviour {

    private string[] pattern;
    private bool scrambling;
    private TextMesh dialogArea;
    private float timer;

    void Start() {
        dialogArea = GetComponent<TextMesh>();
    }

    void Update() {
        if (scrambling) {
            timer += Time.deltaTime;
            if (timer > 0.03f) {
                timer = 0;
                string newLine = string.Empty;
                for (int s = 0; s < pattern.Length; s++) {
                    newLine = newLine + StringToScramble(pattern[s]) + " ";
                }
                dialogArea.text = ResolveTextSize(newLine, 60);
            }
        }
    }

    public void StartScramble() {
        scrambling = true;
        // The int Random.Range excludes its maximum, so 0 to 7 words, each 4 to 10 characters
        // long: one X plus 3 to 9 more.
        pattern = new string[Random.Range(0, 8)];
        for (int s = 0; s < pattern.Length; s++) {
            pattern[s] = "X";
            int wordLen = Random.Range(3, 10);
            for (int b = 0; b < wordLen; b++) {
                pattern[s] = pattern[s] + "X";
            }
        }
    }

    public void EndScramble() {
        scrambling = false;
    }

    private string StringToScramble(string oldString) {
        string returnVal = string.Empty;
        for (int v = 0; v < oldString.Length; v++) {
            // Each character is a random code from 65 up to 121, because the maximum is excluded.
            int asciiVal = Random.Range(65, 122);
            char asciiChar = (char)asciiVal;
            returnVal += asciiChar;
        }

        return returnVal;
    }

    /// <summary>
    /// Words are added to a line until adding the next one would make it longer than lineLength.
    /// The line then ends with five line breaks and the word starts the next line. The first word
    /// always gets a leading space, which the Substring removes.
    /// </summary>
    private string ResolveTextSize(string input, int lineLength) {

        // Split string by char " "         
        string[] words = input.Split(" "[0]);
        string outPut = string.Empty;
        string curString = string.Empty;
        foreach (string str in words) {
            string tempStr = curString + " " + str;
            if (tempStr.Length > lineLength) {
                outPut = outPut + curString + "\n\n\n\n\n";
                curString = str;
            }
            else {
                curString = tempStr;
            }
        }
        // Append left over to output
        outPut = outPut + curString;

        // Remove first " " char
        return outPut.Substring(1, (outPut.Length - 1));

    }
}
