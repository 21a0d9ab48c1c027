using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// Sits on the main camera. It makes the views, reads the saved progress, draws each frame with
/// GameController and HomeNativeScreen, hands touch and tilt to the running GameController, and
/// acts on the buttons. The scenes are not written, so the views are made here in their plainest
/// form, and the materials are blank: the art is missing.
/// </summary>
public class RenderingEngine : MonoBehaviour
{
	/// <summary>
	/// restore() compares the store's answer with these strings.
	/// </summary>
	public const string ProductCar1 = "car10";
	public const string ProductCar2 = "car11";
	public const string ProductRemoveAds = "removeAds";

	public static RenderingEngine rdrEngine;
	/// <summary>Scale of the texts' parent; the plain views have none.</summary>
	public static float parentScaleX = 1;
	public static float parentScaleY = 1;

	public Text[] textCanvas = new Text[29];

	public GameObject carTab;
	public GameObject mapTab;
	public GameObject missionTab;
	public GameObject storeTab;
	public GameObject settingTab;
	public GameObject rankTab;
	public GameObject rankTabRanksInfo;

	public Button homeScreenStartButton;
	public Button carTabButton;
	public Button mapTabButton;
	public Button missionTabButton;
	public Button storeTabButton;
	public Button settingTabButton;
	public Button homeScreenCarTabLeftArrowButton;
	public Button homeScreenCarTabRightArrowButton;
	public Button homeScreenCarTabBuyButton;
	public Button homeScreenMapTabLeftArrowButton;
	public Button homeScreenMapTabRightArrowButton;
	public Button[] missionButtons = new Button[15];
	public Button backMissionButton;
	public Button homeScreenStoreBuyStar3Button;
	public Button homeScreenStoreBuyStar8Button;
	public Button homeScreenStoreBuyStar15Button;
	public Button homeScreenStoreRemoveAdsButton;
	public Button homeScreenStoreRestoreButton;
	public Button homeScreenSettingSoundButtonOn;
	public Button homeScreenSettingSoundButtonOff;
	public Button homeScreenSettingTutorialButtonOn;
	public Button homeScreenSettingTutorialButtonOFF;
	public Button homeScreenSettingRateNowButton;
	public Button homeScreenSettingMoreGamesButton;
	public Button homeScreenSettingFacebookLikeButton;
	public Button gameOverScreenBackButton;
	public Button gameOverScreenNextButton;
	public Button gameOverScreenReplayButton;

	private Material[] materials = new Material[24];
	private Material flatColourMaterial;
	/// <summary>
	/// Last position of each finger, by fingerId; the next move starts from it.
	/// </summary>
	private Dictionary<int, Vector2> fingers = new Dictionary<int, Vector2>();
	private bool runEnded;
	private static readonly Vector3 offScreen = new Vector3(-10000, -10000, 0);

