using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The host's part of the engine: registers the scenes, loads the menu, and turns each typed command
/// into what the engine would do (NGUI's clicks, the OnGUI button, a key, turning the camera rig,
/// frames), then runs one frame.
/// </summary>
public class Host
{
	public Host()
	{
		// Reset empties the scene list, so it has to run before Register.
		Engine.Reset();
		Scenes.Register();
		Engine.LoadLevel(0);
		Engine.Frame();
	}

	/// <summary>Carries out one command and runs a frame; gives back what the command prints.</summary>
	public string Execute(string line)
	{
		// A limit of two keeps spaces in the argument, so "aim Tank Head" gives the verb "aim" and
		// "Tank Head"; a blank line gives no words.
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return "";
		}
		string argument = words.Length > 1 ? words[1] : "";
		string output = "";
		switch (words[0])
		{
			case "click": output = Send(argument, "OnClick", null); break;
			case "press": output = Send(argument, "OnPress", true); break;
			case "release": output = Send(argument, "OnPress", false); break;
			case "gui": Engine.ClickGui(argument); break;
			// The argument is not read: any text after "key" holds Escape.
			case "key": Engine.HoldKey(KeyCode.Escape); break;
			case "aim": output = Aim(argument.Split(' ')); break;
			case "wait":
				// Counting from 1 leaves room for the frame after the switch, so "wait 1" runs 49
				// frames here plus that one, 50 frames of 0.02 seconds; a quit stops it early.
				for (int i = 1; i < Math.Round(float.Parse(argument, CultureInfo.InvariantCulture) / Engine.FrameSeconds) && !Engine.quitRequested; i++)
				{
					Engine.Frame();
				}
				break;
			case "show": output = Show(); break;
			// Returns before the closing frame, so an unknown verb moves no time.
			default: return "commands: click NAME, press NAME, release NAME, gui TEXT, key escape, aim NAME [PART], wait SECONDS, show\n";
		}
		Engine.Frame();
		return output;
	}

	static GameObject Find(string name)
	{
		// Takes the first active match in creation order; Scenes makes several objects named
		// MainMenuButton, and only those in a shown panel count.
		return Engine.Objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
	}

	static string Send(string name, string message, object value)
	{
		GameObject target = Find(name);
		if (target == null)
		{
			return "no active object " + name + "\n";
		}
		target.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
		return "";
	}

	/// <summary>Turns the camera rig to the first living enemy of that name, else the first active object, or its child.</summary>
	static string Aim(string[] names)
	{
		// Enemies carry the Wave1 tag, so an active enemy wins over any other object of that name;
		// a second name then picks a direct child such as Head.
		GameObject target = Engine.Objects.FirstOrDefault(go => go.name == names[0] && go.tag == "Wave1" && go.activeInHierarchy) ?? Find(names[0]);
		if (target != null && names.Length > 1)
		{
			target = Enumerable.Range(0, target.transform.childCount).Select(i => target.transform.GetChild(i).gameObject)
				.FirstOrDefault(child => child.name == names[1]);
		}
		if (target == null)
		{
			return "nothing to aim at: " + string.Join(" ", names) + "\n";
		}
		Find("PlayerControl").transform.LookAt(target.transform.position);
		return "";
	}

	static string Number(float value)
	{
		// Gives up to four decimals without trailing zeros and a dot in any culture: 0.25 gives
		// "0.25", 1 gives "1".
		return value.ToString("0.####", CultureInfo.InvariantCulture);
	}

	static string Show()
	{
		StringBuilder shown = new StringBuilder();
		shown.Append("level: " + Application.loadedLevelName + "\n");
		shown.Append("timeScale: " + Number(Time.timeScale) + "\n");
		foreach (string key in new[] { "Sound", "StageNo", "LevelNo" })
		{
			shown.Append(key + ": " + PlayerPrefs.GetInt(key) + "\n");
		}
		foreach (UISlider slider in Object.FindObjectsOfType<UISlider>())
		{
			shown.Append(slider.name + ": " + Number(slider.sliderValue) + "\n");
		}
		foreach (UILabel label in Object.FindObjectsOfType<UILabel>())
		{
			shown.Append(label.name + ": " + label.text + "\n");
		}
		string[] endings = { "Panel", "Msg", "Button", "Selected", "Joystick" };
		shown.Append("shown: " + string.Join(", ", Engine.Objects.Where(go => go.activeInHierarchy
			&& (endings.Any(go.name.EndsWith) || go.name.StartsWith("Number"))).Select(go => go.name)) + "\n");
		WeaponScript weapon = Object.FindObjectsOfType<WeaponScript>().FirstOrDefault();
		if (weapon != null)
		{
			shown.Append("weapon: " + weapon.name + "\naimed: " + weapon.aimed + "\n");
		}
		foreach (InvEquipment equipment in Object.FindObjectsOfType<InvEquipment>())
		{
			shown.Append("equipped: " + string.Join(", ", equipment.equippedItems.Select(item =>
				item.baseItem.name + " (" + item.quality + ", level " + item.itemLevel + ")")) + "\n");
		}
		shown.Append("sounds: " + string.Join(", ", Engine.sounds) + "\n");
		// Clearing here makes the next show list only sounds played since this one.
		Engine.sounds.Clear();
		return shown.ToString();
	}
}
