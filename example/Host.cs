using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays input commands against the loaded scene and prints what the screen would show.
/// </summary>
public class Host
{
	readonly TextWriter m_Out;

	public Host(TextWriter output)
	{
		m_Out = output;
	}

	/// <summary>Runs one command; returns false once the application has quit.</summary>
	public bool Execute(string line)
	{
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
			return true;
		switch (words[0])
		{
			case "press": Input.PressButton(words[1]); break;
			case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1])); break;
			case "axis": Input.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture)); break;
			case "joysticks": Input.SetJoystickCount(int.Parse(words[1])); break;
			case "frames":
				for (int i = int.Parse(words[1]); i > 0 && !Engine.QuitRequested; --i)
					Engine.Frame();
				break;
			case "click": Click(words[1], words[2]); break;
			case "show": Show(); break;
			default: m_Out.WriteLine("unknown command: " + line.Trim()); break;
		}
		if (Engine.QuitRequested)
			m_Out.WriteLine("quit");
		return !Engine.QuitRequested;
	}

	/// <summary>A UI button's click: the public method of that name on a script of the named object.</summary>
	void Click(string objectName, string methodName)
	{
		GameObject go = Engine.Objects.FirstOrDefault(o => o.name == objectName && o.activeInHierarchy);
		MethodInfo method = null;
		MonoBehaviour target = go == null ? null : go.GetComponents<MonoBehaviour>().FirstOrDefault(s => (method = s.GetType().GetMethod(methodName, Type.EmptyTypes)) != null);
		if (target == null)
			m_Out.WriteLine("no button " + objectName + " " + methodName);
		else
			method.Invoke(target, null);
	}

	void Show()
	{
		m_Out.WriteLine(string.Format(CultureInfo.InvariantCulture, "== scene {0}, {1:0.00} s", Application.loadedLevel, Time.timeSinceLevelLoad));
		foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy).ToList())
		{
			Vector3 p = go.transform.position;
			StringBuilder line = new StringBuilder(string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.00}, {2:0.00})", go.name, p.x, p.z));
			if (go.transform.localScale.x < 0)
				line.Append(" flipped");
			foreach (Component c in go.GetComponents<Component>())
			{
				if (c is Text && ((Text)c).enabled)
					line.Append(" text \"" + ((Text)c).text.Replace("\n", "\\n") + "\"");
				else if (c is TextMesh)
					line.Append(" text \"" + ((TextMesh)c).text.Replace("\n", "\\n") + "\"");
				else if (c is SpriteRenderer && ((SpriteRenderer)c).enabled)
					line.Append(" sprite " + (((SpriteRenderer)c).sprite == null ? "none" : ((SpriteRenderer)c).sprite.name));
				else if (c is Animator)
					line.Append(string.Format(CultureInfo.InvariantCulture, " anim {0} x{1}", ((Animator)c).stateName ?? "none", ((Animator)c).speed));
				else if (c is Light)
					line.Append(string.Format(CultureInfo.InvariantCulture, " light {0:0.00}", ((Light)c).intensity));
				else if (c is Image)
					line.Append(string.Format(CultureInfo.InvariantCulture, " gauge {0:0.00} {1}", go.transform.localScale.x, ((Image)c).color));
				else if (c is AudioSource && ((AudioSource)c).isPlaying)
					line.Append(" sound");
			}
			m_Out.WriteLine(line);
		}
	}
}
