using System;
using UnityEngine;

/// <summary>
/// Measures the gap between events.
/// </summary>
public class TimeBetweenEvents {
	private const float MIN_SECONDS_OF_LONG_GAP = 5f;

	private float lastEventTime;

	public void ResetTime() {
		lastEventTime = Time.time;
	}

	/// <summary>
	/// Calls back with the seconds since the previous event or reset when they are at least 5.
	/// </summary>
	public void Event(Action<float> onLongGap) {
		float gap = Time.time - lastEventTime;
		if (gap >= MIN_SECONDS_OF_LONG_GAP) {
			onLongGap(gap);
		}
		lastEventTime = Time.time;
	}
}
