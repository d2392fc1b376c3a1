/*
 * Parents this object to any Platform-tagged body while touching it, so it moves with that body,
 * and unparents it when contact ends.
 */
using UnityEngine;

public class StickToPlatform : MonoBehaviour
{

    void OnCollisionStay2D(Collision2D other)
    {
        if (other.gameObject.tag == "Platform")
        {
            transform.parent = other.transform;
        }

    }

    void OnCollisionExit2D(Collision2D other)
    {
        if (other.gameObject.tag == "Platform")
        {
            transform.parent = null;
        }
    }

}
