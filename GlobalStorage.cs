/*
 * Static state shared across components: the variable tables and the options-menu flag.
 */
using UnityEngine;
using System.Collections;

public class GlobalStorage : MonoBehaviour {
	
	public static Hashtable globalVariables = new Hashtable();
	
	public static Hashtable dialogVariables = new Hashtable();
	
	public static bool optionsShowing = false;
	
}
