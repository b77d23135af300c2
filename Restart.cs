/*
 * Hides the reset text at start and reloads the main scene when clicked.
 */
using UnityEngine;

public class Restart : MonoBehaviour {

	public GUIText resetText;  
  
    void Start()  
    {  
        resetText.enabled = false;  
    }  
 
    void OnMouseDown()  
    {  
       Application.LoadLevel("Main (C#)");
    }  
}
