using UnityEngine;

/// <summary>
/// The enemy's laser; ParticleGravity looks for it above its particles.
/// </summary>
public class RedLaser : MonoBehaviour {
}
