// The example host: plays the Unity player's part for the game's scripts on the engine stand-in.
// It makes the main camera with its RenderingEngine, then runs frames at 25 to a simulated second
// and reads one command a line from standard input (see the README).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

Screen.width = 480;
Screen.height = 320;
GameObject cameraObject = new GameObject("Main Camera");
Camera.main = cameraObject.AddComponent<Camera>();
RenderingEngine engine = cameraObject.AddComponent<RenderingEngine>();
engine.Start();

Vector2 finger = new Vector2();
TouchPhase? phase = null;
int lastFrameVertices = 0;

string line;
while ((line = Console.ReadLine()) != null)
{
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0)
	{
		continue;
	}
	switch (words[0])
	{
		case "frames":
			for (int i = int.Parse(words[1]); i > 0; i--)
			{
				frame();
			}
			break;
		case "touch":
			finger = new Vector2(float.Parse(words[1]) * Screen.width / 480, float.Parse(words[2]) * Screen.height / 320);
			phase = TouchPhase.Began;
			break;
		case "release":
			phase = (phase == null) ? null : TouchPhase.Ended;
			break;
		case "tilt":
			Input.acceleration = new Vector3(0, float.Parse(words[1]), 0);
			break;
		case "click":
			Button button = findButton(words[1]);
			if (button == null || !button.gameObject.activeInHierarchy)
			{
				Console.WriteLine("no button " + words[1] + " on screen");
			}
			else
			{
				button.onClick.Invoke();
			}
			break;
		case "pause":
			engine.OnApplicationPause(true);
			break;
		case "resume":
			engine.OnApplicationPause(false);
			break;
		case "show":
			show();
			break;
		case "quit":
			return;
		default:
			Console.WriteLine("unknown command: " + words[0]);
			break;
	}
}

void frame()
{
	Input.touches = (phase == null) ? new Touch[0] : new[] { new Touch { fingerId = 0, position = finger, phase = phase.Value } };
	GL.vertexCount = 0;
	engine.Update();
	engine.OnPostRender();
	lastFrameVertices = GL.vertexCount;
	phase = (phase == TouchPhase.Began) ? TouchPhase.Stationary : (phase == TouchPhase.Ended) ? null : phase;
}

Button findButton(string name)
{
	if (name.StartsWith("missionButtons[") && name.EndsWith("]") && int.TryParse(name[15..^1], out int i) && i >= 0 && i < engine.missionButtons.Length)
	{
		return engine.missionButtons[i];
	}
	return typeof(RenderingEngine).GetField(name, BindingFlags.Public | BindingFlags.Instance)?.GetValue(engine) as Button;
}

void show()
{
	for (int i = 0; i < engine.textCanvas.Length; i++)
	{
		Vector3 at = engine.textCanvas[i].transform.position;
		if (at.x >= 0 && at.x <= Screen.width && at.y >= 0 && at.y <= Screen.height)
		{
			Console.WriteLine("text " + i + ": " + engine.textCanvas[i].text);
		}
	}
	FieldInfo[] fields = typeof(RenderingEngine).GetFields(BindingFlags.Public | BindingFlags.Instance);
	Console.WriteLine("panels: " + string.Join(" ", fields.Where(f => f.FieldType == typeof(GameObject))
		.Where(f => ((GameObject)f.GetValue(engine)).activeInHierarchy).Select(f => f.Name)));
	Console.WriteLine("buttons: " + string.Join(" ", fields.Where(f => f.FieldType == typeof(Button))
		.Where(f => ((Button)f.GetValue(engine)).gameObject.activeInHierarchy).Select(f => f.Name)
		.Concat(Enumerable.Range(0, engine.missionButtons.Length).Where(i => engine.missionButtons[i].gameObject.activeInHierarchy).Select(i => "missionButtons[" + i + "]"))));
	Console.WriteLine("vertices in the last frame: " + lastFrameVertices);
	Console.WriteLine("sounds: " + string.Join(" ", AudioSource.played));
	Console.WriteLine("ads: " + Advertisement.shown);
	Console.WriteLine("addresses: " + string.Join(" ", Application.openedUrls));
	AudioSource.played.Clear();
	Advertisement.shown = 0;
	Application.openedUrls.Clear();
}
