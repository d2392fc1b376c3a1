/*
 * Waits time seconds after the scene starts, then loads the next scene in build order; by default
 * that is three seconds.
 */
using UnityEngine;
using System.Collections;

public class NextSceneTimer : MonoBehaviour {
	public float time = 3.0f;
	
	// Use this for initialization
	void Start () {
		StartCoroutine(CountDown());
	}

	IEnumerator CountDown() {
                        
		yield return new WaitForSeconds(time);
		Application.LoadLevel(Application.loadedLevel + 1);
		yield return null;
	}
}
