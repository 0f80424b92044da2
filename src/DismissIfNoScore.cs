/*
 * When enabled, hides this object if the best score is below minMaxScoreToShow, so the object
 * appears only once that score has been reached.
 */
using UnityEngine;

public class DismissIfNoScore : MonoBehaviour {

	public int minMaxScoreToShow;
	
	public void OnEnable() {
		if(this.minMaxScoreToShow > ScoreManager.Instance.MaxScore) {
			Debug.Log("dismiss " + this.name);
			this.gameObject.SetActive(false);
		}
	}
	
	void Update () {
		
	}
}
