/*
 * Each time it is enabled, activates only the first object in objectsToShow whose paired hoursList
 * entry is not below the current time, and deactivates the rest. Objects with no paired entry
 * count as already matching.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ApperanceObjectByHour : MonoBehaviour {
	
	public List<float> hoursList;
	public List<GameObject> objectsToShow;

	public void OnEnable() {
		int hours = DateTime.Now.Hour;
		int minutes = DateTime.Now.Minute;

		// Time is packed as hours plus minutes/100, so 14:30 becomes 14.30 before it is compared
		// with the hoursList entries.
		float actualTime = hours + minutes / 100f;

		int i = 0;
		bool alreadyActive = false;
		foreach(GameObject item in objectsToShow) {
			if(hoursList.Count > i) {
				if(hoursList[i] < actualTime) {
					item.SetActive(false);
				} else {
					item.SetActive(!alreadyActive);
					alreadyActive = true;
				}

				i++;
			} else {
				item.SetActive(!alreadyActive);
				alreadyActive = true;
			}
		}
	}
}
