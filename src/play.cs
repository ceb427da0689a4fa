/*
 * Sets up one playable level from the number stored in PlayerPrefs under levelConditions, then
 * drives that level's on-screen flow. Start freezes the car's Rigidbody and hides the gas, brake
 * and wheel controls by zeroing their alpha. It slides the matching task screen in, then places
 * the car or police_bus, the intermediate object, the students and one sign group for levels 1 to
 * 8. start_level later slides the task screen out, restores the controls, unfreezes the car and
 * writes a per-level value into tk2dcam.count. ColorChange is the shared iTween completion
 * callback that makes the controls opaque again, and the other handlers reset Time.timeScale and
 * reload scenes, keeping or advancing the stored level.
 */
using UnityEngine;
using UnityEngine.UI;



public class play : MonoBehaviour
{


    /// <summary>
    /// Its Rigidbody is frozen in Start and released in start_level; its CollisionScript also
    /// supplies the four student objects placed per level.
    /// </summary>
    public GameObject car;
    /// <summary>
    /// Shown for levels 1, 2, 4 and 7, while reverse_signs covers levels 3, 5, 6 and 8; Start hides
    /// both first, so exactly one group is visible for levels 1 to 8.
    /// </summary>
    public GameObject forward_signs;
    public GameObject reverse_signs;
    /// <summary>
    /// Set to true by start_level, right after the car's Rigidbody stops being kinematic.
    /// </summary>
    public bool levelStarted;

