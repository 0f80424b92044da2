using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On "CanvasMultipliers". Shows the combo text at an object on a single shared pooled label.
/// </summary>
public class Multiplier : MonoBehaviour {

	public void ShowMultiplier(Transform objectToMultiply, string text) {
		Karma label = GameObjectGeneratorManager.Instance.InstantiateGameObject(
			GameObjectGeneratorManager.PATH_UI_MULTIPLIER, objectToMultiply, Vector3.zero);
		if (label != null) {
			label.ItsInUse = false;
			label.GetComponent<Text>().text = text;
		}
	}
}
