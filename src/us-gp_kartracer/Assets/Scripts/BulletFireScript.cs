/*
 * Fires the player's bullets while a button is held: Fire and StopFire set a flag, and each frame
 * Update, once the Player-tagged car is found, spawns one bullet with a forward velocity and shows
 * the muzzle flash while the flag is set, hiding the flash otherwise.
 */
using UnityEngine;

public class BulletFireScript : MonoBehaviour {

	public AudioSource fireSound;
	public AudioClip bulletSound;
	public Transform bulletShootingPoint;
	public GameObject bullet;
	public Transform flash;
	private bool buttonPressed;
	public GameObject playerCar;
	public float speed=250f;

	// Use this for initialization
	void Start () {
		buttonPressed = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (playerCar == null && GameObject.FindGameObjectWithTag ("Player")) {
			playerCar = GameObject.FindGameObjectWithTag("Player");
			// The shooting point and flash are found by child position under the car's tenth
			// child, so the car's hierarchy order must match.
			bulletShootingPoint = playerCar.transform.GetChild (9).GetChild (1);
			flash = playerCar.transform.GetChild (9).GetChild (0);
		}
		if (buttonPressed == true) {
			fireSound.clip = bulletSound;
			fireSound.Play();
			GameObject clone = Instantiate (bullet, bulletShootingPoint.position,bulletShootingPoint.rotation);
			Rigidbody rb = clone.GetComponent<Rigidbody> ();
			rb.velocity = bulletShootingPoint.TransformDirection (new Vector3 (0,0,speed));
			flash.GetComponent<MeshRenderer> ().enabled = true;
		} else {
			flash.GetComponent<MeshRenderer> ().enabled = false;
		}

	}

	public void Fire(){
		buttonPressed = true;
	}

	public void StopFire(){
		buttonPressed = false;
	}
}
