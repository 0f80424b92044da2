using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Remembers the times of the latest taps.
/// </summary>
public class TapsTimes {
	private const int TAPS_TO_UNLOCK = 10;
	private const float MAX_SECONDS_FOR_TAPS = 2f;

	private Queue<float> times = new Queue<float>();

	/// <summary>
	/// Answers true when the last 10 taps fall within 2 seconds.
	/// </summary>
	public void Tap(Action<bool> isUnlocked) {
		times.Enqueue(Time.time);
		if (times.Count > TAPS_TO_UNLOCK) {
			times.Dequeue();
		}
		isUnlocked(times.Count == TAPS_TO_UNLOCK && Time.time - times.Peek() <= MAX_SECONDS_FOR_TAPS);
	}
}
