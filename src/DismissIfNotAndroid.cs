/*
 * Deactivates its own GameObject whenever enabled on any platform other than Android.
 */
using UnityEngine;

public class DismissIfNotAndroid : MonoBehaviour {
    public void OnEnable() {
        if (Application.platform != RuntimePlatform.Android) {
            gameObject.SetActive(false);
        }
    }
}
