/*
 * Each frame moves this object to the average x of all followed objects plus paddingX, keeping its
 * own y and z.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
	public GameObject[] objectsToFollow;
	public float paddingX = 0.0f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 thisPos = gameObject.transform.position;
		Vector3 avgPos = Vector3.zero;
		for (int i = 0; i < objectsToFollow.Length; i++) {
			avgPos += objectsToFollow[i].transform.position;
		}
		// Objects at x 2 and 6 with paddingX 1 put the camera at x 5.
		gameObject.transform.position = new Vector3(avgPos.x / (objectsToFollow.Length) + paddingX, thisPos.y , thisPos.z);
	}
}
