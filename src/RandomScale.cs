/*
 * On enable, scales uniformly by a random value between minScale.x and maxScale.x.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomScale : MonoBehaviour {
    public Vector3 minScale;
    public Vector3 maxScale;
    public void OnEnable() {
        float scale = UnityEngine.Random.Range(minScale.x, maxScale.x);
        transform.localScale = new Vector3(scale, scale, scale);
	}
}
