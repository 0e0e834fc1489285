/*
 * Holds the player's rocket count and exposes the most recently awoken instance statically.
 */
using UnityEngine;
using UnityEngine.UI;

public class RocketCountScript : MonoBehaviour {

	public int rocketCount = 0;
	public static RocketCountScript instance;
	
	void Awake(){
	
		instance = this;
	}

}
