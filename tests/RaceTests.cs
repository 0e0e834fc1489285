using UnityEngine;
using Xunit;
using N = System.Numerics;

public class RaceTests {

	static GameObject Play(int opponents, int level){
		Engine.Reset();
		PlayerPrefs.SetInt("PlayingLevel", level);
		Race.Build(opponents);
		Run(1);
		return GameObject.Find("Canvas");
	}

	static void Run(int frames){
		for (int i = 0; i < frames; i++) Engine.Step(0.02f);
	}

	static float Health(){ return GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>().playerHealth; }

	[Fact]
	public void MachineGunFiresWhileHeld(){
		BulletFireScript gun = Play(0, 1).GetComponent<BulletFireScript>();
		gun.Fire();
		Run(1);
		GameObject[] bullets = GameObject.FindGameObjectsWithTag("bullet");
		Assert.Single(bullets);
		Assert.Equal(250, bullets[0].GetComponent<Rigidbody>().velocity.z);
		Assert.True(gun.flash.GetComponent<MeshRenderer>().enabled);
		gun.StopFire();
		Run(1);
		Assert.Single(GameObject.FindGameObjectsWithTag("bullet"));
		Assert.False(gun.flash.GetComponent<MeshRenderer>().enabled);
	}

	[Fact]
	public void RocketFliesAtOpponentInRangeOrAhead(){
		RocketFireScirpt launcher = Play(2, 1).GetComponent<RocketFireScirpt>();
		// Aim and ahead are measured from the first point of the player's last part, turned by a
		// yaw of 1 radian so that the two directions differ.
		Transform point = GameObject.FindGameObjectWithTag("Player").transform.GetChild(12).GetChild(0);
		point.rotation = N.Quaternion.CreateFromYawPitchRoll(1, 0, 0);
		N.Vector3 ahead = point.TransformDirection(new Vector3(0, 0, 100));
		N.Vector3 aim = (N.Vector3)GameObject.FindGameObjectWithTag("Opponent").transform.position - point.position;
		// With 2 rockets, the first fire uses the default range and the second uses range 0. The
		// third is expected to add nothing, since the count shown is then "0".
		launcher.Fire();
		launcher.shootingRange = 0;
		launcher.Fire();
		launcher.Fire();
		Assert.Equal("0", RaceUI.instance.rocketsCountText.text);
		GameObject[] rockets = GameObject.FindGameObjectsWithTag("rocket");
		Assert.Equal(2, rockets.Length);
		Assert.True(N.Vector3.Distance(N.Vector3.Normalize(aim) * 100, rockets[0].GetComponent<Rigidbody>().velocity) < 0.01f);
		Assert.True(N.Vector3.Distance(ahead, rockets[1].GetComponent<Rigidbody>().velocity) < 0.01f);
	}

	[Theory]
	[InlineData(2, false, 2.5f)]
	[InlineData(5, false, 1.5f)]
	[InlineData(8, false, 1.0f)]
	[InlineData(2, true, 0f)]
	public void OpponentsHitPlayerAfterStartDelayUntilRaceCompleted(int level, bool raceCompleted, float step){
		Play(2, level);
		RaceManager.instance.raceCompleted = raceCompleted;
		// Together with Play's frame, 746 frames of 0.02 s bring time to 14.92 s with health still
		// full. Up to 100 more frames then wait for the first hit, whose size depends on level:
		// 2.5 at level 2, 1.5 at level 5 and 1.0 at level 8. There is no hit once the race is
		// completed.
		Run(745);
		Assert.Equal(100, Health());
		for (int i = 0; i < 100 && Health() == 100; i++) Run(1);
		Assert.Equal(100 - step, Health());
	}

	[Fact]
	public void BulletAtWallLeavesExplosionForOneSecond(){
		Play(1, 1);
		GameObject explosion = null;
		for (int i = 0; i < 900 && !explosion; i++) {
			Run(1);
			explosion = GameObject.FindGameObjectWithTag("explosion");
		}
		Assert.True(explosion);
		Run(51);
		Assert.False(explosion);
		Assert.Equal(100, Health());
	}
}
