/// <summary>
/// Game controller.
/// </summary>
public partial class GameController
{
	/// <summary>
	/// Updates the cars.
	/// </summary>
	/// <param name="dt">Dt.</param>
	/// <param name="playerSegment">Player segment.</param>
	/// <param name="playerW">Player w.</param>
	public void updateCars(float dt, SegmentType playerSegment, float playerW)
	{
		// KeyHornExecuted mirrors keyHorn for this whole frame; after the loop both are cleared
		// when it was set, so a horn press is acted on during one update only.
		if(keyHorn)
		{
			KeyHornExecuted= true;
		}
		else
		{
			KeyHornExecuted=false;
		}
		for (int n = 0; n < this.cars.Count; n++)
		{
			OtherCars oCar = cars[n];
			// In the tutorial, car 0 is frozen for its first 150 ticks: its hit wobble is zeroed
			// and nothing else about it is updated.
			if (Game.tutorialOn == true && tutorialCounter <= 150 && n == 0)
			{
				oCar.hitImpact = 0;
				continue;
			}
			SegmentType oldSegment;
			// Fast path for finding the car's segment before it moves: use the cached segment if z
			// still lies inside it, else the next one if z lies within the following
			// segmentLength, else a full findSegment. Car 0 always takes the full lookup because
			// of the n != 0 tests.
			if ((oCar.z >= oCar.segmentIndex * segmentLength && oCar.segmentIndex * segmentLength + segmentLength > oCar.z) && (n != 0))
			{
				oldSegment = segments[oCar.segmentIndex];
			}
			else if (((oCar.segmentIndex * segmentLength + segmentLength * 2) >= (oCar.z)) && (n != 0))
			{
				oldSegment = segments[(oCar.segmentIndex + 1) % segmentCount];
			}
			else
			{
				oldSegment = findSegment(oCar.z);
			}
			// prevCarX keeps the offset from before this frame's steering.
			oCar.prevCarX = oCar.offset;
			oCar.steer = updateCarOffset(oCar, oldSegment, playerSegment, playerW);
			// Type 0 is the car that gets the extra steering rules, catch scoring and game-over
			// handling below.
			if (oCar.type==0)
			{
				// sideCopStuckCounter counts consecutive frames in which the planner returned no
				// steer.
				if(oCar.steer==0)
				{
					sideCopStuckCounter++;
				}
				else
				{
					sideCopStuckCounter=0;
				}
				// Once a direction is locked, it holds for two more frames: a steer of the
				// opposite sign is replaced by the locked value while the counter runs down. At
				// zero the current steer is locked in and the counter restarts at 2.
				if (copSteerDirectionCounter>0)
				{
					copSteerDirectionCounter--;
					if(copSteerDirection>0)
					{
						if(oCar.steer<0)
						{
							oCar.steer=copSteerDirection;
						}
					}
					else if(copSteerDirection<0)
					{
						if(oCar.steer>0)
						{
							oCar.steer=copSteerDirection;
						}
					}

				}
				else
				{
					copSteerDirectionCounter=2;
					copSteerDirection=oCar.steer;
				}
				// After a seventh straight frame without steer, a car parked past ±0.56 is nudged
				// 0.05 back toward the centre.
				if(sideCopStuckCounter>6)
				{
					if(oCar.offset>0.56f)
					{
						oCar.steer=-0.05f;
					}
					else if(oCar.offset<-0.56f)
					{
						oCar.steer=0.05f;
					}

				}
				// While copBackingCounter runs, a car beyond ±0.4 gets a gentle 0.01 pull toward
				// the centre, overriding the steer chosen above.
				if (copBackingCounter >0)
				{
					if (oCar.offset < -0.4f)
					{
						oCar.steer = 0.01f;
					}
					else if(oCar.offset>0.4f)
					{
						oCar.steer=-0.01f;
					}
				}
			}
			else
			{
				// During the first 89 tutorial ticks the other cars keep their offset, z and
				// links; only their steer value has been refreshed.
				if (Game.tutorialOn == true && tutorialCounter <= 89)
				{
					continue;
				}
			}
			oCar.offset = oCar.offset + oCar.steer;
			SegmentType index;
			if (oCar.type == 0)
			{
				// The z advance uses the speed from before this frame's easing, except for a
				// disabled car, whose already decayed speed is used.
				float initialOtherCarSpeed = oCar.speedCar;
				// With no health left the car loses 10% of its speed each frame and drifts 0.05
				// sideways, the way set by directionAfterHit.
				if (oCar.healthFactor <= 0)
				{
					oCar.speedCar = oCar.speedCar * 0.9f;
					initialOtherCarSpeed = oCar.speedCar;
					if (!oCar.directionAfterHit)
						oCar.offset = oCar.offset + 0.05f;
					else
						oCar.offset = oCar.offset - 0.05f;
				}
				else
				{
					// Below half its target speed the car gains 1% of the target per frame; above
					// it, it closes 1% of the remaining gap. Example: target 1000, speed 400 gives
					// 410; speed 600 gives 604.
					if (oCar.speedCar > oCar.actualSpeed / 2)
					{
						if(oCar.speedCar!=oCar.actualSpeed)
							oCar.speedCar +=(oCar.actualSpeed - oCar.speedCar)/100;
					}
					else
						oCar.speedCar = oCar.speedCar + oCar.actualSpeed * 0.01f;

					// copDistance is still last frame's value here; at 2000 or more the car snaps
					// straight to its target speed.
					if(copDistance>=2000)
					{
						oCar.speedCar=oCar.actualSpeed;
					}
				}
				oCar.z = UtilInst.increase(oCar.z, dt * initialOtherCarSpeed, trackLength);
			}
			else
			{
				// Other cars move at their current speed first, then ease 1% of the way toward
				// actualSpeed.
				oCar.z = UtilInst.increase(oCar.z, dt * oCar.speedCar, trackLength);
				if (oCar.speedCar != oCar.actualSpeed)
				{
					oCar.speedCar +=(oCar.actualSpeed - oCar.speedCar)/100;
				}
				if (oCar.type >= 2)
				{
					// Horn: a car of type 2 or above that is 0 to 7 segments ahead of the player
					// and overlaps the player's lane is sped up to 1.5 times the larger of speed
					// and maxSpeed. Example: speed 80 and maxSpeed 100 give 150.
					if (keyHorn == true || KeyHornExecuted==true)
					{
						if (oldSegment.index < playerSegment.index + 8 && oldSegment.index >= playerSegment.index)
						{
							if (UtilInst.overlap(playerX, playerW, oCar.offset, otherCarSizes[oCar.type, 0] * SPRITES_SCALE, 0.6f))
							{
								oCar.speedCar = (speed < maxSpeed ? maxSpeed : speed) * 1.5f;
							}
						}
					}
				}
			}
			oCar.percent = UtilInst.percentRemaining(oCar.z, segmentLength);

			// Same segment lookup as before, now on the moved z; index becomes the segment the car
			// occupies after this frame.
			if ((n != 0) && (oCar.z >= oCar.segmentIndex * segmentLength && oCar.segmentIndex * segmentLength + segmentLength > oCar.z))
			{
				index = oldSegment;
			}
			else if (((oCar.segmentIndex * segmentLength + segmentLength * 2) >= (oCar.z)) && (n != 0))
			{
				index = segments[(oCar.segmentIndex + 1) % segmentCount];
			}
			else
			{
				index = findSegment(oCar.z);
			}
				oCar.segmentIndex = index.index;
			if (oCar.type == 0)
			{
				// Collision check for the type 0 car against cars within 350 z ahead of it, first
				// in the next segment, then in its own. Only the first hit in each list is
				// handled.
				float d2 = 350;
				SegmentType seg = segments[(index.index + 1) % segmentCount];
				float otherCarWidth = otherCarSizes[0, 0] * SPRITES_SCALE;
				float speedRatio = oCar.speedCar / maxSpeed;
				OtherCars secondOtherCar = seg.cars;
				if (secondOtherCar != null)
				{
					while (true)
					{
						float offsetSpeed = 0.4f;
						if (secondOtherCar.type == 1)
							offsetSpeed = 0.4f;
						else
							offsetSpeed = 0.4f;
						float secondOtherCarWidth = otherCarSizes[secondOtherCar.type, 0] * SPRITES_SCALE;
						// The car itself may be listed here, but the strict speed comparison never
						// matches it.
						if (((secondOtherCar.z - oCar.z) <= d2) && ((oCar.speedCar) > (secondOtherCar.speedCar)) && (UtilInst.overlap(oCar.offset, otherCarWidth, secondOtherCar.offset, secondOtherCarWidth, offsetSpeed)))
						{
							// Hit from behind: the type 0 car loses 5%, the other car gains 50%,
							// and each gets an opposite hit wobble. Example: offsets -0.1 and 0.1
							// at speedRatio 0.5 give (0.2 × 42 × 0.5) = 4.2, truncated to ±4.
							oCar.speedCar = oCar.speedCar*0.95f;
							secondOtherCar.hitImpact=(int)((secondOtherCar.offset-oCar.offset)*42*speedRatio);
							oCar.hitImpact=(int)((oCar.offset-secondOtherCar.offset)*42*speedRatio);
							secondOtherCar.speedCar = secondOtherCar.speedCar * 1.5f;

							break;
						}
						if (!(secondOtherCar.nextCarExist))
						{
							break;
						}
						secondOtherCar = secondOtherCar.nextOtherCar;
					}
				}
				seg = segments[(index.index) % segmentCount];
				secondOtherCar = seg.cars;
				if (secondOtherCar != null)
				{
					while (true)
					{
						float offsetSpeed = 0.4f;
						if (secondOtherCar.type == 1)
						{
							offsetSpeed = 0.4f;
						}
						float secondOtherCarWidth = otherCarSizes[secondOtherCar.type, 0] * SPRITES_SCALE;
						if (((secondOtherCar.z - oCar.z) <= d2) && ((oCar.speedCar) > (secondOtherCar.speedCar)) && (UtilInst.overlap(oCar.offset, otherCarWidth, secondOtherCar.offset, secondOtherCarWidth, offsetSpeed)))
						{
							// Closer than 325, the type 0 car sidesteps 0.05 away and the other
							// car is boosted. Otherwise the type 0 car slows by 5% and the other
							// car is pushed 0.05 sideways.
							if (secondOtherCar.z - oCar.z < d2 - 25)
							{
								if (secondOtherCar.offset > oCar.offset)
								{
									oCar.offset = oCar.offset - 0.05f;
								}
								else
									oCar.offset = oCar.offset + 0.05f;
							}
							else
							{
								oCar.speedCar = oCar.speedCar * 0.95f;
							}
							secondOtherCar.hitImpact=(int)((secondOtherCar.offset-oCar.offset)*42*speedRatio);
							oCar.hitImpact=(int)((oCar.offset-secondOtherCar.offset)*42*speedRatio);
							if (secondOtherCar.z - oCar.z < d2 - 25)
							{
								secondOtherCar.speedCar = secondOtherCar.speedCar * 1.5f;
							}
							else if (oCar.offset > secondOtherCar.offset)
							{
								secondOtherCar.offset = secondOtherCar.offset - 0.05f;
							}
							else
								secondOtherCar.offset = secondOtherCar.offset + 0.05f;
							break;
						}
						if (!(secondOtherCar.nextCarExist))
						{
							break;
						}
						secondOtherCar = secondOtherCar.nextOtherCar;
					}
				}
			}
			// hitImpact moves one step toward zero each frame, so a wobble of 4 fades in four
			// frames.
			if (oCar.hitImpact > 0)
				oCar.hitImpact--;
			else if(oCar.hitImpact<0)
			{
				oCar.hitImpact++;
			}
			// Each segment keeps a doubly linked list of its cars, headed by segment.cars. On a
			// segment change the car is unlinked from the old list, replacing the head when it was
			// first, and then pushed onto the front of the new list.
			if (oldSegment.index != index.index)
			{
				if (oCar.prevCarExist && oCar.nextCarExist)
				{
					oCar.prevOtherCar.nextOtherCar = oCar.nextOtherCar;
					oCar.nextOtherCar.prevOtherCar = oCar.prevOtherCar;
				}
				else if (oCar.prevCarExist)
				{
					oCar.prevOtherCar.nextOtherCar = null;
					oCar.prevOtherCar.nextCarExist = false;
				}
				else if (oCar.nextCarExist)
				{
					oCar.nextOtherCar.prevOtherCar = null;
					oCar.nextOtherCar.prevCarExist = false;
					oldSegment.cars = oCar.nextOtherCar;
				}
				else
				{
					oldSegment.cars = null;
				}
				// The car's own links are cleared before reinsertion so that no stale neighbour
				// survives the move.
				oCar.nextCarExist = false;
				oCar.nextOtherCar = null;
				oCar.prevCarExist = false;
				oCar.prevOtherCar = null;

				if (index.cars != null)
				{
					index.cars.prevCarExist = true;
					index.cars.prevOtherCar = oCar;
					oCar.nextOtherCar = index.cars;
					oCar.nextCarExist = true;
				}
				index.cars = oCar;
			}
			// Cars of type 2 and above swerve every 200 frames once they are more than two
			// segments ahead of the player. The direction is random unless the car is past ±0.35,
			// when it turns inward.
			if (oCar.type >= 2)
			{
				oCar.timeSinceLastTilt++;
				if (oCar.timeSinceLastTilt >= 200 && oCar.tiltOn==0 && index.index>playerSegment.index+2)
				{
					oCar.tiltOn = Common.rand.Next(2) == 0 ? 1 : -1;
					if (oCar.offset > 0.35f)
					{
						oCar.tiltOn = -1;
					}
					if (oCar.offset < -0.35f)
					{
						oCar.tiltOn = 1;
					}
					oCar.timeSinceLastTilt = 0;
				}
				if (oCar.tiltOn != 0)
				{
					// Each tilting frame adds 0.02 to offset and steer. Counting the start frame
					// and frames 1 to 20, that is 21 frames, about 0.42 in total.
					oCar.offset += oCar.tiltOn / 50.0f;
					oCar.steer += oCar.tiltOn / 50.0f;

					if (oCar.timeSinceLastTilt == 20)
					{
						oCar.timeSinceLastTilt = 0;
						oCar.tiltOn = 0;
					}
				}
			}
			if (oCar.type == 0)
			{
				// copDistance is the player's z minus this car's z, so a positive value means the
				// car is behind the player. It is floored at -12000.
				copDistance = position + playerZ - oCar.z;
				if(copDistance<-12000)
				{
					copDistance=-12000;
				}
				copDistanceLimit=-4000;
				// arrestingMaxValue ratchets up to the largest gap seen below 1000. Each new
				// maximum, while the player is no more than 200 behind and the car is still
				// healthy, gives a 20% surge and plays the acceleration sound. The value is then
				// clamped to [-600, 500].
				if(arrestingMaxValue<position + playerZ - oCar.z && position + playerZ - oCar.z < 1000)
				{
					arrestingMaxValue=(int)(position + playerZ - oCar.z);
					if(position+playerZ>oCar.z-200 && oCar.healthFactor > 0)
					{
						oCar.speedCar*=1.2f;
						AudioManager.instance.accelaration.Play();
					}
				}

				if(arrestingMaxValue>500)
				{
					arrestingMaxValue=500;
				}
				else if(arrestingMaxValue<-600)
				{
					arrestingMaxValue=-600;
				}
				// A gap between 500 and 1000 counts as a catch: the car becomes type 3 at half the
				// player's speed, and the score is added.
				if (position + playerZ - oCar.z > 500 && position + playerZ - oCar.z < 1000)
				{
					arrestingMaxValue=500;
					oCar.type = 3;
					oCar.speedCar = speed/2;
					robbersCaught++;
					// Example with 1 caught, 20 coins, 2 miles, 0 crashes and multiplier 1: (100 +
					// 800 + 500 + 1000 + 50) × 1 / 10 = 245. Negative results add nothing, and the
					// multiplier rises after each catch.
					float score =
						(robbersCaught * 100 + (robbersCaught * 100 - coinsCollected) * 10 +
							(robbersCaught * 7 - currentMiles) * 100 + 1000 +
							(robbersCaught - numberOfCrashes) * 50) * multiplierCurrent / 10;
					multiplierCurrent++;
					pointsScored += score > 0f ? score : 0f;
					// Outside cruise mode the third catch ends the game with type 3 and a 470
					// countdown, unless the home screen is showing.
					if (robbersCaught >= 3 && Common.currentMode != MODE.CRUISE)
					{
						if (!Game.isHomeScreenVisible)
						{
							AudioManager.instance.StopGameplaySounds();

							AudioManager.instance.game_over.Play();
							gameOver = true;
							gameOverCounter = 470;
							gameOverType = 3;
						}
					}
					else if (Common.currentMode == MODE.CRUISE)
					{
						// In cruise mode the same car comes back as a full-health type 0 car
						// 100000 further along z and is relinked into its new segment.
						oCar.type = 0;
						oCar.z += 100000;
						oCar.healthFactor=100;
						// The car is already listed in this frame's segment, so it is unlinked from there.
						oldSegment = index;
						// Check current segment
						if ((n != 0) && (oCar.z >= oCar.segmentIndex * segmentLength && oCar.segmentIndex * segmentLength + segmentLength > oCar.z))
						{
							index = oldSegment;
						}
						else if (((oCar.segmentIndex * segmentLength + segmentLength * 2) >= (oCar.z)) && (n != 0))
						{
							index = segments[(oCar.segmentIndex + 1) % segmentCount];
						}
						else
						{
							index = findSegment(oCar.z);
						}
						oCar.segmentIndex = index.index;
						if (oldSegment.index != index.index)
						{
							if (oCar.prevCarExist && oCar.nextCarExist)
							{
								oCar.prevOtherCar.nextOtherCar = oCar.nextOtherCar;
								oCar.nextOtherCar.prevOtherCar = oCar.prevOtherCar;
							}
							else if (oCar.prevCarExist)
							{
								oCar.prevOtherCar.nextOtherCar = null;
								oCar.prevOtherCar.nextCarExist = false;
							}
							else if (oCar.nextCarExist)
							{
								oCar.nextOtherCar.prevOtherCar = null;
								oCar.nextOtherCar.prevCarExist = false;
								oldSegment.cars = oCar.nextOtherCar;
							}
							else
							{
								oldSegment.cars = null;
							}
							oCar.nextCarExist = false;
							oCar.nextOtherCar = null;
							oCar.prevCarExist = false;
							oCar.prevOtherCar = null;

							if (index.cars != null)
							{
								index.cars.prevCarExist = true;
								index.cars.prevOtherCar = oCar;
								oCar.nextOtherCar = index.cars;
								oCar.nextCarExist = true;
							}
							index.cars = oCar;
						}
					}
					
				}

			}

		}
		if(KeyHornExecuted==true)
		{
			keyHorn=false;
			KeyHornExecuted=false;
		}
	}


