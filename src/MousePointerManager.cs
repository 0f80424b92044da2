using UnityEngine;

public class MousePointerManager {
	// Far outside every collider, so that nothing is hit while no touch is held.
	private static readonly Vector2 NO_TOUCH = new Vector2(float.MaxValue, float.MaxValue);

	/// <summary>
	/// The world point under the held mouse or touch.
	/// </summary>
	public static Vector2 TouchPos {
		get {
			if (Input.GetMouseButton(0)) {
				return Camera.main.ScreenToWorldPoint(Input.mousePosition);
			}
			return NO_TOUCH;
		}
	}
}
