// The start: plays Unity's part for one short run of the game on the stand-in engine of
// stubs/UnityEngine. Scene files are not written, so the build's two scenes are made here in code;
// clips and sprites are blank placeholders.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	const float frame = 0.05f;
	public static StartScreenManager menu;

	/// <summary>Scene 0: the start menu, with the music manager.</summary>
	public static void MakeStartMenu () {
		GameObject canvas = new GameObject ("Canvas");
		menu = canvas.AddComponent<StartScreenManager> ();
		menu.MainPanel = new GameObject ("MainPanel");
		menu.CreditsPanel = new GameObject ("CreditsPanel");
		menu.CreditsPanel.SetActive (false);
		GameObject music = new GameObject ("MusicManager");
		music.tag = "MusicManager";
		music.AddComponent<AudioSource> ();
		music.AddComponent<MusicManager> ().clips = new AudioClip[] { new AudioClip { name = "MenuTheme" }, new AudioClip { name = "LevelTheme" } };
	}

	/// <summary>Scene 1: a level with the player, the game controller and its HUD, and a laser at x 5.</summary>
	public static void MakeLevel () {
		GameObject player = new GameObject ("Player");
		player.tag = "Player";
		player.AddComponent<Rigidbody2D> ();
		player.AddComponent<BoxCollider2D> ();
		player.AddComponent<Animator> ();
		PlayerController pc = player.AddComponent<PlayerController> ();
		pc.LaserTopHalf = new GameObject ("LaserTopHalf");
		pc.LaserTopHalf.SetActive (false);
		pc.LaserBottomHalf = new GameObject ("LaserBottomHalf");
		pc.LaserBottomHalf.SetActive (false);

		GameObject controller = new GameObject ("GameController");
		controller.tag = "GameController";
		controller.AddComponent<AudioSource> ();
		GameController gc = controller.AddComponent<GameController> ();
		gc.player = player;
		gc.alarmSound = new AudioClip { name = "Alarm" };
		gc.panicLevel = new GameObject ("PanicLevel").AddComponent<Text> ();
		gc.retryButton = new GameObject ("RetryButton");
		gc.retryButton.SetActive (false);
		gc.PauseText = new GameObject ("PauseText");
		gc.PauseText.SetActive (false);

		GameObject laser = new GameObject ("Laser");
		laser.tag = "LaserObstacle";
		laser.transform.position = new Vector3 (5, 0, 0);
		laser.AddComponent<Animator> ();
		laser.AddComponent<BoxCollider2D> ();
		laser.AddComponent<LaserController> ().timeClosedTime = 3;
		laser.AddComponent<PlayerCaughtReporter> ();
	}

	/// <summary>
	/// Delivers the trigger between the player and the laser once the player is within a unit of
	/// it while the laser's collider is on.
	/// </summary>
	public static void DeliverLaserTrigger () {
		GameObject player = GameObject.FindGameObjectWithTag ("Player");
		GameObject laser = GameObject.FindGameObjectWithTag ("LaserObstacle");
		if (player == null || !laser.GetComponent<BoxCollider2D> ().enabled || Mathf.Abs (player.transform.position.x - laser.transform.position.x) > 1) return;
		player.SendMessage ("OnTriggerEnter2D", laser.GetComponent<Collider2D> ());
		laser.SendMessage ("OnTriggerEnter2D", player.GetComponent<Collider2D> ());
	}

	public static void Main () {
		Application.SetLevels (("StartMenu", MakeStartMenu), ("Level1", MakeLevel));
		Application.LoadLevel (0);
		Time.Step (frame);
		Time.Step (frame);
		AudioSource music = GameObject.FindGameObjectWithTag ("MusicManager").GetComponent<AudioSource> ();
		Console.WriteLine ("Scene " + Application.loadedLevelName + ", music " + music.clip.name + "; click Start");
		menu.StartButton ();
		Time.Step (frame);
		Console.WriteLine ("Scene " + Application.loadedLevelName + ", music " + music.clip.name + "; the stick is pushed, Fire1 is held from 2 s to 7 s");
		GameObject player = GameObject.FindGameObjectWithTag ("Player");
		PlayerController pc = player.GetComponent<PlayerController> ();
		GameController gc = GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameController> ();
		Input.axes["Horizontal"] = 1;
		string last = null;
		for (int i = 1; i <= 400 && player.activeSelf; i++) {
			float t = i * frame;
			if (t >= 2 && t < 7) {
				Input.buttonsHeld.Add ("Fire1");
			} else {
				Input.buttonsHeld.Remove ("Fire1");
			}
			Time.Step (frame);
			DeliverLaserTrigger ();
			string line = pc.state + ", " + gc.panicLevel.text;
			if (line != last) Console.WriteLine (t.ToString ("0.00") + " s, x " + player.transform.position.x.ToString ("0.00") + ": " + line);
			last = line;
		}
		Console.WriteLine ("Player " + (player.activeSelf ? "still standing" : "cut by the laser") + ", retry button " + (gc.retryButton.activeSelf ? "shown" : "hidden"));
	}
}
