/*
 * Handles one text option in the options overlay. Each frame it shows lit or normal color, passes
 * the highlight to nextOption or lastOption on arrow keys, and on Action sends its command string
 * by SendMessage to commandTarget. Mouse hover sets lit through MouseEnter/MouseLeave, sent by
 * Options.
 */
using UnityEngine;

public class OptionsButton : MonoBehaviour {

    public Color normalColor = new Color(1, 1, 1);
    public Color litColor = new Color(1, 1, 0);
    public bool lit;
    public string command = string.Empty;
    private TextMesh textLabel;
    public GameObject commandTarget;
    public int ordering;
    public OptionsButton nextOption;
    public OptionsButton lastOption;
    public bool defaultOption;

    private float keyboardTimeout;

    void Start() {
        textLabel = gameObject.GetComponent<TextMesh>();
        if (defaultOption) {
            lit = true;
        }
    }

    void Update() {
        if (lit) {
            textLabel.color = litColor;
        }
        else {
            textLabel.color = normalColor;
        }

        if (keyboardTimeout > 0) {
            keyboardTimeout -= Time.deltaTime;
        }

        if (cInput.GetKeyDown("Down") || cInput.GetKeyDown("Right")) {
            // The 0.1 s timeout set by KeyEnter stops the newly lit button from reacting in the
            // same frame, when GetKeyDown is still true. Without it one key press could skip
            // several buttons.
            if (lit && keyboardTimeout <= 0) {
                nextOption.KeyEnter();
                lit = false;
            }
        }
        if (cInput.GetKeyDown("Up") || cInput.GetKeyDown("Left")) {
            if (lit && keyboardTimeout <= 0) {
                lastOption.KeyEnter();
                lit = false;
            }
        }
        if (cInput.GetKeyDown("Action")) {
            if (lit && keyboardTimeout <= 0) {
                Trigger();
            }
        }
    }

    /// <summary>
    /// With no commandTarget nothing happens, and a command with no receiver is ignored.
    /// </summary>
    public void Trigger() {
        if (commandTarget != null) {
            commandTarget.SendMessage(command, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void KeyEnter() {
        keyboardTimeout = 0.1f;
        lit = true;
    }

    public void MouseEnter() {
        lit = true;
    }

    public void MouseLeave() {
        lit = false;

    }

}
