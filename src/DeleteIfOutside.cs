/*
 * On each physics step, deactivates this object and frees its Karma once it lies more than half a
 * view width beyond the camera's left edge, or below Constants.MIN_Y.
 */
using UnityEngine;

public class DeleteIfOutside : MonoBehaviour {

	private void FixedUpdate () {
		float halfViewWidth = Camera.main.orthographicSize * Camera.main.aspect;
		float cameraLeftSide = Camera.main.transform.position.x - halfViewWidth;
		
		// Se saiu pela esquerda
		if (this.transform.position.x < cameraLeftSide - halfViewWidth) {
			this.Remove();
		}else if(this.transform.position.y < Constants.MIN_Y) {
			this.Remove();
		}
	}

	public void Remove() {
		this.gameObject.SetActive(false);
		this.GetComponent<Karma>().ItsInUse = false;
	}
}