	/// <summary>
	/// Updates the cars game over callback.
	/// </summary>
	/// <param name="dt">Dt.</param>
	/// <param name="playerSegment">Player segment.</param>
	/// <param name="playerW">Player w.</param>
	public void updateCarsGameOver(float dt,SegmentType playerSegment, float playerW)
	{
		// Game-over animation: only cars from 400 behind to 5000 ahead of the player's z are
		// moved, and each step is fixed rather than scaled by dt.
		for (int n = 0; n < this.cars.Count; n++)
		{
			OtherCars oCar = cars[n];
			// The segment is always found by full lookup here, and no cached fast path is used.
			SegmentType oldSegment=findSegment(oCar.z);

			if (oCar.z >= position + playerZ - 400 && oCar.z <= position + playerZ + 5000)
			{
				oCar.prevCarX = oCar.offset;
				if (oCar.type != 0)
				{
					oCar.steer = updateCarOffset(oCar, oldSegment, playerSegment, playerW);
					oCar.offset = oCar.offset + oCar.steer;
				}
				if (oCar.type == 0)
				{
					// The type 0 car homes in on playerX by 0.033 per frame, with a ±0.05 dead
					// zone.
					if (oCar.offset > playerX + 0.05f)
					{
						oCar.offset -= 0.033f;
					}
					else if (oCar.offset < playerX - 0.05f)
					{
						oCar.offset += 0.033f;
					}
					// Steer ramps by 0.01 per frame toward ±0.1, the sign chosen by
					// gameOverSteeringPositive.
					if (gameOverSteeringPositive == true && oCar.steer < 0.1f)
					{
						oCar.steer += 0.01f;
					}
					else if (oCar.steer > -0.1f)
					{
						oCar.steer -= 0.01f;
					}
					// When the steer is saturated and the car sits on the player's lane,
					// gameOverCounter is held at 470. Otherwise the car advances 100 and the view
					// 90, so it gains 10 per frame.
					if (((oCar.steer > 0.1f) || (oCar.steer < -0.1f)) && (oCar.offset < playerX + 0.05f && oCar.offset > playerX - 0.05f))
					{
						gameOverCounter = 470;
					}
					else
					{
						oCar.z = UtilInst.increase(oCar.z, 100, trackLength);
						position = UtilInst.increase(position, 90, trackLength);
					}
				}
				else
				{
					oCar.z = UtilInst.increase(oCar.z, 300, trackLength);
				}
				oCar.percent = UtilInst.percentRemaining(oCar.z, segmentLength);
				SegmentType segmentNew = findSegment(oCar.z);
				if (oCar.hitImpact > 0)
					oCar.hitImpact--;
				else if(oCar.hitImpact<0)
					oCar.hitImpact++;
				// Same relinking as in updateCars, between the segments found before and after the
				// move.
				if (oldSegment.index != segmentNew.index)
				{
					if (oCar.prevCarExist && oCar.nextCarExist)
					{
						oCar.prevOtherCar.nextOtherCar = oCar.nextOtherCar;
						oCar.nextOtherCar.prevOtherCar = oCar.prevOtherCar;
					}
					else if (oCar.prevCarExist)
					{
						oCar.prevOtherCar.nextOtherCar = null;
						oCar.prevOtherCar.nextCarExist = false;
					}
					else if (oCar.nextCarExist)
					{
						oCar.nextOtherCar.prevOtherCar = null;
						oCar.nextOtherCar.prevCarExist = false;
						oldSegment.cars = oCar.nextOtherCar;
					}
					else
					{
						oldSegment.cars = null;

					}
					oCar.nextCarExist = false;
					oCar.nextOtherCar = null;
					oCar.prevCarExist = false;
					oCar.prevOtherCar = null;

					if (segmentNew.cars != null)
					{
						segmentNew.cars.prevCarExist = true;
						segmentNew.cars.prevOtherCar = oCar;
						oCar.nextOtherCar = segmentNew.cars;
						oCar.nextCarExist = true;
					}
					segmentNew.cars = oCar;
				}
			}
		}
	}

