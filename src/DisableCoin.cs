/*
 * Collects any Coin that enters this trigger and reports coin achievements. Each coin is counted
 * by EventCounter against triggerValue, and that callback unlocks ACHIEVEMENT_GET_100_COINS. Each
 * coin also increments the two cumulative coin achievements by one.
 */
using UnityEngine;

public class DisableCoin : MonoBehaviour {

	private EventCounter eventCounter = new EventCounter();

	private const int counterTestValue = 100;
	private int triggerValue = counterTestValue;

	/// <summary>
	/// Colliders without a Coin component are ignored.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D other) {
		Coin coin = other.GetComponent<Coin>();

		if(coin != null) {
			coin.Collected();
		
			// Contador de moedas coletadas
			this.eventCounter.Count(this.triggerValue, delegate(int obj) {
                MMAGPSManager.Instance.UnlocktAchievement(Constants.ACHIEVEMENT_GET_100_COINS, delegate (bool success) {
                    Debug.Log("ACHIEVEMENT_GET_100_COINS " + success);
                });
			});

            MMAGPSManager.Instance.IncrementAchievement(Constants.ACHIEVEMENT_BE_RICH, 1, delegate (bool success) {
                Debug.Log("ACHIEVEMENT_BE_RICH " + success);
            });
            MMAGPSManager.Instance.IncrementAchievement(Constants.ACHIEVEMENT_YOURE_A_MILLIONAIRE, 1, delegate (bool success) {
                Debug.Log("ACHIEVEMENT_YOURE_A_MILLIONAIRE " + success);
            });
		}
	}
}