	void Start ()
	{
        // The 300 frame cap is paired with turning vSync off, since with vSync on Unity paces
        // frames to the display instead.
        Application.targetFrameRate = 300;
        QualitySettings.vSyncCount = 0;
        // A time of 0 with no delay puts the timer at world y 4 at once; start_level and
        // resume_game later snap it to local (-3.36, 1.8, 1.23).
        iTween.MoveTo(GameObject.Find("timer"), iTween.Hash("y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(GameObject.Find("pause_button"), iTween.Hash("y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
        forward_signs.SetActive(false);
        reverse_signs.SetActive(false);
        // All four students start hidden, so levels that activate none of them (2, 4, 5 and 7)
        // play without any.
        car.GetComponent<CollisionScript>().student.SetActive(false);
		car.GetComponent<CollisionScript>().student2.SetActive(false);
        car.GetComponent<CollisionScript>().student3.SetActive(false);
        car.GetComponent<CollisionScript>().student4.SetActive(false);
        Debug.Log("hiding canvas");
        // Alpha 0 makes these images fully transparent until start_level or ColorChange sets alpha
        // back to 1.
        GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
        GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
        GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
        // PlayerPrefs.GetInt returns 0 for a missing key; 0 matches none of the numbered blocks,
        // so only the else branch below runs and looks for level_task_screen_0.
        int currentLevel  = PlayerPrefs.GetInt ("levelConditions");
        print ("You are playing level No" + currentLevel);
        Debug.Log("Current level is " + currentLevel);

		// Level 1 uses the unsuffixed level_task_screen, while other numbers build the name, e.g.
		// level 3 finds level_task_screen_3; start_level picks the same object the same way.
		if (currentLevel == 1)
		{
			//background train station
			car.GetComponent<Rigidbody>().isKinematic = true;
            // Slides the task screen to local (0, 0) over 1 second after a 0.5 second delay;
            // start_level sends it to local y 10.
            iTween.MoveTo(GameObject.Find("level_task_screen"), iTween.Hash("x", 0f, "y", 0f, "time", 1f, "islocal", true, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            //first car
			car.transform.position = new Vector3 (36.2f, 262.80f, -412.5f);
			car.transform.rotation = Quaternion.Euler(1.88f, 90f, 0f);

			//relocating controller to corret place
            GameObject.Find ("intermediate").transform.localPosition = new Vector3 (163.30f, 289.6f, -268.7f);
            GameObject.Find ("intermediate").transform.rotation = Quaternion.Euler(350.1f, -0.2f, 0f);

			car.GetComponent<CollisionScript>().student.SetActive(true);
			car.GetComponent<CollisionScript>().student2.SetActive(true);
			// Students use the same split: local position, world rotation.
			car.GetComponent<CollisionScript>().student.transform.localPosition = new Vector3 (144.64f, -39.53f, -125.25f);
			car.GetComponent<CollisionScript>().student.transform.rotation = Quaternion.Euler(0f, 54.86f, 0f);
			car.GetComponent<CollisionScript>().student2.transform.localPosition = new Vector3 (-1.78f, -1.50f, 0.258f);
			car.GetComponent<CollisionScript>().student2.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
            forward_signs.SetActive(true);
        }
		else
		{
			car.GetComponent<Rigidbody>().isKinematic = true;
            iTween.MoveTo(GameObject.Find("level_task_screen_" + currentLevel), iTween.Hash("x", 0f, "y", 0f, "time", 1f, "islocal", true, "delay", 0.5f, "easetype", iTween.EaseType.linear));
		}

		if (currentLevel == 2)
		{
            //background city
			// Levels 2, 3, 4, 5 and 8 place the object named police_bus, while levels 1, 6 and 7
			// place the car field.
			GameObject.Find ("police_bus").transform.position = new Vector3 (0.77f, 324.39f, -155f);
			GameObject.Find ("police_bus").transform.rotation = Quaternion.Euler(11.94f, 239.2f, 0f);

			//relocating controller to corret place
			GameObject.Find ("intermediate").transform.localPosition = new Vector3 (65.22f, 336.01f, -113.16f);
			// Euler angles wrap at 360, so (373.2, 463.9, 0) gives the same rotation as (13.2,
			// 103.9, 0).
			GameObject.Find ("intermediate").transform.rotation = Quaternion.Euler(373.2f, 463.9f, 0f);
            forward_signs.SetActive(true);
        }

		if (currentLevel == 3)
		{
            //background city turn
			GameObject.Find ("police_bus").transform.position = new Vector3 (200.21f, 357.11f, 48.12f);
			GameObject.Find ("police_bus").transform.rotation = Quaternion.Euler(6.29f, 224.2f, 0f);

			//relocating controller to corret place
            GameObject.Find("intermediate").transform.localPosition = new Vector3(294.54f, 297.09f, -117.86f);
            GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(8.66f, 68.5f, 0f);

			car.GetComponent<CollisionScript>().student.SetActive(true);
			car.GetComponent<CollisionScript>().student2.SetActive(true);
			car.GetComponent<CollisionScript>().student3.SetActive(true);
			car.GetComponent<CollisionScript>().student.transform.localPosition = new Vector3 (274.10f, -31.83f, 20.63f);
			car.GetComponent<CollisionScript>().student.transform.rotation = Quaternion.Euler(0f, 168.93f, 0f);
			car.GetComponent<CollisionScript>().student2.transform.localPosition = new Vector3 (292.99f, -44.00f, -69.42f);
            car.GetComponent<CollisionScript>().student2.transform.rotation = Quaternion.Euler(0f, 168.93f, 0f);
			car.GetComponent<CollisionScript>().student3.transform.localPosition = new Vector3 (532.01f, -66.53f, -135.71f);
            car.GetComponent<CollisionScript>().student3.transform.rotation = Quaternion.Euler(0f, 253.4f, 0f);
            reverse_signs.SetActive(true);
        }

		if (currentLevel == 4)
		{
            //background prison
			GameObject.Find ("police_bus").transform.position = new Vector3 (270.9f, 286.16f, -255.87f);
			GameObject.Find ("police_bus").transform.rotation = Quaternion.Euler(9.00f, 137.9f, 0f);

			//relocating controller to corret place
            GameObject.Find ("intermediate").transform.localPosition = new Vector3 (183.70f, 355.8f, 39.4f);
            GameObject.Find ("intermediate").transform.rotation = Quaternion.Euler(-4.97f, 42.91f, 0f);
            forward_signs.SetActive(true);
        }

		if (currentLevel == 5)
		{
            //background prison turn
			// Same bus pose as levels 3 and 8.
			GameObject.Find ("police_bus").transform.position = new Vector3 (200.21f, 357.11f, 48.12f);
			GameObject.Find ("police_bus").transform.rotation = Quaternion.Euler(6.29f, 224.2f, 0f);

			//relocating controller to corret place
            GameObject.Find("intermediate").transform.localPosition = new Vector3(191.82f, 303.38f, -175.43f);
            GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(-11.74f, -45.10f, 0f);
            reverse_signs.SetActive(true);
        }

		if (currentLevel == 6)
		{
            //background school
			//first car
			car.transform.position = new Vector3 (441.80f, 263.42f, -379.20f);
			car.transform.rotation = Quaternion.Euler(358.47f, 271f, 0f);

			//relocating controller to corret place
            GameObject.Find ("intermediate").transform.localPosition = new Vector3 (-191.68f, 378.69f, -31.48f);
            GameObject.Find ("intermediate").transform.rotation = Quaternion.Euler(15.9f, -119.19f, 0f);

			// Levels 6 and 8 are the only ones that show all four students.
			car.GetComponent<CollisionScript>().student.SetActive(true);
			car.GetComponent<CollisionScript>().student2.SetActive(true);
			car.GetComponent<CollisionScript>().student3.SetActive(true);
			car.GetComponent<CollisionScript>().student4.SetActive(true);
			car.GetComponent<CollisionScript>().student.transform.localPosition = new Vector3 (-207.90f, 49.72f, 106.95f);
			car.GetComponent<CollisionScript>().student.transform.rotation = Quaternion.Euler(0f, 168.93f, 0f);
			car.GetComponent<CollisionScript>().student2.transform.localPosition = new Vector3 (-46.18f, -12.42f, -38.83f);
            car.GetComponent<CollisionScript>().student2.transform.rotation = Quaternion.Euler(0f, 83.40f, 0f);
			car.GetComponent<CollisionScript>().student3.transform.localPosition = new Vector3 (-154.89f, -45.45f, -186.47f);
            car.GetComponent<CollisionScript>().student3.transform.rotation = Quaternion.Euler(0f, 253.4f, 0f);
			car.GetComponent<CollisionScript>().student4.transform.localPosition = new Vector3 (-419.00f, -62.15f, -238.58f);
            car.GetComponent<CollisionScript>().student4.transform.rotation = Quaternion.Euler(0f, 340.08f, 0f);
            reverse_signs.SetActive(true);
        }

        if (currentLevel == 7)
		{
			//background school turn
			//first car
			// Nearly level 1's start; only y differs, 262.88 against 262.80.
			car.transform.position = new Vector3 (36.20f, 262.88f, -412.50f);
			car.transform.rotation = Quaternion.Euler(1.88f, 90f, 0f);

			//relocating controller to corret place
            GameObject.Find ("intermediate").transform.localPosition = new Vector3 (183.70f, 355.8f, 39.4f);
            GameObject.Find ("intermediate").transform.rotation = Quaternion.Euler(-4.97f, 42.91f, 0f);
            forward_signs.SetActive(true);
        }

		if (currentLevel == 8)
		{
            //background prison turn
			GameObject.Find ("police_bus").transform.position = new Vector3 (200.21f, 357.11f, 48.12f);
			GameObject.Find ("police_bus").transform.rotation = Quaternion.Euler(6.29f, 224.2f, 0f);

			//relocating controller to corret place
			GameObject.Find ("intermediate").transform.localPosition = new Vector3 (294.54f, 297.09f, -117.86f);
			GameObject.Find ("intermediate").transform.rotation = Quaternion.Euler(8.66f, 68.50f, 0f);

			car.GetComponent<CollisionScript>().student.SetActive(true);
			car.GetComponent<CollisionScript>().student2.SetActive(true);
			car.GetComponent<CollisionScript>().student3.SetActive(true);
			car.GetComponent<CollisionScript>().student4.SetActive(true);
			car.GetComponent<CollisionScript>().student.transform.localPosition = new Vector3 (274.10f, -31.83f, 20.63f);
			car.GetComponent<CollisionScript>().student.transform.rotation = Quaternion.Euler(0f, 168.93f, 0f);
			car.GetComponent<CollisionScript>().student2.transform.localPosition = new Vector3 (292.99f, -44.00f, -69.42f);
            car.GetComponent<CollisionScript>().student2.transform.rotation = Quaternion.Euler(0f, 168.93f, 0f);
            car.GetComponent<CollisionScript>().student3.transform.localPosition = new Vector3 (532.01f, -66.53f, -135.71f);
            car.GetComponent<CollisionScript>().student3.transform.rotation = Quaternion.Euler(0f, 253.4f, 0f);
            car.GetComponent<CollisionScript>().student4.transform.localPosition = new Vector3 (197.66f, -33.66f, -77.40f);
            car.GetComponent<CollisionScript>().student4.transform.rotation = Quaternion.Euler(0f, 226.6f, 0f);
            reverse_signs.SetActive(true);
        }
        // Prepares the interstitial that goto_menu later asks TsAdsManager to show.
        TsAdsManager.InitializeAdmobInterstitial();

    }

	void Update ()
	{

	}

	/// <summary>
	/// Snaps the timer and pause button back at once, slides pause_screen to y 10 over 1 second
	/// after a 0.5 second delay, and only then makes the controls opaque through ColorChange.
	/// </summary>
	void resume_game ()
	{
        iTween.MoveTo(GameObject.Find("pause_screen"), iTween.Hash("y", 10f, "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "ColorChange", "oncompletetarget", gameObject));
        iTween.MoveTo(GameObject.Find("timer"), iTween.Hash("x", -3.36f, "y", 1.8f, "z", 1.23f, "time", 0f, "islocal", true, "delay", 0f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(GameObject.Find("pause_button"), iTween.Hash("x", 4f, "y", 1.8f, "z", 1.23f, "time", 0f, "islocal", true, "delay", 0f, "easetype", iTween.EaseType.linear));
		// Time.timeScale returns to 1 in this same call, while the controls reappear only when the
		// pause_screen tween ends.
		Time.timeScale = 1.0f;
    }

    /// <summary>
    /// iTween calls this by name on the object given as oncompletetarget, so renaming it breaks the
    /// callbacks in resume_game and start_level.
    /// </summary>
    void ColorChange ()
	{
		Debug.Log("color change");
		Debug.Log("showing canvas");
		GameObject.Find ("Gas").GetComponent<Image>().color = new Color(1f,1f,1f,1f);
		GameObject.Find ("Brake").GetComponent<Image>().color = new Color(1f,1f,1f,1f);
		GameObject.Find ("Steering Wheel").GetComponent<Image>().color = new Color(1f,1f,1f,1f);
    }

    void goto_menu ()
	{
        // Time.timeScale is global and survives LoadLevel, so it is reset before leaving or the
        // next scene could stay paused.
        Time.timeScale = 1.0f;
        // The ad call comes before LoadLevel, while this scene is still loaded.
        TsAdsManager.ShowAdmobInterstitial();
        Application.LoadLevel("menu");
    }

    void replay_game ()
	{
        Time.timeScale = 1.0f;
        TsAdsManager.ShowUnityAd();
        // Writes back the value just read, so the reloaded playscreen runs the same level.
        int currentLevel  = PlayerPrefs.GetInt ("levelConditions");
		PlayerPrefs.SetInt ("levelConditions", currentLevel);
		Application.LoadLevel("playscreen");
	}

	/// <summary>
	/// Shows the HUD, sends the task screen away, frees the car and sets tk2dcam.count from the
	/// stored level.
	/// </summary>
	void start_level ()
	{
		iTween.MoveTo(GameObject.Find("timer"), iTween.Hash("x", -3.36f, "y", 1.8f, "z", 1.23f, "time", 0f, "islocal", true, "delay", 0f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(GameObject.Find("pause_button"), iTween.Hash("x", 4f, "y", 1.8f, "z", 1.23f, "time", 0f, "islocal", true, "delay", 0f, "easetype", iTween.EaseType.linear));
		
		Debug.Log("Showing canvas");
		// Controls become opaque now, and ColorChange sets the same alpha again when the task
		// screen's tween ends.
		GameObject.Find ("Gas").GetComponent<Image>().color = new Color(1f,1f,1f,1f);
		GameObject.Find ("Brake").GetComponent<Image>().color = new Color(1f,1f,1f,1f);
		GameObject.Find ("Steering Wheel").GetComponent<Image>().color = new Color(1f,1f,1f,1f);


		int currentLevel  = PlayerPrefs.GetInt ("levelConditions");
        if (currentLevel == 1)
        {
            // Moves the task screen from local y 0 to local y 10 over 1 second, with no delay
            // here.
            iTween.MoveTo(GameObject.Find("level_task_screen"), iTween.Hash("x", 0f, "y", 10.0f, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "ColorChange", "oncompletetarget", this.gameObject));
        }
        else
        {
            iTween.MoveTo(GameObject.Find("level_task_screen_" + currentLevel), iTween.Hash("x", 0f, "y", 10.0f, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "ColorChange", "oncompletetarget", this.gameObject));
		}

		// Releasing isKinematic hands the car back to physics; until this runs, only direct
		// transform changes move it.
		car.GetComponent<Rigidbody>().isKinematic = false;
		levelStarted = true;
		// Values per level: 1 gives 90, 2 gives 130, 3 to 5 give 170, 6 gives 240, 7 gives 260, 8
		// gives 310; any other number leaves count unchanged.
		if (currentLevel == 1)
		{
			GameObject.Find("tk2dCamera").GetComponent<tk2dcam>().count = 90f;
		}
		if (currentLevel == 2)
		{
			GameObject.Find("tk2dCamera").GetComponent<tk2dcam>().count = 130f;
		}
		if (currentLevel == 3)
		{
			GameObject.Find("tk2dCamera").GetComponent<tk2dcam>().count = 170f;
		}
		if (currentLevel == 4)
		{
			GameObject.Find("tk2dCamera").GetComponent<tk2dcam>().count = 170f;
		}
		if (currentLevel == 5)
		{
			GameObject.Find("tk2dCamera").GetComponent<tk2dcam>().count = 170f;
		}
		if (currentLevel == 6)
		{
			GameObject.Find("tk2dCamera").GetComponent<tk2dcam>().count = 240f;
		}
		if (currentLevel == 7)
		{
			GameObject.Find("tk2dCamera").GetComponent<tk2dcam>().count = 260f;
		}
		if (currentLevel == 8)
		{
			GameObject.Find("tk2dCamera").GetComponent<tk2dcam>().count = 310f;
		}
	}
	
	void next_level ()
	{
		// Stores the level plus one and reloads playscreen, whose Start then reads the new number;
		// from 8 this stores 9, which no block in Start or start_level handles.
		int currentLevel  = PlayerPrefs.GetInt ("levelConditions");
        TsAdsManager.ShowChartboost();
        print ("You was playing level" + currentLevel);
		PlayerPrefs.SetInt ("levelConditions", currentLevel + 1);
		Application.LoadLevel("playscreen");

	}

    /// <summary>
    /// Unlike goto_menu, loads the menu without resetting Time.timeScale or showing an ad.
    /// </summary>
    void game_finished()
    {
        Application.LoadLevel("menu");
    }
}
