/*
 * Drives an endless four-step camera animation. Each step sets the Animator's integer "State" from
 * 0 to 3 and then waits its own configurable time. The assigned clip replays as each recording
 * step (1 and 3) begins.
 */
using UnityEngine;
using System.Collections;

public class AnimatedCameraController : MonoBehaviour {

	Animator cameraAnimator;
	public float cameraMoveLeftTime = 1.0f;
	public float cameraRecordLeftTime = 1.0f;
	public float cameraMoveRightTime = 1.0f;
	public float cameraRecordRightTime = 1.0f;
	public AudioClip audioClip;
	private AudioSource audio;

	void Start () {
		cameraAnimator = gameObject.GetComponent<Animator> ();
		audio = gameObject.GetComponent<AudioSource> ();
		audio.clip = audioClip;
		StartCoroutine (CameraService ());	
	}

	/// <summary>
	/// With all four times at 1.0, one full cycle takes four seconds and then repeats for the
	/// object's lifetime.
	/// </summary>
	IEnumerator CameraService () {
		while(true) {
			cameraAnimator.SetInteger("State", 0);
			yield return new WaitForSeconds (cameraMoveLeftTime);
			audio.Play ();
			cameraAnimator.SetInteger("State", 1);
			yield return new WaitForSeconds (cameraRecordLeftTime);
			cameraAnimator.SetInteger("State", 2);
			yield return new WaitForSeconds (cameraMoveRightTime);
			audio.Play ();
			cameraAnimator.SetInteger("State", 3);
			yield return new WaitForSeconds (cameraRecordRightTime);
		}
	}
}
