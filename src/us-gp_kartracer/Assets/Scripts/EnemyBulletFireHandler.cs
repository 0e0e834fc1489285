/*
 * Governs an enemy bullet's life: it self-destructs after three seconds, and on hitting anything
 * not tagged Opponent or bullet it is removed, either lowering a Player's PlayerControl health by
 * a level-dependent amount or, on any other surface, leaving a one-second explosion effect.
 */
using UnityEngine;

public class EnemyBulletFireHandler : MonoBehaviour {

	public GameObject Player;
	public float HealthDecrement = 20f;
	public GameObject bulletExplosion;
	public AudioSource audiosource;
	public AudioClip carBlastSound;
	// Use this for initialization
	void Start () {
        Destroy(this.gameObject, 3f);
	}

    private void Update()
    {
        if (!audiosource)
        {
            audiosource = GameObject.Find("Canvas").GetComponentInChildren<AudioSource>();
        }
    }

    void OnCollisionEnter(Collision collision) {
        if (collision.gameObject.tag != "Opponent" && collision.gameObject.tag != "bullet")
        {
            if (collision.gameObject.tag == "Player")
            {
                if (this.tag.CompareTo("bullet") == 0 && collision.gameObject.GetComponent<PlayerControl>() != null)
                {
                    // Damage shrinks with the saved level: levels up to 3 (including 0 when the
                    // key is unset) take 2.5, levels 4 to 6 take 1.5, and higher levels take 1.0.
                    int level = PlayerPrefs.GetInt("PlayingLevel");

                    if (level <= 3)
                    { collision.gameObject.GetComponent<PlayerControl>().playerHealth -= 2.5f; }
                    else if (level > 3 && level <= 6)
                    { collision.gameObject.GetComponent<PlayerControl>().playerHealth -= 1.5f; }
                    else
                    { collision.gameObject.GetComponent<PlayerControl>().playerHealth -= 1.0f; }
                }
            }
            else if (this.tag.CompareTo("bullet") == 0)
            {
                GameObject clone;
                clone = Instantiate(bulletExplosion, this.transform.position, this.transform.rotation);
                Destroy(clone, 1f);
            }
            Destroy(this.gameObject, 0f);
        }
	}
}
