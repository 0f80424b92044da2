/*
 * Appends each message on a new line to the assigned UI Text, if one is set, and always echoes it
 * to the Unity console.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugText {
	public Text debugText;
	private static DebugText instance;

	public DebugText(){
		
	}

	public void AddText(string text){
		if (debugText != null) {
			debugText.text = debugText.text+"\n"+text;
		
		}
		Debug.Log ("**** ==> "+text);
	}

	public static DebugText Instance{
		get{
			if (instance == null) {
				instance = new DebugText ();
			}
			return instance;
		}
	}
}
