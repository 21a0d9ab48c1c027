/*
 * Advances one frame of the driving game: tutorial pauses, the game-over wind-down, then player
 * speed and track position, lateral drift, coin pickups, collisions with other cars, skid and dust
 * effects, parallax scrolling, lap time and the remaining-coin budget. Most of the work reads and
 * writes fields shared with the rest of the partial class (position, speed, playerX,
 * playerXWithCurveOffset and many frame counters), so the order of steps matters. The player's
 * lateral position is rebuilt and clamped once before the collision checks and again after them,
 * because those checks push playerXWithCurveOffset around. While the head-start condition holds,
 * other cars are frozen and coin and collision checks are skipped. When coinsLeft reaches zero the
 * method sets gameOver, and later calls run only the wind-down branch until the game-over screen
 * is shown.
 */
using UnityEngine;
using System;
using System.Timers;



public partial class GameController
{

	public void update(float dt){

		// Set once the player passes distanceOfBlocks by more than 100 units; nothing here clears
		// it again.
		if(position > distanceOfBlocks + 100)
		{
			blocksBroken = true;
		}


		//tutorial logic
		if(Game.tutorialOn && !gameOver)
		{
			// Reaching segment 72 jumps a counter still below 90 straight to the pause value 90,
			// so that prompt shows even if the earlier steps were missed.
			if(tutorialCounter <90)
			{
				if(findSegment(position+playerZ).index >= 72)
				{
					tutorialCounter = 90;
				}
			}

			// Likewise, reaching segment 108 jumps any value below 150 to the pause value 150.
			if(tutorialCounter <150)
			{
				if(findSegment(position+playerZ).index >= 108)
				{
					tutorialCounter = 150;
				}
			}

			// At these four values the rest of the frame is skipped, so position, speed and
			// collisions stay frozen while that tutorial step is shown. A coin pickup below 100
			// sets 120.
			if(tutorialCounter ==70||tutorialCounter==90||tutorialCounter == 120||tutorialCounter == 150)
			{
				return;
			}

			// Counts frames up to the first pause at 70; values from 71 upward are only changed by
			// the jumps above and the coin pickup.
			if(tutorialCounter<70)
			{
				tutorialCounter++;
			}

		}


		// Wind-down after game over: gameOverCounter runs up one per frame and stops at 520. A
		// coin-out game over starts it at 470, so the screen appears 50 frames later.
		if(gameOver==true && gameOverCounter<520)
		{
      
			// Other cars keep driving only during the first 300 frames, so a coin-out start at 470
			// skips this.
			if(gameOverCounter <300)
			{
				updateCarsGameOver(dt,findSegment(position + playerZ),(float)(SPRITES_PLAYER_STRAIGHT_w * SPRITES_SCALE));
			}
			

			gameOverCounter++;

			// Fires on exactly one frame: stores the score, keeps the best robbersCaught per mode
			// and shows the game-over screen.
			if(gameOverCounter == 520)
			{
				float[] leaderboardScores = {pointsScored,robbersCaught};

				Game.currentScore = (int)pointsScored;
				if(Common.starsCollected[Common.currentMode] < robbersCaught)
				{
					Common.starsCollected[Common.currentMode] = robbersCaught;
				}


				RenderingEngine.rdrEngine.showGameOver();

				if(Common.currentMode != MODE.CRUISE)
				{
					starsEarned = robbersCaught;
					Common.counterStampMission = 1;

				}

			}


			// Every second frame until 470, two marks are dropped 600 units ahead of the first car
			// in the list. The second mark sits 0.1 to the left when the car's steer is zero or
			// positive, and 0.1 to the right when it is negative.
			if(cars.Count > 0 && gameOverCounter < 470 && gameOverCounter%2==0)
			{
				OtherCars c = cars[0];
				
				SegmentType segmentAhead = findSegment(c.z + 600);
				        

        
				bool flag = true;

				if(c.steer < 0)
				{
					flag = false;
				}
        
				if(flag == true)
				{
					addSegmentEffect(segmentAhead.index, 3, c.offset, 60f, 70f, 11,c.z + 600);
					addSegmentEffect(segmentAhead.index, 3, c.offset - 0.1f, 60f, 70f, 11,c.z + 600);
				}
				else
				{
					addSegmentEffect(segmentAhead.index, 3, c.offset, 60f, 60f, 11,c.z + 600);
					addSegmentEffect(segmentAhead.index, 3, c.offset + 0.1f, 60f, 70f, 11,c.z + 600);
				}
			}
		}

		// Game over and pause both stop here, after the wind-down, so no movement, scoring or
		// collision runs in either state.
		if((gameOver == true || gamePaused == true))
		{
			return;
		}



		// Score grows every frame by a tenth of the multiplier, for example a multiplier of 20
		// adds 2 points per frame.
		pointsScored += multiplierCurrent/10.0f;
		if(Game.isHomeScreenVisible==false)
		{
			frameCounter++;
			// maxSpeed climbs with frames played and is capped at 1.5 times ActualMaxSpeed. With
			// ActualMaxSpeed 100 the cap of 150 is reached at frameCounter 150.
			maxSpeed = ActualMaxSpeed + frameCounter/3;

			if(maxSpeed > ActualMaxSpeed*1.5f)
			{
				maxSpeed = ActualMaxSpeed*1.5f;
			}

			// The view widens by 0.5 per frame up to 125 while the cop is within 2000 and narrows
			// back to 100 beyond 2500. Between those distances it is left as it is.
			if(copDistance < 2000 )
			{
				if(fieldOfView < 125)
				{
					fieldOfView+=0.5f;
				}
			}else if(copDistance > 2500 && fieldOfView > 100)
			{
				fieldOfView-=0.5f;
			}

			if(fieldOfView > 125)
			{
				fieldOfView = 125;
			}
		}




		SegmentType segment = findSegment(position+playerZ);
		float playerW = (float)(SPRITES_PLAYER_STRAIGHT_w * SPRITES_SCALE);

		// Fraction of top speed, capped at 1, used to scale steering, centrifugal drift and hit
		// impacts.
		float mediaSpeed = speed / maxSpeed;

		if(mediaSpeed>1)
		{
			mediaSpeed = 1;
		}
		float dtHero = dt * 2 * mediaSpeed; 

		// startPosition feeds the parallax step and lap detection below; prevHeroX feeds
		// correctYHeight in the collision checks.
		float startPosition = position;
		prevHeroX = playerX;

		// During a head start on the first lap, up to the car's head-start segment, the other cars
		// are not moved.
		if(!(headStartOn==true && Common.headStartSegmentCar[Game.currentCar] > segment.index && loopsCompleted==0))
		{
			updateCars(dt,segment,playerW);
		}



		// On the home screen the other cars still move, but the player does not.
		if(Game.isHomeScreenVisible==true)
		{
			return;
		}

		// One-shot sound requests: each flag plays its sound once and is cleared.
		if(acceleratorSound==true)
		{
			AudioManager.instance.accelaration.Play();
			acceleratorSound = false;
		}
		if(hornSound==true)
		{
			AudioManager.instance.horn.Play();
			hornSound = false;
		}


		// Normal movement adds dt * speed, with trackLength passed as the limit. The loop check
		// below relies on the segment index coming back to 0.
		if(!(headStartOn==true && Common.headStartSegmentCar[Game.currentCar] > segment.index && loopsCompleted==0))
		{
			position = UtilInst.increase(position, dt * speed, trackLength);
		}
		else
		{
			// More than 200 segments before the head-start target, the car jumps a fixed step of
			// headStartSegmentCar * segmentLength / 80 per frame, with no dt scaling.
			if((Common.headStartSegmentCar[Game.currentCar] - 200) > segment.index)
			{
				position = UtilInst.increase(position,  Common.headStartSegmentCar[Game.currentCar] * segmentLength/80.0f , trackLength);
			}else
			{
				// In the last 200 segments the step blends linearly from the fixed step to
				// maxSpeed * dt. With a fixed step of 2000, maxSpeed * dt of 100 and 100 segments
				// left, it moves 2000 + (100 - 2000) * 0.5 = 1050.
				float segmentsLeft = Common.headStartSegmentCar[Game.currentCar] - segment.index;
				float speedHeroOld = ((Common.headStartSegmentCar[Game.currentCar] * segmentLength/80.0f ) + (((maxSpeed * dt) - (Common.headStartSegmentCar[Game.currentCar] * segmentLength/80.0f)) * (200-segmentsLeft)/200.0f));
				position = UtilInst.increase(position,  speedHeroOld , trackLength);
			}
		}

		SegmentType segmentAfter = findSegment(position+playerZ);

		// A lap counts when the looked-up segment changes to index 0. The counter of 100 frames
		// blocks a second count while the index lingers near 0.
		if(segmentAfter.index == 0 && segmentAfter.index != segment.index && loopCompletedCounter <= 0)
		{
			loopsCompleted++;
			loopCompletedCounter = 100;

		}

		// Counts down toward zero; a negative value is reset to 0.
		if(loopCompletedCounter < 0)
		{
			loopCompletedCounter = 0;
		}else if(loopCompletedCounter > 0) {
			loopCompletedCounter --;
		}

		// Right after a lap is counted, position has not yet wrapped while the segment under the
		// player already has, so one track length is left out. Without this, currentMiles would
		// jump by a whole lap for those frames.
		if(position > segmentAfter.index * segmentLength && loopsCompleted > 0)
		{
			currentMiles = (float)(position + (loopsCompleted-1)*trackLength)/(Common.SEGMENTSPERMILE*segmentLength);
		}else
		{
			currentMiles = (float)(position + loopsCompleted*trackLength)/(Common.SEGMENTSPERMILE*segmentLength);
		}

		// Starts from currentStars so flags already passed are not checked again, and stops at the
		// first flag still ahead.
		for(int i = currentStars; i < Common.MAX_FLAGS_PER_MAP; i ++)
		{
			if((Common.flagsDistances[Game.currentMap,i]/Common.SEGMENTSPERMILE) > currentMiles)
			{
				break;
			}else
			{
				currentStars = i + 1;
			}
		}


		if(speed > 0)
		{
			// Tilt steering applies only while moving and is scaled by the speed fraction.
			playerXWithCurveOffset += lastYTilt*mediaSpeed/15f;
		}

		// Curves push the car outward in proportion to the square of the speed fraction, so at
		// half speed the push is a quarter.
		playerXWithCurveOffset -= (mediaSpeed*mediaSpeed) * segment.curve * centrifugal/36.0f;


		// After a side hit, xCounter frames of extra sideways push follow, and hitImpact is scaled
		// by 1 + (20 - xCounter) / 20. Going from 10 to 9 gives a factor of 1.55.
		if(xCounter > 0)
		{
			playerXWithCurveOffset += xAcceleration * xCounter * 0.6f / 10f;
			xCounter --;
			hitImpact = (int)(xHitImpact*(1+((20.0f-xCounter)/20.0f)));
		}

		// Both the combined lateral position and its steering part are clamped to ±0.8.
		playerX = playerXWithCurveOffset + curveOffset;

		playerX = UtilInst.limit(playerX,-0.8f,0.8f);
		playerXWithCurveOffset = UtilInst.limit(playerXWithCurveOffset,-0.8f,0.8f);

		// hero speed regulator

		if(keyFaster)
		{
			// On the road (|playerX| < 0.72) accel is held between maxSpeed/5 and 15 * maxSpeed.
			// Off the road the throttle can only creep the car up to maxSpeed/3.5.
			if(playerX > -0.72 && playerX < 0.72)
			{
				accel = UtilInst.limit(accel,maxSpeed/5,maxSpeed*15);
				speed = UtilInst.accelerate(speed,accel,dt*5);
			}else if(speed < maxSpeed / 3.5)
			{
				speed = UtilInst.accelerate(speed,maxSpeed/10,dt);
				speed = UtilInst.limit(speed,0,maxSpeed / 3.5f);
			}
		}
		else if(keySlower)
		{
			// Braking force builds up each frame, clamped between -20 * maxSpeed and -maxSpeed, so
			// holding the brake slows the car harder over time.
			breaking = UtilInst.accelerate(breaking,-maxSpeed,dt*10);
			breaking = UtilInst.limit(breaking,-maxSpeed*20,-maxSpeed);
			speed = UtilInst.accelerate(speed,breaking,dt);
		}
		else if(playerX > -0.72 && playerX < 0.72)
		{
			// Coasting on the road slows the car, but never below a quarter of maxSpeed.
			speed = UtilInst.accelerate(speed,-decel,dt*20);
			speed = UtilInst.limit(speed,maxSpeed/4,maxSpeed);
		}

		if(heroTiltCounter > 0)
		{
			heroTiltCounter--;
		}

		if(heroOutsideCounter > 0)
		{
			heroOutsideCounter--;
		}

		// Off the road, decelerationCounter jumps to 7 if it was below 4, and speed drops in
		// proportion to speed / maxSpeed. The brake sound plays at full speed at most once every
		// 10 frames.
		if(playerX < -0.72 || playerX > 0.72)
		{
			if(decelerationCounter < 4)
			{
				decelerationCounter = 7;
			}

			if(speed >= maxSpeed && heroOutsideCounter <= 0)
			{
				AudioManager.instance.brakes.pitch = 0.9f + Common.rand.Next(10)/10.0f;
				AudioManager.instance.brakes.Play();
				heroOutsideCounter = 10;
			}
			speed = UtilInst.accelerate(speed,offRoadDecel * speed / maxSpeed,dt);
		}else
		{
			// Back on the road, a counter of 4 or 5 becomes 3, 6 becomes 2 and 7 becomes 1.
			if(decelerationCounter >=4)
			{
				if(decelerationCounter <=5)
				{
					decelerationCounter = 3;
				}else{
					decelerationCounter = 3 -(decelerationCounter - 5);
				}
			}
		}


		// Hit and pickup tolerance widens with curve, tilt and distance from centre. With no curve
		// or tilt and playerX 0.5, it is 0.05.
		float extraDistance2 = 0.165f * (segment.curve/10 + lastYTilt / 0.9f);
		if(extraDistance2 < 0)
		{
			extraDistance2 *= -1;
		}

		extraDistance2 += 0.1f*(playerX>0?playerX:-playerX);

		if(!(headStartOn==true && Common.headStartSegmentCar[Game.currentCar] > segment.index && loopsCompleted==0))
		{
			// Only one coin per segment is taken per frame, because of the break. Its sideways
			// tolerance is 0.8 plus ten times extraDistance2.
			foreach (CoinSprites c in segment.coins)
			{
				float coinWidth = c.width * SPRITES_SCALE; 
				if( UtilInst.overlap(playerX,playerW,c.offset,coinWidth,0.8f + extraDistance2*10) )
				{
					if(c.destroyed == false && c.consumed == 0)
					{
						c.destroyed = true;
						c.consumed = 10;
						// Starts the 30-frame coin spin only when no spin is already running.
						if(coinRotateCounter <= 0)
						{
							coinRotateCounter = 30;
						}
						coinsCollected++;

						if(Game.tutorialOn && tutorialCounter < 100)
						{
							tutorialCounter = 120;
						}

						// Coins less than 200 ms apart chain: each one raises the coin pitch by
						// 0.1. A longer gap resets the chain.
						DateTime dt2 = DateTime.Now;

						if(dt2 > counterLastCoin)
						{
							multiplierCoin = 0;
						}else
						{
							multiplierCoin++;
						}

						counterLastCoin = dt2.AddMilliseconds(200);

						// When freeCoinSoundIndex returns -1 the coin is still counted, but no
						// sound plays.
						int freeSoundIndex = AudioManager.instance.freeCoinSoundIndex();
						if(freeSoundIndex != -1)
						{
							AudioManager.instance.coin[freeSoundIndex].pitch = 0.7f + multiplierCoin/10.0f;
							AudioManager.instance.coin[freeSoundIndex].Play();
						}
						pointsScored += 10 * multiplierCurrent/10.0f;
						break;
					}
				}
			}
		}

		// Next segment ahead, using the modulo to wrap to segment 0 at the end of the track.
		SegmentType currentSegs = segments[(segment.index+1)%segmentCount];

		if(!(headStartOn==true && Common.headStartSegmentCar[Game.currentCar] > segment.index && loopsCompleted==0))
		{
			// Cars in a segment form a chain through nextOtherCar, ended by nextCarExist. Only the
			// first car hit is handled each frame.
			OtherCars c = currentSegs.cars;
			while(c != null)
			{
				float carWidth;
				// Sideways tolerance per car: type 1 uses column 10 of the player's car
				// properties; other types use half of column 9.
				carWidth = 0.5f * Common.carProperties[Game.currentCar, 9]; //other cars size
				if(c.type == 1)
				{
					carWidth = Common.carProperties[Game.currentCar, 10];
				}
				float carW = otherCarSizes[c.type,0] * SPRITES_SCALE;// width of the other car image

				// Rear-end checks apply only when the player is faster than the car and the car is
				// within column 8 of the player's car properties ahead.
				if(c.z - position -playerZ <= Common.carProperties[Game.currentCar, 8] )
				{ //cars further ahead than this are skipped.
					if(speed > c.speedCar )
					{
						if(UtilInst.overlap(playerX,playerW,c.offset,carW,carWidth + extraDistance2))
						{
							// A non-zero type stops the player dead and sets position 1.5 *
							// playerZ behind the car. Type 0 cars instead lose 35 health, and at
							// zero they record which side they were hit from.
							if(c.type != 0)
							{
								speed = 0;
								position = UtilInst.increase(c.z, - playerZ * 1.5f, trackLength);
								AudioManager.instance.brakes.pitch = 0.9f + Common.rand.Next(10)/10.0f;
								AudioManager.instance.brakes.Play();

							}else
							{
								c.healthFactor -= 35;

								if(c.healthFactor <= 0)
								{
									c.healthFactor = 0;
									c.directionAfterHit = playerX >= c.offset;
								}
							}

							AudioManager.instance.crash_front.pitch = 0.9f + Common.rand.Next(10)/10.0f;
							AudioManager.instance.crash_front.Play();

							// Impacts are opposite in sign and scale with the sideways gap. A 0.2
							// gap at full speed gives (int)(0.2 * 42) = 8.
							c.hitImpact = (int)((c.offset - playerX) * 42f * mediaSpeed);
							hitImpact = (int)((playerX - c.offset) * 42f * (mediaSpeed));

							xHitImpact = -hitImpact;

							// Type 0 cars end up at 1.5 * 0.8 = 1.2 times their speed; others get
							// the full 1.5 times.
							c.speedCar *= 1.5f;

							if(c.type == 0)
							{
								c.speedCar *= 0.8f;
							}

							break;
						}
					}
				}
				if(!c.nextCarExist)
				{
					break;
				}
				c = c.nextOtherCar;
			}
		}

		if(!(headStartOn==true && Common.headStartSegmentCar[Game.currentCar] > segment.index && loopsCompleted==0))
		{
			// Same pickup test as the current segment, for coins one segment ahead.
			foreach (CoinSprites c in currentSegs.coins)
			{
				float coinWidth = c.width * SPRITES_SCALE; 
				if( UtilInst.overlap(playerX,playerW,c.offset,coinWidth,0.8f +extraDistance2 * 10) )
				{
					if(c.destroyed == false && c.consumed == 0)
					{
						c.destroyed = true;
						c.consumed = 10;
						if(coinRotateCounter <= 0)
						{
							coinRotateCounter = 30;
						}
						coinsCollected++;

						if(Game.tutorialOn && tutorialCounter < 100)
						{
							tutorialCounter = 120;
						}

						DateTime dt2 = DateTime.Now;

						if(dt2 > counterLastCoin)
						{
							multiplierCoin = 0;
						}else
						{
							multiplierCoin++;
						}

						counterLastCoin = dt2.AddMilliseconds(200);

						int freeSoundIndex = AudioManager.instance.freeCoinSoundIndex();
						if(freeSoundIndex != -1)
						{
							AudioManager.instance.coin[freeSoundIndex].pitch = 0.7f + multiplierCoin/10.0f;
							AudioManager.instance.coin[freeSoundIndex].Play();
						}
						break;
					}
				}
			}
		}
		//next next segment sprite (for duplication of sprites when 2 cars come one after the other)
		currentSegs = segments[(segment.index+2)%segmentCount];

		// Same rear-end test two segments ahead. Here a non-zero type also costs 5 coins, the
		// crash is counted and impacts use a factor of 46.
		if(!(headStartOn==true && Common.headStartSegmentCar[Game.currentCar] > segment.index && loopsCompleted==0))
		{
			OtherCars c = currentSegs.cars;
			while(c != null)
			{
				float carWidth;
				carWidth = 0.5f * Common.carProperties[Game.currentCar, 9]; //other cars size
				if(c.type == 1)
				{
					carWidth = Common.carProperties[Game.currentCar, 10];
				}
				float carW = otherCarSizes[c.type,0] * SPRITES_SCALE;// width of the other car image

				if(c.z - position -playerZ <= Common.carProperties[Game.currentCar, 8] )
				{ //cars further ahead than this are skipped.
					if(speed > c.speedCar )
					{
						if(UtilInst.overlap(playerX,playerW,c.offset,carW,carWidth + extraDistance2))
						{
							if(c.type != 0)
							{
								speed = 0;
								position = UtilInst.increase(c.z, - playerZ * 1.5f, trackLength);
								AudioManager.instance.brakes.pitch = 0.9f + Common.rand.Next(10)/10.0f;
								AudioManager.instance.brakes.Play();

								coinsCollected -= 5;

							}
							else
							{
								c.healthFactor -= 35;

								if(c.healthFactor <= 0)
								{
									c.healthFactor = 0;
									c.directionAfterHit = playerX >= c.offset;
								}
							}

							AudioManager.instance.crash_front.pitch = 0.9f + Common.rand.Next(10)/10.0f;
							AudioManager.instance.crash_front.Play();

							numberOfCrashes++;

							c.hitImpact = (int)((c.offset - playerX) * 46f * mediaSpeed);
							hitImpact = (int)((playerX - c.offset) * 46f * (mediaSpeed));

							xHitImpact = -hitImpact;

							c.speedCar *= 1.5f;

							break;
						}
					}
				}
				if(!c.nextCarExist)
				{
					break;
				}
				c = c.nextOtherCar;
			}
		}


		// Side contact in the player's own segment. Cars more than column 8 behind or more than
		// 200 ahead of the player are skipped.
		if(!(headStartOn==true && Common.headStartSegmentCar[Game.currentCar] > segment.index && loopsCompleted==0)){
			OtherCars c = segment.cars;
			if(c!=null){
				while(1==1)
				{
					float cw2 = 0.5f * Common.carProperties[Game.currentCar, 9];

					if(c.type == 1)
					{
						cw2 = Common.carProperties[Game.currentCar, 10];
					}

					float carWidth = otherCarSizes[c.type,0] * SPRITES_SCALE;// width of the other car image
					float otherCarPosition = position+playerZ - c.z;// distance of other car from player image

					// This frame's sideways movement of the car and the player, times ten, as a
					// magnitude of at least 0.8. A combined movement of 0.1 gives 1.0.
					float correctYHeight = c.offset - c.prevCarX + (playerX - prevHeroX);
					correctYHeight = correctYHeight*10;

					if(correctYHeight < 0)
					{
						correctYHeight *= -1;
					}

					if(correctYHeight < 0.8f)
					{
						correctYHeight = 0.8f;
					}
					if(otherCarPosition > Common.carProperties[Game.currentCar, 8] || otherCarPosition < -200)
					{
						if(!c.nextCarExist)
						{
							break;
						}else c = c.nextOtherCar;
						continue;
					}




					// Type 0 cars are sideswiped whatever the speeds, with a tolerance 0.1
					// tighter. A car more than 150 ahead also pulls the player back to c.z -
					// playerZ.
					if(c.type == 0)
					{
						if(UtilInst.overlap(playerX,playerW,c.offset,carWidth, cw2 -0.1f + extraDistance2))
						{
							if(otherCarPosition < -150)
							{
								position = UtilInst.increase(c.z, - playerZ, trackLength);
							}
							c.hitImpact = (int)((c.offset - playerX) * 10f * mediaSpeed*correctYHeight);
							hitImpact = (int)((playerX - c.offset) * 42f * (correctYHeight));

							xHitImpact = -hitImpact;
							// Sets up the drift applied at the xCounter step above. With
							// correctYHeight 0.8 this gives 18 frames at ±0.043, away from the
							// car.
							xCounter = (int)(10+10*correctYHeight);

							AudioManager.instance.skid_long.Play();
							if(c.offset > playerX)
							{
								playerXWithCurveOffset -= 0.05f * correctYHeight;
								xAcceleration = -0.015f- 0.035f * correctYHeight;
							}else
							{
								playerXWithCurveOffset += 0.05f * correctYHeight;
                xAcceleration = 0.015f + 0.035f * correctYHeight;
							}


							lastYTilt = 0;
							speed *= 0.9f;

							// The car is shoved the other way only when it is no more than 150
							// ahead.
							if(c.type == 0 && otherCarPosition > -150)
							{
								if(c.offset > playerX)
								{
									c.offset += 0.1f * correctYHeight;
								}else
								{
									c.offset -= 0.1f * correctYHeight;
								}
							}

							c.healthFactor = 0;
							c.directionAfterHit = playerX >= c.offset;
							AudioManager.instance.crash_front.pitch = 0.9f + Common.rand.Next(10)/10.0f;
							AudioManager.instance.crash_front.Play();

							break;
						}
					}else if(speed < c.speedCar)
					{


						// Other cars count here only when they are faster than the player, so they
						// hit from behind. That stops the player, places it at the car's z minus
						// playerZ and pushes it 0.15 sideways away.
						if(UtilInst.overlap(playerX,playerW,c.offset,carWidth, cw2 + extraDistance2))
						{
							if(c.type != 0 || otherCarPosition < -150)
							{
								speed = 0;
								position = UtilInst.increase(c.z, - playerZ, trackLength);
								AudioManager.instance.brakes.pitch = 0.9f + Common.rand.Next(10)/10.0f;
								AudioManager.instance.brakes.Play();
							}
              
							c.hitImpact = (int)((c.offset - playerX) * 42f * mediaSpeed);
							hitImpact = (int)((playerX - c.offset) * 46f * (mediaSpeed));
							if (c.offset > playerX)
							{
								playerXWithCurveOffset -= 0.15f;
							}
							else
							{
								playerXWithCurveOffset += 0.15f;
							}
							c.speedCar *= 1.2f;
							AudioManager.instance.crash_front.pitch = 0.9f + Common.rand.Next(10)/10.0f;
							AudioManager.instance.crash_front.Play();

							if(c.type == 0 && otherCarPosition > -150)
							{
								c.speedCar *=0.6f;
								if(c.offset > playerX)
								{
									c.offset += 0.15f;
								}else
								{
									c.offset -= 0.15f;
								}
							}


							break;
						}
					}
					if(!c.nextCarExist)
					{
						break;
					}
					c = c.nextOtherCar;
				}
			}
		}

		//previous segment cars analysis
		currentSegs = segments[(segment.index - 1 + segmentCount) % segmentCount];

		//ignoring the non police cars in the previous segment
		if(!(headStartOn==true && Common.headStartSegmentCar[Game.currentCar] > segment.index && loopsCompleted==0)){
			OtherCars c = currentSegs.cars;
			if(c!=null){
				while(1==1){
					if(c.type != 1)
					{
						if(!c.nextCarExist)
						{
							break;
						}
						c = c.nextOtherCar;
						continue;
					}
					float cw2;
					cw2 = 0.5f * Common.carProperties[Game.currentCar, 9];
					if(c.type == 1)
					{
						cw2 = Common.carProperties[Game.currentCar, 10];
					}
					float carWidth = otherCarSizes[c.type,0] * SPRITES_SCALE;// width of the other car image
					float correctYHeight = c.offset - c.prevCarX + (playerX - prevHeroX);
					correctYHeight = correctYHeight*10;
					if(correctYHeight < 0)
					{
						correctYHeight *= -1;
					}
					if(correctYHeight < 0.8f)
					{
						correctYHeight = 0.8f;
					}


					// Cars more than 1750 behind the player's z are ignored.
					if(position+playerZ - c.z > 1750)
					{
						if(!c.nextCarExist)
						{
							break;
						}
						c = c.nextOtherCar;
						continue;
					}
					if(speed < c.speedCar && c.type != 0)
					{
						// if police car is stuck of the previous segment collision's occur between them.
						if(UtilInst.overlap(playerX,playerW, c.offset, carWidth, cw2 + extraDistance2)){
							// A faster car hitting from the previous segment stops the player,
							// costs 5 coins and has its own speed set to zero.
							numberOfCrashes++;
							if(c.type != 0)
							{
								speed = 0;
								position = UtilInst.increase(c.z, - playerZ * 1.5f, trackLength);
								AudioManager.instance.brakes.pitch = 0.9f + Common.rand.Next(10)/10.0f;
								AudioManager.instance.brakes.Play();

								coinsCollected -= 5;
							}
							c.hitImpact = (int)((c.offset - playerX) * 46f * mediaSpeed);
							hitImpact = (int)((playerX - c.offset) * 46f * (mediaSpeed));
							c.speedCar *= 0;
							AudioManager.instance.crash_front.pitch = 0.9f + Common.rand.Next(10)/10.0f;
							AudioManager.instance.crash_front.Play();
							break;

						}
					}else if(c.type == 0)
					{
						if(UtilInst.overlap(playerX,playerW,c.offset,carWidth, cw2 -0.1f + extraDistance2)){

							if(playerX < c.offset)
							{
								playerX -= 0.05f * correctYHeight;
								c.offset += 0.1f * correctYHeight;
								xAcceleration = -0.015f- 0.035f * correctYHeight;
							}else if(playerX > c.offset)
							{
								playerX += 0.05f * correctYHeight;
								c.offset -= 0.1f* correctYHeight;
								xAcceleration = 0.015f + 0.035f * correctYHeight;


							}

							if(c.offset > 0.55 || c.offset < -0.55){
								c.speedCar *= 0.6f;
							}

							lastYTilt = 0f;
							c.hitImpact = (int)((c.offset - playerX) * 5f * (mediaSpeed*correctYHeight));
							hitImpact = (int)((playerX - c.offset) * 42f * (correctYHeight));

							xHitImpact = -hitImpact;
							xCounter = (int)(10+6*correctYHeight);

							speed *= 0.9f;


							c.healthFactor = 0;
							c.directionAfterHit = playerX >= c.offset;
							AudioManager.instance.crash_front.pitch = 0.9f + Common.rand.Next(10)/10.0f;
							AudioManager.instance.crash_front.Play();
							AudioManager.instance.skid_long.Play();

							break;
						}

					}
					if(!c.nextCarExist)
					{
						break;
					}
					c = c.nextOtherCar;
				}
			}
		}

		// Collisions changed playerXWithCurveOffset, so the combined position is rebuilt and
		// clamped again. Speed is clamped to [maxSpeed/4, 1.2 * maxSpeed], so a speed of 0 set by
		// a crash comes back as a quarter of top speed.
		playerX = playerXWithCurveOffset + curveOffset;

		playerX = UtilInst.limit(playerX, -0.8f, 0.8f);
		playerXWithCurveOffset = UtilInst.limit(playerXWithCurveOffset, -0.8f, 0.8f);
		speed = UtilInst.limit(speed,maxSpeed/4,maxSpeed*1.2f);



		// Extra effect depth from the segment's slope: 1200 uphill, 400 downhill, 600 on the flat.
		float g_height = 1200f;
		if((segment.p2.world.y-segment.p1.world.y) > 0)
		{
			g_height = 1200f + (0);
		}else if((segment.p2.world.y-segment.p1.world.y) < 0)
		{
			g_height = 400 + (0);
		}else
		{
			g_height = 600;
		}

		// Near either edge (|playerX| > 0.74), dust goes on the outer side and coinsLost falls by
		// 0.25 per frame. coinsLeft truncates it to an int, so every 4 frames at the edge cost one
		// coin.
		if(playerX > 0.74f)
		{
			if((segment.p2.world.y-segment.p1.world.y) > 0)
			{
				addSegmentEffect(segment.index, 2, playerX + 2.55f,300,305, 11,position + playerZ + 50 + g_height+4000);
			}else if((segment.p2.world.y-segment.p1.world.y) < 0)
			{
				addSegmentEffect(segment.index, 2, playerX + 2.15f,300,305, 11,position + playerZ + 50 + g_height+4000);
			}else
			{
				addSegmentEffect(segment.index, 2, playerX + 2.95f,300,305, 11,position + playerZ + 50 + g_height+5000);
			}

			coinsLost -= 0.25f;

		}else if(playerX < -0.74f)
		{
			if((segment.p2.world.y-segment.p1.world.y) > 0)
			{
				addSegmentEffect(segment.index, 2, playerX - 2.45f,300,305, 11,position + playerZ + 50 + g_height+4000);
			}else if((segment.p2.world.y-segment.p1.world.y) < 0)
			{
				addSegmentEffect(segment.index, 2, playerX - 2.05f,300,305, 11,position + playerZ + 50 + g_height+4000);
			}else
			{
				addSegmentEffect(segment.index, 2, playerX - 2.85f,300,305, 11,position + playerZ + 50 + g_height+5000);
			}
			coinsLost -= 0.25f;

		}

		// Skid sound on sharp curves (|curve| > 3) while accelerating, at most once per 5 frames.
		if(curveSkidCounter > 0)
		{
			curveSkidCounter --;
		}

		if((segment.curve >= 2f || segment.curve <= -2f) && keyFaster)
		{
			if(keyFaster)
			{
				if(curveSkidCounter <= 0)
				{
					if(segment.curve > 3 || segment.curve < -3)
					{
						if(keyFaster)
						{
							AudioManager.instance.skid.pitch = 0.5f + Common.rand.Next(10)/10.0f;
							AudioManager.instance.skid.Play();
							curveSkidCounter = 5;
						}
					}
				}

				// The outer test already guarantees |curve| >= 2, so hitImpact decides the side
				// only when the curve is exactly ±2.
				bool rightDup = true;
				if(segment.curve > 2)
				{
					rightDup = true;
				}else if(segment.curve < -2)
				{
					rightDup = false;
				}
				else if(hitImpact < 0)
				{
					rightDup = false;
				}

				if(rightDup== true)
				{
					if((segment.p2.world.y-segment.p1.world.y) > 0)
					{
						addSegmentEffect(segment.index, 1, playerX - 0.2f + (0.5f + playerX)*0.4f,60f,70f, 11,position + playerZ + g_height+1000);
						addSegmentEffect(segment.index, 1, playerX - 0.3f + (0.5f + playerX)*0.44f,60f,70f, 11,position + playerZ + g_height+1000);
					}else if((segment.p2.world.y-segment.p1.world.y) < 0)
					{
						addSegmentEffect(segment.index, 3, playerX - 0.2f + (0.5f + playerX)*0.4f,60f,70f, 9,position + playerZ + g_height+1000);
						addSegmentEffect(segment.index, 3, playerX - 0.3f + (0.5f + playerX)*0.44f,60f,70f, 9,position + playerZ + g_height+1000);
					}else
					{
						addSegmentEffect(segment.index, 3, playerX - 0.2f + (0.5f + playerX)*0.4f,60f,70f, 9,position + playerZ + g_height+1000);
						addSegmentEffect(segment.index, 3, playerX - 0.3f + (0.5f + playerX)*0.44f,60f,70f, 9,position + playerZ + g_height+1000);
					}
				}else{

					if((segment.p2.world.y-segment.p1.world.y) > 0)
					{
						addSegmentEffect(segment.index, 1, playerX + 0.2f + (-0.5f + playerX)*0.3f,60f,70f, 11,position + playerZ + g_height+1000);
						addSegmentEffect(segment.index, 1, playerX + 0.3f + (-0.5f + playerX)*0.3f,60f,70f, 11,position + playerZ + g_height+1000);
					}else if((segment.p2.world.y-segment.p1.world.y) < 0)
					{
						addSegmentEffect(segment.index, 3, playerX + 0.2f + (-0.5f + playerX)*0.3f,60f,70f, 9,position + playerZ + g_height+1000);
						addSegmentEffect(segment.index, 3, playerX + 0.3f + (-0.5f + playerX)*0.3f,60f,70f, 9,position + playerZ + g_height+1000);
					}else
					{
						addSegmentEffect(segment.index, 3, playerX + 0.2f + (-0.5f + playerX)*0.3f,60f,70f, 9,position + playerZ + g_height+1000);
						addSegmentEffect(segment.index, 3, playerX + 0.3f + (-0.5f + playerX)*0.3f,60f,70f, 9,position + playerZ + g_height+1000);
					}

				}
			}
		}else
		{
			// Without a curve skid, a hard tilt (|lastYTilt| > 0.6) leaves marks on the side
			// playerX is on. Its sound plays at most once per 10 frames.
			if((lastYTilt > 0.6 || lastYTilt < -0.6))
			{
				if(heroTiltCounter <=0)
				{
					AudioManager.instance.skid.pitch = 0.5f + Common.rand.Next(10)/10.0f;
					AudioManager.instance.skid.Play();
					heroTiltCounter = 10;
				}

				if(playerX < 0)
				{
					addSegmentEffect(segment.index, 3, playerX - 0.3f,60f,70f, 11,position + playerZ + g_height+1000);
					addSegmentEffect(segment.index, 3, playerX - 0.4f,60f,70f, 11,position + playerZ + g_height+1000);

				}else
				{
					addSegmentEffect(segment.index, 3, playerX + 0.4f,60f,70f, 11,position + playerZ + g_height+1000);
					addSegmentEffect(segment.index, 3, playerX + 0.5f,60f,70f, 11,position + playerZ + g_height+1000);
				}
			}
		}
		// While hitImpact is non-zero, impact marks go on the side of centre the player is on.
		if(hitImpact != 0)
		{

			bool rightDir = true;

			if(playerX < 0)
			{
				rightDir = false;
			}

			if(rightDir)
			{
				if((segment.p2.world.y-segment.p1.world.y) > 0)
				{
					addSegmentEffect(segment.index, 1, playerX - 0.1f + (0.8f+playerX)*1,300,305, 11,position + playerZ + g_height+3500);
					addSegmentEffect(segment.index, 1, playerX - 0.2f + (0.8f+playerX)*1,300,305, 11,position + playerZ + g_height+3500);
				}else if((segment.p2.world.y-segment.p1.world.y) < 0)
				{
					addSegmentEffect(segment.index, 1, playerX - 0.1f + (0.8f+playerX)*1,300,305, 11,position + playerZ + g_height+4000);
					addSegmentEffect(segment.index, 1, playerX - 0.2f + (0.8f+playerX)*1,300,305, 11,position + playerZ + g_height+4000);
				}else
				{
					addSegmentEffect(segment.index, 3, playerX - 0.1f + (0.8f+playerX)*1,150,155, 11,position + playerZ + g_height+4000);
					addSegmentEffect(segment.index, 3, playerX - 0.2f + (0.8f+playerX)*1,150,155, 11,position + playerZ + g_height+4000);
				}
			}else{

				if((segment.p2.world.y-segment.p1.world.y) > 0)
				{
					addSegmentEffect(segment.index, 1, playerX + 0.1f + (-0.5f + playerX)*1,300,305, 11,position + playerZ + g_height+3500);
					addSegmentEffect(segment.index, 1, playerX + 0.2f + (-0.5f + playerX)*1,300,305, 11,position + playerZ + g_height+3500);
				}else if((segment.p2.world.y-segment.p1.world.y) < 0)
				{
					addSegmentEffect(segment.index, 1, playerX + 0.1f + (-0.5f + playerX)*1,300,305, 11,position + playerZ + g_height+4000);
					addSegmentEffect(segment.index, 1, playerX + 0.2f + (-0.5f + playerX)*1,300,305, 11,position + playerZ + g_height+4000);
				}else
				{
					addSegmentEffect(segment.index, 3, playerX + 0.1f + (-0.5f + playerX)*1,150,155, 11,position + playerZ + g_height+4000);
					addSegmentEffect(segment.index, 3, playerX + 0.2f + (-0.5f + playerX)*1,150,155, 11,position + playerZ + g_height+4000);
				}

			}

		}

		// Parallax layers scroll by curve times segments travelled this frame, with 1 passed as
		// the limit. Half a segment on curve 4 moves the sky by 2 * skySpeed.
		skyOffset = UtilInst.increase(skyOffset, skySpeed * segment.curve * (position-startPosition)/segmentLength, 1);
		hillOffset = UtilInst.increase(hillOffset, hillSpeed * segment.curve * (position-startPosition)/segmentLength, 1);
		treeOffset = UtilInst.increase(treeOffset, treeSpeed * segment.curve * (position-startPosition)/segmentLength, 1);


		// A lap time is recorded when this frame started below playerZ but ends past it, meaning
		// position has just wrapped. Otherwise dt is added.
		if (position > playerZ)
		{
			if( currentLapTime !=0 && (startPosition < playerZ))
			{
				lastLapTime = currentLapTime;
				currentLapTime = 0;
			}else
			{
				currentLapTime += dt;
			}
		}


		//coins calculation.
		coinsLeft = (int)(coinsCollected + (int)coinsLost + ((playingTutorial == false)?Common.carProperties[Game.currentCar, 2]:(122 / Common.carProperties[Game.currentCar, 1])) + (headStartOn==false?0:(Common.headStartSegmentCar[Game.currentCar] / Common.carProperties[Game.currentCar, 1])) - segment.index / Common.carProperties[Game.currentCar, 1] - (float)(loopsCompleted * segmentCount /Common.carProperties[Game.currentCar, 1]));

		// coinsLeft is the coins collected, plus coinsLost, plus the starting amount (column 2, or
		// 122 / column 1 in the tutorial) and any head-start allowance, minus one coin per
		// column-1 segments travelled including full laps. During a head start outside the
		// tutorial and home screen it is held at the starting amount.
		if(Game.tutorialOn == false && Game.isHomeScreenVisible == false &&(headStartOn==true && ( Common.headStartSegmentCar[Game.currentCar] > segment.index) && loopsCompleted==0))
		{
			coinsLeft =  (int)Common.carProperties[Game.currentCar, 2];
		}

		// Capped at column 3, and the excess is taken out of coinsCollected so the cap still holds
		// next frame. With a cap of 60 and 63 computed, 3 coins are removed.
		if(coinsLeft > Common.carProperties[Game.currentCar, 3])
		{
			coinsCollected -= (int)(coinsLeft-Common.carProperties[Game.currentCar, 3]);
			coinsLeft = (int)Common.carProperties[Game.currentCar, 3];
		}
		if(coinsLeft < 0)
		{
			coinsLeft = 0;
		}

		// The low-coin warning plays once when coinsLeft drops below 10, then is blocked until
		// coinsLeft goes above 12 again.
		if(coinsLeft > 12)
		{
			coinLeftCounter = 0;
		}


		if(coinsLeft < 10 && coinLeftCounter == 0)
		{
			AudioManager.instance.fuel_low.Play();

			coinLeftCounter = 5;

		}
    
		// Running out of coins ends the game with type 1 and starts the wind-down at 470, so the
		// game-over screen appears 50 frames later.
		if(coinsLeft <= 0 && Game.isHomeScreenVisible == false)
		{
			this.gameOverType = 1;
			AudioManager.instance.StopGameplaySounds();
			AudioManager.instance.game_over.Play();
			gameOver = true;
			this.gameOverCounter = 470;
		}

	}
}
