/*
 * Makes an opponent shoot at the player: after startDelay seconds a coroutine loop fires every
 * shootingDelay seconds, aiming the shooting point at the Player-tagged target and launching a
 * bullet, while Update lazily finds the target and the shooting point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyBulletFireScript : MonoBehaviour {

	public AudioSource fireSound;
	public AudioClip bulletSound;
	public GameObject target;
	public Transform shootingPoint;
	public GameObject bullet;
	public float speed=100f;
	private float distance;
	public float shootingRange=100f;
	public float shootingDelay=0.06f;
	public float startDelay=15f;

	// Use this for initialization
	void Start () {
		StartCoroutine (StartDelay(startDelay));
	}
	
	// Update is called once per frame
	void Update () {

		if (!target && GameObject.FindGameObjectWithTag ("Player")) {
			target = GameObject.FindGameObjectWithTag ("Player");
		}

		if (!shootingPoint) {
			shootingPoint = this.transform.GetChild (5).GetChild (1);
		}

	}

	private IEnumerator StartDelay(float waitTime){

		yield return new WaitForSeconds (waitTime);

		StartCoroutine (ShootingDelay(shootingDelay));
	}

	private IEnumerator ShootingDelay(float waitTime){

		yield return new WaitForSeconds (waitTime);

		distance = Vector3.Distance(this.transform.position,target.transform.position);


		// A shot is skipped, but the loop still reschedules itself, when the player has no health
		// left, this component is disabled, the target is at or beyond shootingRange, or the race
		// is over.
		if (target.GetComponentInParent<PlayerControl>().playerHealth > 0 && this.enabled == true && distance < shootingRange && !RaceManager.instance.raceCompleted) {
			fireSound.clip = bulletSound;
			fireSound.Play();
			shootingPoint.transform.LookAt(target.transform);
			GameObject clone = Instantiate (bullet, shootingPoint.position,shootingPoint.rotation);
			Rigidbody rb = clone.GetComponent<Rigidbody> ();
			rb.velocity = shootingPoint.TransformDirection (new Vector3 (0,0,speed));
			
		}
		StartCoroutine (ShootingDelay(shootingDelay));
	}



}
