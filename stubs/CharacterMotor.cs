// Stand-in for the standard assets' CharacterMotor: while canControl it moves its object each
// frame by inputMoveDirection × movement.maxSidewaysSpeed × Time.deltaTime. No gravity, no
// jumping: it is always grounded (inputJump is only stored).
// Only what the game's scripts call. Own code, written from the callers.
using UnityEngine;

public class CharacterMotor : MonoBehaviour
{
    public bool canControl = true;
    public Vector3 inputMoveDirection = Vector3.zero;
    public bool inputJump;
    public Movement movement = new Movement();

    public bool grounded { get { return true; } }

    public class Movement
    {
        // GameLogic.MagnifyPlayer sets 4 × the player's size; 4 is its value at size 1.
        public float maxSidewaysSpeed = 4f;
    }

    void Update()
    {
        if (canControl)
            transform.position = transform.position + inputMoveDirection * movement.maxSidewaysSpeed * Time.deltaTime;
    }
}
