/*
 * Holds two tunable light durations, green defaulting to 25 and yellow to 5.
 */
using UnityEngine;

public class TSTrafficLightGroupManager : MonoBehaviour {
	public float greenLightTime = 25.0f;
	public float yellowLightTime = 5.0f;
}
