/*
 * On start, tells the MusicManager found by tag to switch to this scene's track index.
 */
using UnityEngine;

public class MusicChanger : MonoBehaviour {

    MusicManager mm;
    public int track;
    void Start()
    {
        mm = GameObject.FindGameObjectWithTag("MusicManager").GetComponent<MusicManager>();
        mm.SetTrack = track;
    }
}
