using UnityEngine;

/// <summary>
/// On the camera body. The run has started once CameraController.StartGamePlay has run.
/// </summary>
public class PlayerDie : MonoBehaviour {

	public bool GameStarted {
		get {
			return !this.GetComponent<CameraController>().first;
		}
	}
}
