/*
 * Holds level-wide state. Each frame it copies the player's panicTotal into panicValue for other
 * scripts to read, and it shows panicTotal as a percentage label. It also exposes pause, caught
 * and reset actions. PlayerCaught makes every Player-tagged object surrender, shows the retry
 * button and plays the alarm clip.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour {
    public bool playerCaught = false;
    public Text panicLevel;
    public GameObject player;
    PlayerController pc;
    public GameObject retryButton;
	
    public AudioClip alarmSound;
    AudioSource audio1;

    public GameObject PauseText;

	// Use this for initialization
	void Start () {
		 pc= player.GetComponent<PlayerController>();
         audio1 = gameObject.GetComponent<AudioSource>();
	}
  public float panicValue; 
	// Update is called once per frame
	void Update () {
          panicValue= pc.panicTotal;
	}

    void OnGUI(){
        // A panicTotal of 0.37 shows as "Panic Level: 37%".
        panicLevel.text = "Panic Level: " + (pc.panicTotal * 100).ToString("0") + "%";
    }
    bool pauseTog = false;
    public void PauseGame()
    {
        // Maps a time scale of 1 to 0 and 0 to 1, which freezes or resumes the game.
        Time.timeScale = 1.0f - Time.timeScale;
        pauseTog = !pauseTog;
        PauseText.SetActive(pauseTog);

    }
    public void PlayerCaught()
    {
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        for (int i = 0; i < players.Length; i++)
        {
            PlayerController playerController = players[i].GetComponent<PlayerController>();
            playerController.Surrender();
        }
        playerCaught = true;
        retryButton.SetActive(true);
        audio1.clip = alarmSound;
        audio1.Play();

    }

    public void ResetLevel()
    {
        Application.LoadLevel(Application.loadedLevelName);
    }
}
