using UnityEngine;

/// <summary>
/// Pooled-object mark. The generator managers reuse an object only while ItsInUse is false.
/// </summary>
public class Karma : MonoBehaviour {

	private bool itsInUse = false;

	public bool ItsInUse {
		get {
			return itsInUse;
		}
		set {
			itsInUse = value;
		}
	}
}
