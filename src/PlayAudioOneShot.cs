/*
 * Loads the assigned clip into the object's AudioSource on wake so that PlayAudio can start it.
 */
using UnityEngine;

public class PlayAudioOneShot : MonoBehaviour {
	
	public AudioClip audioClip;
	public bool StopOnDisable;

	private AudioSource audio;
	
	void Awake () {
		audio = gameObject.GetComponent<AudioSource> ();
		audio.clip = audioClip;
	}

	void PlayAudio () {
		audio.Play ();
	}
}
