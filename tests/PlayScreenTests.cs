/*
 * Drives the play screen's scripts through the stubbed engine and checks what each job leaves
 * behind: positions, which objects are active, the controls' transparency, the bus's Rigidbody and
 * CollisionScript fields, and the saved prefs. Every test begins with Load, which writes the
 * prefs, resets the time scale, rebuilds the scene and runs one frame so that the scripts' Start
 * sets the level up. Play also presses start_level and waits for the task screen to leave. Time
 * passes only through Engine.Run, at 0.02 seconds a frame scaled by Time.timeScale, so each wait
 * below is a frame count.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, as in the engine itself, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job of the play screen, played as the example plays it: the scene stand-in loaded, the
/// buttons' messages sent to timer, the bus's triggers and collisions, and frames.
/// </summary>
public class PlayScreenTests
{
	// Pickups before the final checkpoint entry, by level.
	static readonly int[] stages = { 0, 1, 0, 2, 0, 0, 3, 0, 4 };

	static void Load(int level, int unlocked = 1)
	{
		// These are written before the load because the setup frame reads the level from them.
		// Level matters only for what completing a level unlocks.
		PlayerPrefs.SetInt("levelConditions", level);
		PlayerPrefs.SetInt("Level", unlocked);
		// Time is static, so a test that set it to 0 would otherwise leave the next test frozen.
		Time.timeScale = 1f;
		// Outside a frame or a message the load happens at once: the old objects are dropped and
		// playscreen.Build makes new ones.
		Application.LoadLevel("playscreen");
		// This frame calls each new component's Start, which places the level, and then one
		// Update.
		Engine.Frame();
	}

	// Loads the level and starts it; the task screen has gone by the end.
	static void Play(int level, int unlocked = 1)
	{
		Load(level, unlocked);
		Press("start_level");
		// Rounds to 55 frames, enough for the task screen to reach y 10 again.
		Engine.Run(1.1f);
	}

	static void Press(string message)
	{
		GameObject.Find("timer").SendMessage(message);
	}

	static void Enter(string name)
	{
		// The object is handed over as its Collider, as a trigger would pass it. The object must
		// be active for GameObject.Find to see it.
		GameObject.Find("police_bus").SendMessage("OnTriggerEnter", GameObject.Find(name).GetComponent<Collider>());
	}

	static void Hit(string name)
	{
		// Only the collision's gameObject is filled in.
		GameObject.Find("police_bus").SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.Find(name) });
	}

	static string TaskScreen(int level)
	{
		// Level 1's screen has no suffix: level 1 gives level_task_screen, level 5 gives
		// level_task_screen_5.
		return level == 1 ? "level_task_screen" : "level_task_screen_" + level;
	}

	// Hidden objects too.
	static GameObject Get(string name)
	{
		return Engine.objects.Find(gameObject => gameObject.name == name);
	}

	static CollisionScript Bus
	{
		get { return Get("police_bus").GetComponent<CollisionScript>(); }
	}

	static bool Kinematic
	{
		get { return Get("police_bus").GetComponent<Rigidbody>().isKinematic; }
	}

	static float Controls
	{
		// Sums the three images' alpha: 0 when all are hidden, 3 when all are fully shown.
		get { return Get("Gas").GetComponent<Image>().color.a + Get("Brake").GetComponent<Image>().color.a + Get("Steering Wheel").GetComponent<Image>().color.a; }
	}

	static void AssertAt(string name, float x, float y, float z)
	{
		// Compared to two decimal places, since tweened positions carry float error.
		Vector3 position = Get(name).transform.position;
		Assert.Equal(x, position.x, 2);
		Assert.Equal(y, position.y, 2);
		Assert.Equal(z, position.z, 2);
	}

	static string Output(Action action)
	{
		// Debug.Log writes to Console, so the ad lines land in this writer. The finally block
		// restores the console even when the action throws, so later tests print normally.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	static void PickUp(int count)
	{
		// A pickup is one entry plus 2.1 seconds, just past the 2 seconds after which int_count
		// rises. For example, PickUp(stages[8]) makes four pickups.
		for (int stage = 0; stage < count; stage++)
		{
			Enter("intermediate");
			Engine.Run(2.1f);
		}
	}

	/// <summary>
	/// Load alone must place the bus and checkpoint, leave the right number of the four students
	/// active, show one sign set, and keep the controls hidden and the bus kinematic. Run(1.6f) is
	/// 80 frames, by which time the task screen has come from y 10 to 0.
	/// </summary>
	[Theory]
	[InlineData(1, 36.2f, 163.3f, 2, "forward_signs")]
	[InlineData(2, 0.77f, 65.22f, 0, "forward_signs")]
	[InlineData(3, 200.21f, 294.54f, 3, "reverse_signs")]
	[InlineData(4, 270.9f, 183.7f, 0, "forward_signs")]
	[InlineData(5, 200.21f, 191.82f, 0, "reverse_signs")]
	[InlineData(6, 441.8f, -191.68f, 4, "reverse_signs")]
	[InlineData(7, 36.2f, 183.7f, 0, "forward_signs")]
	[InlineData(8, 200.21f, 294.54f, 4, "reverse_signs")]
	public void LevelSetupPlacesTheLevelAndSlidesItsTaskScreenIn(int level, float busX, float checkpointX, int students, string signs)
	{
		string output = Output(() => Load(level));

		Assert.Equal(busX, Get("police_bus").transform.position.x, 2);
		Assert.Equal(checkpointX, Get("intermediate").transform.position.x, 2);
		Assert.Equal(students, Array.FindAll(new[] { "student", "student2", "student3", "student4" }, name => GameObject.Find(name) != null).Length);
		Assert.NotNull(GameObject.Find(signs));
		Assert.Null(GameObject.Find(signs == "forward_signs" ? "reverse_signs" : "forward_signs"));
		Assert.Equal(0f, Controls);
		Assert.True(Kinematic);
		Assert.Contains("AdMob interstitial prepared", output);
		Engine.Run(1.6f);
		AssertAt(TaskScreen(level), 0f, 0f, 0f);
	}

	/// <summary>
	/// The timer and pause_button are in place as soon as the press returns. The countdown is
	/// checked to one decimal because 55 steps of 0.02 add float error.
	/// </summary>
	[Theory]
	[InlineData(1, 90f)]
	[InlineData(2, 130f)]
	[InlineData(3, 170f)]
	[InlineData(4, 170f)]
	[InlineData(5, 170f)]
	[InlineData(6, 240f)]
	[InlineData(7, 260f)]
	[InlineData(8, 310f)]
	public void StartLevelReleasesTheBusAndSetsTheCountdown(int level, float count)
	{
		Load(level);
		Engine.Run(1.6f);

		Press("start_level");

		AssertAt("timer", -3.36f, 1.8f, 1.23f);
		AssertAt("pause_button", 4f, 1.8f, 1.23f);
		Assert.Equal(3f, Controls);
		Assert.False(Kinematic);
		Assert.True(GameObject.Find("timer").GetComponent<play>().levelStarted);
		Assert.Equal(count, GameObject.Find("tk2dCamera").GetComponent<tk2dcam>().count);
		string output = Output(() => Engine.Run(1.1f));
		AssertAt(TaskScreen(level), 0f, 10f, 0f);
		Assert.Contains("color change", output);
		Assert.Equal(count - 1.1f, GameObject.Find("tk2dCamera").GetComponent<tk2dcam>().count, 1);
	}

	/// <summary>
	/// Run(1f) is 50 frames, taking 90 to 89. At timeScale 0 the frames still run but deltaTime is
	/// 0, so the count holds. The 89.5 seconds that follow overshoot the 89 left, and the clamp
	/// gives exactly 0.
	/// </summary>
	[Fact]
	public void TheCountdownFollowsTheFramesAndStopsAtZero()
	{
		Load(1);
		Press("start_level");
		tk2dcam countdown = GameObject.Find("tk2dCamera").GetComponent<tk2dcam>();

		Engine.Run(1f);
		Assert.Equal(89f, countdown.count, 2);
		Time.timeScale = 0f;
		Engine.Run(1f);
		Assert.Equal(89f, countdown.count, 2);
		Time.timeScale = 1f;
		Engine.Run(89.5f);
		Assert.Equal(0f, countdown.count);
	}

	/// <summary>
	/// At each entry the student is hidden, the checkpoint moves and the bus turns kinematic.
	/// int_count and the controls change only between 1.9 and 2.1 seconds later. stages[level]
	/// stops short of the final entry, so the level is not complete.
	/// </summary>
	[Theory]
	[InlineData(1)]
	[InlineData(3)]
	[InlineData(6)]
	[InlineData(8)]
	public void EachPassengerStageAdvancesOnlyAfterItsPickup(int level)
	{
		Play(level);

		for (int stage = 0; stage < stages[level]; stage++)
		{
			string student = stage == 0 ? "student" : "student" + (stage + 1);
			Vector3 checkpoint = Get("intermediate").transform.position;
			Enter("intermediate");
			Assert.Null(GameObject.Find(student));
			Assert.NotEqual(checkpoint, Get("intermediate").transform.position);
			Assert.True(Kinematic);
			Engine.Run(1.9f);
			Assert.Equal(stage, Bus.int_count);
			Assert.Equal(0f, Controls);
			Engine.Run(0.2f);
			Assert.Equal(stage + 1, Bus.int_count);
			Assert.Equal(3f, Controls);
			Assert.False(Kinematic);
		}
		Assert.False(Bus.level_completed);
	}

	/// <summary>
	/// After three pickups the reverse signs show, and the fourth entry switches to the forward
	/// signs and moves the bus.
	/// </summary>
	[Fact]
	public void LevelEightsFourthPickupFlipsTheSignsAndPlacesTheBus()
	{
		Play(8);
		PickUp(3);
		Assert.NotNull(GameObject.Find("reverse_signs"));

		Enter("intermediate");

		Assert.Null(GameObject.Find("reverse_signs"));
		Assert.NotNull(GameObject.Find("forward_signs"));
		AssertAt("police_bus", 221.47f, 295.7f, -204.9f);
	}

	/// <summary>
	/// Level rises only when the finished level is the highest unlocked, and 8 stays 8. The last
	/// two rows replay an older level, so Level keeps its value. After 4 seconds the end screen is
	/// at y 0 and the other is still at 10.
	/// </summary>
	[Theory]
	[InlineData(1, 1, 2, "level_complete_screen")]
	[InlineData(2, 2, 3, "level_complete_screen")]
	[InlineData(3, 3, 4, "level_complete_screen")]
	[InlineData(4, 4, 5, "level_complete_screen")]
	[InlineData(5, 5, 6, "level_complete_screen")]
	[InlineData(6, 6, 7, "level_complete_screen")]
	[InlineData(7, 7, 8, "level_complete_screen")]
	[InlineData(8, 8, 8, "game_complete_screen")]
	[InlineData(2, 5, 5, "level_complete_screen")]
	[InlineData(6, 7, 7, "level_complete_screen")]
	public void CompletingALevelUnlocksOnlyFromTheHighestAndShowsItsEndScreen(int level, int unlocked, int unlockedAfter, string endScreen)
	{
		Play(level, unlocked);
		PickUp(stages[level]);

		Enter("intermediate");

		Assert.Equal(unlockedAfter, PlayerPrefs.GetInt("Level"));
		Assert.True(Bus.level_completed);
		Assert.True(Kinematic);
		Assert.Equal(0f, Controls);
		Engine.Run(4f);
		AssertAt(endScreen, 0f, 0f, 0f);
		AssertAt(endScreen == "game_complete_screen" ? "level_complete_screen" : "game_complete_screen", 0f, 10f, 0f);
	}

	/// <summary>
	/// TrafficCar and gameover end the run and Prison does not. Level 2 has no pickups, so the
	/// later entry completes it and unlocks 3 only in the no-crash case. After a crash, timer and
	/// pause_button sit at y 4 rather than 1.8.
	/// </summary>
	[Theory]
	[InlineData("TrafficCar", true)]
	[InlineData("gameover", true)]
	[InlineData("Prison", false)]
	public void ACrashEndsTheRunAndLaterCheckpointsAreIgnored(string name, bool crashes)
	{
		Play(2, 2);

		Hit(name);
		Enter("intermediate");
		Engine.Run(1.1f);

		Assert.Equal(crashes, Bus.game_over);
		Assert.Equal(crashes ? 4f : 1.8f, Get("timer").transform.position.y);
		Assert.Equal(crashes ? 4f : 1.8f, Get("pause_button").transform.position.y);
		Assert.Equal(crashes ? 0f : 10f, Get("game_over_screen_1").transform.position.y, 2);
		Assert.Equal(!crashes, Bus.level_completed);
		Assert.Equal(crashes ? 2 : 3, PlayerPrefs.GetInt("Level"));
		Assert.Equal(0f, Controls);
		Assert.True(Kinematic);
	}

	/// <summary>
	/// Load itself never sets AudioListener.pause, so the reload's setup is what clears it.
	/// </summary>
	[Fact]
	public void LeavingTheRoadEndsTheRunAndPausesAudioUntilTheNextLoad()
	{
		Play(2);

		Enter("Terrain 0x0");
		Engine.Run(1.1f);

		Assert.True(Bus.game_over);
		Assert.True(AudioListener.pause);
		Assert.True(Kinematic);
		Assert.Equal(0f, Controls);
		AssertAt("game_over_screen_1", 0f, 0f, 0f);
		Load(2);
		Assert.False(AudioListener.pause);
	}

	/// <summary>
	/// Level 4 has no pickups, so the single entry completes it. The crash and terrain that follow
	/// bring no game over and no audio pause.
	/// </summary>
	[Fact]
	public void AfterCompletionNeitherACrashNorTheTerrainEndsTheRun()
	{
		Play(4);
		Enter("intermediate");

		Hit("TrafficCar");
		Enter("Terrain 0x0");
		Engine.Run(4f);

		Assert.False(Bus.game_over);
		Assert.False(AudioListener.pause);
		AssertAt("game_over_screen_1", 0f, 10f, 0f);
		AssertAt("level_complete_screen", 0f, 0f, 0f);
	}

	/// <summary>
	/// The paused state is built by hand. At 1.4 seconds the pause screen is still leaving and the
	/// controls are still transparent; by 1.6 seconds both have settled.
	/// </summary>
	[Fact]
	public void ResumeSlidesThePauseScreenAwayAndShowsTheControlsOnceItHasGone()
	{
		Play(1);
		// The pause itself is another script's part.
		Time.timeScale = 0f;
		Get("pause_screen").transform.position = new Vector3(0f, 0f, 0f);
		Get("timer").transform.position = new Vector3(0f, 4f, 0f);
		Get("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);

		Press("resume_game");

		Assert.Equal(1f, Time.timeScale);
		AssertAt("timer", -3.36f, 1.8f, 1.23f);
		Engine.Run(1.4f);
		Assert.True(Get("pause_screen").transform.position.y < 10f);
		Assert.Equal(0f, Get("Gas").GetComponent<Image>().color.a);
		Engine.Run(0.2f);
		AssertAt("pause_screen", 0f, 10f, 0f);
		Assert.Equal(3f, Controls);
	}

	/// <summary>
	/// The load waits until the message returns and so still happens within Press. No scene is
	/// built under the name menu, so the scene is empty and timer is not found.
	/// </summary>
	[Fact]
	public void MenuShowsTheInterstitialAndLoadsTheMenu()
	{
		Load(3);
		Time.timeScale = 0f;

		string output = Output(() => Press("goto_menu"));

		Assert.Contains("AdMob interstitial shown", output);
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(GameObject.Find("timer"));
	}

	/// <summary>
	/// The reload happens as the message returns, but its Start runs only in the frame after it.
	/// That frame sets level 3 up afresh: the bus is back at the start, the student is shown and
	/// the level is not started.
	/// </summary>
	[Fact]
	public void ReplayShowsTheVideoAdAndReloadsTheSameLevel()
	{
		Play(3);
		Enter("intermediate");
		Time.timeScale = 0f;

		string output = Output(() => Press("replay_game"));
		Engine.Frame();

		Assert.Contains("Unity video ad shown", output);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(3, PlayerPrefs.GetInt("levelConditions"));
		AssertAt("police_bus", 200.21f, 357.11f, 48.12f);
		Assert.NotNull(GameObject.Find("student"));
		Assert.False(GameObject.Find("timer").GetComponent<play>().levelStarted);
	}

	/// <summary>
	/// levelConditions goes from 3 to 4, and the following frame places the bus at level 4's start.
	/// </summary>
	[Fact]
	public void NextLevelShowsTheChartboostAdAndSetsUpTheNextLevel()
	{
		Load(3);

		string output = Output(() => Press("next_level"));
		Engine.Frame();

		Assert.Contains("Chartboost ad shown", output);
		Assert.Equal(4, PlayerPrefs.GetInt("levelConditions"));
		AssertAt("police_bus", 270.9f, 286.16f, -255.87f);
	}

	[Fact]
	public void GameFinishedLoadsTheMenu()
	{
		Load(8);

		Press("game_finished");

		Assert.Equal("menu", Application.loadedLevelName);
	}

	/// <summary>
	/// Each row sets one isAnimNstarted flag by reflection on an unstarted level 4; sequence 10,
	/// for example, runs 4.5 seconds. Just before that length the controls are hidden and no pickup
	/// is counted. 1.8 seconds later the flag is clear, and the sequence has ended either in a
	/// pickup with the controls shown or in the level complete screen at y 0.
	/// </summary>
	[Theory]
	[InlineData(4, 3f, false)]
	[InlineData(5, 3f, true)]
	[InlineData(6, 4f, true)]
	[InlineData(7, 2f, false)]
	[InlineData(8, 4f, true)]
	[InlineData(9, 4f, false)]
	[InlineData(10, 4.5f, true)]
	[InlineData(11, 4f, true)]
	public void APrisonSequenceEndsInAPickupOrTheLevelCompleteScreen(int sequence, float seconds, bool pickup)
	{
		Load(4);
		System.Reflection.FieldInfo flag = typeof(CollisionScript).GetField("isAnim" + sequence + "started");

		flag.SetValue(Bus, true);
		Engine.Run(seconds - 0.1f);
		Assert.Equal(0f, Controls);
		Assert.Equal(0, Bus.int_count);
		Engine.Run(1.8f);

		Assert.False((bool)flag.GetValue(Bus));
		Assert.Equal(pickup ? 1 : 0, Bus.int_count);
		Assert.Equal(pickup ? 3f : 0f, Controls);
		Assert.Equal(pickup ? 10f : 0f, Get("level_complete_screen").transform.position.y, 2);
	}

	/// <summary>
	/// After 3.1 seconds, longer than the 3 seconds sequence 5 takes above but shorter than
	/// sequence 9's 4, the drum clip and the two hidden prisons are checked.
	/// </summary>
	[Fact]
	public void PrisonSequencesPlayTheDrumClipAndHideThePrisoners()
	{
		Load(4);

		Bus.isAnim5started = true;
		Bus.isAnim9started = true;
		Engine.Run(3.1f);

		Assert.Equal("All casual", Get("Drum animation (1)").GetComponent<Animation>().playing);
		Assert.Null(GameObject.Find("Prison"));
		Assert.Null(GameObject.Find("Prison3"));
	}
}
