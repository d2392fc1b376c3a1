using UnityEngine;

public class PlatformSwing : MonoBehaviour {
	public float phase;
	float timec;
	public float rate = 1.0f;
	public float distance = 1.0f;
	// Use this for initialization
	void Start () {
		timec = 0;
		
	}
	
	// Update is called once per frame
	void Update () {
		timec += Time.deltaTime;
		Vector3 loc = gameObject.transform.localPosition;
		// x swings between phase - distance and phase + distance in parent space, with a period of
		// 2π / rate seconds.
		loc.x = Mathf.Sin(timec*rate) * distance + phase;
		gameObject.transform.localPosition = loc;
	}
}
