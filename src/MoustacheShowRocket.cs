/*
 * While enabled, every time seconds, gets a rocket from the generator with this transform, marks
 * its Karma in use and activates it; disabling cancels the timer.
 */
using UnityEngine;

public class MoustacheShowRocket : MonoBehaviour {
    public float time;
    public void OnEnable() {
        InvokeRepeating("ThrowRocket", time, time);
    }

    public void OnDisable() {
        this.CancelInvoke();
    }

    public void ThrowRocket() {
        Karma karma = GameObjectGeneratorManager.Instance.InstantiateGameObject(GameObjectGeneratorManager.PATH_KARMA_ROCKET, transform, new Vector3(0, 0, 0));
        karma.ItsInUse = true;
        karma.gameObject.SetActive(true);
    }
}
