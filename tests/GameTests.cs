/*
 * xUnit tests, each on a fresh Level 3 built in the constructor, that drive the scene with
 * Game.Step, PlayerLoop.Frame and Game.Enter and check what the scripts do to objects, texts,
 * physics flags and time. The constructor resets the static time scale and audio pause that a
 * failed level changes, and captures console output so interstitial lines from Debug.Log can be
 * counted.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using ControlFreak2;
using Xunit;

public class GameTests {
	readonly Game game = new Game ();
	readonly StringWriter log = new StringWriter ();

	public GameTests () {
		Time.timeScale = 1;
		AudioListener.pause = false;
		Console.SetOut (log);
		game.Level3 ();
	}

	// Failed menu and pause after the given time, then interstitial 5 once and time stopped.
	void AssertFailedAfter (float seconds) {
		// With 1.2 s this steps 33 frames expecting no failure yet, then 21 more, so the menu must
		// appear between 1.1 s and 1.8 s.
		game.Step (seconds - 0.1f);
		Assert.False (game.Target.LevelFailedMenu.activeSelf);
		game.Step (0.7f);
		Assert.True (game.Target.LevelFailedMenu.activeSelf && AudioListener.pause);
		Assert.Equal (0, Time.timeScale);
		Time.timeScale = 1;
		// The time scale must be restored first: at zero, deltaTime is zero and no WaitForSeconds
		// ever finishes. Two pieces from Split mean exactly one interstitial 5 line in the log.
		game.Step (2);
		Assert.Equal (2, log.ToString ().Split ("interstitial 5").Length);
	}

	[Fact]
	public void LoadingFillsIn15sThenShowsMenuOrLoadsIt () {
		game.Menu ();
		var loading = game.Loading;
		// 14 s is 420 frames and 1.1 s 33 more; then the Level 3 loading screen, built inactive,
		// is switched on, and after 15.1 s Menu must be the active scene.
		game.Step (14);
		Assert.False (loading.mainMenu.activeSelf);
		game.Step (1.1f);
		Assert.True (loading.mainMenu.activeSelf && loading.filled.fillAmount == 0 && !loading.LoadingScreen.activeSelf);
		game.Level3 ();
		game.Loading.gameObject.SetActive (true);
		game.Step (15.1f);
		Assert.Equal ("Menu", SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void FirstKeptObjectStaysAndLaterCopiesGo () {
		game.Menu ();
		game.Step (0.1f);
		var first = donstdestroy.Instance;
		game.Menu ();
		game.Step (0.1f);
		Assert.Same (first, donstdestroy.Instance);
		// This == is the stub's overload, true for a destroyed object; Assert.Null would see a
		// live reference.
		Assert.True (game.Kept == null);
	}

	[Fact]
	public void InstructionsTypeOneCharacterEvery85ms () {
		var text = game.Instructions.InstructionsText;
		string message = game.Instructions.InstructionsMessage;
		// Each 85 ms frame must add exactly one character; one frame after the last, the sound
		// stops and the OK button appears.
		for (int i = 1; i <= message.Length; i++) {
			PlayerLoop.Frame (0.085f);
			Assert.Equal (message.Substring (0, i), text.text);
		}
		Assert.True (text.GetComponent<AudioSource> ().isPlaying && !game.Instructions.Ok_Button.activeSelf);
		PlayerLoop.Frame (0.085f);
		Assert.True (!text.GetComponent<AudioSource> ().isPlaying && game.Instructions.Ok_Button.activeSelf);
	}

	[Fact]
	public void TimerShowsMinutesAndSecondsThenFailsAtZero () {
		var timer = game.LevelTimer;
		timer.TimeOfLevel = 125.7f;
		// Zero-length frames leave the time unchanged and only format it: 125.7 shows as 2 : 05
		// with the fraction dropped, and 70 as 1 : 10.
		PlayerLoop.Frame (0);
		Assert.Equal ("2 : 05", timer.time.text);
		timer.TimeOfLevel = 70;
		PlayerLoop.Frame (0);
		Assert.Equal ("1 : 10", timer.time.text);
		timer.TimeOfLevel = 0.01f;
		AssertFailedAfter (0.4f);
	}

	[Fact]
	public void TruckEntryHandsOverToThePlayerOnFoot () {
		var drop = game.TruckDrop;
		Game.Enter (drop, "Car");
		Assert.False (drop.Truck.isKinematic || drop.FPSPlayer.activeSelf);
		Game.Enter (drop, "Truck");
		Assert.True (drop.Truck.isKinematic);
		Assert.False (drop.TruckCamera.activeSelf || drop.TruckControl.activeSelf || drop.gameObject.activeSelf);
		Assert.True (drop.FPSPlayer.activeSelf && drop.FPSWeapon.activeSelf && drop.PlayerControl.activeSelf && drop.Objective2.activeSelf);
		Assert.True (drop.PlayerCamera.GetComponent<Camera> ().enabled && drop.PlayerWeaponCamera.GetComponent<Camera> ().enabled && drop.PlayerCamera.GetComponent<AudioListener> ().enabled);
		Assert.Equal (drop.CharacterPoint.transform.position, drop.FPSPlayer.transform.position);
	}

	[Fact]
	public void GunFiresUnlessReloading () {
		var gun = game.Gun;
		Game.Enter (game.TruckDrop, "Truck");
		gun.wpcom.IronsightsComponent.reloading = true;
		CF2Input.PressButton ("Fire");
		// Three frames cover the one frame in which the press counts; while reloading, no bullet
		// appears.
		game.Step (0.1f);
		Assert.Null (GameObject.Find ("Bullet(Clone)"));
		gun.wpcom.IronsightsComponent.reloading = false;
		CF2Input.PressButton ("Fire");
		game.Step (0.1f);
		var bullet = GameObject.Find ("Bullet(Clone)");
		Assert.Equal (gun.player.transform.position, bullet.transform.position);
		Assert.Equal (gun.wpcom.WeaponBehaviorComponent.weaponLookDirection * gun.speed, bullet.GetComponent<Rigidbody> ().velocity);
		// The bullet is made in the first frame, so at 9.9 s it still exists and by 10.1 s it is
		// destroyed; Assert on it uses the stub's bool conversion.
		game.Step (9.8f);
		Assert.True (bullet);
		game.Step (0.2f);
		Assert.False (bullet);
		gun.prefabToInstantiate = new GameObject ("Rock");
		CF2Input.PressButton ("Fire");
		game.Step (11);
		Assert.NotNull (GameObject.Find ("Rock(Clone)"));
	}

	[Fact]
	public void PlayerEntryWakesTheBoss () {
		var boss = game.Boss;
		Game.Enter (boss, "AI");
		Assert.False (boss.Boss.GetComponent<AI> ().enabled || boss.BossDestination.activeSelf);
		Game.Enter (boss, "Player");
		Assert.True (boss.Boss.GetComponent<AI> ().enabled && boss.Boss.GetComponent<CharacterDamage> ().enabled && boss.Boss.GetComponent<NPCAttack> ().enabled && boss.BossDestination.activeSelf);
	}

	[Fact]
	public void DistanceShowsWholeUnitsBarAndWarnings () {
		var car = game.Distance;
		PlayerLoop.Frame (0);
		Assert.True (car.transform.FindChild ("DoorTriggers").GetComponent<CarInOutControl> ().enabled);
		Assert.True (car.DistanceText.text == "20" && car.BarLeft.fillAmount == 0.4f);
		// Below 8 units is too near and 33 or more too far; 7.9 and 32.9 test the edges.
		foreach (var (units, near, far) in new[] { (7.9f, true, false), (8f, false, false), (32.9f, false, false), (33f, false, true) }) {
			car.PlayerAICar.transform.position = new Vector3 (0, 0, units);
			PlayerLoop.Frame (0);
			Assert.Equal (near, car.TooNearText.activeSelf);
			Assert.Equal (far, car.TooFarText.activeSelf);
		}
	}

	[Theory]
	[InlineData (0.9f)]
	[InlineData (50)]
	public void UnderOneOrFiftyUnitsApartFailsTheLevel (float units) {
		game.Distance.PlayerAICar.transform.position = new Vector3 (0, 0, units);
		// Both 0.9 and 50 units must fail the level within the window AssertFailedAfter checks and
		// turn the controls off.
		AssertFailedAfter (1.2f);
		Assert.False (game.Distance.RFPSControl.activeSelf);
	}

	[Fact]
	public void AIEntryStopsBothCars () {
		var stop = game.StopCar;
		Game.Enter (stop, "Player");
		Assert.False (stop.PlayerAICar.isKinematic || stop.Objective2.activeSelf);
		Game.Enter (stop, "AI");
		Assert.True (stop.PlayerAICar.isKinematic && stop.PlayerCar.isKinematic && stop.Objective2.activeSelf);
		// Every Behaviour on the AI car's object, its AudioSource included, must end disabled.
		Assert.All (stop.PlayerAICar.gameObject.GetComponents<Behaviour> (), script => Assert.False (script.enabled));
	}

	[Fact]
	public void FleshEntryFailsLevel3Only () {
		var target = game.Target;
		Game.Enter (target, "Wood");
		// LevelName is the loading screen's object, renamed in place; under Level 4 a Flesh hit
		// fails nothing.
		target.LevelName.name = "Level 4";
		Game.Enter (target, "Flesh");
		game.Step (2);
		Assert.False (target.LevelFailedMenu.activeSelf);
		target.LevelName.name = "Level 3";
		Game.Enter (target, "Flesh");
		AssertFailedAfter (1.2f);
		Assert.False (target.PlayerControls.activeSelf);
	}

	[Fact]
	public void EveryExplodeEntrySpawnsSmokeForHalfASecond () {
		var smoke = game.Smoke;
		Game.Enter (smoke, "Player");
		Assert.Null (GameObject.Find ("Smoke(Clone)"));
		// Two rounds show that each Explode entry makes its own copy at the trigger's position,
		// alive at 0.4 s and gone by 1.0 s.
		for (int i = 0; i < 2; i++) {
			Game.Enter (smoke, "Explode");
			var copy = GameObject.Find ("Smoke(Clone)");
			Assert.Equal (smoke.transform.position, copy.transform.position);
			game.Step (0.4f);
			Assert.True (copy);
			game.Step (0.6f);
			Assert.False (copy);
		}
	}
}
