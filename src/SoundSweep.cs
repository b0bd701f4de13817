/*
 * Gives the attached AudioSource a random pitch and volume once at start, each drawn from its own
 * min–max range, so repeated copies do not sound identical.
 */
using UnityEngine;

public class SoundSweep : MonoBehaviour {
	public float AudioPitchMin;
	public float AudioPitchMax;
	public float AudioVolumeMin;
	public float AudioVolumeMax;
	// Use this for initialization
	void Start () {
		GetComponent<AudioSource>().pitch = Random.Range(AudioPitchMin,AudioPitchMax);
		GetComponent<AudioSource>().volume = Random.Range(AudioVolumeMin,AudioVolumeMax);
	}
}