	void Awake()
	{
		rdrEngine = this;
		// Load comes first, because the volume below reads Game.musicMuted.
		Game.Load();
		AudioListener.volume = (Game.musicMuted == 1) ? 0 : 1;
		HomeNativeScreen.actualWindowWidth = Screen.width;
		HomeNativeScreen.actualWindowHeight = Screen.height;
		parentScaleX = 1;
		parentScaleY = 1;

		for (int i = 0; i < materials.Length; i++)
		{
			materials[i] = new Material("pass " + i);
		}
		flatColourMaterial = new Material("flat colour");

		Transform canvas = new GameObject("Canvas").transform;
		for (int i = 0; i < textCanvas.Length; i++)
		{
			// Texts start off screen until a script places them.
			textCanvas[i] = view<Text>("textCanvas[" + i + "]", canvas);
			textCanvas[i].transform.position = offScreen;
		}
		carTab = panel("carTab", canvas);
		mapTab = panel("mapTab", canvas);
		missionTab = panel("missionTab", canvas);
		storeTab = panel("storeTab", canvas);
		settingTab = panel("settingTab", canvas);
		rankTab = panel("rankTab", canvas);
		// Not made by panel, so it stays active and shows whenever rankTab does.
		rankTabRanksInfo = new GameObject("rankTabRanksInfo");
		rankTabRanksInfo.transform.SetParent(rankTab.transform);

		homeScreenStartButton = button("homeScreenStartButton", canvas, () => startRun(MODE.CRUISE));
		carTabButton = button("carTabButton", canvas, () => Game.currentTab = 0);
		mapTabButton = button("mapTabButton", canvas, () => Game.currentTab = 1);
		missionTabButton = button("missionTabButton", canvas, () => Game.currentTab = 2);
		storeTabButton = button("storeTabButton", canvas, () => Game.currentTab = 3);
		settingTabButton = button("settingTabButton", canvas, () => Game.currentTab = 4);

		// Adding 11 steps back without going negative: car 0 goes to 11.
		homeScreenCarTabLeftArrowButton = button("homeScreenCarTabLeftArrowButton", carTab.transform, () => Game.currentCar = (Game.currentCar + 11) % 12);
		homeScreenCarTabRightArrowButton = button("homeScreenCarTabRightArrowButton", carTab.transform, () => Game.currentCar = (Game.currentCar + 1) % 12);
		homeScreenCarTabBuyButton = button("homeScreenCarTabBuyButton", carTab.transform, buyCar);
		// The same for the three maps: map 0 goes to 2.
		homeScreenMapTabLeftArrowButton = button("homeScreenMapTabLeftArrowButton", mapTab.transform, () => Game.currentMap = (Game.currentMap + 2) % 3);
		homeScreenMapTabRightArrowButton = button("homeScreenMapTabRightArrowButton", mapTab.transform, () => Game.currentMap = (Game.currentMap + 1) % 3);

		for (int i = 0; i < missionButtons.Length; i++)
		{
			// A copy per pass: a lambda on i would see its last value, and every button would
			// start mission 16.
			int mission = i + 1;
			missionButtons[i] = button("missionButtons[" + i + "]", missionTab.transform, () => startRun(mission));
		}
		backMissionButton = button("backMissionButton", missionTab.transform, () => Game.currentTab = 0);

		homeScreenStoreBuyStar3Button = button("homeScreenStoreBuyStar3Button", storeTab.transform, () => buyStars(3));
		homeScreenStoreBuyStar8Button = button("homeScreenStoreBuyStar8Button", storeTab.transform, () => buyStars(8));
		homeScreenStoreBuyStar15Button = button("homeScreenStoreBuyStar15Button", storeTab.transform, () => buyStars(15));
		homeScreenStoreRemoveAdsButton = button("homeScreenStoreRemoveAdsButton", storeTab.transform, removeAds);
		homeScreenStoreRestoreButton = button("homeScreenStoreRestoreButton", storeTab.transform, restore);

		homeScreenSettingSoundButtonOn = button("homeScreenSettingSoundButtonOn", settingTab.transform, flipSound);
		homeScreenSettingSoundButtonOff = button("homeScreenSettingSoundButtonOff", settingTab.transform, flipSound);
		homeScreenSettingTutorialButtonOn = button("homeScreenSettingTutorialButtonOn", settingTab.transform, flipTutorial);
		homeScreenSettingTutorialButtonOFF = button("homeScreenSettingTutorialButtonOFF", settingTab.transform, flipTutorial);
		homeScreenSettingRateNowButton = button("homeScreenSettingRateNowButton", settingTab.transform, () => Application.OpenURL(Game.RateNowUrl));
		homeScreenSettingMoreGamesButton = button("homeScreenSettingMoreGamesButton", settingTab.transform, () => Application.OpenURL(Game.MoreGamesUrl));
		homeScreenSettingFacebookLikeButton = button("homeScreenSettingFacebookLikeButton", settingTab.transform, () => Application.OpenURL(Game.LikeUrl));

		gameOverScreenBackButton = button("gameOverScreenBackButton", rankTab.transform, () => showHome(0));
		// Common.currentMode is read on click, so these follow the run just ended.
		gameOverScreenNextButton = button("gameOverScreenNextButton", rankTab.transform, () => startRun(Common.currentMode + 1));
		gameOverScreenReplayButton = button("gameOverScreenReplayButton", rankTab.transform, () => startRun(Common.currentMode));

		gameObject.AddComponent<AudioManager>();
	}

	public void Start()
	{
		setDesignProjection();
		Game.isHomeScreenVisible = true;
		Game.currentTab = 0;
		// OnPostRender calls gameInstance without a check, so an instance must exist before the
		// first frame.
		GameController.CreateGameControllerInstance(0);
	}

