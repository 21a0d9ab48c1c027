using UnityEngine;
using Xunit;

// The game keeps its state in statics, as the engine's scripts do: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the engine does, for a new player, and runs its frames.</summary>
static class Harness
{
	public static RenderingEngine NewPlayer(bool tutorial = false)
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
		PlayerPrefs.Reload();
		Billing.answersPaid = false;
		Game.currentCar = 0;
		Game.currentMap = 0;
		Common.currentMode = 0;
		Screen.width = 480;
		Screen.height = 320;
		Input.touches = new Touch[0];
		Input.acceleration = Vector3.zero;
		AudioSource.played.Clear();
		UnityEngine.Advertisements.Advertisement.shown = 0;
		Application.openedUrls.Clear();
		HomeNativeScreen.lastCurrentScore = -1;
		GameObject camera = new GameObject("Main Camera");
		Camera.main = camera.AddComponent<Camera>();
		RenderingEngine engine = camera.AddComponent<RenderingEngine>();
		Game.tutorialOn = tutorial;
		engine.Start();
		return engine;
	}

	public static void Frames(this RenderingEngine engine, int count)
	{
		for (int i = 0; i < count; i++)
		{
			engine.Update();
			engine.OnPostRender();
		}
	}

	/// <summary>A finger down at design coordinates for one frame, then held for the frames given.</summary>
	public static void Touch(this RenderingEngine engine, float x, float y, int held)
	{
		Input.touches = new[] { new Touch { position = new Vector2(x, y), phase = TouchPhase.Began } };
		engine.Frames(1);
		Input.touches = new[] { new Touch { position = new Vector2(x, y), phase = TouchPhase.Stationary } };
		engine.Frames(held);
		Input.touches = new Touch[0];
	}

	public static GameController Run => GameController.gameInstance;
}
