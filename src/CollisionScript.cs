/*
 * Drives a level's pickups, finish and loss from the car's physics callbacks. OnTriggerEnter reads
 * the level being played from PlayerPrefs. Each time it meets the object named intermediate, the
 * contact counts as either a pickup stop or the finish. A stop freezes the car, moves the
 * intermediate trigger to the next stop and starts a timed sequence. The finish raises the saved
 * Level, hides the driving controls and starts a closing sequence. Update advances every sequence
 * whose flag is set, timing each with its own t field, while int_count selects which branch a hit
 * takes and collided, game_over and level_completed keep the win and loss paths apart.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollisionScript : MonoBehaviour
{	
	/// <summary>
	/// Made kinematic to freeze it during every sequence and on a loss; only the end of a
	/// pickup-style sequence makes it dynamic again.
	/// </summary>
	public GameObject car;
	/// <summary>
	/// Hidden one per pickup stop: student at int_count 0, student2 at 1, student3 at 2 and
	/// student4 at 3.
	/// </summary>
	public GameObject student;
	public GameObject student2;
	public GameObject student3;
	public GameObject student4;
	/// <summary>
	/// anim is shown during pickup sequences and the closing sequences of levels 1, 3 and 6, anim2
	/// during the closing sequences of levels 2, 4, 7 and 8, and anim3 during level 5's.
	/// </summary>
	public GameObject anim;
	public GameObject anim2;
	public GameObject anim3;

	/// <summary>
	/// Per-sequence timers in seconds: t belongs to isAnimStarted, t2 to isAnim2started and so on
	/// up to t11. Each is 0 while its sequence is idle, and Update reads that 0 as the sequence's
	/// first frame.
	/// </summary>
	public float t;
	public float t2;
	public float t3;
	public float t4;
	public float t5;
	public float t6;
	public float t7;
	public float t8;
	public float t9;
	public float t10;
	public float t11;

	/// <summary>
	/// While one of these is true, Update runs its sequence each frame. The sequence clears its own
	/// flag once its timer passes its limit.
	/// </summary>
	public bool isAnimStarted;
	public bool isAnim2started;
	public bool isAnim3started;
	public bool isAnim4started;
	public bool isAnim5started;
	public bool isAnim6started;
	public bool isAnim7started;
	public bool isAnim8started;
	public bool isAnim9started;
	public bool isAnim10started;
	public bool isAnim11started;

	public bool first;
	public bool second;
	public bool third;

	/// <summary>
	/// Set by OnCollisionEnter and GameOver. Once it is true, no intermediate hit is handled.
	/// </summary>
	public bool game_over;

	/// <summary>
	/// Set when a level's finish is reached, so that every later intermediate hit is ignored.
	/// </summary>
	public bool collided;
	public bool intermediate_collided;
	/// <summary>
	/// Set on the finish. Both loss paths check it, so a crash after the finish does not bring up
	/// the game-over screen.
	/// </summary>
	public bool level_completed;

	/// <summary>
	/// Number of pickup stops finished in this run. It rises only when a pickup-style sequence ends
	/// in Update, so it keeps its value for any hit that arrives while that sequence is still
	/// playing.
	/// </summary>
	public int int_count;
	/// <summary>
	/// One-shot guard for the middle step of the sequences that have one. All sequences share it,
	/// and any sequence resets it when it ends.
	/// </summary>
	public bool climbed;

	/// <summary>
	/// Resets run state when the component starts. Only the first four sequence flags are cleared
	/// here; the others keep their serialized values.
	/// </summary>
	private void Start()
	{
		t = 0;
		t2 = 0;
		t3 = 0;
		t4 = 0;
		t5 = 0;
		t6 = 0;
		t7 = 0;
		t8 = 0;
		t9 = 0;
		t10 = 0;
		t11 = 0;

		anim.SetActive(false);
		isAnimStarted = false;
		isAnim2started = false;
		isAnim3started = false;
		isAnim4started = false;

		collided = false;
		intermediate_collided = false;
		int_count = 0;
		climbed = false;
		game_over = false;

		// AudioListener.pause is static and outlives a scene reload, so the pause that GameOver
		// sets is undone here when the level starts again.
		AudioListener.pause = false;
	}

	/// <summary>
	/// Picks a branch from the other object's name, the level in levelConditions and int_count.
	/// Within a level, the int_count blocks are checked from highest to lowest, and int_count
	/// changes only in Update, so at most one block runs per hit.
	/// </summary>
	private void OnTriggerEnter (Collider other)
	{
		// Touching the terrain ends the run. The method goes on afterwards, but every later branch
		// needs the other object to be named intermediate, so none of them runs for this contact.
		if (other.transform.name == "Terrain 0x0")
        {
			car.GetComponent<Rigidbody>().isKinematic = true;
			Debug.Log("Game over With terrain");
			GameOver();
		}

		// PlayerPrefs.GetInt returns 0 when the key is missing, and 0 matches none of the level
		// branches below.
		int levelCondition = PlayerPrefs.GetInt("levelConditions");

		Debug.Log("Trigger entered");
		Debug.Log("level playing is " + levelCondition);


		// Level 1 has one pickup stop, at int_count 0, and finishes on the next hit, at int_count
		// 1.
		if (other.transform.name == "intermediate" && levelCondition == 1 && collided == false && game_over == false) //Level 1
        {
			if (int_count == 1)
			{
				print("level 1 collision occured");
				car.GetComponent<Rigidbody>().isKinematic = true;

				// Saved Level rises by one only when it equals the level being played and is below
				// 8. Playing level 1 with Level 1 saved stores 2, replaying level 1 with Level 4
				// saved leaves 4, and Level never goes past 8 here.
				int level = PlayerPrefs.GetInt("Level");
				if (level == PlayerPrefs.GetInt("levelConditions") && level < 8 && levelCondition == 1)
				{
					level++;
					PlayerPrefs.SetInt("Level", level);
					print("level updated to " + level);

				}
				level_completed = true;


				Debug.Log("hiding canvas");
				// Hides the driving controls by setting each Image's alpha to 0; the objects stay
				// active. Only the end of a pickup-style sequence in Update sets the alpha back to
				// 1.
				GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);

				// Puts the intermediate trigger and police_bus at fixed poses for the closing
				// scene.
				GameObject.Find("intermediate").transform.localPosition = new Vector3(563.38f, 284.9f, 240.23f);
				GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(-2.7f, 2.61f, 0f);
				GameObject.Find("police_bus").transform.position = new Vector3(558f, 261.79f, -248f);
				GameObject.Find("police_bus").transform.rotation = Quaternion.Euler(0f, 180f, 0f);



				// Update hides anim after 2 s and slides in level_complete_screen. collided blocks
				// any further intermediate hit.
				isAnimStarted = true;
				anim.SetActive(true);
				collided = true;
			}

			if (int_count == 0)
			{
				// The trigger first jumps to the next stop's pose, so the contact can't fire again
				// in place. Then student is hidden and the car stays frozen until the
				// isAnim2started sequence ends and raises int_count to 1.
				GameObject.Find("intermediate").transform.localPosition = new Vector3(20.19f, 326.44f, -146.6f);
				GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(352.3f, 297.4f, 0f);
				student.SetActive(false);
				car.GetComponent<Rigidbody>().isKinematic = true;
				isAnim2started = true;
				anim.SetActive(true);
				Debug.Log("prisoners_picked");
			}
		}

		// Level 2 has no pickup stops, so the first intermediate hit finishes it. The anim2
		// sequence ends by showing level_complete_screen.
		if (other.transform.name == "intermediate" && levelCondition == 2 && collided == false && game_over == false) //Level 2
		{
			print("level 2 collision occured");
			car.GetComponent<Rigidbody>().isKinematic = true;


			int level = PlayerPrefs.GetInt("Level");
			if (level == PlayerPrefs.GetInt("levelConditions") && level < 8 && levelCondition == 2)
			{
				level++;
				PlayerPrefs.SetInt("Level", level);
				print("level updated to " + level);

			}
			level_completed = true;

			Debug.Log("hiding canvas");
			GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
			GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
			GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);

			GameObject.Find("intermediate").transform.localPosition = new Vector3(563.38f, 284.9f, 240.23f);
			GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(-2.7f, 2.61f, 0f);
			GameObject.Find("police_bus").transform.position = new Vector3(558f, 262.14f, -248f);
			GameObject.Find("police_bus").transform.rotation = Quaternion.Euler(0f, 180f, 0f);

			isAnim3started = true;
			anim2.SetActive(true);
			collided = true;
		}




		// Level 3 has pickup stops at int_count 0 and 1 and finishes at 2. Its two stop poses are
		// the same as the first two stops of level 8.
		if (other.transform.name == "intermediate" && levelCondition == 3 && collided == false && game_over == false) //Level 3
		{
			print("level 3 collision occured");

			// Finish. Unlike levels 1 and 2, it leaves the intermediate trigger and police_bus
			// where they are.
			if (int_count == 2)
			{
				Debug.Log("Level 3 final collision occured");
				car.GetComponent<Rigidbody>().isKinematic = true;

				int level = PlayerPrefs.GetInt("Level");
				if (level == PlayerPrefs.GetInt("levelConditions") && level < 8 && levelCondition == 3)
				{
					level++;
					PlayerPrefs.SetInt("Level", level);
					print("level updated to " + level);

				}
				level_completed = true;


				Debug.Log("hiding canvas");
				GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);

				isAnimStarted = true;
				anim.SetActive(true);
				collided = true;
			}

			if (int_count == 1)
			{
				// Second stop: the trigger moves to the pose where the finish hit will happen, and
				// student2 is hidden.
				GameObject.Find("intermediate").transform.localPosition = new Vector3(557.7f, 262.76f, -274.2f);
				GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(0, 178.5f, 0);
				student2.SetActive(false);
				car.GetComponent<Rigidbody>().isKinematic = true;
				isAnim2started = true;
				anim.SetActive(true);
				Debug.Log("prisoners_picked");
			}

			if (int_count == 0)
			{
				GameObject.Find("intermediate").transform.localPosition = new Vector3(316.73f, 284.46f, -208.79f);
				GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(10.4f, 136f, 0f);
				student.SetActive(false);
				car.GetComponent<Rigidbody>().isKinematic = true;
				isAnim2started = true;
				anim.SetActive(true);
				Debug.Log("prisoners_picked");
			}

		}

		// Level 4 finishes on its first intermediate hit with the anim2 sequence and does not move
		// the trigger or police_bus.
		if (other.transform.name == "intermediate" && levelCondition == 4 && collided == false && game_over == false) //Level 4
		{
			print("level 4 collision occured");
			Debug.Log("Level 4 final collision occured");
			car.GetComponent<Rigidbody>().isKinematic = true;

			int level = PlayerPrefs.GetInt("Level");
			if (level == PlayerPrefs.GetInt("levelConditions") && level < 8 && levelCondition == 4)
			{
				level++;
				PlayerPrefs.SetInt("Level", level);
				print("level updated to " + level);

			}
			level_completed = true;


			Debug.Log("hiding canvas");
			GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
			GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
			GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);

			isAnim3started = true;
			anim2.SetActive(true);
			collided = true;
		}

		// Level 5 finishes on its first hit but uses anim3 with isAnim7started, which shows
		// level_complete_screen after 2 s.
		if (other.transform.name == "intermediate" && levelCondition == 5 && collided == false && game_over == false) //Level 5
		{
			print("level 5 collision occured");
			car.GetComponent<Rigidbody>().isKinematic = true;


			int level = PlayerPrefs.GetInt("Level");
			if (level == PlayerPrefs.GetInt("levelConditions") && level < 8 && levelCondition == 5)
			{
				level++;
				PlayerPrefs.SetInt("Level", level);
				print("level updated to " + level);

			}
			level_completed = true;

			Debug.Log("hiding canvas");
			GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
			GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
			GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);


			isAnim7started = true;
			anim3.SetActive(true);
			collided = true;
		}

		// Level 6 has three pickup stops, at int_count 0, 1 and 2, and finishes at 3.
		if (other.transform.name == "intermediate" && levelCondition == 6 && collided == false && game_over == false) //Level 6
		{
			print("level 6 collision occured");

			if (int_count == 3)
			{
				car.GetComponent<Rigidbody>().isKinematic = true;


				int level = PlayerPrefs.GetInt("Level");
				if (level == PlayerPrefs.GetInt("levelConditions") && level < 8 && levelCondition == 6)
				{
					level++;
					PlayerPrefs.SetInt("Level", level);
					print("level updated to " + level);

				}
				level_completed = true;

				Debug.Log("hiding canvas");
				GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);

				isAnimStarted = true;
				anim.SetActive(true);
				collided = true;
			}

			if (int_count == 2)
			{
				Debug.Log("level 6 second collision");
				GameObject.Find("intermediate").transform.localPosition = new Vector3(-400.7f, 266.7f, -384.7f);
				GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(2.1f, -82.49f, 0f);
				student3.SetActive(false);
				Debug.Log("prisoners_picked");
				car.GetComponent<Rigidbody>().isKinematic = true;
				isAnim2started = true;
				anim.SetActive(true);
			}

			if (int_count == 1)
			{
				Debug.Log("level 6 second collision");
				GameObject.Find("intermediate").transform.localPosition = new Vector3(-130f, 283.3f, -321.85f);
				GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(-6.83f, -33.99f, 0f);
				student2.SetActive(false);
				Debug.Log("prisoners_picked");
				car.GetComponent<Rigidbody>().isKinematic = true;
				isAnim2started = true;
				anim.SetActive(true);
			}

			if (int_count == 0)
			{
				Debug.Log("level 6 first collision");
				GameObject.Find("intermediate").transform.localPosition = new Vector3(-26.15f, 316.57f, -177f);
				GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(-15f, 46.6f, 0f);
				student.SetActive(false);
				Debug.Log("prisoners_picked");
				car.GetComponent<Rigidbody>().isKinematic = true;
				isAnim2started = true;
				anim.SetActive(true);
			}

		}

		// Level 7 finishes on its first hit, the same way as level 2 but without moving the
		// trigger or police_bus.
		if (other.transform.name == "intermediate" && levelCondition == 7 && collided == false && game_over == false) //Level 7
		{
			print("level 7 collision occured");
			car.GetComponent<Rigidbody>().isKinematic = true;


			int level = PlayerPrefs.GetInt("Level");
			if (level == PlayerPrefs.GetInt("levelConditions") && level < 8 && levelCondition == 7)
			{
				level++;
				PlayerPrefs.SetInt("Level", level);
				print("level updated to " + level);

			}
			level_completed = true;

			Debug.Log("hiding canvas");
			GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
			GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
			GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);


			isAnim3started = true;
			anim2.SetActive(true);
			collided = true;
		}

		// Level 8 has four pickup stops, at int_count 0 to 3, and finishes at 4.
		if (other.transform.name == "intermediate" && levelCondition == 8 && collided == false && game_over == false) //Level 8
		{
			print("level 8 collision occured");

			if (int_count == 4)
			{
				car.GetComponent<Rigidbody>().isKinematic = true;


				int level = PlayerPrefs.GetInt("Level");
				// At this point levelCondition is 8, so the level < 8 test keeps a saved Level of
				// 8 unchanged. The closing sequence then sees levelConditions 8 and shows
				// game_complete_screen.
				if (level == PlayerPrefs.GetInt("levelConditions") && level < 8 && levelCondition == 8)
				{
					level++;
					PlayerPrefs.SetInt("Level", level);
					print("level updated to " + level);

				}
				level_completed = true;

				Debug.Log("hiding canvas");
				GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);

				isAnim3started = true;
				anim2.SetActive(true);
				collided = true;
			}

			if (int_count == 3)
			{
				// Last stop. Besides the usual steps, it swaps the timer's play component from
				// reverse_signs to forward_signs and teleports the frozen car to a fixed pose.
				GameObject.Find("intermediate").transform.localPosition = new Vector3(183.7f, 355.8f, 39.4f);
				GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(-4.97f, 42.91f, 0f);
				student4.SetActive(false);
				GameObject.Find("timer").GetComponent<play>().reverse_signs.SetActive(false);
				GameObject.Find("timer").GetComponent<play>().forward_signs.SetActive(true);
				car.transform.position = new Vector3(221.47f, 295.7f, -204.9f);
				car.transform.rotation = Quaternion.Euler(10f, 494.52f, 0f);
				Debug.Log("prisoners_picked");
				car.GetComponent<Rigidbody>().isKinematic = true;
				isAnim2started = true;
				anim.SetActive(true);
			}

			if (int_count == 2)
			{
				GameObject.Find("intermediate").transform.localPosition = new Vector3(221f, 295.34f, -211.8f);
				GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(351.16f, 314.76f, 0f);
				student3.SetActive(false);
				Debug.Log("prisoners_picked");
				car.GetComponent<Rigidbody>().isKinematic = true;
				isAnim2started = true;
				anim.SetActive(true);
			}

			if (int_count == 1)
			{
				GameObject.Find("intermediate").transform.localPosition = new Vector3(557.7f, 262.76f, -274.2f);
				GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(0, 178.5f, 0);
				student2.SetActive(false);
				Debug.Log("prisoners_picked");
				car.GetComponent<Rigidbody>().isKinematic = true;
				isAnim2started = true;
				anim.SetActive(true);
			}

			if (int_count == 0)
			{
				GameObject.Find("intermediate").transform.localPosition = new Vector3(316.73f, 284.46f, -208.79f);
				GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(10.4f, 136f, 0f);
				student.SetActive(false);
				Debug.Log("prisoners_picked");
				car.GetComponent<Rigidbody>().isKinematic = true;
				isAnim2started = true;
				anim.SetActive(true);
			}

		}





	}



	/// <summary>
	/// Every active sequence follows the same shape. On the first frame, while the timer is still
	/// 0, it hides the controls and does any setup. Each frame it adds Time.deltaTime, and some
	/// sequences run a one-shot middle step guarded by climbed. At the limit it hides its animation
	/// object, clears its flag and timer, and then either hands control back or slides in a result
	/// screen.
	/// </summary>
	private void Update()
	{
		if (isAnimStarted == true)
		{
			// t is 0 only until the first deltaTime is added, so this normally runs once. While
			// Time.timeScale is 0, deltaTime is 0, and the block repeats every frame.
			if (t == 0)
			{
				Debug.Log("hiding canvas");
				GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				Debug.Log("moving character");
			}

			t = t + Time.deltaTime;
			// After 2 s the closing sequence ends. The result screen waits 0.5 s, then moves to y
			// 0 over 1 s with an elastic ease.
			if (t > 2)
			{
				anim.SetActive(false);
				t = 0;
				isAnimStarted = false;
				climbed = false;
				iTween.MoveTo(GameObject.Find("level_complete_screen"), iTween.Hash("y", 0f, "time", 1f, "delay", .5f, "easetype", iTween.EaseType.easeOutElastic));
			}
		}


		// Pickup sequence started by every stop branch in OnTriggerEnter.
		if (isAnim2started == true)
		{
			if (t2 == 0)
			{
				Debug.Log("hiding canvas");
				GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				Debug.Log("moving character");
			}

			t2 = t2 + Time.deltaTime;
			// After 2 s the stop is done. Raising int_count makes the next intermediate hit take
			// the next branch, and the controls and car physics come back.
			if (t2 > 2)
			{
				anim.SetActive(false);
				t2 = 0;
				isAnim2started = false;
				climbed = false;
				int_count = int_count + 1;

				Debug.Log("showing canvas");
				GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
				GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
				GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);

				car.GetComponent<Rigidbody>().isKinematic = false;
			}
		}

		// Closing sequence for anim2, 1.5 s long.
		if (isAnim3started == true)
		{
			if (t3 == 0)
			{
				Debug.Log("hiding canvas");
				GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				Debug.Log("moving character");
			}

			t3 = t3 + Time.deltaTime;
			if (t3 > 1.5f)
			{
				anim2.SetActive(false);
				t3 = 0;
				isAnim3started = false;
				climbed = false;

				int levelCondition = PlayerPrefs.GetInt("levelConditions");
				// Level 8 shows game_complete_screen instead of level_complete_screen; every other
				// level shows level_complete_screen.
				if (levelCondition == 8)
				{
					iTween.MoveTo(GameObject.Find("game_complete_screen"), iTween.Hash("y", 0f, "time", 1f, "delay", .5f, "easetype", iTween.EaseType.easeOutElastic));
				}
				else
				{
					iTween.MoveTo(GameObject.Find("level_complete_screen"), iTween.Hash("y", 0f, "time", 1f, "delay", .5f, "easetype", iTween.EaseType.easeOutElastic));
				}

				
			}
		}

		// Closing sequence on anim2, 3 s long, which ends in level_complete_screen without
		// touching int_count.
		if (isAnim4started == true)
		{
			if (t4 == 0)
			{
				Debug.Log("hiding canvas");
				GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				Debug.Log("moving character");
			}

			t4 = t4 + Time.deltaTime;
			if (t4 > 3)
			{
				anim2.SetActive(false);
				t4 = 0;
				isAnim4started = false;
				climbed = false;
				iTween.MoveTo(GameObject.Find("level_complete_screen"), iTween.Hash("y", 0f, "time", 1f, "delay", .5f, "easetype", iTween.EaseType.easeOutElastic));
			}
		}
		// Pickup-style sequence on anim2, 3 s long. On its first frame it plays the All casual
		// clip on the object named Drum animation (1).
		if (isAnim5started == true)
		{
			if (t5 == 0)
			{
				Debug.Log("hiding canvas");
				GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				Debug.Log("moving character");

				GameObject.Find("Drum animation (1)").GetComponent<Animation>().Play("All casual");
			}

			t5 = t5 + Time.deltaTime;
			if (t5 > 3)
			{
				anim2.SetActive(false);
				t5 = 0;
				isAnim5started = false;
				climbed = false;
				int_count = int_count + 1;

				Debug.Log("showing canvas");
				GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
				GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
				GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);

				car.GetComponent<Rigidbody>().isKinematic = false;
			}
		}

		// Pickup-style sequence on anim, 4 s long, with figures walking off.
		if (isAnim6started == true)
		{
			if (t6 == 0)
			{
				Debug.Log("hiding canvas");
				GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				Debug.Log("moving character");

				// Prison and Prison2 are placed 1.34 apart in local z, then walk linearly to z
				// -160.62 and -159.62 over 3 s. Prison3 and Prison4 snap straight to z -150.62
				// because their tween time is 0.
				GameObject.Find("Prison").transform.localPosition = new Vector3(340.03f, -11.54f, -156.17f);
				GameObject.Find("Prison").transform.rotation = Quaternion.Euler(0f, -180f, 0f);
				GameObject.Find("Prison2").transform.localPosition = new Vector3(340.03f, -11.54f, -154.83f);
				GameObject.Find("Prison2").transform.rotation = Quaternion.Euler(0f, -180f, 0f);

				iTween.MoveTo(GameObject.Find("Prison"), iTween.Hash("z", -160.62f, "time", 3f, "islocal", true, "delay", 0f, "easetype", iTween.EaseType.linear));
				iTween.MoveTo(GameObject.Find("Prison2"), iTween.Hash("z", -159.62f, "time", 3f, "islocal", true, "delay", 0f, "easetype", iTween.EaseType.linear));
				iTween.MoveTo(GameObject.Find("Prison3"), iTween.Hash("z", -150.62f, "time", 0f, "islocal", true, "delay", 0f, "easetype", iTween.EaseType.linear));
				iTween.MoveTo(GameObject.Find("Prison4"), iTween.Hash("z", -150.62f, "time", 0f, "islocal", true, "delay", 0f, "easetype", iTween.EaseType.linear));

			}

			t6 = t6 + Time.deltaTime;

			// At 3 s, once the walk is over, Prison and Prison2 are deactivated, and climbed stops
			// this from repeating. GameObject.Find returns only active objects, so these two can't
			// be found by name after this step.
			if (t6 > 3 && climbed == false)
			{
				GameObject.Find("Prison").SetActive(false);
				GameObject.Find("Prison2").SetActive(false);
				climbed = true;
				Debug.Log("hide prisoner");
			}

			// At 4 s the stop ends: int_count rises, the controls show again and the car is
			// released.
			if (t6 > 4)
			{
				anim.SetActive(false);
				t6 = 0;
				isAnim6started = false;
				climbed = false;
				int_count = int_count + 1;

				Debug.Log("showing canvas");
				GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
				GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
				GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);

				car.GetComponent<Rigidbody>().isKinematic = false;
			}
		}

		// Closing sequence for anim3, 2 s long, used by level 5.
		if (isAnim7started == true)
		{
			if (t7 == 0)
			{
				Debug.Log("hiding canvas");
				GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
			}

			t7 = t7 + Time.deltaTime;
			if (t7 > 2)
			{
				anim3.SetActive(false);
				t7 = 0;
				isAnim7started = false;
				climbed = false;
				iTween.MoveTo(GameObject.Find("level_complete_screen"), iTween.Hash("y", 0f, "time", 1f, "delay", .5f, "easetype", iTween.EaseType.easeOutElastic));
			}
		}

		// Pickup-style sequence on anim, 4 s long, with three figures.
		if (isAnim8started == true)
		{
			if (t8 == 0)
			{
				Debug.Log("hiding canvas");
				GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				Debug.Log("moving character");


				// Prison4 is deactivated. The other three walk to z -155 over 2, 2.5 and 3 s, so
				// they arrive one after another.
				GameObject.Find("Prison4").SetActive(false);

				iTween.MoveTo(GameObject.Find("Prison"), iTween.Hash("z", -155f, "time", 2f, "islocal", true, "delay", 0f, "easetype", iTween.EaseType.linear));
				iTween.MoveTo(GameObject.Find("Prison2"), iTween.Hash("z", -155f, "time", 2.5f, "islocal", true, "delay", 0f, "easetype", iTween.EaseType.linear));
				iTween.MoveTo(GameObject.Find("Prison3"), iTween.Hash("z", -155f, "time", 3f, "islocal", true, "delay", 0f, "easetype", iTween.EaseType.linear));
	

			}

			t8 = t8 + Time.deltaTime;

			// At 1.5 s, once: each figure gets a 4 s tween to y -11, z -153.81, started 0.5 s
			// after the previous one. Each also gets a zero-time drop to y -11.54 set 1 s after
			// its own start: 0 to 1, 0.5 to 1.5, and 1 to 2.
			if (t8 > 1.5f && climbed == false)
			{
				iTween.MoveTo(GameObject.Find("Prison"), iTween.Hash("y", -11f, "z", -153.81f, "time", 4f, "islocal", true, "delay", 0f));
				iTween.MoveTo(GameObject.Find("Prison2"), iTween.Hash("y", -11f, "z", -153.81f, "time", 4f, "islocal", true, "delay", .5f));
				iTween.MoveTo(GameObject.Find("Prison3"), iTween.Hash("y", -11f, "z", -153.81f, "time", 4f, "islocal", true, "delay", 1f));

				iTween.MoveTo(GameObject.Find("Prison"), iTween.Hash("y", -11.54f, "time", 0, "islocal", true, "delay", 1f));
				iTween.MoveTo(GameObject.Find("Prison2"), iTween.Hash("y", -11.54f, "time",0, "islocal", true, "delay", 1.5f));
				iTween.MoveTo(GameObject.Find("Prison3"), iTween.Hash("y", -11.54f, "time",0, "islocal", true, "delay",2f));
				climbed = true;
				Debug.Log("hide prisoner");
			}

			// At 4 s the stop ends as in the other pickup-style sequences.
			if (t8 > 4)
			{
				anim.SetActive(false);
				t8 = 0;
				isAnim8started = false;
				climbed = false;
				int_count = int_count + 1;

				Debug.Log("showing canvas");
				GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
				GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
				GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);

				car.GetComponent<Rigidbody>().isKinematic = false;
			}
		}



		// Closing-style sequence on anim, 4 s long, with three figures.
		if (isAnim9started == true)
		{
			if (t9 == 0)
			{
				Debug.Log("hiding canvas");
				GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				Debug.Log("moving character");

				// The figures start at local z -158.17, -156.83 and -154.83. They walk 3 s to
				// -160.62, -159.62 and -158.62, starting 0, 0.3 and 0.5 s after this frame.
				GameObject.Find("Prison").transform.localPosition = new Vector3(341.03f, -11.54f, -158.17f);
				GameObject.Find("Prison").transform.rotation = Quaternion.Euler(0f, -180f, 0f);
				GameObject.Find("Prison2").transform.localPosition = new Vector3(341.03f, -11.54f, -156.83f);
				GameObject.Find("Prison2").transform.rotation = Quaternion.Euler(0f, -180f, 0f);
				GameObject.Find("Prison3").transform.localPosition = new Vector3(341.03f, -11.54f, -154.83f);
				GameObject.Find("Prison3").transform.rotation = Quaternion.Euler(0f, -180f, 0f);

				iTween.MoveTo(GameObject.Find("Prison"), iTween.Hash("z", -160.62f, "time", 3f, "islocal", true, "delay", 0f, "easetype", iTween.EaseType.linear));
				iTween.MoveTo(GameObject.Find("Prison2"), iTween.Hash("z", -159.62f, "time", 3f, "islocal", true, "delay", 0.3f, "easetype", iTween.EaseType.linear));
				iTween.MoveTo(GameObject.Find("Prison3"), iTween.Hash("z", -158.62f, "time", 3f, "islocal", true, "delay", 0.5f, "easetype", iTween.EaseType.linear));
			}

			t9 = t9 + Time.deltaTime;

			// At 3 s all three figures are deactivated once.
			if (t9 > 3 && climbed == false)
			{
				GameObject.Find("Prison").SetActive(false);
				GameObject.Find("Prison2").SetActive(false);
				GameObject.Find("Prison3").SetActive(false);
				climbed = true;
				Debug.Log("hide prisoner");
			}

			// Ends like a finish: int_count does not change, the controls stay hidden, the car
			// stays frozen, and level_complete_screen slides in.
			if (t9 > 4)
			{
				anim.SetActive(false);
				t9 = 0;
				isAnim9started = false;
				climbed = false;

				iTween.MoveTo(GameObject.Find("level_complete_screen"), iTween.Hash("y", 0f, "time", 1f, "delay", .5f, "easetype", iTween.EaseType.easeOutElastic));
			}
		}

		// Pickup-style sequence on anim with four figures. It lasts 4.5 s, longer than the others.
		if (isAnim10started == true)
		{
			if (t10 == 0)
			{
				Debug.Log("hiding canvas");
				GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				Debug.Log("moving character");


				// The four figures walk to z -155 over 1.5, 2, 2.5 and 3 s.
				iTween.MoveTo(GameObject.Find("Prison"), iTween.Hash("z", -155f, "time", 1.5f, "islocal", true, "delay", 0f, "easetype", iTween.EaseType.linear));
				iTween.MoveTo(GameObject.Find("Prison2"), iTween.Hash("z", -155f, "time", 2f, "islocal", true, "delay", 0f, "easetype", iTween.EaseType.linear));
				iTween.MoveTo(GameObject.Find("Prison3"), iTween.Hash("z", -155f, "time", 2.5f, "islocal", true, "delay", 0f, "easetype", iTween.EaseType.linear));
				iTween.MoveTo(GameObject.Find("Prison4"), iTween.Hash("z", -155f, "time", 3f, "islocal", true, "delay", 0f, "easetype", iTween.EaseType.linear));


			}

			t10 = t10 + Time.deltaTime;

			// At 1.5 s, once: the 4 s tweens to y -11, z -153.81 start at 0, 0.5, 1 and 1.5 s. The
			// zero-time drops to y -11.54 follow at 1, 1.5, 2 and 1.7 s.
			if (t10 > 1.5f && climbed == false)
			{
				iTween.MoveTo(GameObject.Find("Prison"), iTween.Hash("y", -11f, "z", -153.81f, "time", 4f, "islocal", true, "delay", 0f));
				iTween.MoveTo(GameObject.Find("Prison2"), iTween.Hash("y", -11f, "z", -153.81f, "time", 4f, "islocal", true, "delay", .5f));
				iTween.MoveTo(GameObject.Find("Prison3"), iTween.Hash("y", -11f, "z", -153.81f, "time", 4f, "islocal", true, "delay", 1f));
				iTween.MoveTo(GameObject.Find("Prison4"), iTween.Hash("y", -11f, "z", -153.81f, "time", 4f, "islocal", true, "delay", 1.5f));

				iTween.MoveTo(GameObject.Find("Prison"), iTween.Hash("y", -11.54f, "time", 0, "islocal", true, "delay", 1f));
				iTween.MoveTo(GameObject.Find("Prison2"), iTween.Hash("y", -11.54f, "time", 0, "islocal", true, "delay", 1.5f));
				iTween.MoveTo(GameObject.Find("Prison3"), iTween.Hash("y", -11.54f, "time", 0, "islocal", true, "delay", 2f));
				iTween.MoveTo(GameObject.Find("Prison4"), iTween.Hash("y", -11.54f, "time", 0, "islocal", true, "delay", 1.7f));
				climbed = true;
				Debug.Log("hide prisoner");
			}

			// Ends at 4.5 s, after the last 3 s walk and the staggered tweens have begun.
			if (t10 > 4.5f)
			{
				anim.SetActive(false);
				t10 = 0;
				isAnim10started = false;
				climbed = false;
				int_count = int_count + 1;

				Debug.Log("showing canvas");
				GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
				GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
				GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);

				car.GetComponent<Rigidbody>().isKinematic = false;
			}
		}

		// Pickup-style sequence on anim, 4 s long, with a single figure.
		if (isAnim11started == true)
		{
			if (t11 == 0)
			{

				Debug.Log("hiding canvas");
				GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				Debug.Log("moving character");

				// Only Prison is placed and walked to z -160.62 over 3 s. The other three snap to
				// z -150.62.
				GameObject.Find("Prison").transform.localPosition = new Vector3(341.03f, -11.54f, -154.83f);
				GameObject.Find("Prison").transform.rotation = Quaternion.Euler(0f, -180f, 0f);

				iTween.MoveTo(GameObject.Find("Prison"), iTween.Hash("z", -160.62f, "time", 3f, "islocal", true, "delay", 0f, "easetype", iTween.EaseType.linear));
				iTween.MoveTo(GameObject.Find("Prison2"), iTween.Hash("z", -150.62f, "time", 0f, "islocal", true, "delay", 0f, "easetype", iTween.EaseType.linear));
				iTween.MoveTo(GameObject.Find("Prison3"), iTween.Hash("z", -150.62f, "time", 0f, "islocal", true, "delay", 0f, "easetype", iTween.EaseType.linear));
				iTween.MoveTo(GameObject.Find("Prison4"), iTween.Hash("z", -150.62f, "time", 0f, "islocal", true, "delay", 0f, "easetype", iTween.EaseType.linear));

			}

			t11 = t11 + Time.deltaTime;

			// At 3 s Prison snaps once to z -170.62. It is moved rather than deactivated, so it
			// can still be found by name afterwards.
			if (t11 > 3 && climbed == false)
			{
				iTween.MoveTo(GameObject.Find("Prison"), iTween.Hash("z", -170.62f, "time", 0f, "islocal", true, "delay", 0f, "easetype", iTween.EaseType.linear));
				climbed = true;
				Debug.Log("hide prisoner");
			}

			// At 4 s the stop ends as in the other pickup-style sequences.
			if (t11 > 4)
			{
				anim.SetActive(false);
				t11 = 0;
				isAnim11started = false;
				climbed = false;
				int_count = int_count + 1;

				Debug.Log("showing canvas");
				GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
				GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
				GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);

				car.GetComponent<Rigidbody>().isKinematic = false;
			}
		}
	}

	/// <summary>
	/// A contact with anything tagged gameover or TrafficCar loses the run, unless the level is
	/// already won. game_over is not checked here, so every further hit repeats the same steps.
	/// Unlike GameOver, this path leaves the audio playing.
	/// </summary>
	private void OnCollisionEnter(Collision c)
	{
		if (level_completed == false)
		{
			if (c.gameObject.tag == "gameover" || c.gameObject.tag == "TrafficCar")
			{
				Debug.Log("gameover");
				// timer and pause_button jump to y 4 at once, since their tween time is 0.
				// game_over_screen_1 then waits 0.5 s and slides to y 0 over 0.5 s.
				iTween.MoveTo(GameObject.Find("timer"), iTween.Hash("y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
				iTween.MoveTo(GameObject.Find("pause_button"), iTween.Hash("y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
				Debug.Log("hiding canvas");
				GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
				iTween.MoveTo(GameObject.Find("game_over_screen_1"), iTween.Hash("y", 0f, "time", .5f, "delay", .5f, "easetype", iTween.EaseType.linear));
				// Setting game_over stops OnTriggerEnter from handling any later intermediate hit.
				car.GetComponent<Rigidbody>().isKinematic = true;
				game_over = true;
			}
		}
	}

	/// <summary>
	/// Runs the same loss steps as OnCollisionEnter and also pauses all audio through the static
	/// AudioListener.pause, which Start clears again. OnTriggerEnter calls it for terrain contact.
	/// </summary>
	private void GameOver()
    {
		if (level_completed == false)
		{
			Debug.Log("gameover");
			iTween.MoveTo(GameObject.Find("timer"), iTween.Hash("y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
			iTween.MoveTo(GameObject.Find("pause_button"), iTween.Hash("y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
			Debug.Log("hiding canvas");
			GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
			GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
			GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
			iTween.MoveTo(GameObject.Find("game_over_screen_1"), iTween.Hash("y", 0f, "time", .5f, "delay", .5f, "easetype", iTween.EaseType.linear));
			car.GetComponent<Rigidbody>().isKinematic = true;
			game_over = true;
			AudioListener.pause = true;
		}
	}
}
