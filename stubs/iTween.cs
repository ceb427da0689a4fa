// Stand-in for the iTween tween library: only MoveTo, Hash and the two ease types the scripts use,
// written from their calls. Each tween is a component on the moved object, run by the engine's
// frames.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutElastic }

	Hashtable args;
	float elapsed;
	bool begun;
	Vector3 from;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	/// <summary>
	/// Moves the axes that "x", "y" and "z" name, after "delay" seconds and over "time" seconds; a
	/// time and delay of 0 move at once, here.
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		if (tween.Number("time") == 0 && tween.Number("delay") == 0)
		{
			tween.Step();
		}
	}

	// Numbers come as float or int.
	float Number(string key)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : 0f;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		Step();
	}

	void Step()
	{
		if (elapsed < Number("delay"))
		{
			return;
		}
		bool local = Equals(args["islocal"], true);
		Vector3 position = local ? transform.localPosition : transform.position;
		if (!begun)
		{
			// The move starts from where the object is once the delay is over.
			from = position;
			begun = true;
		}
		float part = Number("time") > 0 ? Math.Min((elapsed - Number("delay")) / Number("time"), 1f) : 1f;
		position.x = Axis("x", from.x, position.x, part);
		position.y = Axis("y", from.y, position.y, part);
		position.z = Axis("z", from.z, position.z, part);
		if (local)
		{
			transform.localPosition = position;
		}
		else
		{
			transform.position = position;
		}
		if (part == 1f)
		{
			gameObject.components.Remove(this);
			if (args.ContainsKey("oncomplete"))
			{
				((args["oncompletetarget"] as GameObject) ?? gameObject).SendMessage((string)args["oncomplete"]);
			}
		}
	}

	/// <summary>
	/// An axis the tween doesn't name stays as it is; the last step lands exactly on the target.
	/// </summary>
	float Axis(string key, float start, float current, float part)
	{
		if (!args.ContainsKey(key))
		{
			return current;
		}
		if (part == 1f)
		{
			return Number(key);
		}
		double eased = part;
		if (Equals(args["easetype"], EaseType.easeOutElastic))
		{
			eased = Math.Pow(2, -10 * part) * Math.Sin((part * 10 - 0.75) * (2 * Math.PI / 3)) + 1;
		}
		return start + (Number(key) - start) * (float)eased;
	}
}
