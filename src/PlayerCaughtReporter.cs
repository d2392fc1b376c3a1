/*
 * Whenever a Player-tagged collider enters this trigger, calls PlayerCaught on the GameController
 * found by tag at start.
 */
using UnityEngine;

public class PlayerCaughtReporter : MonoBehaviour {
    GameObject GameControllerObject;
   GameController gc;
	// Use this for initialization
	void Start () {
        GameControllerObject = GameObject.FindGameObjectWithTag("GameController");
        gc = GameControllerObject.GetComponent<GameController>();
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            gc.PlayerCaught();
        }
    }
}
