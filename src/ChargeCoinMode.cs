/*
 * Instantiates the MoustacheCoin resource at most once per component, however many times
 * ChargeCoinModeCoin is called.
 */
using UnityEngine;

public class ChargeCoinMode : MonoBehaviour {
	
	private bool charged;

	public void ChargeCoinModeCoin() {
		if(!charged) {
			GameObject.Instantiate(Resources.Load("MoustacheCoin"));
			this.charged = true;
		}
	}
}
