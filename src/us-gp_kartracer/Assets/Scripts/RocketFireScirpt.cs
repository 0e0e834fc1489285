/*
 * Launches the player's rockets: Update collects Opponent-tagged objects and refreshes each one's
 * distance to the player every frame, and Fire spends one rocket from the player's
 * RocketCountScript, homing on an opponent within shootingRange or firing straight ahead when none
 * is near, then refreshes the on-screen count.
 */
using UnityEngine;

public class RocketFireScirpt : MonoBehaviour {

	public AudioSource FireSound;
	public AudioClip rocketSound;
	public GameObject[] opponents;
	public GameObject rocket;
	private Transform rocketShootingPoint;
	public GameObject player;
    private float[] distance;
	public float speed=100f;
	public float shootingRange=50f;
	private Transform tempShootingPoint;
	private RocketCountScript rocketCounter;
	private int index;
	private bool targetFound;

	// Use this for initialization
	void Start () {

		targetFound = false;
	}
	
	// Update is called once per frame
	void Update () {

		// Opponents are searched only while the array is empty, and the distance array is sized to
		// match at that moment.
		if (opponents.Length <= 0) {
			opponents = GameObject.FindGameObjectsWithTag ("Opponent");
            distance = new float[opponents.Length];
		}
        
		if (player == null && GameObject.FindGameObjectWithTag ("Player")) {
			player = GameObject.FindGameObjectWithTag("Player");
			rocketShootingPoint = player.transform.GetChild(12).GetChild(0);
			rocketCounter = player.GetComponentInChildren<RocketCountScript> ();
		}
        
		if(opponents.Length > 0){
            for (int i = 0; i < opponents.Length;i++){
                distance[i] = Vector3.Distance(player.transform.position, opponents[i].transform.position);
            }
        }

	}

	public void Fire(){

		if (rocketCounter.rocketCount > 0) {
            // The loop stops at the first opponent in array order that is within range, not the
            // nearest; with distances 80, 30, 10 and range 50, index 1 is chosen.
            for (int i = 0; i < opponents.Length && targetFound == false; i++) {
                if (distance[i] < shootingRange) {
                    this.index = i;
                    this.targetFound = true;
                }
            }

            FireSound.clip = rocketSound;
			FireSound.Play();
			rocketCounter.rocketCount--;

			if (targetFound == true) {
				targetFound = false;
				// The shooting point is turned toward the target only for this launch and then
				// restored, so the next untargeted shot again fires along the car's heading.
				Quaternion rotation = rocketShootingPoint.rotation;
				rocketShootingPoint.transform.LookAt (opponents[index].transform);
				GameObject clone = Instantiate (rocket, rocketShootingPoint.position, rocketShootingPoint.rotation);
				Rigidbody rb = clone.GetComponent<Rigidbody> ();
				rb.velocity = rocketShootingPoint.TransformDirection (new Vector3 (0, 0, speed));
				rocketShootingPoint.rotation = rotation;
			} else {
				GameObject clone1 = Instantiate (rocket, rocketShootingPoint.position, rocketShootingPoint.rotation);
				Rigidbody rb1 = clone1.GetComponent<Rigidbody> ();
				rb1.velocity = rocketShootingPoint.TransformDirection (new Vector3 (0, 0, speed));
			}

			RaceUI.instance.SetRcoketsCount ();
		
		}
	}
}
