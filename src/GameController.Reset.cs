using System;

public partial class GameController
{
	/// <summary>
	/// What the projection needs before the road exists: the camera depth for the field of view,
	/// how far ahead of the camera the player sits, and the scale of the screen.
	/// </summary>
	public void ready()
	{
		cameraDepth = (float)(1 / Math.Tan((fieldOfView / 2) * Math.PI / 180));
		playerZ = cameraHeight * cameraDepth;
		resolution = height / 480;
	}

	/// <summary>Builds the road for the current Game settings.</summary>
	public void reset()
	{
		resetRoad();
	}

	/// <summary>
	/// Lines the whole road with scenery stretches, one after another. On a run's road it adds the
	/// fuel coins, a banner at each star flag and, unless this is the tutorial, the road blocks
	/// just ahead of the start.
	/// </summary>
	public void resetSprites()
	{
		trackLength = segmentCount * segmentLength;
		numberOfRiverMaps = 0;

		int start = 0;
		while (segmentCount - start >= 100)
		{
			int length = Math.Min(100 + Common.rand.Next(150), segmentCount - start);
			// A piece too short for a stretch of its own joins the last one.
			if (segmentCount - start - length < 100)
			{
				length = segmentCount - start;
			}
			// Row 0 of globalColors is the road's own colours and row 1 the river's.
			int sceneType = 2 + Common.rand.Next(6);
			switch (Common.rand.Next(5))
			{
				case 0:
					BrickWall(sceneType, Common.TYPE_TREE_1, Common.TYPE_TREE_2, Common.TYPE_TREE_3, start, length);
					break;
				case 1:
					OfficeArea(sceneType, Common.TYPE_TREE_1, Common.TYPE_TREE_4, start, length);
					break;
				case 2:
					ResidentalArea(sceneType, Common.TYPE_TREE_2, Common.TYPE_TREE_3, Common.TYPE_TREE_4, start, length);
					break;
				case 3:
					forest(sceneType, Common.TYPE_TREE_1, Common.TYPE_TREE_3, start, length);
					break;
				default:
					if (numberOfRiverMaps < startEndOfRiverMap.Length / 2)
					{
						startEndOfRiverMap[numberOfRiverMaps * 2] = start;
						startEndOfRiverMap[numberOfRiverMaps * 2 + 1] = start + length;
						numberOfRiverMaps++;
					}
					river(1, Common.TYPE_TREE_2, start, length);
					break;
			}
			start += length;
		}

		if (Game.isHomeScreenVisible)
		{
			return;
		}

		// A group of five coins in one lane every 40 segments gives a coin every 8 segments, more
		// than any car burns. The tutorial's first coins come in the middle lane after its horn
		// lesson at segment 72, so that its coin lesson follows.
		float coinSize = 60;
		int firstCoin = Game.tutorialOn ? 80 : 20;
		for (int n = firstCoin; n + 5 <= segmentCount; n += 40)
		{
			int lane = (n == firstCoin && Game.tutorialOn) ? (int)lanes / 2 : Common.rand.Next((int)lanes);
			float offset = (2 * lane - (lanes - 1)) / lanes;
			for (int i = 0; i < 5; i++)
			{
				addCoin(n + i, 0, offset, coinSize, coinSize);
			}
		}

		for (int i = 0; i < Common.MAX_FLAGS_PER_MAP; i++)
		{
			int n = Common.flagsDistances[Game.currentMap, i];
			BannerSprites banner = addBanner(n);
			banner.type = 2;
			banner.starNumber = n / Common.SEGMENTSPERMILE;
			SegmentType segment = segments[n % segmentCount];
			if (!segment.banner1Exist)
			{
				segment.banner1 = banner;
				segment.banner1Exist = true;
			}
			else
			{
				segment.banner2 = banner;
				segment.banner2Exist = true;
			}
		}

		if (!Game.tutorialOn)
		{
			for (int i = 0; i < 4; i++)
			{
				addInitialBlock(0, 0, -0.6f + 0.4f * i, 100, 60, 0, distanceOfBlocks);
			}
			blocksBroken = false;
		}
	}

	/// <summary>
	/// Fills cars: the convicts first, ahead of the player, then police and traffic along the
	/// track, each slower than the player's top speed and linked into its segment's list.
	/// </summary>
	public void resetCars()
	{
		cars.Clear();
		if (!Game.isHomeScreenVisible)
		{
			int convicts = (Common.currentMode == MODE.CRUISE) ? Common.NUMBEROFCONVICTSINENDLESS : 3;
			// With a head start the chase begins where the head start ends. In the tutorial the
			// first convict waits just past its last lesson, at segment 108.
			float chaseStart = position + playerZ + (headStartOn ? Common.headStartSegmentCar[Game.currentCar] * segmentLength : 0);
			float firstConvict = Game.tutorialOn ? 115 * segmentLength : chaseStart + 10000;
			for (int i = 0; i < convicts; i++)
			{
				addCar(0, firstConvict + 6000 * i, Common.rand.Next(100) / 100f - 0.5f, maxSpeed * (0.7f + 0.05f * i));
			}
		}

		// Traffic keeps left of 0.2 on the home screen, where the menu covers the right. In the
		// tutorial the first car waits in the middle lane, in reach of its horn lesson at segment
		// 72.
		float right = Game.isHomeScreenVisible ? 0.2f : 0.7f;
		bool tutorialRun = Game.tutorialOn && !Game.isHomeScreenVisible;
		int firstTraffic = tutorialRun ? 76 : 30;
		for (int n = firstTraffic; n < segmentCount; n += 30 + Common.rand.Next(30))
		{
			bool hornLesson = tutorialRun && n == firstTraffic;
			int type = hornLesson ? 2 : (Common.rand.Next(5) == 0) ? 1 : 2 + Common.rand.Next(2);
			float offset = hornLesson ? 0 : -0.7f + Common.rand.Next(100) / 100f * (right + 0.7f);
			addCar(type, n * segmentLength, offset, maxSpeed * (0.25f + Common.rand.Next(25) / 100f));
		}
		totalCars = cars.Count;
	}

	private void addCar(int type, float z, float offset, float carSpeed)
	{
		OtherCars car = new OtherCars();
		car.type = type;
		car.z = UtilInst.increase(z, 0, trackLength);
		car.offset = offset;
		car.speedCar = carSpeed;
		car.actualSpeed = carSpeed;
		car.healthFactor = 100;
		car.percent = UtilInst.percentRemaining(car.z, segmentLength);
		SegmentType segment = findSegment(car.z);
		car.segmentIndex = segment.index;
		if (segment.cars != null)
		{
			segment.cars.prevCarExist = true;
			segment.cars.prevOtherCar = car;
			car.nextOtherCar = segment.cars;
			car.nextCarExist = true;
		}
		segment.cars = car;
		cars.Add(car);
	}
}
