/*
 * Plays clips one-shot through the AudioSource on its own object, or at a world position with a
 * volume. Instance holds the last player woken.
 */
using UnityEngine;

public class SoundPlayer : MonoBehaviour
{
	public static SoundPlayer Instance;
	AudioSource linkAudioSource;

	void Awake()
	{
		Instance = this;
		linkAudioSource = GetComponent<AudioSource>();
	}

	public void Play(AudioClip _clip)
	{
		linkAudioSource.PlayOneShot(_clip);
	}

	public void PlayAtPoint(AudioClip _clip, float _volume, Vector3 _position)
	{
		AudioSource.PlayClipAtPoint(_clip, _position, _volume);
	}
}
