/*
 * Keeps the most recently awakened RaceManager in a static instance, with a public flag that tells
 * whether the race is completed.
 */
using UnityEngine;

public class RaceManager : MonoBehaviour {

	public static RaceManager instance;
	public bool raceCompleted = false;

	void Awake(){

		instance = this;
	}
}
