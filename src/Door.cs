/*
 * Cycles a door forever between open and closed. The collider is enabled only while the door is
 * closed, so it only blocks or triggers then, and the Animator's "Engaged" flag mirrors that
 * state.
 */
using UnityEngine;
using System.Collections;

public class Door : MonoBehaviour {
		
	private bool doorClosed = false;
	private Animator doorAnimator;
	private BoxCollider2D boxCollider;
	public float timeOpenTime = 1.0f;
	public float timeClosedTime = 1.0f;
	public float randomPercentage = 0.05f;

	// Use this for initialization
	void Start () {
		doorAnimator = gameObject.GetComponent<Animator> ();
		boxCollider = gameObject.GetComponent<BoxCollider2D> ();
		StartCoroutine (DoorCoroutine ());
	}

	IEnumerator DoorCoroutine() {
		while (true) {
						doorClosed = false;
						boxCollider.enabled = doorClosed;
						doorAnimator.SetBool ("Engaged", doorClosed);
						// Each phase lasts its base time plus a random extra of up to
						// randomPercentage of it, so 1.0 with 0.05 gives 1.0 to 1.05 seconds.
						yield return new WaitForSeconds (timeOpenTime + Random.Range (0.0f, timeOpenTime * randomPercentage));
						doorClosed = true;
						boxCollider.enabled = doorClosed;
						doorAnimator.SetBool ("Engaged", doorClosed);
						yield return new WaitForSeconds (timeClosedTime + Random.Range (0.0f, timeClosedTime * randomPercentage));
				}
	}

}
