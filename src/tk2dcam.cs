using UnityEngine;

/// <summary>
/// The level's countdown on tk2dCamera. play.start_level sets count to the level's time; each frame
/// lowers it by the frame's time, so it stands still while Time.timeScale is 0, and it stops at 0.
/// </summary>
public class tk2dcam : MonoBehaviour
{
	public float count;

	void Update ()
	{
		count = count - Time.deltaTime;
		if (count < 0)
		{
			count = 0;
		}
	}
}
