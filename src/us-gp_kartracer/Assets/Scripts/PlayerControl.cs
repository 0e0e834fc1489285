/*
 * Holds the player's health, starting at 100, as a public field that other scripts and the tests
 * read and change.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour {

	public float playerHealth = 100f;
}
