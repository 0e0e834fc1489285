/*
 * Keeps the most recently awakened RaceUI in a static instance, and copies RocketCountScript's
 * static rocket count into its text.
 */
using UnityEngine;
using UnityEngine.UI;

public class RaceUI : MonoBehaviour {

	public static RaceUI instance;
	public Text rocketsCountText;

	void Awake(){

		instance = this;
	}

	public void SetRcoketsCount(){
		rocketsCountText.text = RocketCountScript.instance.rocketCount.ToString ();
	}
}
