/*
 * Holds the per-run state of a pseudo-3D road driving game and turns touch and tilt input into
 * control flags. The constructor seeds tuning values and counters through initInitialVariables
 * before calling ready and reset. CreateGameControllerInstance stores the new object in the static
 * gameInstance. Touch handlers set keyFaster, keySlower and keyHorn and retune accel, breaking and
 * decel, and OnYTilt smooths device tilt into keyLeft and keyRight. destroy empties the lists a
 * run has filled, and gameOver and the pause flag are static, so every instance shares them.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class GameController
{
	public List<SegmentType> segments = new List<SegmentType>();
	public List<OtherCars> cars = new List<OtherCars>();
	public List<InitialBlocks> initialBlocksList = new List<InitialBlocks>();
	public List<Effects> playerEffectsList = new List<Effects>();
	
	public int robbersCaught;
	public float pointsScored;
	public int multiplierCurrent;
	public int numberOfCrashes; 
	public float fps;

	public float step;
	public float width;
	public float height;
	public float originalBeforeBrakeSpeed;
	
	public float centrifugal;
	public float offRoadDecel;
	
	public float skySpeed;
	public float hillSpeed;
	public float treeSpeed;
	
	public float skyOffset;
	public float hillOffset;
	public float treeOffset;
	public int background;
	public int sprites;
	public float resolution;
	public float roadWidth;
	public float segmentLength;
	public float rumbleLength;
	public float trackLength;
	public float lanes;
	
	public float fieldOfView;
	
	public float cameraHeight;
	public float cameraDepth;
	public int drawDistance;
	public float playerX;
	public float playerXWithCurveOffset;
	public float curveOffset;
	public float playerZ;
	
	public float fogDensity;
	
	public float position;
	public float speed;
	public float maxSpeed;
	public float ActualMaxSpeed;
	public float accel;
	public float breaking;
	public float decel;
	public Camera mainCamera;
	
	public float offRoadLimit;
	
	public float totalCars;
	public float currentLapTime;
	public float lastLapTime;
	
	public int coinsCollected;
	public float coinsLost;
	public int coinsLeft = 0;
	public int prevCoinsLeft = 0;
	public int coinLeftCounter = 0;
	
	public float lastYTilt;
	public bool keyLeft;
	public bool keyRight;
	public bool keyFaster;
	public bool keySlower;
	public bool keyHorn;
	
	public int copLightCounter1 = 0;
	public int copLightCounter2 = 3;
	public int copLightCounter3 = 6;
	
	/// <summary>
	/// Static, so it outlives any one instance; initInitialVariables sets it back to false for each
	/// new controller.
	/// </summary>
	public static bool gameOver = false;
	public float copDistance = 0;
	public float copDistanceLimit = 6000;
	public float speedActualCop;
	public int frameCounter = 0;
	public int hitImpact = 0;
	public int copBackingCounter;
	public int hornCounter = 0;
	public int loopsCompleted = 0;
	public int fuelEmptyCounter = 0;
	public int copSteerDirectionCounter = 0;
	public float copSteerDirection = 0.0f;
	public int sideCopStuckCounter = 0;
	public int currentStars;
	public float currentMiles;
	public float prevHeroX = 0;
	public bool blocksBroken;
	public float distanceOfBlocks;
	public int addAccelerationEffectCounter = 0;
	public int accelerationCounter = 0;
	public int xCounter = 0;
	public float xAcceleration;
	public float xHitImpact;
	public int gameOverCounter;
	public bool gameOverSteeringPositive = false;
	public bool acceleratorSound= false;
	public bool hornSound= false;
	public int skidLongSound;
	public int heroOutsideCounter = 0;
	public int heroTiltCounter = 0;
	public int decelerationCounter = 0;
	public int curveSkidCounter = 0;
	public int tutorialCounter = 0;
	public bool headStartOn;
	public int loopCompletedCounter = 0;
	public bool KeyHornExecuted = true;
	public int headStartMessageCounter;
	public int gameOverType = 0;
	public bool playingTutorial;
	public int arrestingMaxValue;
	public int arrestingCompleteCounter;
	
	/// <summary>
	/// Screen-space quad corners at the same 480 by 320 size that initInitialVariables gives width
	/// and height.
	/// </summary>
	private Vector3[] vertices = new Vector3[4] { new Vector3( 0, 0, 0), new Vector3( 480, 0, 0), new Vector3( 0, 320, 0), new Vector3( 480, 320, 0) };
	private float[] texCoords = new float[8] { 0, 0, 1, 0, 0, 320, 1, 320 };
	
	private int[] arr = new int[2] {-1, 1} ;
	
	public GameController() {
		initInitialVariables();
		ready();
		reset();
	}
	
	/// <summary>
	/// level is not read. Each call builds a fresh controller, which runs its full initialisation
	/// and then replaces the static gameInstance.
	/// </summary>
	public static GameController CreateGameControllerInstance(int level) {
		gameInstance = new GameController();
		return gameInstance;
	}
	
	public void initInitialVariables() {
		mainCamera = Camera.main;
		
		fps = 25;
		// With fps at 25, step is 0.04 seconds per frame.
		step = 1 / fps;
		width = 480;
			height = 320;
		
		centrifugal = Common.carProperties[Game.currentCar,6];
		offRoadDecel = 0.99f;
		
		skySpeed = 0.001f;
		hillSpeed = 0.002f;
		treeSpeed = 0.003f;
		
		skyOffset = 0;
		hillOffset = (Common.rand.Next(1000)/1000f);
		treeOffset = (Common.rand.Next(1000)/1000f);
		originalBeforeBrakeSpeed = 0;
		background = 0;
		sprites = 0;
		resolution = 0;
	
		roadWidth = 1750;
		segmentLength = 400;
		rumbleLength = 3;
		trackLength = 0;
		lanes = 3;
		
		fieldOfView = 100;
		
		cameraHeight =  (Game.isHomeScreenVisible) ? 850 : 1200;
		cameraDepth = 0;
		drawDistance = 50;
		
		playerXWithCurveOffset = 0;
		playerX = 0;
		curveOffset = 0;
		playerZ = 15;
		
		fogDensity = 5;
		
		position = (Game.isHomeScreenVisible) ? 50000 : 0;
		// Starting speed is a little below maxSpeed. With a car factor of 1, speed =
		// 400/(0.04*2.3) ≈ 4348 and maxSpeed = 400/(0.04*2.2) ≈ 4545, and accel, breaking, decel
		// and the off-road values below all scale from maxSpeed.
		speed = segmentLength/(step*2.3f)*Common.carProperties[Game.currentCar,0];
		maxSpeed = segmentLength/(step*2.2f)*Common.carProperties[Game.currentCar,0];
		accel = maxSpeed/5;
		breaking = -maxSpeed;
        decel = -maxSpeed/10;
        offRoadDecel = -maxSpeed/2;
        offRoadLimit = maxSpeed/3;
        
        totalCars = 200;
        
        currentLapTime = 0;
        lastLapTime = 0;
        hitImpact = 0;

        keyLeft = false;
        keyRight = false;
        keyFaster = false;
        keySlower = false;
        keyHorn = false;
        KeyHornExecuted = true;
        hornCounter = 0;
        
		UtilInst = new Util();
		RenderInst = new RenderHelper();
		
		gameOver = false;
		
		copDistance = 0;
		copDistanceLimit = 6000;
		
		lastYTilt = 0;
		
		coinsCollected = 0;
		coinsLost = 0;
		coinsLeft = 0;
		prevCoinsLeft = 0;
		coinLeftCounter = 0;
		frameCounter = 0;
		ActualMaxSpeed = maxSpeed;
		// On the home screen the cop backing counter is 300 in the tutorial and 0 otherwise. In a
		// normal run it is 200, and a head start below lowers it to 100.
		copBackingCounter = (Game.isHomeScreenVisible) ? ((Game.tutorialOn) ? 300 : 0) : 200;
		copLightCounter1 = 0;
		copLightCounter2 = 3;
		copLightCounter3 = 6;
		
		loopsCompleted = 0;
		fuelEmptyCounter = 0;
		copSteerDirectionCounter = 0;
		copSteerDirection = 0.0f;
		sideCopStuckCounter = 0;
		currentStars = 0;
		currentMiles = position;
		gamePaused = false;
		addAccelerationEffectCounter = 0;
		prevHeroX = 0;
		xCounter = 0;
		xAcceleration = 0;
		xHitImpact = 0;
		gameOverCounter = 0;
		gameOverSteeringPositive = false;
		acceleratorSound = false;
		hornSound = false;
		skidLongSound = 0;
		accelerationCounter = 0;
		heroOutsideCounter = 0;
		heroTiltCounter = 0;
		decelerationCounter = 0;
		curveSkidCounter = 0;
		tutorialCounter = 0;
		coinRotateCounter = 0;
		coinRotatedCounter = 0;
		// A head start is never granted on the home screen or in the tutorial. Otherwise it
		// depends on the current car's headStartSegmentCar entry being positive.
		headStartOn = (Game.isHomeScreenVisible || Game.tutorialOn) ? false : Common.headStartSegmentCar[Game.currentCar] > 0;
		blocksBroken = true;
		distanceOfBlocks = 4000;
		robbersCaught = 0;

		arrestingMaxValue = -600;
		arrestingCompleteCounter = 0;

		pointsScored = 0;
		numberOfCrashes =0;
		multiplierCurrent = 10;
		loopCompletedCounter = 0;
		headStartMessageCounter = 0;
		gameOverType = 0;
		
		// A head start launches the run at full speed and shortens the cop backing counter.
		if (headStartOn) {
			copBackingCounter = 100;
			speed = maxSpeed;
		}
		
		if (Game.tutorialOn) {
			playingTutorial = true;
		} else {
			playingTutorial = false;
		}
		
		numberOfRiverMaps = 0;
		
		// Writes 20 entries, so startEndOfRiverMap must hold at least 20.
		for (int i = 0; i < 20; i++) {
			startEndOfRiverMap[i] = 0;
		}
		
		// Each cloud value gets a random magnitude and a random sign. The Y values fall in
		// -99.9..99.9 in steps of 0.1, and the X values fall in -0.999..0.999.
		offsetYCloud = Common.rand.Next(1000) / 10f * ((Common.rand.Next(2) != 0) ? 1 : -1);
		offsetXCloud = Common.rand.Next(1000) / 1000f * ((Common.rand.Next(2) != 0) ? 1 : -1);
		finalValueXCloud = Common.rand.Next(1000) / 1000f * ((Common.rand.Next(2) != 0) ? 1 : -1);
		finalValueYCloud = Common.rand.Next(1000) / 10f * ((Common.rand.Next(2) != 0) ? 1 : -1);
	}
	
	public void OnFingerMove(float oldLocationX, float oldLocationY, float newLocationX, float newLocationY) {
		// Sliding into the top 125 units turns acceleration on. Moving away does not clear it;
		// only OnFingerUp or OnFingerDown do.
		if (newLocationY < 125) {
			keyFaster = true;
		}
	}
	
	public void OnFingerUp(float locationX, float locationY) {
		
		// Default release deceleration, twice the initial -maxSpeed/10; the brake branch below may
		// replace it.
		decel = -maxSpeed/5;	
		if (keySlower) {
			float decelerationFactor = (-maxSpeed-breaking)/maxSpeed;
			if (decelerationFactor < 5 && decelerationFactor != 0) {
				// Runs only when a brake was held. With breaking at -maxSpeed, decelerationFactor
				// is 0 and this is skipped, so it applies only when breaking has been changed
				// elsewhere. decel becomes positive when speed fell below originalBeforeBrakeSpeed,
				// and OnFingerDown then adds it to accel.
				decel = maxSpeed*(originalBeforeBrakeSpeed-speed)*100/(-maxSpeed-breaking);
				speed += maxSpeed*(originalBeforeBrakeSpeed-speed)/(2*(-maxSpeed-breaking));
			}
		}
		
		// Restores the stock accel and brake values and leaves a short acceleration tail of 3
		// after release.
		accel = maxSpeed/5;
		breaking = -maxSpeed;
		keyFaster = false;
		keySlower = false;
		accelerationCounter = 3;
	}
	
	public void OnFingerDown(float locationX, float locationY) {
		keyFaster = false;
		keySlower = false;
		keyHorn = false;
		// A positive decel left by OnFingerUp is folded into this press's acceleration, and decel
		// is then reset to its default.
		if (decel > 0) {
			accel = maxSpeed/5+decel;
		} else {
			accel = maxSpeed/5;
		}
		breaking = -maxSpeed;
		decel = -maxSpeed/5;

		// Tutorial steps waiting at 120 or 150 advance on any touch. Those at 70 and 90 advance
		// only on an accelerator or horn touch below.
		if (Game.tutorialOn) {
			if (tutorialCounter == 120) {
				tutorialCounter = 140;
			} else if (tutorialCounter == 150) {
				tutorialCounter = 151;
			}
		} 
		
		if (locationY < 125) {
			acceleratorSound = true;
			keyFaster = true;
			// The effect counter is rearmed only once it has run out, so repeated taps don't
			// restart it.
			if (addAccelerationEffectCounter <= 0) {
				addAccelerationEffectCounter = 11;
			}
			accelerationCounter = 7;
			// The speed at the moment of pressing is the value OnFingerUp compares against.
			originalBeforeBrakeSpeed = speed;
			
			if (Game.tutorialOn && tutorialCounter == 70) {
				tutorialCounter = 71;
			}
			
		} else {
			// Touches at y 125 or more sound the horn for a hornCounter of 20 instead of
			// accelerating.
			keyHorn = true;
			hornCounter = 20;
			hornSound = true;
			
			if (Game.tutorialOn && tutorialCounter == 90) {
				tutorialCounter = 91;
			}
			
		}
		
	}
	
	public void OnYTilt(float tilt)
	{
		// Tilt is ignored while xCounter runs, after game over and while paused, and lastYTilt
		// keeps its old value during that time.
		if (xCounter > 0 || gameOver || gamePaused) {
			return;
		}
		
		// Exponential smoothing gives the new reading a weight of 0.6, and the result is clamped
		// to -1..1. From rest, a steady tilt of 0.1 gives 0.06, inside the ±0.07 dead zone, then
		// 0.084 on the next call, which sets keyRight.
		lastYTilt = tilt*0.6f + 0.4f*lastYTilt;
		if (lastYTilt > 1.0f) {
			lastYTilt = 1.0f;
		}
		if (lastYTilt < -1.0f) {
			lastYTilt = -1.0f;
		}
		
		// Each side clears the other's flag, so a swing from left to right never leaves both set.
		if (lastYTilt < -0.07) {
			keyLeft = true;
			keyRight = false;
		} else if (lastYTilt > 0.07) {
			keyRight = true;
			keyLeft = false;
		} else {
			keyLeft = false;
			keyRight = false;
		}
	}
	
	public void destroy() {
		// Because i-- and i++ cancel, i stays 0, and each pass removes the first element until the
		// list is empty.
		for (int i=0; i<playerEffectsList.Count; i--, i++) {
			playerEffectsList.RemoveAt(i);
		}
		
		for (int i=0; i<initialBlocksList.Count; i--, i++) {
			initialBlocksList.RemoveAt(i);
		}
		
		// The same fixed-index loop clears each segment's inner lists and then removes the
		// segment. Segments are removed only while segmentCount is above zero.
		for (int m=0; m<segmentCount && m<segments.Count; m--, m++) {
			SegmentType segment = segments[m];
			for (int i=0; i<segment.initialBlocksList.Count; i--, i++) {
				segment.initialBlocksList.RemoveAt(i);
			}
			for (int i=0; i<segment.effectsList.Count; i--, i++) {
				segment.effectsList.RemoveAt(i);
			}
			for (int i=0; i<segment.sprites.Count; i--, i++) {
				segment.sprites.RemoveAt(i);
			}
			// The segment's cars reference is dropped rather than emptied.
			segment.cars = null;
			for (int i=0; i<segment.coins.Count; i--, i++) {
				segment.coins.RemoveAt(i);
			}
			segments.RemoveAt(m);
		}	
		
		// initInitialVariables is where new helper instances are created.
		if (UtilInst != null) {
			UtilInst = null;
		}
		
		if (RenderInst != null) {
			RenderInst = null;
		}
	}
	
	/// <summary>
	/// A static toggle, so a second call resumes play; OnYTilt ignores input while paused.
	/// </summary>
	public static void pause() {
		gamePaused = !gamePaused;
	}
	
}
