/*
 * Loads the next scene in build order once the count of Player-tagged entries into this trigger
 * reaches the number of Player objects present at start.
 */
using UnityEngine;

public class NextLevelTrigger : MonoBehaviour
{
    private int numPlayersInScene;
    
    private int numPlayersReachedEnd;
    
	// Use this for initialization
	void Start () {
        
        // This count is taken once, so players spawned later are not included.
        numPlayersInScene = GameObject.FindGameObjectsWithTag("Player").Length;
	}

    
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            
            numPlayersReachedEnd++;
            
            if (numPlayersReachedEnd >= numPlayersInScene )
            {
                
                Application.LoadLevel(Application.loadedLevel + 1);
            }
        }
    }
}
