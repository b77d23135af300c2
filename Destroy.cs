using UnityEngine;
using System.Collections;

public class Destroy : MonoBehaviour {
	// Use this for initialization
	IEnumerator Start () {
		// The object is removed 1.5 seconds after it starts.
		yield return new WaitForSeconds(1.5f);
		Destroy(gameObject);
	}
}
