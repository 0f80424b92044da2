/*
 * Moves the player's Rigidbody2D on mouse or key presses. The first press starts play with gravity
 * and the full initial force. Later presses, while PlayerDie reports GameStarted, add an upward
 * force that weakens as the score grows, add one point, and feed the tap and timing trackers that
 * unlock achievements. Every frame, hulaHoopToRotate is tilted toward a target taken from the
 * vertical velocity.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	public Vector2 force = new Vector2(10f,15f);
	public const int MOUSE_BUTTON_0 = 0;
	public float decrementPerScoreForceY = 15f;
	public bool first = true;
	public float gravityScale = 0.5f;

	public Transform hulaHoopToRotate;
	public float rotationToGo;
	private float velocityRotation = 0.05f;

	private TapsTimes tapsTimes = new TapsTimes();
	private TimeBetweenEvents timeBetweenEvents = new TimeBetweenEvents();

	private Rigidbody2D rigidbody2DMine;

	private bool test = true;

	void Start () {
	}

	void OnEnable() {
		this.rigidbody2DMine = this.GetComponent<Rigidbody2D> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown("escape")) {
			Application.Quit();
		}

		if(Input.GetMouseButtonDown(MOUSE_BUTTON_0) || Input.anyKeyDown) {
			if(this.first) {
				this.StartGamePlay();
			} else if(this.GetComponent<PlayerDie>().GameStarted) {
                // Bonus equals decrementPerScoreForceY / (score + 1). With 15 at score 4 the bonus
                // is 3; once the score passes 14 it drops below 1 and is set to 0.
                float decrementOfForceY = this.decrementPerScoreForceY / (ScoreManager.Instance.Score + 1f);
                if (decrementOfForceY < 1f) {
                    decrementOfForceY = 0f;
                } else {
                    // While the bonus applies, vertical velocity is zeroed first, so the
                    // difference computed next equals force.y.
                    this.rigidbody2DMine.velocity = new Vector2(this.rigidbody2DMine.velocity.x, 0f);
                }

                if (this.rigidbody2DMine != null) {
                    // The force is the gap between force.y and the current vertical velocity, so a
                    // press while falling pushes harder than a press while rising.
                    float yDiferencaToApply = this.force.y - this.GetComponent<Rigidbody2D>().velocity.y;

                    this.rigidbody2DMine.AddForce(new Vector2(this.force.x, yDiferencaToApply + decrementOfForceY));
                }

                // The callback unlocks ACHIEVEMENT_BE_FREE only if the game is still started when
                // TimeBetweenEvents invokes it.
                this.timeBetweenEvents.Event(delegate (float obj) {
                    if(this.GetComponent<PlayerDie>().GameStarted) {
                        MMAGPSManager.Instance.UnlocktAchievement(Constants.ACHIEVEMENT_BE_FREE, delegate (bool obj2) {
                            Debug.Log("ACHIEVEMENT_BE_FREE " + obj2);
                        });
                    }
                });

                ScoreManager.Instance.IncreaseScore(1f, null);

                this.tapsTimes.Tap(this.IsTapAchievementUnlocket);
			}
		}

		// Tilt lives directly in the quaternion's z component. It steps by velocityRotation per
		// second toward velocity.y / 100 and is written back as (0, 0, z, 1).
		float rotationOfRotatingObject = this.hulaHoopToRotate.rotation.z;
		this.rotationToGo = this.GetComponent<Rigidbody2D>().velocity.y / 100;

		if (this.rotationToGo > rotationOfRotatingObject) {
			rotationOfRotatingObject += velocityRotation * Time.deltaTime;
		} else if (this.rotationToGo < rotationOfRotatingObject) {
			rotationOfRotatingObject -= velocityRotation * Time.deltaTime;
		}

		this.hulaHoopToRotate.rotation = new Quaternion(0, 0, rotationOfRotatingObject, 1);
	}

	/// <summary>
	/// Runs on the first press only. It applies the full force including x, then zeroes force.x so
	/// later presses push only upward, resets the event timer and hides the menu objects.
	/// </summary>
	public void StartGamePlay () {
		this.GetComponent<Rigidbody2D> ().gravityScale = gravityScale;
		
		this.GetComponent<Rigidbody2D> ().AddForce (force);
		
		this.force = new Vector2 (0f, force.y);
		
		this.first = false;

		this.timeBetweenEvents.ResetTime();

		this.DisableNonUsefullGUI();
	}

	/// <summary>
	/// Callback for TapsTimes.Tap; it unlocks ACHIEVEMENT_TAPING_10 only when the tracker reports
	/// true during play.
	/// </summary>
	public void IsTapAchievementUnlocket(bool unlocked) {
        if (unlocked && this.GetComponent<PlayerDie>().GameStarted) {
            MMAGPSManager.Instance.UnlocktAchievement(Constants.ACHIEVEMENT_TAPING_10, delegate (bool obj) {
                Debug.Log("ACHIEVEMENT_TAPING_10 " + obj);
            });
        }
	}

	/// <summary>
	/// GooglePlus may be absent, but Blogger must exist, because its Find result is used without a
	/// check.
	/// </summary>
	public void DisableNonUsefullGUI() {
		var googlePlus = GameObject.Find("GooglePlus");

		if(googlePlus != null) {
			googlePlus.SetActive(false);
		}

		GameObject.Find("Blogger").SetActive(false);
	}
}
