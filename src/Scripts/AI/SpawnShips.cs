using System;
using UnityEngine;

//This script is for spawning ships
public class SpawnShips : MonoBehaviour
{
	public int spawnCount = 0; //amount of ships we spawn in, increases with every wave
	public int wavecount = 0; 
	void Start ()
	{
		spawnCount = 0; //init
		// wavecount is incremented before each wave is announced, so the first wave shown is 2.
		wavecount = 1;
		//this class only checks every 2 seconds, since spawnchecks are heavy
		InvokeRepeating ("SpawnCheck", 2.0f, 2.0f);
	}

	public void SpawnCheck ()
	{
		GameObject[] enemys = GameObject.FindGameObjectsWithTag ("Respawn"); //count enemies assigned to Respawnlist
		// With spawnCount 0 the first check always passes. Each wave has two more ships, and the
		// next comes once at most 40% remain, e.g. 1 of 4. Only objects tagged Respawn count.
		if (enemys.Length <= spawnCount * 0.4) {//if we have less than 40% of the spawnCount, we spawn this wave
			spawnCount += 2;
			SpawnNewEnemies ();
		}
	}
	
	public void SpawnNewEnemies ()
	{
		wavecount++;
		// Integer Range excludes the upper bound: 50..119 units away, at 0..359 degrees.
		int z = UnityEngine.Random.Range (50, 120); //random distance from player, spawner box, x
		int e = UnityEngine.Random.Range (0, 360); //random angle from player spawner box, y

		// The group centre is this object's position plus v, and each ship adds its own offset of
		// 20..49 units.
		Vector3 v = Vector3.forward * z; //player gets origin, spawner is at distance from distance shift
		v = Quaternion.Euler (0, e, 0) * v;
		Quaternion spawnershiprotation = Quaternion.Euler (0,UnityEngine.Random.Range (0, 360), 0); //this is the angle the spawner spawns all ships towards
		
		for (int i = 0; i < spawnCount; i++) {
			int dz = UnityEngine.Random.Range (20, 50); //actual ship distances from spawnpoint, ships do not spawn directly on each other so I can still have collision box around ships
			int de = UnityEngine.Random.Range (0, 360);
			Vector3 dv = Vector3.forward * dz;
			dv = Quaternion.Euler (0, de, 0) * dv;

			Vector3 spawnpoint = transform.position + v + dv; //shift spawnpoint with random distance to player AND random distance to spawner
			// Per-ship yaw of -30..29 degrees on top of the shared group heading.
			Quaternion shiprotation = Quaternion.Euler (0,UnityEngine.Random.Range (-30,30),0); //every spawned ship gets their own angle
			UnityEngine.Object viking = null;
			float init = UnityEngine.Random.value;
			// Roughly 15% aiship3, 40% aiship2 and 45% aiship.
			if (init < 0.15) //Spawnchance commander
			{
				viking = Resources.Load ("Prefabs/aiship3");
			} else if (init < 0.55) 
			{
				viking = Resources.Load ("Prefabs/aiship2"); //Spawnchance shieldbearer
			} else {
				viking = Resources.Load ("Prefabs/aiship"); //If not Commander or Shieldbearer, we spawn normal viking
			}
			GameObject.Instantiate (viking, spawnpoint, Quaternion.identity * spawnershiprotation * shiprotation); //spawn the viking
		}
		// A Wavename must exist in the scene.
		Wavename wave = GameObject.FindObjectOfType<Wavename>();
		wave.newWave (wavecount);
	}

	void Update ()
	{
	}
}
