/*
 * When enabled, switches the player into a ground-riding mode. It disables CameraController and
 * the camera's BoxCollider2D components, reparents this object to the camera's parent, takes the
 * camera's first child as the hoop, and awards 100 points. Afterward Update keeps the camera's
 * gravity at zero, pins the camera to this object plus a growing offset, and pushes forward on
 * input. While this object touches a floor, OnCollisionStay2D adds an upward push and a point on
 * input, and a tilt-scaled forward push below maxXVelocity.
 */
using UnityEngine;

public class DisableNormalMode : MonoBehaviour {

	private Camera camera;
	private Transform hulaHoop;

	public float forceX = 30f;
	public float forceY = 10f;
	public float maxXVelocity = 10f;
	public float maxOffsetCenter = 5f;

	/// <summary>
	/// Grows by velocityOffsetCenter per second until it reaches maxOffsetCenter, which takes 5
	/// seconds with the defaults. It moves the camera right of this object and the hoop left by the
	/// same amount.
	/// </summary>
	private float offsetCenter = 0f;
	private float velocityOffsetCenter = 1f;

	/// <summary>
	/// Holds the frame of the last stay action, so repeated stay callbacks in one frame act only
	/// once.
	/// </summary>
	private int lastFrameAction;

	private float lastVelocityX;

	private bool onTheFoor = true;

	private void OnEnable() {
		this.camera = Camera.main;
		
		// Desativando controlador atual
		this.camera.GetComponent<CameraController> ().enabled = false;
		
		// Desativando Collider
		var boxColliders = this.camera.GetComponents<BoxCollider2D>();
		
		foreach(BoxCollider2D boxCollider in boxColliders) {
			boxCollider.enabled = false;
		}
		
		// Desparentando do parent
		this.transform.parent = this.camera.transform.parent;

		this.hulaHoop = camera.transform.GetChild(0);

		ScoreManager.Instance.IncreaseScore(100f, null);
	}

	// Update is called once per frame
	void Update () {
		camera.GetComponent<Rigidbody2D>().gravityScale = 0;
		
		camera.transform.position = new Vector3 (this.transform.position.x + offsetCenter, this.transform.position.y, camera.transform.position.z);

		if (offsetCenter < maxOffsetCenter) {
			this.offsetCenter += velocityOffsetCenter * Time.deltaTime;

			this.hulaHoop.position = new Vector3(this.transform.position.x - offsetCenter, this.hulaHoop.position.y, this.hulaHoop.position.z);
		}

		if(Input.GetKeyDown("escape")) {
			Application.Quit();
		}
		
		// While a floor is touched, the same press can also trigger the upward push in
		// OnCollisionStay2D.
		if(Input.GetMouseButtonDown(CameraController.MOUSE_BUTTON_0) || Input.anyKeyDown) {
			this.GetComponent<Rigidbody2D>().AddForce(new Vector2(forceX, 0));
		}
	}

	private void OnCollisionExit2D(Collision2D coll) {
		this.onTheFoor = false;
	}

	private void OnCollisionEnter2D(Collision2D collision) {
		this.onTheFoor = true;
	}

	public void OnCollisionStay2D(Collision2D collision) {
		int actualFrame = Time.frameCount;

		// The guard keeps it to one action per frame, even when physics steps more than once in
		// that frame.
		if (this.lastFrameAction != actualFrame) {
			if (Input.GetMouseButtonDown (CameraController.MOUSE_BUTTON_0) || Input.anyKeyDown) {
				lastFrameAction = actualFrame;

				Debug.Log ("Disable Normal Mode");

				this.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (0f, forceY));

				ScoreManager.Instance.IncreaseScore(1f, null);
			}

			if (this.GetComponent<Rigidbody2D>().velocity.x < maxXVelocity) {
				GameObject floor = collision.gameObject;
				float anguleMultiplier = 1f;

				if(floor != null) {
					// Floor tilt divided by 10 scales the push. Example: 30 degrees gives ×3, and
					// below 10 degrees the multiplier stays 1.
					float angle = Mathf.DeltaAngle(0f, floor.transform.rotation.eulerAngles.z) / 10;

					// DeltaAngle maps 350 degrees to −10, so downward tilts also keep the
					// multiplier at 1.
					if(angle > 1) {
						anguleMultiplier = angle;
					}
				}

				// Marks the frame even without input, so later stay callbacks in this frame skip
				// both the input and the push.
				lastFrameAction = actualFrame;

				this.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (forceX * anguleMultiplier, 0f));
			}
		}

		this.lastVelocityX = this.GetComponent<Rigidbody2D> ().velocity.x;
	}
}