	/// <summary>During a run, hands each touch and the tilt to the GameController, in 480x320 design
	/// units with y up. A touch while paused resumes.</summary>
	public void Update()
	{
		if (Game.isHomeScreenVisible)
		{
			return;
		}
		GameController controller = GameController.gameInstance;
		foreach (Touch touch in Input.touches)
		{
			// On a 960x640 screen, for example, a touch at (960, 640) gives (480, 320).
			Vector2 at = new Vector2(touch.position.x * 480 / Screen.width, touch.position.y * 320 / Screen.height);
			if (GameController.gamePaused)
			{
				// Only Began resumes, so the rest of that touch is dropped and never reaches the
				// run.
				if (touch.phase == TouchPhase.Began)
				{
					GameController.pause();
				}
				continue;
			}
			switch (touch.phase)
			{
				case TouchPhase.Began:
					controller.OnFingerDown(at.x, at.y);
					break;
				case TouchPhase.Moved:
					// A move with no recorded start uses its own position, so it moves by nothing.
					Vector2 from = fingers.TryGetValue(touch.fingerId, out Vector2 last) ? last : at;
					controller.OnFingerMove(from.x, from.y, at.x, at.y);
					break;
				case TouchPhase.Ended:
				case TouchPhase.Canceled:
					controller.OnFingerUp(at.x, at.y);
					fingers.Remove(touch.fingerId);
					// continue skips the store below, so a lifted finger leaves no entry.
					continue;
			}
			fingers[touch.fingerId] = at;
		}
		// Sent every frame of a run, paused or not, with or without touches.
		controller.OnYTilt(Input.acceleration.y);
	}

	/// <summary>Draws the frame. The scripts place their texts every frame, so each text first
	/// goes off screen.</summary>
	public void OnPostRender()
	{
		foreach (Text text in textCanvas)
		{
			text.transform.position = offScreen;
		}
		GameController.gameInstance.Render();
		// Acting here, after Render returns, keeps the run alive until its update ends.
		if (runEnded)
		{
			runEnded = false;
			// Tab 5 is the result tab, and showHome leaves the tab buttons hidden for it.
			showHome(5);
		}
		if (Game.isHomeScreenVisible)
		{
			HomeNativeScreen.Render();
			if (homeScreenStartButton.gameObject.activeSelf)
			{
				HomeNativeScreen.RenderStartButton();
				// Counts 0 to 59, then wraps to 0.
				HomeNativeScreen.renderAnimCounter = (HomeNativeScreen.renderAnimCounter + 1) % 60;
			}
		}
		else if (GameController.gamePaused)
		{
			HomeNativeScreen.RenderPopUpBackground();
			HomeNativeScreen.RenderStats();
		}
	}

	public void OnApplicationPause(bool pauseStatus)
	{
		// Only a running, unpaused game is paused here, so this never calls pause on a paused run.
		if (pauseStatus && !Game.isHomeScreenVisible && !GameController.gamePaused)
		{
			// The fraction of pointsScored is dropped, so 12.9 points keep 12.
			Game.currentScore = (int)GameController.gameInstance.pointsScored;
			GameController.pause();
		}
	}

	/// <summary>-1 is the flat colour, 0 to 23 the textured passes.</summary>
	public void setMaterialPass(int pass)
	{
		(pass < 0 ? flatColourMaterial : materials[pass]).SetPass(0);
	}

	public static void setColor(float r, float g, float b, float a)
	{
		GL.Color(new Color(r, g, b, a));
	}

	/// <summary>
	/// The end of a run: keeps its score if it is the best for the mode, saves the progress, stops
	/// the run's sounds and shows an ad unless they were removed. The home screen's result tab
	/// follows once this frame is drawn, since the run's update is still going on.
	/// </summary>
	public void showGameOver()
	{
		// Strictly greater, so a tie keeps the earlier best.
		if (Game.currentScore > Game.bestScore[Common.currentMode])
		{
			Game.bestScore[Common.currentMode] = Game.currentScore;
		}
		Game.Save();
		AudioManager.instance.StopGameplaySounds();
		if (Game.adsRemoved == 0)
		{
			Advertisement.Show();
		}
		runEnded = true;
	}

