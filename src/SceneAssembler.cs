/*
 * Shared holder that finds the multiplier canvas and the PlayerDie component on first use and
 * keeps them, and carries the killed-by-dragon flag.
 */
using UnityEngine;

public class SceneAssembler{
	private static SceneAssembler instance;

	private Multiplier canvasMultiplier;
	private PlayerDie playerDie;

	private bool killedByDragon;

	public SceneAssembler(){
	
	}

	public static SceneAssembler Instance{
		get{
			if (instance == null) {
				instance = new SceneAssembler ();
			}
			return instance;
		}
	}

	public Multiplier CanvasMultiplier{
		get{
			// Comprobamos si realmente lo tenemos asignado
			if (canvasMultiplier == null) {
				GameObject obj = GameObject.Find ("CanvasMultipliers");

				if (obj != null) {
					canvasMultiplier = obj.GetComponent<Multiplier> ();
				}
			}
			return canvasMultiplier;
		}
		set{
			canvasMultiplier = value;
		}
	}
	
	public PlayerDie GetPlayerDie(){
		if (playerDie == null) {
			playerDie = GameObject.FindObjectOfType<PlayerDie>();
		}
		return playerDie;
	}

	public bool KilledByDragon{
		get{
			return killedByDragon;
		}
		set{
			killedByDragon = value;
		}
	}

}
