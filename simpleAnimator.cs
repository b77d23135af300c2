/*
 * Starts up to three iTween animations on its own object from inspector settings: rotation,
 * movement and scale, each switched on by its own flag. All of them start once in Start with the
 * chosen amount, duration, ease and loop type, and by default none is enabled.
 */
using UnityEngine;

public class simpleAnimator : MonoBehaviour {

	public bool enableRotation = false;
	/// <summary>
	/// Relative to the current rotation and, as in iTween RotateBy, counted in full turns, so 0.5
	/// on Y is half a turn.
	/// </summary>
	public Vector3 rotationAmount;
	public float rotationTime;
	public iTween.EaseType rotationEase = iTween.EaseType.linear;
	public iTween.LoopType rotationLoop;


	public bool enableMovement = false;
	public Vector3 moveAmount;
	public float moveTime;
	public iTween.EaseType moveEase = iTween.EaseType.linear;
	public iTween.LoopType moveLoop;

	public bool enableScale = false;
	public Vector3 scaleAmount;
	public float scaleTime;
	public iTween.EaseType scaleEase = iTween.EaseType.linear;
	public iTween.LoopType scaleLoop;

	// Use this for initialization
	void Start () {
		if (enableRotation) {
			iTween.RotateBy(gameObject, iTween.Hash("amount", rotationAmount, "time", rotationTime, "easetype", rotationEase, "looptype", rotationLoop));
		}
		
		if (enableMovement) {
			iTween.MoveBy(gameObject, iTween.Hash("amount", moveAmount, "time", moveTime, "easetype", moveEase,"looptype", moveLoop));
		}
		
		if (enableScale) {
			iTween.ScaleBy(gameObject, iTween.Hash("amount", scaleAmount, "time", scaleTime, "easetype", scaleEase,"looptype", scaleLoop));
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
