using UnityEngine;

/// <summary>
/// Pulses the attached Light's intensity between 0.8 and 1.6 over 1.5 seconds each way.
/// </summary>
public class LightFlicker : MonoBehaviour {

    private Light lightObject;

    void Start() {
        lightObject = GetComponent<Light>();
        // iTween calls SetIntensity by name each update, so renaming that method breaks the
        // flicker.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0.8f, "to", 1.6f, "time", 1.5f, "onupdate", "SetIntensity", "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeInOutSine));
    }
    
	void Update () {
	
	}

    void SetIntensity(float newValue) {
        lightObject.intensity = newValue;
    }
}