	/// <summary>
	/// Updates the car offset.
	/// </summary>
	/// <returns>The car offset.</returns>
	/// <param name="car">Car.</param>
	/// <param name="carSegment">Car segment.</param>
	/// <param name="playerSegment">Player segment.</param>
	/// <param name="playerW">Player w.</param>
	public float updateCarOffset(OtherCars car, SegmentType carSegment, SegmentType playerSegment, float playerW)
	{
		// Returns this frame's steer. Type 1 never steers, and cars more than drawDistance ahead
		// or more than 5 segments behind the player get 0.
		if (car.type == 1)
			return 0;
		int i;
		float dir = 0;
		// Scans segments 1 to lookahead − 1 ahead: 14 for most cars, 9 for type 0.
		float lookahead = car.type != 0 ? 15 : 10;
		float carW = otherCarSizes[car.type, 0] * SPRITES_SCALE;
		if ((carSegment.index - playerSegment.index > drawDistance) || (carSegment.index - playerSegment.index < -5))
		{
			return 0;
		}
		for (i = 1; i < lookahead; i++)
		{
			SegmentType segment = segments[(carSegment.index + i) % segmentCount];
			// If a scanned segment is the player's or up to two before it, and the car is faster
			// and overlaps the player, it steers away. Past ±0.25 it heads to the other side;
			// otherwise it moves away from playerX.
			if (((segment.index <= playerSegment.index) && (segment.index >= playerSegment.index-2) && (car.speedCar > speed) && (UtilInst.overlap(playerX, playerW, car.offset, carW, 0.6f))))
			{

				float accel = 0.25f;

				if (playerX > accel)
				{
					dir = -0.1f;
				}
				else if (playerX < -accel)
				{
					dir = 0.1f;
				}
				else
				{
					dir = ((car.offset > playerX) ? 0.1f : -0.1f);
				}
				dir *= car.type != 0 ? 1 : 0.4f;

				// Dividing by i makes nearer obstacles steer harder. Example: 0.1 at i = 1, 0.02
				// at i = 5, and 0.4 times that for type 0.
				return dir * 1 / i;
			}
			OtherCars otherCar = segment.cars;
			if (otherCar != null)
			{
				while (true)
				{

					float otherCarW = otherCarSizes[otherCar.type, 0] * SPRITES_SCALE;
					float addVal=0.6f;
					// A slower overlapping car ahead is avoided the same way, with its offset in
					// place of playerX.
					if ((car.speedCar > otherCar.speedCar) && UtilInst.overlap(car.offset, carW, otherCar.offset, otherCarW, addVal))
					{
						float accel = 0.25f;
						if (otherCar.offset > accel)
						{
							dir = -0.1f;
						}
						else if (otherCar.offset < -accel)
						{
							dir = 0.1f;
						}
						else
						{
							dir = ((car.offset > otherCar.offset) ? 0.11f : -0.1f);
						}
						dir *= car.type != 0 ? 1 : 0.4f;
						// When the player is level or ahead and past segment 6, a non-type-0 car
						// near the player's lane (within 0.4) matches the blocker's speed if it is
						// within two segments, and keeps scanning instead of swerving.
						if (playerSegment.index >= carSegment.index && playerSegment.index>6 && car.type != 0)
						{
							if (car.offset - playerX > 0.4f || car.offset - playerX < -0.4f)
							{
								return dir * 1 / i;
							}
							else if (segment.index -carSegment.index <= 2)
							{
								car.speedCar = otherCar.speedCar;
							}
						}

						else
						{
							return dir * 1 / i;
						}
					}
					if (!(otherCar.nextCarExist))
					{
						break;
					}
					otherCar = otherCar.nextOtherCar;

				}
			}
		}
		// With nothing to avoid, the car is pulled 0.05 back inside ±0.72, or inside 0.2 on the
		// right while the home screen shows.
		if (car.offset < -0.72f)
			return 0.05f;
		else if (car.offset > (!Game.isHomeScreenVisible ? 0.72f : 0.2f))
			return -0.05f;
		return 0.0f;
	}
}
