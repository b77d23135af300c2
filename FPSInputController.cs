using UnityEngine;

public class FPSInputController : MonoBehaviour
{
	private CharacterMotor motor;

	// Use this for initialization
	void Awake () {
		motor = GetComponent<CharacterMotor>();
	}
	
	// Update is called once per frame
	void Update () {
		
		// Get the input vector from kayboard or analog stick
		Vector3 directionVector = new Vector3(cInput.GetAxisRaw("Movement"), 0, 0);
			
		// Dead zone: readings under 0.5 count as no movement, which also removes drift on the
		// stick.
		if (directionVector.magnitude < 0.5f) {
			directionVector = Vector3.zero;
		}

		// Example: an input of 0.8 gives a normalized direction of 1, then 0.8 squared is 0.64, so
		// the motor gets 0.64.
		if (directionVector != Vector3.zero) {
			// Get the length of the directon vector and then normalize it
			// Dividing by the length is cheaper than normalizing when we already have the length anyway
			float directionLength = directionVector.magnitude;
			directionVector = directionVector / directionLength;
			
			// Make sure the length is no bigger than 1
			directionLength = Mathf.Min(1.0f, directionLength);
			
			// Make the input vector more sensitive towards the extremes and less sensitive in the middle
			// This makes it easier to control slow speeds when using analog sticks
			directionLength = directionLength * directionLength;
			
			// Multiply the normalized direction vector by the modified length
			directionVector = directionVector * directionLength;
		}
		
		// Apply the direction to the CharacterMotor
		motor.inputMoveDirection = transform.rotation * directionVector;
		
		// Read every frame so jump is held for as long as the key is down.
		motor.inputJump = cInput.GetKey("Jump");
		
	}
}
