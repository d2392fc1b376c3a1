/*
 * Keeps a single music player alive across scene loads and plays the clip selected through
 * SetTrack.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    int audioPlaying;
    public AudioClip[] clips;
    AudioSource ac;
	// Use this for initialization
	void Awake () {
        // A later copy finds the existing instance by tag and destroys itself, so the first
        // instance keeps playing without restarting.
        if (GameObject.FindGameObjectsWithTag("MusicManager").Length > 1)
        {
            DestroyImmediate(this.gameObject);
            return;
        }
        DontDestroyOnLoad(this.gameObject);
        ac=gameObject.GetComponent<AudioSource>();
        ac.clip = clips[audioPlaying];
        ac.Play();
	}

    public int SetTrack
    {
        get 
        {
            return audioPlaying;
        }
        set {
            // Playback restarts only when the clamped index differs from the current one. Indices
            // past the end fall to the last clip, so with three clips a value of 5 becomes 2.
            if (Mathf.Min(value, clips.Length - 1) != audioPlaying)
            {
                audioPlaying = value;
                if (audioPlaying >= clips.Length)
                {
                    audioPlaying = clips.Length - 1;
                }
                ac.Stop();
                ac.clip = clips[audioPlaying];
                ac.Play();
            }
        }

    }
}
