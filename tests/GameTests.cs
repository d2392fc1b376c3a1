/*
 * Drives the game's scripts frame by frame on the engine in stubs/UnityEngine and checks what they
 * leave in animators, transforms, audio sources, UI text and loaded levels. Scenes come from
 * Program's builders or from objects made inline. Every helper leans on Time.Step: a behaviour
 * made before a step gets Awake, Start and Update in that step, while a level load runs at a
 * step's end, so its scripts start only on the next step.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static, so each test starts a fresh run and no two run at once.
public class GameTests {
	/// <summary>
	/// A quarter second is exact in binary, so the times Until sums stay exact and can be compared
	/// with Assert.Equal.
	/// </summary>
	const float frame = 0.25f;

	public GameTests () {
		Application.SetLevels ();
	}

	static void Load (int level) {
		// The first Step(0) makes the scene's objects at its end; the second gives them Awake,
		// Start and an Update at zero deltaTime.
		Application.LoadLevel (level);
		Time.Step (0);
		Time.Step (0);
	}

	/// <summary>Steps frames until done, or 100 s, and says how long it took.</summary>
	static float Until (Func<bool> done, float step = frame) {
		// done is checked before each step, so a condition already true gives 0; the result is
		// steps taken times step, up to one step past the real moment.
		float t = 0;
		for (; !done () && t < 100; t += step) {
			Time.Step (step);
		}
		return t;
	}

	static PlayerController Level () {
		// Builds the level into the current scene without a load; the Step(0) starts its scripts
		// before anything can move.
		Program.MakeLevel ();
		Time.Step (0);
		return GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerController> ();
	}

	static GameController Controller () {
		return GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameController> ();
	}

	static Collider2D Tagged (string tag) {
		// A bare object named and tagged as given, whose collider is handed to trigger and
		// collision messages.
		return new GameObject (tag) { tag = tag }.AddComponent<BoxCollider2D> ();
	}

	[Fact]
	public void TheExampleRunsIntoTheLaser () {
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		// Main resets the engine itself; the regex, anchored at the end, wants the surrender_laser
		// line just before the closing summary.
		Program.Main ();
		Assert.Contains ("pause, Panic Level: 25%", output.ToString ());
		Assert.Matches ("surrender_laser, Panic Level: [0-9]+%\\s+Player cut by the laser, retry button shown\\s*$", output.ToString ());
	}

	[Fact]
	public void StartMenuLoadsTheNextSceneSwapsPanelsAndQuits () {
		// With the menu at index 1, the expected "Level" means StartButton goes to the scene after
		// the menu's, not to index 1.
		Application.SetLevels (("Intro", () => { }), ("Menu", Program.MakeStartMenu), ("Level", () => { }));
		Load (1);
		StartScreenManager menu = Program.menu;
		menu.CreditsButton ();
		Assert.True (menu.CreditsPanel.activeSelf);
		Assert.False (menu.MainPanel.activeSelf);
		menu.BackToMainMenu ();
		Assert.False (menu.CreditsPanel.activeSelf);
		Assert.True (menu.MainPanel.activeSelf);
		menu.StartButton ();
		Time.Step (0);
		Assert.Equal ("Level", Application.loadedLevelName);
		menu.ExitButton ();
		Assert.True (Application.quitCalled);
	}

	[Fact]
	public void MusicOutlivesScenesAndChangesTrack () {
		// The second scene makes another music manager, so Single below expects the newcomer gone
		// and the first, kept through the load, switched to LevelTheme by track 1.
		Application.SetLevels (("Menu", Program.MakeStartMenu), ("Level", () => {
			Program.MakeStartMenu ();
			new GameObject ("Changer").AddComponent<MusicChanger> ().track = 1;
		}));
		Load (0);
		AudioSource music = GameObject.FindGameObjectWithTag ("MusicManager").GetComponent<AudioSource> ();
		Assert.Equal ("MenuTheme", music.clip.name);
		Assert.True (music.isPlaying);
		Load (1);
		Assert.Single (GameObject.FindGameObjectsWithTag ("MusicManager"));
		Assert.Equal ("LevelTheme", music.clip.name);
		MusicManager manager = music.GetComponent<MusicManager> ();
		// Setting the track already playing is expected not to restart a stopped source; 7, past
		// the two clips, is expected to land on the last.
		music.Stop ();
		manager.SetTrack = 1;
		Assert.False (music.isPlaying);
		manager.SetTrack = 0;
		manager.SetTrack = 7;
		Assert.Equal ("LevelTheme", music.clip.name);
		Assert.True (music.isPlaying);
		// A changer that starts before the manager of its scene still finds one that plays.
		Application.SetLevels (("Level", () => {
			// SetLevels emptied the scene, and Time.Step visits objects in creation order, so this
			// changer wakes before the manager below.
			new GameObject ("Changer").AddComponent<MusicChanger> ().track = 1;
			Program.MakeStartMenu ();
		}));
		Load (0);
		Assert.Equal ("LevelTheme", GameObject.FindGameObjectWithTag ("MusicManager").GetComponent<AudioSource> ().clip.name);
	}

	[Fact]
	public void PlayerWalksPausesBacksUpPanicsAndRecovers () {
		PlayerController pc = Level ();
		Animator animator = pc.GetComponent<Animator> ();
		Rigidbody2D body = pc.GetComponent<Rigidbody2D> ();
		// "State" values read in these tests: 0 idle, 1 forward, 2 pause, 3 backwards, 4 panic, 5
		// or 6 caught by an obstacle, 7 cut by the laser.
		Time.Step (frame);
		Assert.Equal (0, animator.GetInteger ("State"));
		Input.axes["Horizontal"] = 0.5f;
		Time.Step (frame);
		Time.Step (frame);
		Assert.Equal (1, animator.GetInteger ("State"));
		Assert.Equal (pc.fowardSpeed, body.velocity.x);
		Input.buttonsHeld.Add ("Jump");
		Time.Step (frame);
		Time.Step (frame);
		Assert.Equal (2, animator.GetInteger ("State"));
		Assert.Equal (0, body.velocity.x);
		// Holding Jump about six seconds, give or take two frames, is expected to turn the pause
		// into backing up.
		Assert.InRange (Until (() => pc.state == PlayerController.WalkingStates.walk_backwards), 5.5f, 6.5f);
		Time.Step (frame);
		Assert.Equal (3, animator.GetInteger ("State"));
		Assert.Equal (pc.backwardsSpeed, body.velocity.x);
		// Once panic is reached Jump is released; panic is expected to last about 20 s before the
		// walk resumes.
		Until (() => pc.state == PlayerController.WalkingStates.panic);
		Input.buttonsHeld.Clear ();
		Time.Step (frame);
		Assert.Equal (4, animator.GetInteger ("State"));
		Assert.Equal (pc.panicSpeed, body.velocity.x);
		Assert.InRange (Until (() => pc.state != PlayerController.WalkingStates.panic), 19.5f, 20.5f);
		Time.Step (frame);
		Assert.Equal (1, animator.GetInteger ("State"));
	}

	[Fact]
	public void IdleEndsOnAStickPastATenthOrFire1 () {
		PlayerController pc = Level ();
		// 0.1 keeps the player idle and -0.2 starts the walk, so only a stick past a tenth either
		// way counts.
		Input.axes["Vertical"] = 0.1f;
		Time.Step (frame);
		Assert.Equal (PlayerController.WalkingStates.idle, pc.state);
		Input.axes["Vertical"] = -0.2f;
		Time.Step (frame);
		Assert.Equal (PlayerController.WalkingStates.walk_forward, pc.state);
		Application.SetLevels ();
		pc = Level ();
		Input.buttonsHeld.Add ("Fire1");
		Time.Step (frame);
		Assert.Equal (PlayerController.WalkingStates.walk_forward, pc.state);
	}

	[Fact]
	public void LaserCutsThePlayerAndShowsRetry () {
		PlayerController pc = Level ();
		// Tagging the halves lets FindGameObjectWithTag, which skips inactive objects, find them
		// once the cut has shown them.
		pc.LaserTopHalf.tag = "Top";
		pc.LaserBottomHalf.tag = "Bottom";
		// Placing the player on the laser's x 5 keeps it within DeliverLaserTrigger's one unit;
		// Until waits for the laser's collider.
		pc.transform.position = new Vector3 (5, 0, 0);
		GameObject laser = GameObject.FindGameObjectWithTag ("LaserObstacle");
		Until (() => laser.GetComponent<BoxCollider2D> ().enabled);
		Program.DeliverLaserTrigger ();
		Time.Step (frame);
		Assert.Equal (7, pc.GetComponent<Animator> ().GetInteger ("State"));
		Assert.False (pc.gameObject.activeSelf);
		Vector3 top = GameObject.FindGameObjectWithTag ("Top").transform.position;
		Vector3 bottom = GameObject.FindGameObjectWithTag ("Bottom").transform.position;
		Assert.Equal ((6f, 5f), (top.x, top.y));
		Assert.Equal ((5f, 3f), (bottom.x, bottom.y));
		GameController gc = Controller ();
		Assert.True (gc.retryButton.activeSelf);
		Assert.Equal ("Alarm", gc.GetComponent<AudioSource> ().clip.name);
		Assert.True (gc.GetComponent<AudioSource> ().isPlaying);
	}

	[Fact]
	public void ObstaclesCatchEvenInPanicAndTheReporterCatchesEveryPlayer () {
		PlayerController pc = Level ();
		// The copy shares the Player tag but comes later in the scene, so tag lookups still return
		// the original; Copy resets its behaviours, so they start on the next step.
		GameObject second = (GameObject)UnityEngine.Object.Instantiate (pc.gameObject, new Vector3 (-3, 0, 0), new Quaternion ());
		pc.gameObject.SendMessage ("OnTriggerEnter2D", Tagged ("Platform"));
		// A full panicTotal forces panic at once; the Platform trigger before it is not expected
		// to prevent it.
		pc.panic = true;
		pc.panicTotal = 1;
		Time.Step (frame);
		Assert.Equal (PlayerController.WalkingStates.panic, pc.state);
		pc.gameObject.SendMessage ("OnTriggerEnter2D", Tagged ("SpikeObstacle"));
		Time.Step (frame);
		Assert.Contains (pc.GetComponent<Animator> ().GetInteger ("State"), new[] { 5, 6 });
		Assert.Equal (0, pc.GetComponent<Rigidbody2D> ().velocity.x);
		GameObject laser = GameObject.FindGameObjectWithTag ("LaserObstacle");
		// SendMessage reaches every behaviour on the laser; an untagged collider must not mark a
		// catch, while the copy's collider must.
		laser.SendMessage ("OnTriggerEnter2D", Tagged ("Untagged"));
		Assert.False (Controller ().playerCaught);
		laser.SendMessage ("OnTriggerEnter2D", second.GetComponent<Collider2D> ());
		Time.Step (frame);
		Assert.Contains (second.GetComponent<Animator> ().GetInteger ("State"), new[] { 5, 6 });
		Assert.True (Controller ().retryButton.activeSelf);
	}

	[Fact]
	public void PanicShowsAsPercentAndDrivesTheHeart () {
		PlayerController pc = Level ();
		GameObject heart = new GameObject ("Heart");
		Image image = heart.AddComponent<Image> ();
		Animator beat = heart.AddComponent<Animator> ();
		Heartbeater beater = heart.AddComponent<Heartbeater> ();
		beater.lowColor = new Color (0, 0, 1);
		beater.highColor = new Color (1, 0, 0);
		beater.lowestSpeed = 1;
		beater.highestSpeed = 3;
		// At 0.5 the heart is expected halfway along both ranges: speed 1 + (3 − 1) × 0.5 = 2, and
		// red and blue both 0.5.
		pc.panicTotal = 0.37f;
		Time.Step (0);
		Assert.Equal ("Panic Level: 37%", Controller ().panicLevel.text);
		pc.panicTotal = 0.5f;
		Time.Step (0);
		Assert.Equal (2, beat.speed);
		Assert.Equal ((0.5f, 0.5f), (image.color.r, image.color.b));
	}

	[Fact]
	public void PauseStopsTimeSwapsTheSpriteAndRetryReloads () {
		Application.SetLevels (("Menu", Program.MakeStartMenu), ("Level", Program.MakeLevel));
		Load (1);
		PlayerController pc = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerController> ();
		// With startIdle off the player walks without input; Time.Step moves a body by deltaTime
		// times velocity, and all these frames, the paused ones included, are expected to add up
		// to one frame's travel.
		pc.startIdle = false;
		GameController gc = Controller ();
		Time.Step (frame);
		Time.Step (frame);
		gc.PauseGame ();
		Time.Step (frame);
		Assert.True (gc.PauseText.activeSelf);
		gc.PauseGame ();
		Time.Step (frame);
		Assert.Equal (frame * pc.fowardSpeed, pc.transform.position.x);
		Assert.False (gc.PauseText.activeSelf);

		Sprite play = new Sprite (), pause = new Sprite ();
		GameObject button = new GameObject ("PauseButton");
		SpriteRenderer sprite = button.AddComponent<SpriteRenderer> ();
		PauseButtonSpriteSwap swap = button.AddComponent<PauseButtonSpriteSwap> ();
		swap.sPlayButton = play;
		swap.sPauseButton = pause;
		Time.Step (0);
		swap.OnPauseSpriteSwap ();
		Assert.Same (play, sprite.sprite);
		swap.OnPauseSpriteSwap ();
		Assert.Same (pause, sprite.sprite);

		// ResetLevel is expected to reload the current scene, so the player found afterwards is a
		// new object.
		gc.ResetLevel ();
		Time.Step (0);
		Assert.Equal ("Level", Application.loadedLevelName);
		Assert.NotSame (pc.gameObject, GameObject.FindGameObjectWithTag ("Player"));
	}

	[Fact]
	public void NextSceneLoadsOnceEveryPlayerHasReachedTheEnd () {
		Collider2D first = null, second = null;
		GameObject end = null;
		// The lambdas capture the objects when Load builds the scene; Next loads only after both
		// players reach the end.
		Application.SetLevels (("Level", () => {
			first = Tagged ("Player");
			second = Tagged ("Player");
			end = new GameObject ("End");
			end.AddComponent<NextLevelTrigger> ();
		}), ("Next", () => new GameObject ("Timer").AddComponent<NextSceneTimer> ().time = 1), ("Last", () => { }));
		Load (0);
		end.SendMessage ("OnTriggerEnter2D", Tagged ("Untagged"));
		end.SendMessage ("OnTriggerEnter2D", first);
		Time.Step (0);
		Assert.Equal (0, Application.loadedLevel);
		end.SendMessage ("OnTriggerEnter2D", second);
		Time.Step (0);
		Assert.Equal (1, Application.loadedLevel);
		// The 1 s timer may take one extra frame, the one in which it starts.
		Assert.InRange (Until (() => Application.loadedLevel == 2), 1, 1 + frame);
	}

	static void HazardCycle<T> () where T : MonoBehaviour, new() {
		GameObject hazard = new GameObject ("Hazard");
		Animator animator = hazard.AddComponent<Animator> ();
		BoxCollider2D box = hazard.AddComponent<BoxCollider2D> ();
		// dynamic reaches the fields on Door or LaserController alike; the 1/64 step, exact in
		// binary, gives the slack in each window.
		dynamic cycle = hazard.AddComponent<T> ();
		cycle.timeClosedTime = 2;
		cycle.randomPercentage = 0.5f;
		Time.Step (0);
		Assert.False (box.enabled);
		Assert.False (animator.GetBool ("Engaged"));
		Assert.InRange (Until (() => box.enabled, 1f / 64), 1, 1.5f + 1f / 64);
		Assert.True (animator.GetBool ("Engaged"));
		Assert.InRange (Until (() => !box.enabled, 1f / 64), 2, 3 + 1f / 64);
	}

	[Fact]
	public void DoorAndLaserCycleAndTheCameraRecords () {
		HazardCycle<Door> ();
		HazardCycle<LaserController> ();
		GameObject camera = new GameObject ("SecurityCamera");
		Animator animator = camera.AddComponent<Animator> ();
		AudioSource audio = camera.AddComponent<AudioSource> ();
		AnimatedCameraController controller = camera.AddComponent<AnimatedCameraController> ();
		controller.audioClip = new AudioClip ();
		controller.cameraRecordLeftTime = 2;
		Time.Step (0);
		Assert.Equal (0, animator.GetInteger ("State"));
		// The camera is expected to cycle States 0 to 3, staying 1, 2, 1 and 1 s, with the sound
		// only when leaving an even state; stopping the audio first isolates each change.
		foreach (float time in new[] { 1f, 2f, 1f, 1f }) {
			int state = animator.GetInteger ("State");
			audio.Stop ();
			Assert.Equal (time, Until (() => animator.GetInteger ("State") != state));
			Assert.Equal ((state + 1) % 4, animator.GetInteger ("State"));
			Assert.Equal (state % 2 == 0, audio.isPlaying);
		}
		Assert.Same (controller.audioClip, audio.clip);
	}

	[Fact]
	public void CameraFollowsAndPlatformsSwingAndCarry () {
		GameObject camera = new GameObject ("Camera");
		camera.transform.position = new Vector3 (0, 4, -10);
		CameraController follow = camera.AddComponent<CameraController> ();
		// With followed objects at x 2 and 6 and paddingX 1, the camera is expected at x 5, its y
		// and z unchanged.
		follow.objectsToFollow = new[] { new GameObject ("A"), new GameObject ("B") };
		follow.objectsToFollow[0].transform.position = new Vector3 (2, 0, 0);
		follow.objectsToFollow[1].transform.position = new Vector3 (6, 0, 0);
		follow.paddingX = 1;
		GameObject platform = new GameObject ("Platform") { tag = "Platform" };
		PlatformSwing swing = platform.AddComponent<PlatformSwing> ();
		// After Step(0.5) the platform is expected at sin(0.5) × 2 + 3, about 3.96.
		swing.phase = 3;
		swing.distance = 2;
		GameObject rider = new GameObject ("Rider");
		rider.transform.position = new Vector3 (3, 1, 0);
		rider.AddComponent<StickToPlatform> ();
		// The platform collision parents the rider while the platform is still at the origin, so
		// the parent setter keeps x 3 as localPosition and the rider moves with it.
		rider.SendMessage ("OnCollisionStay2D", new Collision2D { gameObject = Tagged ("Untagged").gameObject });
		Assert.Null (rider.transform.parent);
		rider.SendMessage ("OnCollisionStay2D", new Collision2D { gameObject = platform });
		Time.Step (0.5f);
		Assert.Equal ((5f, 4f, -10f), (camera.transform.position.x, camera.transform.position.y, camera.transform.position.z));
		Assert.Equal (Mathf.Sin (0.5f) * 2 + 3, platform.transform.position.x);
		float x = rider.transform.position.x;
		Assert.Equal (platform.transform.position.x + 3, x);
		// After the exit the rider is expected unparented, so the next swing leaves its x alone.
		rider.SendMessage ("OnCollisionExit2D", new Collision2D { gameObject = platform });
		Time.Step (1);
		Assert.Equal (x, rider.transform.position.x);
	}

	[Fact]
	public void ParticlesGetTheirLayerAndTheOneShotPlays () {
		GameObject sparks = new GameObject ("Sparks");
		sparks.AddComponent<ParticleSystem> ();
		Renderer renderer = sparks.AddComponent<Renderer> ();
		sparks.AddComponent<ParticleSetup> ().sortingLayerName = "Foreground";
		AudioSource audio = sparks.AddComponent<AudioSource> ();
		// The clip is expected to play only once PlayAudio is sent.
		PlayAudioOneShot shot = sparks.AddComponent<PlayAudioOneShot> ();
		shot.audioClip = new AudioClip ();
		Time.Step (0);
		Assert.Equal (("Foreground", 2), (renderer.sortingLayerName, renderer.sortingOrder));
		Assert.False (audio.isPlaying);
		sparks.SendMessage ("PlayAudio");
		Assert.True (audio.isPlaying);
		Assert.Same (shot.audioClip, audio.clip);
	}
}
