/*
 * When enabled, moves this particle system's renderer onto the sorting layer named by layerName.
 */
using UnityEngine;

public class ChangeRendererLayer : MonoBehaviour {
	public string layerName;

	public void OnEnable() {
		this.GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = layerName;
	}
}
