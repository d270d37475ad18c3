using System;
using System.IO;
using System.Text;
using UnityEngine;

// The host's part of the engine: registers the first scene, loads it, runs frames and feeds input.
public static class Host
{
	public static void Boot()
	{
		// The local scene server starts only when no host map is given in the environment.
		if (Environment.GetEnvironmentVariable("UNITY_WWW_HOSTMAP") == null)
		{
			SceneServer.Start(Path.Combine(AppContext.BaseDirectory, "SceneServer"));
		}
		EngineHost.RegisterScene("Empty", () =>
		{
			GameObject scene = new GameObject("GameSceneCtrl");
			scene.AddComponent<GameSceneCtrl>();
			scene.AddComponent<GameSceneDownload>();
		});
		EngineHost.LoadScene("Empty");
		EngineHost.RunFrames(3);
	}

	public const string Usage = "commands: click|press|release <object> [x y], drag <object> <dx> <dy>, key <KeyCode>, touch <x> <y>, wait <s>, send <UMM_message> [param], show, quit";

	// Runs one command line; returns false on quit.
	public static bool Run(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return true;
		}
		// arg is the rest of the line after the command, spaces kept: "key Space" gives "Space".
		string arg = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : "";
		switch (words[0])
		{
			case "quit":
				return false;
			case "wait":
				Wait(float.Parse(arg));
				return true;
			case "show":
				Console.Write(Show());
				return true;
			case "key":
				EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg));
				break;
			case "touch":
				EngineHost.Touch(float.Parse(words[1]), float.Parse(words[2]));
				break;
			case "click":
			case "press":
			case "release":
				// Four words means a name plus a touch point; arg then becomes just the name.
				if (words.Length == 4)
				{
					// press <name> <x> <y>: where the finger is, e.g. on the dart board
					UICamera.touchPos = new Vector2(float.Parse(words[2]), float.Parse(words[3]));
					arg = words[1];
				}
				GameObject go = EngineHost.Find(arg);
				if (go == null)
				{
					Console.WriteLine("no active object " + arg);
					return true;
				}
				if (words[0] == "click")
				{
					Console.WriteLine(UICamera.Click(go) ? "clicked " + arg : arg + " is disabled");
				}
				else
				{
					UICamera.Press(go, words[0] == "press");
				}
				break;
			case "drag":
				GameObject dragged = EngineHost.Find(words[1]);
				if (dragged == null)
				{
					Console.WriteLine("no active object " + words[1]);
					return true;
				}
				UICamera.Drag(dragged, new Vector2(float.Parse(words[2]), float.Parse(words[3])));
				break;
			case "send":
				Send(words);
				break;
			default:
				Console.WriteLine(Usage);
				return true;
		}
		// Every input command is followed by three frames so its effects show up. quit, wait,
		// show, unknown commands and missing objects return before this.
		EngineHost.RunFrames(3);
		return true;
	}

	// Frames paced in real time, as a device runs them (the game's run time is wall-clock time).
	static void Wait(float seconds)
	{
		DateTime start = DateTime.Now;
		// Frame count is seconds / FrameTime: 1 s at a FrameTime of 0.02 gives 50 frames.
		for (int frame = 1; frame <= seconds / EngineHost.FrameTime; frame++)
		{
			EngineHost.Frame();
			TimeSpan due = TimeSpan.FromSeconds(frame * EngineHost.FrameTime) - (DateTime.Now - start);
			// The loop sleeps only when ahead of schedule. When behind, frames run back to back to
			// catch up.
			if (due > TimeSpan.Zero)
			{
				System.Threading.Thread.Sleep(due);
			}
		}
	}

	// A UI_Manage message as code beyond this fragment would send it, e.g. "send UMM_DiedRecover_Show PlayingUI"
	// or "send UMM_MissionRelate_Show MissionFailed_Retry".
	static void Send(string[] words)
	{
		UI_Manage_Message message = (UI_Manage_Message)Enum.Parse(typeof(UI_Manage_Message), words[1]);
		object param = null;
		// The third word is tried as a UIWindows first, else as a MissionRelateWindows returning
		// to PlayingUI. An unknown name throws ArgumentException, which Main reports.
		if (words.Length > 2 && Enum.TryParse(words[2], out UIWindows window))
		{
			param = window;
		}
		else if (words.Length > 2)
		{
			param = new UIMissionRelatePara((MissionRelateWindows)Enum.Parse(typeof(MissionRelateWindows), words[2]), UIWindows.PlayingUI);
		}
		UI_Manage.GetInstance().HandleMessage(message, param);
	}

	// Each active window: its active labels' texts and sprites' names.
	public static string Show()
	{
		StringBuilder text = new StringBuilder();
		Transform root = UI_Manage.GetInstance().transform;
		// Two levels: the children of UI_Manage, then their children, which are the windows.
		for (int i = 0; i < root.childCount; i++)
		{
			Transform part = root.GetChild(i);
			for (int j = 0; j < part.childCount; j++)
			{
				Transform window = part.GetChild(j);
				if (!window.gameObject.activeInHierarchy)
				{
					continue;
				}
				text.Append("[" + window.name + "]");
				// GetComponentsInChildren without includeInactive skips inactive labels and
				// sprites.
				foreach (UILabel label in window.GetComponentsInChildren<UILabel>())
				{
					text.Append(" " + label.name + "=\"" + label.text + "\"");
				}
				foreach (UISprite sprite in window.GetComponentsInChildren<UISprite>())
				{
					text.Append(" " + sprite.name + ":" + sprite.spriteName);
				}
				text.AppendLine();
			}
		}
		return text.ToString();
	}
}

public static class Program
{
	public static void Main()
	{
		Host.Boot();
		string line;
		// The loop ends at end of input as well as on quit.
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				if (!Host.Run(line))
				{
					break;
				}
			}
			catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
			{
				// A command missing its arguments, or with a misspelled name or number.
				Console.WriteLine(e.Message + " " + Host.Usage);
			}
		}
	}
}
