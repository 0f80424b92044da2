/*
 * Counts calls to Count and fires the callback once, when the count equals the trigger; Reset sets
 * the count.
 */
using UnityEngine;
using System;

public class EventCounter {

    private int actualValue;

    public void Count(int eventTriggerValue, Action<int> methodDelegate) {
        actualValue++;
        if (actualValue == eventTriggerValue) {
            methodDelegate(actualValue);
        }
    }

    public void Reset(int valueToReset) {
        actualValue = valueToReset;
    }
}
