/*
 * Caps the frame rate at 60, starts MMAGPSManager sign-in, and on failure stores 0 under its
 * WAS_SIGNED preference.
 */
using UnityEngine;

public class GameInit : MonoBehaviour {
    // Use this for initialization
    void Start () {
        Application.targetFrameRate = 60;

        MMAGPSManager.Instance.Initialization();
        MMAGPSManager.Instance.SignInIfPreferences(false, SignedIn);
    }

    public void SignedIn(bool success) {
        if (!success) {
            PlayerPrefs.SetInt(MMAGPSManager.WAS_SIGNED, 0);
        }
    }
}
