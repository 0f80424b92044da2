/*
 * Builds a combo count from calls that come in quick succession and shows it as "x" plus the count
 * through the scene's multiplier canvas.
 */
using UnityEngine;

public class MultiplierManager {
	private static MultiplierManager instance;

	// Multiplier data
	private const float MAX_MULTIPLIER_TIME = 1f; // seconds
	private int actualMultiplier;
	private float lastMultiplierTime;

	public MultiplierManager(){
		
	}

	public static MultiplierManager Instance{
		get{
			if (instance == null) {
				instance = new MultiplierManager ();
			}
			return instance;
		}
	}
	
	public int ShowMultiplier(Transform objectToMultiply){
		float actualTime = Time.time;
		// Calls less than a second apart extend the combo. Calls at times 2.0, 2.5 and 3.2 return
		// 1, 2 and 3, and a gap of one second or more resets it to 1.
		if ((actualTime - lastMultiplierTime) < MAX_MULTIPLIER_TIME) {
			actualMultiplier++;

		} else {
			actualMultiplier = 1;
		
		}

		lastMultiplierTime = actualTime;
		if (actualMultiplier > 1) {
			SceneAssembler.Instance.CanvasMultiplier.ShowMultiplier (objectToMultiply,"x" + actualMultiplier);

		}
		return actualMultiplier;
	}
}
