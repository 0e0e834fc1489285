// Does the Unity editor's part: lays out the race scene in code, then plays it on the engine stand-in.
using System;
using UnityEngine;
using UnityEngine.UI;

public class Race {

	/// <summary>
	/// Builds a template object with the given name and tag and a Rigidbody, then deactivates it so
	/// it stays out of the scene list, where tag searches and the frame loop skip it.
	/// </summary>
	static GameObject Prefab(string tag){
		GameObject prefab = new GameObject(tag);
		prefab.tag = tag;
		prefab.AddComponent<Rigidbody>();
		prefab.SetActive(false);
		return prefab;
	}

	/// <summary>
	/// Builds a tagged car with a Collider at (x, 0, z) and `parts` child objects, each holding two
	/// point children placed 2 units ahead in z. The player gets 13 parts (indices 0 to 12) and
	/// opponents get 6.
	/// </summary>
	static GameObject Car(string tag, float x, float z, int parts){
		GameObject car = new GameObject(tag);
		car.tag = tag;
		car.transform.position = new Vector3(x, 0, z);
		car.AddComponent<Collider>();
		for (int i = 0; i < parts; i++) {
			GameObject part = new GameObject("part");
			part.transform.SetParent(car.transform);
			for (int j = 0; j < 2; j++) {
				GameObject point = new GameObject("point");
				point.transform.position = new Vector3(x, 0, z + 2);
				point.transform.SetParent(part.transform);
			}
		}
		return car;
	}

	public static void Build(int opponents){
		new GameObject("RaceManager").AddComponent<RaceManager>();
		GameObject player = Car("Player", 0, 0, 13);
		player.AddComponent<PlayerControl>();
		player.AddComponent<RocketCountScript>().rocketCount = 2;
		// Index 9 needs at least 10 parts, and GetChild throws on a smaller count.
		player.transform.GetChild(9).GetChild(0).gameObject.AddComponent<MeshRenderer>();

		GameObject canvas = new GameObject("Canvas");
		AudioSource audio = canvas.AddComponent<AudioSource>();
		// RaceUI's Awake runs as it is added, so RaceUI.instance is set from here on.
		canvas.AddComponent<RaceUI>().rocketsCountText = canvas.AddComponent<Text>();
		BulletFireScript gun = canvas.AddComponent<BulletFireScript>();
		gun.fireSound = audio;
		gun.bullet = Prefab("bullet");
		RocketFireScirpt launcher = canvas.AddComponent<RocketFireScirpt>();
		launcher.FireSound = audio;
		launcher.rocket = Prefab("rocket");
		launcher.opponents = new GameObject[0];

		// A single deactivated bullet template, carrying an EnemyBulletFireHandler and its
		// explosion template, is shared by every opponent.
		GameObject enemyBullet = Prefab("bullet");
		enemyBullet.AddComponent<EnemyBulletFireHandler>().bulletExplosion = Prefab("explosion");
		for (int i = 0; i < opponents; i++) {
			// Opponents stand at z = 30, 20 units apart along x: i = 0 at x = 10, and i = 1 at x =
			// -10.
			EnemyBulletFireScript fire = Car("Opponent", 10 - 20 * i, 30, 6).AddComponent<EnemyBulletFireScript>();
			fire.fireSound = audio;
			fire.bullet = enemyBullet;
		}
		new GameObject("Wall").AddComponent<Collider>().transform.position = new Vector3(5, 0, 16);
	}

	static void Main(string[] args){
		// The level comes from the first argument, defaulting to 1, and is stored before Build so
		// that it is set before any component is added. int.Parse throws on an argument that is
		// not a number.
		PlayerPrefs.SetInt("PlayingLevel", args.Length > 0 ? int.Parse(args[0]) : 1);
		Build(2);
		BulletFireScript gun = GameObject.Find("Canvas").GetComponent<BulletFireScript>();
		PlayerControl player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
		// 1000 frames of 0.02 s simulate 20 seconds. The machine gun is held from frame 5 to frame
		// 10, a rocket is fired at frames 50, 100 and 150, and a status line is printed every 50
		// frames, which is once per second.
		for (int frame = 1; frame <= 1000; frame++) {
			if (frame == 5) gun.Fire();
			if (frame == 10) gun.StopFire();
			if (frame % 50 == 0 && frame <= 150) gun.GetComponent<RocketFireScirpt>().Fire();
			Engine.Step(0.02f);
			if (frame % 50 == 0)
				Console.WriteLine("{0:0}s health {1} rockets {2} bullets {3} explosions {4}", Engine.time, player.playerHealth, RaceUI.instance.rocketsCountText.text,
					GameObject.FindGameObjectsWithTag("bullet").Length, GameObject.FindGameObjectsWithTag("explosion").Length);
		}
	}
}
