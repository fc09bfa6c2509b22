using UnityEngine;

/// <summary>
/// Plays a random death clip at a varied pitch, then removes itself after 5 seconds.
/// </summary>
public class DeathSound : MonoBehaviour
{
	void Start ()
	{
		Object[] audio = Resources.LoadAll ("deaths");
		// The integer range excludes 10, so the index runs 1 to 9 and needs at least 10 clips in
		// "deaths".
		int index = Random.Range (1, 10);
		AudioSource aud = gameObject.GetComponent<AudioSource> ();
		aud.pitch = Random.Range (0.8f, 1.2f);
		aud.PlayOneShot (audio [index] as AudioClip);
		Destroy (gameObject, 5);

	}
}
