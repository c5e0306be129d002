// Plays Unity's part: builds the scenes, sets fields as the Inspector would, steps frames, sends events.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using ControlFreak2;

public class Game {
	public GameObject Kept;
	public StartLoading Loading;
	public gotolevel Instructions;
	public Timer LevelTimer;
	public TruckTargetDEST TruckDrop;
	public MouseInstantiate Gun;
	public RunBoss Boss;
	public SmokeGenerateAfterDestroy Smoke;
	public PlayerDistance Distance;
	public StopCarAgent StopCar;
	public FailedTarget Target;

	/// <summary>
	/// The stub's GameObject constructor adds each new object to the scene list, so everything made
	/// here is stepped by PlayerLoop.Frame and destroyed by the next LoadScene unless kept.
	/// </summary>
	static GameObject Make (bool active = true, string name = "") {
		var g = new GameObject (name);
		g.SetActive (active);
		return g;
	}
	static T Add<T> (bool active = true, string name = "") where T : Component, new () {
		return Make (active, name).AddComponent<T> ();
	}
	/// <summary>
	/// With shown false the loading object starts inactive, and PlayerLoop.Frame skips scripts on
	/// inactive objects, so its StartLoading does nothing until something activates it, as one test
	/// does; the level name travels as the name of an active object.
	/// </summary>
	StartLoading LoadingScreen (string levelName, bool shown) {
		var loading = Add<StartLoading> (shown);
		loading.LoadingScreen = loading.gameObject;
		loading.filled = Add<Image> ();
		loading.mainMenu = Make (false);
		loading.LevelName = Make (true, levelName);
		return loading;
	}

	/// <summary>
	/// LoadScene runs first so the previous scene's objects are destroyed before the new ones
	/// exist; objects made afterwards survive it.
	/// </summary>
	public void Menu () {
		SceneManager.LoadScene ("Menu");
		Kept = Add<donstdestroy> ().gameObject;
		Loading = LoadingScreen ("Menu", true);
	}

	public void Level3 () {
		SceneManager.LoadScene ("Level 3");
		Loading = LoadingScreen ("Level 3", false);
		var failed = Make (false);
		var controls = Make ();
		var objective2 = Make (false);
		Instructions = Add<gotolevel> ();
		Instructions.InstructionsText = Add<AudioSource> ().gameObject.AddComponent<Text> ();
		Instructions.Ok_Button = Make (false);
		Instructions.InstructionsMessage = "Drive the truck to the drop-off.";
		LevelTimer = Add<Timer> ();
		LevelTimer.TimeOfLevel = 300;
		LevelTimer.time = Add<Text> ();
		LevelTimer.LevelFailedMenu = failed;

		// The player and its gun start inactive, so their scripts neither start nor update until
		// activated; the tests expect the truck drop-off to do that.
		var player = Make (false);
		var fps = player.AddComponent<FPSPlayer> ();
		fps.WeaponBehaviorComponent.weaponLookDirection = new Vector3 (0, 0, 1);
		Gun = Add<MouseInstantiate> (false);
		Gun.player = player;
		Gun.wpcom = fps;
		// The bullet prefab is itself an active scene object; its clones are named Bullet(Clone),
		// the name Main and the tests look up.
		Gun.prefabToInstantiate = Add<Rigidbody> (true, "Bullet").gameObject;
		TruckDrop = Add<TruckTargetDEST> ();
		TruckDrop.Truck = Add<Rigidbody> ();
		TruckDrop.TruckControl = Make ();
		TruckDrop.TruckCamera = Make ();
		TruckDrop.FPSPlayer = player;
		TruckDrop.FPSWeapon = Gun.gameObject;
		TruckDrop.PlayerControl = Make (false);
		TruckDrop.PlayerCamera = Make ();
		TruckDrop.PlayerCamera.AddComponent<Camera> ().enabled = false;
		TruckDrop.PlayerCamera.AddComponent<AudioListener> ().enabled = false;
		TruckDrop.PlayerWeaponCamera = Make ();
		TruckDrop.PlayerWeaponCamera.AddComponent<Camera> ().enabled = false;
		TruckDrop.CharacterPoint = Make ();
		TruckDrop.CharacterPoint.transform.position = new Vector3 (5, 0, 5);
		TruckDrop.Objective2 = objective2;

		Boss = Add<RunBoss> ();
		Boss.Boss = Make ();
		Boss.Boss.AddComponent<AI> ().enabled = false;
		Boss.Boss.AddComponent<CharacterDamage> ().enabled = false;
		Boss.Boss.AddComponent<NPCAttack> ().enabled = false;
		Boss.BossDestination = Make (false);
		Smoke = Add<SmokeGenerateAfterDestroy> ();
		Smoke.transform.position = new Vector3 (3, 1, 2);
		Smoke._instantiateSmoke = Make (true, "Smoke");

		// The AI car sits 20 units along z from the Distance object at the origin; the tests
		// expect a shown distance of 20 and a bar fill of 0.4 from this layout.
		var aiCar = Add<Rigidbody> ();
		aiCar.transform.position = new Vector3 (0, 0, 20);
		aiCar.gameObject.AddComponent<AudioSource> ().Play ();
		aiCar.gameObject.AddComponent<Nullify> ();
		Distance = Add<PlayerDistance> ();
		var doors = Add<CarInOutControl> (true, "DoorTriggers");
		doors.enabled = false;
		doors.transform.parent = Distance.transform;
		Distance.PlayerAICar = aiCar;
		Distance.LevelFailed = failed;
		Distance.DistanceText = Add<Text> ();
		Distance.BarLeft = Add<Image> ();
		Distance.TooNearText = Make (false);
		Distance.TooFarText = Make (false);
		Distance.RFPSControl = controls;
		StopCar = Add<StopCarAgent> ();
		StopCar.PlayerAICar = aiCar;
		StopCar.PlayerCar = Distance.gameObject.AddComponent<Rigidbody> ();
		StopCar.Objective2 = objective2;
		Target = Add<FailedTarget> ();
		Target.LevelFailedMenu = failed;
		Target.PlayerControls = controls;
		// This is the loading screen's own name object, so renaming it changes the level name both
		// scripts see.
		Target.LevelName = Loading.LevelName;
	}

