/*
 * While inTrigger is set, each frame copies out up to 1000 live particles, changes their velocity
 * by 10 times -gravity per second and writes them back.
 */
using UnityEngine;

public class ParticleGravity : MonoBehaviour {
	ParticleSystem.Particle[] particle;
	ParticleSystem system;
	public Vector3 gravity;
	public bool inTrigger;
	RedLaser laserScript;
	
	void Start () {
		system = gameObject.GetComponent<ParticleSystem> ();
		particle = new ParticleSystem.Particle[1000];
		laserScript = gameObject.GetComponentInParent<RedLaser> ();
	}

	void Update () {
		int count = system.GetParticles (particle);
		if (inTrigger) {
				for (int i = 0; i < count; i++)
						particle [i].velocity -= gravity * Time.deltaTime * 10;
				system.SetParticles (particle, count);
		}
	}
}
