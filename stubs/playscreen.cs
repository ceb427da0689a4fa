// Stand-in for the scene "playscreen": not the scene, only the objects the scripts look up by name,
// with their components and Inspector links. The screens start off screen at y 10.
using UnityEngine;
using UnityEngine.UI;

public static class playscreen
{
	public static void Build()
	{
		GameObject bus = new GameObject("police_bus");
		bus.AddComponent<Rigidbody>();
		bus.AddComponent<Collider>();
		CollisionScript collisionScript = bus.AddComponent<CollisionScript>();
		collisionScript.car = bus;
		collisionScript.student = new GameObject("student");
		collisionScript.student2 = new GameObject("student2");
		collisionScript.student3 = new GameObject("student3");
		collisionScript.student4 = new GameObject("student4");
		collisionScript.anim = new GameObject("anim");
		collisionScript.anim2 = new GameObject("anim2");
		collisionScript.anim3 = new GameObject("anim3");

		// The screen's buttons send their messages to timer.
		play screen = new GameObject("timer").AddComponent<play>();
		screen.car = bus;
		screen.forward_signs = new GameObject("forward_signs");
		screen.reverse_signs = new GameObject("reverse_signs");

		new GameObject("tk2dCamera").AddComponent<tk2dcam>();
		foreach (string name in new[] { "Gas", "Brake", "Steering Wheel" })
		{
			new GameObject(name).AddComponent<Image>();
		}
		new GameObject("intermediate").AddComponent<Collider>();
		new GameObject("Terrain 0x0").AddComponent<Collider>();
		new GameObject("TrafficCar").tag = "TrafficCar";
		new GameObject("gameover").tag = "gameover";

		foreach (string name in new[] { "pause_button", "pause_screen", "level_task_screen", "level_task_screen_2", "level_task_screen_3", "level_task_screen_4", "level_task_screen_5", "level_task_screen_6", "level_task_screen_7", "level_task_screen_8", "level_complete_screen", "game_complete_screen", "game_over_screen_1" })
		{
			new GameObject(name).transform.position = new Vector3(0f, 10f, 0f);
		}
		foreach (string name in new[] { "Prison", "Prison2", "Prison3", "Prison4" })
		{
			new GameObject(name);
		}
		new GameObject("Drum animation (1)").AddComponent<Animation>();
	}
}