	private void startRun(int mode)
	{
		// Cars 10 and 11 are bought, and every other car unlocks at its star count.
		bool carUnlocked = (Game.currentCar == 10) ? Game.car1 : (Game.currentCar == 11) ? Game.car2 : Common.TOTAL_STARS() >= Game.carStarsRequired[Game.currentCar];
		// A locked car or map leaves the home screen as it is.
		if (!carUnlocked || Common.TOTAL_STARS() < Game.mapStarsRequired[Game.currentMap])
		{
			return;
		}
		Common.currentMode = mode;
		foreach (GameObject home in new GameObject[] { carTab, mapTab, missionTab, storeTab, settingTab, rankTab })
		{
			home.SetActive(false);
		}
		setTabButtonsActive(false);
		// The instance made for the home screen is destroyed before the run's is made.
		GameController.gameInstance.destroy();
		Game.isHomeScreenVisible = false;
		GameController.CreateGameControllerInstance(mode);
		AudioManager.instance.police.Play();
	}

	private void showHome(int tab)
	{
		// Only a run is torn down; on the home screen the existing instance stays.
		if (!Game.isHomeScreenVisible)
		{
			GameController.gameInstance.destroy();
			Game.isHomeScreenVisible = true;
			GameController.CreateGameControllerInstance(0);
		}
		setDesignProjection();
		Game.currentTab = tab;
		// The result tab keeps the tab buttons hidden, as startRun left them.
		if (tab != 5)
		{
			setTabButtonsActive(true);
		}
	}

	/// <summary>The camera shows the 480x320 design screen, which a run's closing zoom changes.</summary>
	private void setDesignProjection()
	{
		// With the camera at the design centre and ortho -240 to 240, x from 0 to 480 maps to -1
		// to 1.
		Camera.main.transform.position = new Vector3(240, 160, 0);
		Camera.main.orthographicSize = 160;
		Camera.main.projectionMatrix = Matrix4x4.Ortho(-240, 240, -160, 160, -10, 10);
	}

	private void setTabButtonsActive(bool active)
	{
		foreach (Button b in new Button[] { homeScreenStartButton, carTabButton, mapTabButton, missionTabButton, storeTabButton, settingTabButton })
		{
			b.gameObject.SetActive(active);
		}
	}

	private void buyCar()
	{
		// Only cars 10 and 11 are sold; for other cars this only saves.
		if (Game.currentCar == 10 && Billing.Buy(ProductCar1))
		{
			Game.car1 = true;
		}
		else if (Game.currentCar == 11 && Billing.Buy(ProductCar2))
		{
			Game.car2 = true;
		}
		// Saves whether or not a purchase went through.
		Game.Save();
	}

	private void buyStars(int stars)
	{
		// Product ids follow the count: stars3, stars8, stars15.
		if (Billing.Buy("stars" + stars))
		{
			Common.starsBought += stars;
			Game.Save();
		}
	}

	private void removeAds()
	{
		if (Billing.Buy(ProductRemoveAds))
		{
			Game.adsRemoved = 1;
			homeScreenStoreRemoveAdsButton.gameObject.SetActive(false);
			Game.Save();
		}
	}

	private void restore()
	{
		foreach (string product in Billing.Restore())
		{
			// |= never clears a flag, so products missing from the answer stay owned.
			Game.car1 |= product == ProductCar1;
			Game.car2 |= product == ProductCar2;
			if (product == ProductRemoveAds)
			{
				Game.adsRemoved = 1;
				homeScreenStoreRemoveAdsButton.gameObject.SetActive(false);
			}
		}
		Game.Save();
	}

	private void flipSound()
	{
		Game.musicMuted = 1 - Game.musicMuted;
		AudioListener.volume = (Game.musicMuted == 1) ? 0 : 1;
		Game.Save();
		settingTab.SetActive(false);
	}

	private void flipTutorial()
	{
		Game.tutorialOn = !Game.tutorialOn;
		Game.Save();
		settingTab.SetActive(false);
	}

	private static T view<T>(string name, Transform parent) where T : Component, new()
	{
		GameObject made = new GameObject(name);
		made.transform.SetParent(parent);
		return made.AddComponent<T>();
	}

	private static GameObject panel(string name, Transform parent)
	{
		GameObject made = new GameObject(name);
		made.transform.SetParent(parent);
		// Panels start hidden.
		made.SetActive(false);
		return made;
	}

	private static Button button(string name, Transform parent, UnityEngine.Events.UnityAction onClick)
	{
		Button made = view<Button>(name, parent);
		made.onClick.AddListener(onClick);
		return made;
	}
}
