/*
 * Toggles a laser on a repeating timer. While it is engaged, its collider and the Animator's
 * "Engaged" flag are on; while it is disengaged, both are off. It can therefore only hit during
 * the engaged phase.
 */
using UnityEngine;
using System.Collections;

public class LaserController : MonoBehaviour {
	private bool objectEngaged = false;
	private Animator laserAnimator;
	private BoxCollider2D boxCollider;
	public float timeOpenTime = 1.0f;
	public float timeClosedTime = 1.0f;
	public float randomPercentage = 0.05f;

	// Use this for initialization
	void Start () {
		laserAnimator = gameObject.GetComponent<Animator> ();
		boxCollider = gameObject.GetComponent<BoxCollider2D> ();
		StartCoroutine (ToggleCoroutine ());
	}
	
	IEnumerator ToggleCoroutine () {
		while (true) {
			objectEngaged = false;
			boxCollider.enabled = objectEngaged;
			laserAnimator.SetBool ("Engaged", objectEngaged);
			// The off phase waits timeOpenTime plus a random extra of up to randomPercentage of
			// it, so 2.0 with 0.05 gives 2.0 to 2.1 seconds. The on phase uses timeClosedTime the
			// same way.
			yield return new WaitForSeconds (timeOpenTime + Random.Range (0.0f, timeOpenTime * randomPercentage));
			objectEngaged = true;
			boxCollider.enabled = objectEngaged;
			laserAnimator.SetBool ("Engaged", objectEngaged);
			yield return new WaitForSeconds (timeClosedTime + Random.Range (0.0f, timeClosedTime * randomPercentage));
		}
	}
}
