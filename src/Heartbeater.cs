/*
 * Drives a UI heartbeat from the GameController's panicValue. Each frame the Image colour blends
 * from lowColor to highColor, and the Animator speed scales linearly from lowestSpeed to
 * highestSpeed.
 */
using UnityEngine;
using UnityEngine.UI;
public class Heartbeater : MonoBehaviour {
     Animator anim;
     public float beatSpeed;
     GameObject GameControllerObject;
     GameController gc;
     public Color lowColor;
     public Color highColor;

     public float lowestSpeed, highestSpeed;

	// Use this for initialization
	void Start () {
        GameControllerObject = GameObject.FindGameObjectWithTag("GameController");
        gc = GameControllerObject.GetComponent<GameController>();
	}
	
	// Update is called once per frame
	void Update () {
        float speedRange = highestSpeed - lowestSpeed;
        GetComponent<Image>().color = Color.Lerp(lowColor,highColor, gc.panicValue);
        // A panicValue of 0.5 with speeds 1 and 3 gives 0.5 * 2 + 1 = 2.
        beatSpeed = gc.panicValue * speedRange + lowestSpeed;
        anim = gameObject.GetComponent<Animator>();
        anim.speed = beatSpeed;
	}
}
