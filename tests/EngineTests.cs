/*
 * Plays the game as a user would, through Harness. Each test starts a new player, invokes buttons'
 * onClick listeners directly, sets Input.touches and Input.acceleration, and steps frames of
 * Update and OnPostRender. The checks then read the statics of Game, Common and GameController,
 * the active panels and buttons, and canvas texts. They also read what the stub engine recorded:
 * sound names played, ads asked for, addresses opened and preferences written to file. That state
 * is static, so each test relies on NewPlayer to reset it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class EngineTests
{
	[Fact]
	public void TheHomeScreenOpensOnTheCarTab()
	{
		var engine = Harness.NewPlayer();
		engine.Frames(1);
		Assert.True(Game.isHomeScreenVisible);
		Assert.Equal(0, Game.currentTab);
		Assert.True(engine.carTab.activeSelf);
		Assert.False(engine.mapTab.activeSelf || engine.missionTab.activeSelf || engine.rankTab.activeSelf);
		Assert.True(engine.homeScreenStartButton.gameObject.activeInHierarchy);
		Assert.True(engine.homeScreenCarTabRightArrowButton.gameObject.activeInHierarchy);
		Assert.False(engine.missionButtons[0].gameObject.activeInHierarchy);
		Assert.Equal("Cars", engine.textCanvas[27].text);
		Assert.True(GL.vertexCount > 0);

		engine.mapTabButton.onClick.Invoke();
		engine.Frames(1);
		Assert.True(engine.mapTab.activeSelf);
		Assert.False(engine.carTab.activeSelf);
	}

	[Fact]
	public void StartIsRefusedForALockedCarOrMapAndRunsWithCarZero()
	{
		var engine = Harness.NewPlayer();
		// Car choice wraps: left from car 0 gives 11, and two rights then give 0 and 1. Car 1 is
		// locked for a new player, so Start leaves the home screen up.
		engine.homeScreenCarTabLeftArrowButton.onClick.Invoke();
		Assert.Equal(11, Game.currentCar);
		engine.homeScreenStartButton.onClick.Invoke();
		Assert.True(Game.isHomeScreenVisible);

		engine.homeScreenCarTabRightArrowButton.onClick.Invoke();
		engine.homeScreenCarTabRightArrowButton.onClick.Invoke();
		Assert.Equal(1, Game.currentCar);
		engine.homeScreenStartButton.onClick.Invoke();
		Assert.True(Game.isHomeScreenVisible);

		// Back on car 0, the map arrow moves to map 1, which is locked too. Start only opens a run
		// once the left arrow has returned to map 0.
		engine.homeScreenCarTabLeftArrowButton.onClick.Invoke();
		engine.homeScreenMapTabRightArrowButton.onClick.Invoke();
		engine.homeScreenStartButton.onClick.Invoke();
		Assert.True(Game.isHomeScreenVisible);

		engine.homeScreenMapTabLeftArrowButton.onClick.Invoke();
		engine.homeScreenStartButton.onClick.Invoke();
		Assert.False(Game.isHomeScreenVisible);
		Assert.Equal(0, Common.currentMode);
		Assert.False(engine.homeScreenStartButton.gameObject.activeSelf);
		// AudioSource.played records names, and a component takes its name from its game object
		// when added. So "police" is the name of the object that holds that source.
		Assert.Contains("police", AudioSource.played);
		engine.Frames(10);
		Assert.True(Harness.Run.position > 0);
		Assert.Equal("SCORE:", engine.textCanvas[28].text);
	}

	[Fact]
	public void ALowTouchAcceleratesAndAHighTouchSoundsTheHorn()
	{
		var engine = Harness.NewPlayer();
		engine.homeScreenStartButton.onClick.Invoke();
		// This is one Began frame at (240, 60), then 30 Stationary frames. Holding that touch
		// pushes speed past maxSpeed. The name "accelaration" is spelt as the source is named.
		engine.Touch(240, 60, 30);
		Assert.True(Harness.Run.keyFaster);
		Assert.True(Harness.Run.speed > Harness.Run.maxSpeed);
		Assert.Contains("accelaration", AudioSource.played);
		Assert.DoesNotContain("horn", AudioSource.played);

		// Touch empties the touch list without running a frame, so keyFaster stays set. An Ended
		// touch and one frame release it.
		Input.touches = new[] { new Touch { position = new Vector2(240, 60), phase = TouchPhase.Ended } };
		engine.Frames(1);
		Assert.False(Harness.Run.keyFaster);

		engine.Touch(240, 250, 1);
		Assert.Contains("horn", AudioSource.played);
	}

	[Fact]
	public void TiltSteers()
	{
		var engine = Harness.NewPlayer();
		engine.homeScreenStartButton.onClick.Invoke();
		// Steering reads acceleration.y: 0.5 for 10 frames moves playerX past 0.1. Then -0.5 needs
		// 25 frames to carry it back past -0.1, with keyLeft set.
		Input.acceleration = new Vector3(0, 0.5f, 0);
		engine.Frames(10);
		Assert.True(Harness.Run.playerX > 0.1f);
		Input.acceleration = new Vector3(0, -0.5f, 0);
		engine.Frames(25);
		Assert.True(Harness.Run.playerX < -0.1f);
		Assert.True(Harness.Run.keyLeft);
		Assert.False(Harness.Run.keyRight);
	}

	[Fact]
	public void ARunOutOfFuelEndsOnTheResultTabWithItsBestScoreSaved()
	{
		var engine = Harness.NewPlayer();
		engine.homeScreenStartButton.onClick.Invoke();
		GameController run = Harness.Run;
		engine.Frames(20);
		// A coin count of -1000 is how the test empties the fuel. One frame later the run is over
		// with gameOverType 1, and 60 more frames reach result tab 5 with a new GameController.
		run.coinsCollected = -1000;
		engine.Frames(1);
		Assert.True(GameController.gameOver);
		Assert.Equal(1, run.gameOverType);
		engine.Frames(60);

		Assert.True(Game.isHomeScreenVisible);
		Assert.Equal(5, Game.currentTab);
		Assert.NotSame(run, Harness.Run);
		Assert.True(engine.rankTab.activeSelf);
		Assert.True(engine.gameOverScreenReplayButton.gameObject.activeInHierarchy);
		Assert.Equal(160f, Camera.main.orthographicSize);
		Assert.False(engine.homeScreenStartButton.gameObject.activeSelf);
		Assert.Contains("game_over", AudioSource.played);
		Assert.Equal(1, Advertisement.shown);
		Assert.True(Game.bestScore[0] > 0);
		Assert.Equal(Game.currentScore, Game.bestScore[0]);
		// Reload drops the in-memory preferences, so GetFloat reads PlayerPrefs.txt. The best
		// score passes only if it was saved to that file.
		PlayerPrefs.Reload();
		Assert.Equal(Game.bestScore[0], PlayerPrefs.GetFloat("best0"));

		engine.gameOverScreenBackButton.onClick.Invoke();
		engine.Frames(1);
		Assert.Equal(0, Game.currentTab);
		Assert.True(engine.carTab.activeSelf);
		Assert.True(engine.homeScreenStartButton.gameObject.activeInHierarchy);
		Assert.True(engine.missionTabButton.gameObject.activeInHierarchy);
	}

	[Fact]
	public void PurchasesChangeNothingUnpaidAndUnlockWhenPaid()
	{
		var engine = Harness.NewPlayer();
		Game.currentCar = 10;
		engine.Frames(1);
		Assert.True(engine.homeScreenCarTabBuyButton.gameObject.activeInHierarchy);
		// NewPlayer left Billing.answersPaid false, so Buy refuses all three purchases and no flag
		// or total changes. Start with the locked car 10 stays home.
		engine.homeScreenCarTabBuyButton.onClick.Invoke();
		engine.homeScreenStoreBuyStar8Button.onClick.Invoke();
		engine.homeScreenStoreRemoveAdsButton.onClick.Invoke();
		Assert.False(Game.car1);
		Assert.Equal(0, Common.TOTAL_STARS());
		Assert.Equal(0, Game.adsRemoved);
		engine.homeScreenStartButton.onClick.Invoke();
		Assert.True(Game.isHomeScreenVisible);

		Billing.answersPaid = true;
		engine.homeScreenCarTabBuyButton.onClick.Invoke();
		engine.homeScreenStoreBuyStar8Button.onClick.Invoke();
		Assert.True(Game.car1);
		Assert.Equal(8, Common.TOTAL_STARS());
		engine.Frames(1);
		Assert.False(engine.homeScreenCarTabBuyButton.gameObject.activeSelf);

		// Billing.Restore returns everything bought while paid, so restoring sets car1 again.
		// After Reload the file holds car1 1 and starsBought 8.
		Game.car1 = false;
		engine.homeScreenStoreRestoreButton.onClick.Invoke();
		Assert.True(Game.car1);
		PlayerPrefs.Reload();
		Assert.Equal(1, PlayerPrefs.GetInt("car1"));
		Assert.Equal(8, PlayerPrefs.GetInt("starsBought"));

		engine.homeScreenStartButton.onClick.Invoke();
		Assert.False(Game.isHomeScreenVisible);
	}

	[Fact]
	public void PauseFreezesARunAndATouchResumesIt()
	{
		var engine = Harness.NewPlayer();
		engine.homeScreenStartButton.onClick.Invoke();
		engine.Frames(5);
		engine.OnApplicationPause(true);
		Assert.True(GameController.gamePaused);
		float position = Harness.Run.position;
		engine.Frames(10);
		Assert.Equal(position, Harness.Run.position);
		Assert.Equal(new Vector3(5, 307, 0), engine.textCanvas[17].transform.position);
		Assert.True(Harness.Run.pointsScored >= 1);
		Assert.Equal("Score: " + (int)Harness.Run.pointsScored, engine.textCanvas[17].text);
		// Returning from the background does not resume the run: gamePaused stays set until a
		// touch, and only then does position move past its frozen value.
		engine.OnApplicationPause(false);
		Assert.True(GameController.gamePaused);

		engine.Touch(240, 60, 5);
		Assert.False(GameController.gamePaused);
		Assert.True(Harness.Run.position > position);
	}

	[Fact]
	public void AMissionButtonStartsItsMissionAndNextTheOneAfter()
	{
		var engine = Harness.NewPlayer();
		engine.missionTabButton.onClick.Invoke();
		engine.Frames(1);
		Assert.True(engine.missionButtons[0].gameObject.activeInHierarchy);
		Assert.False(engine.missionButtons[1].gameObject.activeInHierarchy);
		engine.missionButtons[0].onClick.Invoke();
		Assert.Equal(1, Common.currentMode);
		Assert.Equal(3, Harness.Run.cars.TakeWhile(c => c.type == 0).Count());

		// The pause pop-up labels the best score too; the result tab puts back its own label.
		Game.bestScore[1] = 100000;
		engine.OnApplicationPause(true);
		engine.Frames(1);
		Assert.StartsWith("Best: ", engine.textCanvas[18].text);
		engine.Touch(240, 60, 1);
		// With robbersCaught at 2 and the coins emptied, the run ends within 60 frames. Its two
		// stars are stored in starsCollected[1], and the Next button then starts mode 2.
		Harness.Run.robbersCaught = 2;
		Harness.Run.coinsCollected = -1000;
		engine.Frames(60);
		Assert.Equal(5, Game.currentTab);
		Assert.StartsWith("Best Score: ", engine.textCanvas[18].text);
		Assert.Equal(2, Common.starsCollected[1]);
		Assert.Equal(2, GameController.starsEarned);
		Assert.True(engine.gameOverScreenNextButton.gameObject.activeInHierarchy);
		Assert.False(engine.rankTabRanksInfo.activeInHierarchy);

		engine.gameOverScreenNextButton.onClick.Invoke();
		Assert.False(Game.isHomeScreenVisible);
		Assert.Equal(2, Common.currentMode);
	}

	[Fact]
	public void TheSettingsFlipSoundAndTutorialAndOpenThePages()
	{
		var engine = Harness.NewPlayer();
		engine.settingTabButton.onClick.Invoke();
		engine.Frames(1);
		Assert.True(engine.homeScreenSettingSoundButtonOff.gameObject.activeInHierarchy);
		engine.homeScreenSettingSoundButtonOff.onClick.Invoke();
		engine.Frames(1);
		Assert.Equal(1, Game.musicMuted);
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(engine.homeScreenSettingSoundButtonOn.gameObject.activeInHierarchy);
		Assert.False(engine.homeScreenSettingSoundButtonOff.gameObject.activeInHierarchy);

		engine.homeScreenSettingTutorialButtonOFF.onClick.Invoke();
		engine.Frames(1);
		Assert.True(Game.tutorialOn);
		Assert.True(engine.homeScreenSettingTutorialButtonOn.gameObject.activeInHierarchy);
		PlayerPrefs.Reload();
		Assert.Equal(1, PlayerPrefs.GetInt("musicMuted"));
		Assert.Equal(1, PlayerPrefs.GetInt("tutorial"));

		// NewPlayer cleared Application.openedUrls, so Rate Now must have opened Game.RateNowUrl
		// and nothing else.
		engine.homeScreenSettingRateNowButton.onClick.Invoke();
		Assert.Equal(new[] { Game.RateNowUrl }, Application.openedUrls);
	}
}
