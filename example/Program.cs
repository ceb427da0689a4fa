// Plays the engine's and the player's part for the play screen: one command a line from standard
// input (pref, load, press, trigger, collide, set, wait, show).
using System;
using System.Globalization;
using UnityEngine;

string line;
while ((line = Console.ReadLine()) != null)
{
	string[] words = line.Trim().Split(' ', 2);
	string rest = words.Length > 1 ? words[1] : "";
	string[] pair = rest.Split(' ', 2);
	try
	{
		switch (words[0])
		{
			case "":
				break;
			case "pref":
				// The menu's part: levelConditions is the level to play, Level the highest unlocked.
				if (pair.Length == 2)
				{
					PlayerPrefs.SetInt(pair[0], int.Parse(pair[1]));
				}
				Console.WriteLine(pair[0] + " = " + PlayerPrefs.GetInt(pair[0]));
				break;
			case "load":
				Application.LoadLevel(rest);
				Engine.Frame();
				break;
			case "press":
				Find("timer").SendMessage(rest);
				break;
			case "trigger":
				Find("police_bus").SendMessage("OnTriggerEnter", Find(rest).GetComponent<Collider>() ?? throw new ArgumentException(rest + " has no collider"));
				break;
			case "collide":
				Find("police_bus").SendMessage("OnCollisionEnter", new Collision { gameObject = Find(rest) });
				break;
			case "set":
				// The Inspector's part, on the bus's CollisionScript.
				System.Reflection.FieldInfo field = typeof(CollisionScript).GetField(pair[0]) ?? throw new ArgumentException("no field " + pair[0]);
				field.SetValue(Find("police_bus").GetComponent<CollisionScript>(), Convert.ChangeType(pair[1], field.FieldType, CultureInfo.InvariantCulture));
				break;
			case "wait":
				Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture));
				break;
			case "show" when rest == "":
				Console.WriteLine("scene " + Application.loadedLevelName + ", timeScale " + Time.timeScale + ", audio paused " + AudioListener.pause);
				break;
			case "show":
				GameObject shown = Find(rest);
				Console.WriteLine(shown.name + ": " + (shown.activeSelf ? "active" : "hidden") + ", position " + shown.transform.position + ", rotation " + shown.transform.rotation);
				foreach (Component component in shown.GetComponents<Component>())
				{
					Console.Write("  " + component.GetType().Name + ":");
					foreach (System.Reflection.FieldInfo shownField in component.GetType().GetFields())
					{
						Console.Write(" " + shownField.Name + "=" + string.Format(CultureInfo.InvariantCulture, "{0}", shownField.GetValue(component)));
					}
					Console.WriteLine();
				}
				break;
			default:
				Console.WriteLine("no command " + words[0]);
				break;
		}
	}
	catch (Exception e)
	{
		Console.WriteLine(e.Message);
	}
}

// Any object of the loaded scene, hidden ones too.
static GameObject Find(string name)
{
	return Engine.objects.Find(gameObject => gameObject.name == name) ?? throw new ArgumentException("no object " + name);
}
