using UnityEngine;

/// <summary>
/// Plays a random death clip at a varied pitch, then removes itself after 5 seconds.
/// </summary>
public class DeathSound : MonoBehaviour
{
	void Start ()
	{
		Object[] audio = Resources.LoadAll ("deaths");
		// The integer range excludes its end, so any clip in "deaths" can be picked
		int index = Random.Range (0, audio.Length);
		AudioSource aud = gameObject.GetComponent<AudioSource> ();
		aud.pitch = Random.Range (0.8f, 1.2f);
		aud.PlayOneShot (audio [index] as AudioClip);
		Destroy (gameObject, 5);

	}
}