	/// <summary>
	/// Runs round(seconds × 30) frames of 1/30 s each: 15.1 s gives 453 frames, 0.1 s gives 3.
	/// </summary>
	public void Step (float seconds) {
		for (int i = (int)Math.Round (seconds * 30); i > 0; i--) {
			PlayerLoop.Frame (1f / 30);
			// A script loaded a scene: build it.
			if (Loading == null) {
				// LoadScene destroys the loading object, which then equals null through the stub's
				// == operator; the rebuild happens mid-loop, so the remaining frames of this Step
				// run in the new scene. Only the name Menu builds the menu; any other name builds
				// Level 3.
				if (SceneManager.GetActiveScene ().name == "Menu")
					Menu ();
				else
					Level3 ();
			}
		}
	}

	// A collider with this tag enters the trigger.
	public static void Enter (Component trigger, string tag) {
		// The collider's object is new, active and left in the scene; SendMessage calls
		// OnTriggerEnter on every MonoBehaviour of the trigger's object, enabled or not, whatever
		// that object's active state.
		var other = Add<Collider> ();
		other.gameObject.tag = tag;
		trigger.gameObject.SendMessage ("OnTriggerEnter", other);
	}

	/// <summary>
	/// Order matters: the 15.1 s step lets the menu's loading finish; the Truck entry comes before
	/// the Fire press so the gun is active, and the press counts only in the next frame, which the
	/// 3.5 s step supplies; the last 2 s let the Flesh entry show the failed menu.
	/// </summary>
	public static void Main () {
		var game = new Game ();
		game.Menu ();
		game.Step (15.1f);
		Console.WriteLine ($"Menu: main menu shown {game.Loading.mainMenu.activeSelf}");
		game.Level3 ();
		Enter (game.TruckDrop, "Truck");
		CF2Input.PressButton ("Fire");
		Enter (game.Boss, "Player");
		game.Step (3.5f);
		Enter (game.Smoke, "Explode");
		Enter (game.StopCar, "AI");
		Enter (game.Target, "Flesh");
		Console.WriteLine ($"Level 3: {game.Instructions.InstructionsText.text} Timer {game.LevelTimer.time.text}, bullet speed {GameObject.Find ("Bullet(Clone)").GetComponent<Rigidbody> ().velocity.z}, distance {game.Distance.DistanceText.text}, boss {game.Boss.BossDestination.activeSelf}, smoke {GameObject.Find ("Smoke(Clone)") != null}, AI car stopped {game.StopCar.PlayerAICar.isKinematic}");
		game.Step (2);
		Console.WriteLine ($"Failed menu shown {game.Target.LevelFailedMenu.activeSelf}, time scale {Time.timeScale}");
	}
}
