/*
 * Builds a looping pseudo-3D road out of segments and draws one frame of it. resetRoad fills the
 * segment list through addStraight, addRoad and addSegment, giving each segment eased curves and
 * heights, then sets trackLength. Render calls update first. It then projects up to drawDistance
 * segments front to back, which fills each segment's camera and screen points and clip height.
 * After that it walks the same segments back to front and draws effects, cars, the player,
 * scenery, banners, coins and blocks, so nearer items cover farther ones. The second pass reads
 * the screen and camera values the first pass stored, so the two passes must run in that order.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public partial class GameController
{
	// ********************** RENDER FUNCTIONS FINAL ***********************
	
	public void Render() 
	{
		// Refreshed from the list so the modulo indexing below wraps at the real number of
		// segments.
		segmentCount = segments.Count;
		// Called before any position is read, so every projection below uses the values update
		// leaves behind.
		update(step);
		RenderHelper.robbersRendered = 0;
		
		/* zoom out effect at game over*/
		if (gameOverCounter > 470 && gameOverCounter < 485)
		{
			// Runs only on the frames where gameOverCounter is 471 to 484.
			RenderZoomEffect();
		}
		
		// findSegment floors position/segmentLength and wraps it. For example, with segmentLength
		// 200, a position of 450 gives segment 2.
		SegmentType baseSegment = findSegment(this.position);
		float basePercent = UtilInst.percentRemaining(this.position, segmentLength);
		// The player sits playerZ ahead of the camera, so the camera height follows the road under
		// the player rather than under the camera.
		SegmentType playerSegment = findSegment(this.position + this.playerZ);
		float playerPercent = UtilInst.percentRemaining(this.position + this.playerZ, segmentLength);
		float playerY = UtilInst.interpolate(playerSegment.p1.world.y, playerSegment.p2.world.y, playerPercent);
		// maxy is the clip line. It starts at the bottom of the screen and rises as each visible
		// segment is drawn.
		float maxy = height;
	
		float x  = 0;
		// Starting dx at minus the partial curve makes the bend shift smoothly while the camera
		// moves through the base segment. For example, curve 4 at basePercent 0.5 gives dx = -2.
		float dx = -(baseSegment.curve * basePercent);
				
		mainCamera.backgroundColor = baseSegment.skyBottomColor;
		RenderInst.RenderSky(baseSegment.skyTopColor);
		
		if (!gamePaused)
		{
			// offsetYCloud steps 0.05 per unpaused frame toward the random target
			// finalValueYCloud. Once it reaches or passes the target, a new target is picked.
			if (finalValueYCloud < 0)
			{
				if (offsetYCloud > finalValueYCloud)
				{
					offsetYCloud -= 0.05f;
				}
				else
				{
					// Next(1000)/10 gives 0 to 99.9, and the second draw picks the sign, so the
					// target lies in -99.9 to 99.9.
					finalValueYCloud = Common.rand.Next(1000) / 10.0f * ( (Common.rand.Next (2) != 0)? 1 : (-1));	
				}
			}
			else
			{
				if (offsetYCloud < finalValueYCloud)
				{
					offsetYCloud += 0.05f;
				}
				else
				{
					finalValueYCloud = Common.rand.Next(1000) / 10.0f * ( (Common.rand.Next (2) != 0)? 1 : (-1));	
				}
			}
			
			
			// Horizontal drift works the same way, with steps of 0.0001 and targets between -0.999
			// and 0.999.
			if (finalValueXCloud < 0)
			{
				if (offsetXCloud > finalValueXCloud)
				{
					offsetXCloud -= 0.0001f;
				}
				else
				{
					finalValueXCloud = Common.rand.Next(1000) / 1000.0f * ((Common.rand.Next (2) != 0)? 1 : (-1));
				}
			}
			else
			{
				if (offsetXCloud < finalValueXCloud)
				{
					offsetXCloud += 0.0001f;
				}
				else
				{
					finalValueXCloud = Common.rand.Next(1000) / 1000.0f * ((Common.rand.Next (2) != 0)? 1 : (-1));
				}
			}
			
		}
		
		// Map 2 draws no cloud layer.
		if (Game.currentMap != 2)
		{
		// Each layer's vertical offset is playerY scaled by its own speed factor, which gives
		// parallax between sky, hills and trees.
		RenderInst.background (19, width, height, BACKGROUND.cloud,  (skyOffset + offsetXCloud), resolution * skySpeed * playerY + (offsetYCloud));
		}
		RenderInst.background (background, width, height/2.0f+40, BACKGROUND.background, hillOffset,  resolution * hillSpeed * playerY + 25.0f + 80);
		RenderInst.background (background, width, height/2.0f+60, BACKGROUND.middle, treeOffset,  resolution * treeSpeed * playerY + 50.0f + 90);
		int n, i, k;
		SegmentType roadSegment;
		OtherCars car;
		int type = 0;


		// Render segment
		// ==============
			for (n = 0; n < drawDistance; n++) 
			{
				// The modulo wraps past the last segment. For example, with 4000 segments, base
				// 3990 and n 20, the index is 10.
				roadSegment = segments[(baseSegment.index + n) % segmentCount];
				// Segments past the wrap are marked looped. Their projection subtracts trackLength
				// from the camera position, so they appear ahead instead of 4000 segments behind.
				roadSegment.looped = (roadSegment.index < baseSegment.index);
				// Fog density grows with the fraction n/drawDistance.
				roadSegment.fog = UtilInst.exponentialFog(n / (1.0f * drawDistance), fogDensity);
				// Stores the clip line as it stood before this segment is drawn. Sprites drawn
				// later on this segment are cut at this height so hills can hide them.
				roadSegment.clip = maxy;
				
				UtilInst.projectP1(ref roadSegment, ((0*roadWidth)-x), playerY+cameraHeight, position - (roadSegment.looped? trackLength : 0), cameraDepth, width, height, roadWidth);
				// The far edge is shifted by one more dx than the near edge, so the segment leans
				// along the curve.
				UtilInst.projectP2(ref roadSegment, ((0*roadWidth)-x-dx), playerY+cameraHeight, position - (roadSegment .looped? trackLength : 0), cameraDepth, width, height, roadWidth);
				x += dx;
				// dx grows by each curve value and x by each dx, so the offset grows quadratically
				// with distance and the road bends.
				dx += roadSegment.curve;
				// Skips segments that are behind the camera, face away (far edge not above near
				// edge), or lie wholly below the clip line. x and dx were already updated, so the
				// curvature still carries on to farther segments.
				if ((roadSegment.p1.camera.z <= cameraDepth)         || (roadSegment.p2.screen.y >= roadSegment.p1.screen.y) || (roadSegment.p2.screen.y >= maxy)) continue;
				
				RenderInst.segment (width, (int)lanes, roadSegment.p1.screen.x, roadSegment.p1.screen.y, roadSegment.p1.screen.w, roadSegment.p2.screen.x, roadSegment.p2.screen.y, roadSegment.p2.screen.w, roadSegment.fog, roadSegment.laneYes, roadSegment.index, n, roadSegment.grassColor, roadSegment.fogColor, roadSegment.waterTextureAlpha); 
				// Raises the clip line to this segment's near edge, so farther segments hidden
				// behind a crest are skipped.
				maxy = roadSegment.p1.screen.y;
			}
		// Render segment ends
		// ===================
		
		float screenX, screenY;
		// Ensures the player is drawn once. It is drawn either among the cars on its segment or in
		// the fallback after the coins.
		bool isPlayerRendered = false;

		// Render added blocks and collision detection
		// ==========================================
		for (i = 0; i < this.initialBlocksList.Count; i++)
		{
			InitialBlocks initialBlocks = this.initialBlocksList[i];
			// counter 0 means a block is still standing. A counter of 1 or more means it is flying
			// after a hit, and since each step is speed times counter, the motion speeds up every
			// frame.
			if (initialBlocks.counter >= 1)
			{
				SegmentType currentSegment = findSegment(initialBlocks.z);
				
				initialBlocks.offset += initialBlocks.speed[0] * initialBlocks.counter/300.0f;
				initialBlocks.y += initialBlocks.speed[1] * initialBlocks.counter; 
				initialBlocks.z += initialBlocks.speed[2] * initialBlocks.counter;
				initialBlocks.angle += initialBlocks.speed[3] * initialBlocks.counter;
				
				// The counter grows once per frame. The draw loop flags the block destroyed once
				// the counter passes 7.
				initialBlocks.counter++;
				
				SegmentType updatedSegment = findSegment(initialBlocks.z);
				
				// When a flying block crosses into another segment, it is moved from the old
				// segment's list to the new one, so the back-to-front draw meets it at the right
				// depth. The block is found by its index field.
				if (updatedSegment.index != currentSegment.index)
				{
					int indexBlock = -1;
					for (int s = 0; s < currentSegment.initialBlocksList.Count; s++)
					{
						if (currentSegment.initialBlocksList[s].index == initialBlocks.index)
						{
							indexBlock = s;
							break;
						}
					}
					if (indexBlock != -1)
					{
						currentSegment.initialBlocksList.RemoveAt(indexBlock);
						updatedSegment.initialBlocksList.Add(initialBlocks);
					}
				}
			}
			
			// Only standing blocks from 50 behind to 800 ahead of the player's z are tested for a
			// hit.
			if (initialBlocks.counter == 0 && (initialBlocks.z-(this.playerZ + this.position)) <= 800 && initialBlocks.counter == 0 && (initialBlocks.z-(this.playerZ + this.position)) > -50)
			{
				//collision detection
					float hitImpact1 = 0.22f*((playerSegment.curve/10) + this.lastYTilt/1.8f);
					if (hitImpact1 < 0)
					{
						hitImpact1*=-1;
					}
					// Lateral overlap test of the player's scaled sprite width against the block's
					// scaled width, passing 0.8.
					if (UtilInst.overlap(playerX, ((GameController.SPRITES_PLAYER_STRAIGHT_w)*GameController.SPRITES_SCALE), initialBlocks.offset, (initialBlocks.width)*GameController.SPRITES_SCALE, 0.8f))
					{
						// The block flies away from the player's side. If the player is to its
						// right, the block's offset moves negative. Ranges: lateral 35 to 84,
						// vertical 20 to 24, forward 30 to 79, spin 10 to 59.
						initialBlocks.speed[0] = (Common.rand.Next(50) + 35)*(((this.playerX > initialBlocks.offset)) ? -1 : 1);
						initialBlocks.speed[1] = Common.rand.Next(5) + 20;
						initialBlocks.speed[2] = Common.rand.Next(50)+ 30;
						initialBlocks.speed[3] = Common.rand.Next(50)+ 10;
						
						// Setting the counter to 1 starts the flight. The motion step for this
						// block already ran in this iteration, so it first moves on the next
						// frame.
						initialBlocks.counter = 1;
						
						// Pitch falls between 0.9 and 1.8.
						AudioManager.instance.crash_front.pitch = 0.9f + Common.rand.Next(10)/10.0f;
						AudioManager.instance.crash_front.Play();
					}
			}
		}
		
		// Render added blocks and collision detection ends
		// ================================================
		
		
		for(n = drawDistance-1; n > 0; n--) 
		{
			
				// Walks back to front, from drawDistance-1 down to 1, so each later draw covers
				// what is behind it.
				roadSegment = this.segments[(baseSegment.index + n) % segmentCount];
			
			// Render effects for segment
			// ==========================
			for (k = 0; k < roadSegment.effectsList.Count; k++)
			{
				
				GameController.Effects effects = roadSegment.effectsList[k];
				// An effect is dropped once its counter goes negative, once it is flagged, or once
				// its segment is more than 30 ahead. k-- keeps the loop on the item that slid into
				// the freed slot.
				if (effects.counter < 0 || effects.destroy || n > 30)
				{
					effects.destroy = true;
					roadSegment.effectsList.RemoveAt(k);
					k--;
				}
				else
				{
				
					float percent = UtilInst.percentRemaining(effects.z, segmentLength);
					
					// Perspective scale at the effect's fractional position within the segment.
					float scale = cameraDepth/((roadSegment.p1.camera.z) + percent*segmentLength);
					screenY = (height/2) - (cameraDepth/playerZ) * UtilInst.interpolate(roadSegment.p1.camera.y, roadSegment.p2.camera.y, percent) * (height/2); 
					
					screenX = roadSegment.p1.screen.x + scale*effects.offset*roadWidth*(width/2);
				
					RenderInst.spriteEffect(width, height, resolution, scale, screenX, screenY, roadWidth, roadSegment, effects);
					// Counts down the frames the effect has left to live.
					effects.counter --;
				}
			}// Render effects for segment ends
			 //==============================
			
			
			if (playerSegment.index == roadSegment.index)
			{
				// Player effects are drawn only when the walk reaches the player's segment, so
				// they layer correctly with the objects around the player.
				for (k = 0; k < this.playerEffectsList.Count; k++)
				{
					GameController.Effects effect = this.playerEffectsList[k];
					if (effect.counter < 0 || effect.destroy || n > 30)
					{
						effect.destroy = true;
						this.playerEffectsList.RemoveAt(k);
						k--;
					}
					else
					{						
						// Effects of type 0 are placed 300 units ahead of the player. All other
						// types are placed at the player's own z.
						SegmentType segment = findSegment(this.position+this.playerZ + ((effect.type != 0) ? 0 : 300));
						
						float percent = UtilInst.percentRemaining(this.position+this.playerZ + ((effect.type != 0) ? 0 : 300), segmentLength);
						
						float scale = cameraDepth/((segment.p1.camera.z) + percent*segmentLength);
	                    // Maps playerX onto the screen with 0 at the centre. For example, with
	                    // width 480, playerX 0.5 gives 360.
	                    screenX = (this.playerX*width/2) + width/2;
	                    screenY = (height/2) - (cameraDepth/playerZ) * UtilInst.interpolate(segment.p1.camera.y, segment.p2.camera.y, percent) * (height/2); 
					
						RenderInst.spriteEffect(width, height, resolution, scale, screenX, screenY, roadWidth, segment, effect);
						effect.counter --;
						
					}
				}
			}// Render effects for player ends
			//===============================
			
			
			if (!headStartOn || Common.headStartSegmentCar[Game.currentCar] <= roadSegment.index || loopsCompleted != 0)
			{
				// Render other cars
				// =================
				car = roadSegment.cars;
				while ((car) != null)
				{	
					// Entries of type 100 are stepped over without drawing, but the chain still
					// continues past them.
					if (car.type == 100)
					{
						// nextCarExist, not a null link, marks the end of the chain.
						if (car.nextCarExist == false)
						{
							break;
						}
						car = car.nextOtherCar;
						continue;
					}
					
					// Render player 
					// =============
					if ((car.z < (this.position + this.playerZ))
					 && (!isPlayerRendered)
					 && roadSegment.index == playerSegment.index
					)
					{
						// v pushes the player's depth back while accelerating. Counters 7, 6 and 5
						// give 15, 30 and 55 and step down by one each frame. Counter 4 holds at
						// 55 without stepping, and counters 3, 2 and 1 give 30, 15 and 5.
						float v = 0;
						switch (accelerationCounter)
						{
							case 0:
								v = 0;
								break;
							case 7:
								v = 15;
								accelerationCounter--;
								break;
							case 6:
								v = 30;
								accelerationCounter--;
								break;
							case 5:
								v = 55;
								accelerationCounter--;
								break;
							case 4:
								v = 55;
								break;
							case 3:
								v = 30;
								accelerationCounter--;								
								break;
							case 2:
								v = 15;
								accelerationCounter--;								
								break;
							case 1:
								v = 5;
								accelerationCounter--;								
								break;
						}
						
						// Deceleration subtracts the same amounts, so the player is drawn nearer.
						// With both counters at 5, v is 0.
						switch (decelerationCounter)
						{
							case 0:
								break;
							case 7:
								v -= 15;
								decelerationCounter--;
								break;
							case 6:
								v -= 30;
								decelerationCounter--;
								break;
							case 5:
								v -= 55;
								decelerationCounter--;
								break;
							case 4:
								v -= 55;
								break;
							case 3:
								v -= 30;
								decelerationCounter--;
								break;
							case 2:
								v -= 15;
								decelerationCounter--;
								break;
							case 1:
								v -= 5;
								decelerationCounter--;								
								break;
						}
						
						// A larger v raises the divisor, so the player sprite is drawn smaller and
						// higher. It is drawn just before the first car that is behind it, so that
						// car covers the player.
						RenderInst.player(width, height, resolution, roadWidth, sprites, speed/maxSpeed, cameraDepth/(playerZ + v), (playerX * width / 2) + width/2, 
						(height/2) - (cameraDepth/(playerZ + v)) * UtilInst.interpolate(playerSegment.p1.camera.y, playerSegment.p2.camera.y, playerPercent) * (height/2),  this.lastYTilt, playerSegment.p2.world.y - playerSegment.p1.world.y, playerSegment.curve);
						isPlayerRendered = true;
					}
					type = car.type;
					float displacement = 0;
					// Cars of type 0 get a random vertical jitter of up to 0.6 times
					// speedCar/maxSpeed times resolution. The sign comes from randomChoice over
					// arr, which holds {-1, 1}.
					if (car.type == 0)
					{
						arr[0] = -1;
						arr[1] = 1;
						displacement = 0.6f*(Common.rand.Next(100) / 100.0f)*(car.speedCar/maxSpeed)*resolution*UtilInst.randomChoice(arr, 2);
					}
			        float scale = cameraDepth/((roadSegment.p1.camera.z) + car.percent*segmentLength);
			
					scale = cameraDepth/((roadSegment.p1.camera.z) + car.percent*segmentLength);
			        // The base x is interpolated across the segment, then the lateral offset is
			        // added in road widths scaled by perspective.
			        screenX = (UtilInst.interpolate(roadSegment.p1.screen.x, roadSegment.p2.screen.x, car.percent)) + scale*car.offset*roadWidth*(width/2);
			        screenY = (height/2) - scale * UtilInst.interpolate(roadSegment.p1.camera.y, roadSegment.p2.camera.y, car.percent) * (height/2);
			
					// The car's hitImpact is negated and divided by 20.
					float id = -1*car.hitImpact/20.0f;
					// uv is 1 at the camera and 0 at the far end of the draw range. For example, a
					// car halfway through the range gets 0.5. Looped segments add trackLength so
					// the distance stays positive.
					float uv = 1 - ((((roadSegment.looped)? trackLength : 0) + roadSegment.p1.world.z) + car.percent*segmentLength - this.position)/(drawDistance*segmentLength);
					RenderInst.spriteOtherCars(width, height, resolution, roadWidth, sprites, type, scale, screenX, screenY + displacement, -0.5f, -1, roadSegment.clip, otherCarSizes[type,0], otherCarSizes[type,1], uv, roadSegment.curve, car.offset, playerSegment, car.steer, roadSegment.p2.world.y - roadSegment.p1.world.y, id , car);
					
					if (car.nextCarExist == false)
					{
						break;
					}
					car = car.nextOtherCar;
				} // while ends
			}// render other cars ends
			//=============================
			
			
			// Render other objects 
			// ====================
			for (k = 0; k < roadSegment.sprites.Count; k++)
			{
				OtherSprites objects = roadSegment.sprites[k];
				// Scenery uses the near edge's scale and position, not a point interpolated inside
				// the segment.
				float scale = roadSegment.p1.screen.scale;
				screenX	= roadSegment.p1.screen.x + scale*(objects.offset)*roadWidth*(width/2);
				
				if (objects.type == Common.TYPE_BANNER_1)
				{
					// Objects of type TYPE_BANNER_1 are always placed at offset -1.2, whatever
					// their own offset is.
					screenX	= roadSegment.p1.screen.x + scale*(-1.2f)*roadWidth*(width/2);
				}
				
				screenY = roadSegment.p1.screen.y;
				
				float uv = 1 - ((((roadSegment.looped)? trackLength : 0) + roadSegment.p1.world.z) - this.position)/(drawDistance*segmentLength);
				// The alignment argument is 0 for objects left of centre and -1 for the rest.
				RenderInst.spriteOtherObjects(width, height, resolution, roadWidth, sprites, objects.type, scale, screenX, screenY, (((objects.offset < 0)) ? 0 : -1), -1, roadSegment.clip, objects.width, objects.height, uv);
			}
			
			if (roadSegment.banner2Exist == true)
			{
				// A banner shows only on its lap. A looped segment counts as one lap beyond
				// loopsCompleted. For example, a banner with loop 1 appears on lap 0 only once its
				// segment is past the wrap.
				if (roadSegment.banner2.loop == (((!roadSegment.looped) ? 0 : 1) + this.loopsCompleted))
				{
					BannerSprites banner2 = roadSegment.banner2;
					float scale = roadSegment.p1.screen.scale;
					// The banner offset is negated, so the 1.4 that addBanner sets places it at
					// -1.4.
					screenX	=	roadSegment.p1.screen.x + scale*(-banner2.offset)*roadWidth*(width/2);
					screenY	= roadSegment.p1.screen.y;
					
					float uv = 1 - ((((roadSegment.looped)? trackLength : 0) + roadSegment.p1.world.z) - this.position)/(drawDistance*segmentLength);
					RenderInst.spriteBanner(width, height, resolution, roadWidth, sprites, Common.TYPE_BANNER_1, scale, screenX, screenY, (((banner2.offset < 0)) ? 0 : -1), -1, roadSegment.clip, banner2.width, banner2.height, uv, banner2.type, banner2.starNumber);	
				}
			}// if banner exists
			
			if (roadSegment.banner1Exist == true)
			{
				if (roadSegment.banner1.loop == (((!roadSegment.looped) ? 0 : 1) + this.loopsCompleted))
				{
					BannerSprites banner1 = roadSegment.banner1;
					float scale = roadSegment.p1.screen.scale;
					screenX	=	roadSegment.p1.screen.x + scale*(-banner1.offset)*roadWidth*(width/2);
					screenY	= roadSegment.p1.screen.y;
					
					float uv = 1 - ((((roadSegment.looped)? trackLength : 0) + roadSegment.p1.world.z) - this.position)/(drawDistance*segmentLength);
					RenderInst.spriteBanner(width, height, resolution, roadWidth, sprites, Common.TYPE_BANNER_1, scale, screenX, screenY, (((banner1.offset < 0)) ? 0 : -1), -1, roadSegment.clip, banner1.width, banner1.height, uv, banner1.type, banner1.starNumber);	
				}
			}// if banner exists
			// Render other objects ends
			// =========================
			
			// Render coins (rendering)
			// ========================
			if (!headStartOn || Common.headStartSegmentCar[Game.currentCar] <= roadSegment.index || loopsCompleted != 0)
			{
				for (k = 0; k < roadSegment.coins.Count; k++)
				{
					CoinSprites coins = roadSegment.coins[k];
					
					// Coins more than 20 segments ahead are reset, which makes collected coins
					// reappear on the next pass.
					if (n > (20))
					{
						coins.destroyed = false;
						coins.consumed = 0;
					}
					
					// A collected coin whose pickup animation has finished is not drawn.
					if (coins.destroyed == true && coins.consumed == 0)
					{
						continue;
					}
					
					// The consumed countdown runs the pickup animation and stops during game over.
					if (!gameOver && coins.consumed > 0)
					{
						coins.consumed--; 
					}
					
					float scale = roadSegment.p1.screen.scale;
					screenX	= roadSegment.p1.screen.x + scale*(coins.offset)*roadWidth*(width/2);
					screenY = roadSegment.p1.screen.y;
					
					float uv = 1 - ((((roadSegment.looped)? trackLength : 0) + roadSegment.p1.world.z) - this.position)/(drawDistance*segmentLength);
					RenderInst.spriteCoinObjects(width, height, resolution, roadWidth, sprites, coins.rotation, scale, screenX, screenY, -0.5f, -1f, roadSegment.clip, coins.width, coins.height, uv, coins.consumed);
					
					coins.rotation++;
					// Keeps the rotation frame between 0 and 41.
					coins.rotation %= 42;

					
				}
			}// Render coins (rendering) ends
			// [================================]
			
			
			// Render player
			// =============
			if ((roadSegment.index == playerSegment.index)
			 && (!isPlayerRendered)
			 && !Game.isHomeScreenVisible
			)
			{
				// Fallback when no car behind the player sat on its segment. It uses the same
				// depth offset and counter stepping as the drawing inside the car loop.
				float v = 0;
				switch (accelerationCounter)
				{
				case 0:
					v = 0;
					break;
				case 7:
					v = 15;
					accelerationCounter--;
					break;
				case 6:
					v = 30;
					accelerationCounter--;
					break;
				case 5:
					v = 55;
					accelerationCounter--;
					break;
				case 4:
					v = 55;
					break;
				case 3:
					v = 30;
					accelerationCounter--;
					break;
				case 2:
					v = 15;
					accelerationCounter--;
					break;
				case 1:
					v = 5;
					accelerationCounter--;
					break;
				}
				
				switch (decelerationCounter)
				{
				case 0:
					break;
				case 7:
					v -= 15;
					decelerationCounter--;
					break;
				case 6:
					v -= 30;
					decelerationCounter--;
					break;
				case 5:
					v -= 55;
					decelerationCounter--;
					break;
				case 4:
					v -= 55;
					break;
				case 3:
					v -= 30;
					decelerationCounter--;
					break;
				case 2:
					v -= 15;
					decelerationCounter--;
					break;
				case 1:
					v -= 5;
					decelerationCounter--;
					break;
				}
				
				RenderInst.player(width, height, resolution, roadWidth, sprites, speed/maxSpeed, cameraDepth/(playerZ + v), (playerX * width / 2) + width/2, 
				(height/2) - (cameraDepth/(playerZ + v)) * UtilInst.interpolate(playerSegment.p1.camera.y, playerSegment.p2.camera.y, playerPercent) * (height/2),  this.lastYTilt, playerSegment.p2.world.y - playerSegment.p1.world.y, playerSegment.curve);

			}
			// Render player ends
			// ==================
			
			// Render initial blocks
			// =====================
			for (k = 0; k < roadSegment.initialBlocksList.Count; k++)
			{
				// A destroyed block is removed from this segment and from the global list, matched
				// there by index. k-- revisits the slot that was shifted into.
				InitialBlocks initialBlock = roadSegment.initialBlocksList[k];
				if (initialBlock.destroyed)
				{
					roadSegment.initialBlocksList.RemoveAt(k);
					int indexBlock1 = -1;
					for (int s = 0; s < initialBlocksList.Count; s++)
					{
						if (initialBlocksList[s].index == initialBlock.index)
						{
							indexBlock1 = s;
							break;
						}
					}
					// Guards against a missing match before removing from the global list.
					if (indexBlock1 != -1 && initialBlocksList.Count > indexBlock1)
					{
						initialBlocksList.RemoveAt(indexBlock1);
					}
					k--;
				}
				else
				{
					if (initialBlock.counter > 7)
					{
						// The block is still drawn this frame and is removed on the next one.
						initialBlock.destroyed = true;
					}
					float percent = UtilInst.percentRemaining(initialBlock.z, segmentLength);
					// The block is projected like a car, at its fractional position within the
					// segment.
					float scale = cameraDepth/((roadSegment.p1.camera.z) + percent*segmentLength);
					screenY = (height/2) - scale * UtilInst.interpolate(roadSegment.p1.camera.y, roadSegment.p2.camera.y, percent) * (height/2);
					screenX = (UtilInst.interpolate(roadSegment.p1.screen.x, roadSegment.p2.screen.x, percent)) + scale*initialBlock.offset*roadWidth*(width/2);
					RenderInst.spriteInitialBlock(width, height, resolution, scale, screenX, screenY, roadWidth, roadSegment, initialBlock);
				}

			}
			// Render initial blocks ends
			// ==========================
			
		// Render segment ends
		//====================
		}
		
		
		// Render plus coin that is rotating
		// ==================================
		if (!Game.isHomeScreenVisible && coinRotatedCounter < coinRotateCounter)
		{
			// The plus-coin animation runs while coinRotatedCounter is below coinRotateCounter. It
			// advances only while playing, and both counters are cleared once it finishes or the
			// home screen shows.
			RenderInst.renderConsumedCoin();
			if (!gameOver && !gamePaused)
			{
				coinRotatedCounter++;
			}
		}
		else
		{
			coinRotatedCounter = 0;
			coinRotateCounter = 0;
		}
		// Render plus coin that is rotating ends
		// =======================================
		
		
		// Render sound
		// ============
		if (!gameOver)
		{
			// The volume is 0.1 plus 0.0008 times arrestingMaxValue, clamped to 0 to 0.3. For
			// example, 250 gives exactly 0.3.
			float volume = 0.1f + arrestingMaxValue*0.4f/500;
			if (blocksBroken)
			{
				AudioManager.instance.police.volume = (volume < 0) ? 0 : (volume > 0.3f) ? 0.3f : volume;
			}
		}
		else if (gameOverCounter < 480)
		{
			// After game over the siren is held silent until frame 480, then stopped on frame 481.
			float volume = 0;
			if (blocksBroken)
			{
				AudioManager.instance.police.volume = (volume < 0) ? 0 : (volume > 0.3f) ? 0.3f : volume;
			}
		}
		else if (gameOverCounter == 481)
		{
			AudioManager.instance.police.Stop();
		}
		// Render sound ends
		// =================
		
	

		// Render road/win/shield/transform/fuel meter
		// ============================================
		if ((!gameOver || gameOverCounter < 470) && !Game.isHomeScreenVisible)
		{
			// The meter shows until gameOverCounter reaches 470. renderBlackScreen then gets 500
			// minus the counter, falling from 30 to 1 through frame 499, and then 0 until frame
			// 524.
			RenderInst.renderMeter();
		}
		else if (gameOverCounter < 500 && gameOver)
		{
			renderBlackScreen (500-gameOverCounter);
		}
		else if (gameOverCounter < 525 && gameOver)
		{
			renderBlackScreen (0);
		}

		// [================================]
		
		if (Game.isHomeScreenVisible)
		{
			// The home screen skips all text, tutorial and head-start drawing below.
			return;
		}
		
		// Render text to game
		// ===================
		if (gameOver && gameOverCounter > 500)
		{
			string text = string.Empty;
			switch (gameOverType)
			{
				case 0:
					// The message depends on gameOverType 0 to 3. Any other value leaves the text
					// unchanged.
					RenderingEngine.rdrEngine.textCanvas[14].text = "Game Over";					
					break;
				case 1:
					RenderingEngine.rdrEngine.textCanvas[14].text = "Fuel Empty";
					break;
				case 2:
					RenderingEngine.rdrEngine.textCanvas[14].text = "Convict Escaped"; 
					break;
				case 3:
					RenderingEngine.rdrEngine.textCanvas[14].text = "Good Job";				
					break;
			}
			
			// The position is given on a 480 by 320 layout and scaled to the real screen. Type 2
			// is moved 20 units left.
			RenderingEngine.rdrEngine.textCanvas[14].transform.position = new Vector3((200-((gameOverType == 2)?20:0))*Screen.width/480, 140*Screen.height/320, 0);
			
			RenderingEngine.rdrEngine.textCanvas[14].transform.localScale = new Vector3(RenderingEngine.parentScaleX*1.1f*(Screen.width/480.0f), RenderingEngine.parentScaleY*1.1f*(Screen.height/320.0f), 1);
		}
		// Render text to game ends
		// ========================
		
		/****** Render Tutorial Messages ************/
		if (Game.tutorialOn && !gameOver)
		{
			// The message is picked from tutorialCounter: 0 below 50, 1 at exactly 70, 2 at 90, 3
			// at 120 and 4 at 150. Every other value gives -1.
			int tutMsgType = -1;
			if (tutorialCounter < 50)
			{
				tutMsgType = 0;
			}
			else if (tutorialCounter == 70)
			{
				tutMsgType = 1;
			}
			else if (tutorialCounter < 90 && tutorialCounter > 70)
			{
				tutMsgType = -1;
			}
			else if (tutorialCounter == 90)
			{
				tutMsgType = 2;
			}
			else if (tutorialCounter < 110 && tutorialCounter > 90)
			{
				tutMsgType = -1;
			}
			else if (tutorialCounter == 120)
			{
				tutMsgType = 3;
			}
			else if (tutorialCounter == 150)
			{
				tutMsgType = 4;
			}
			RenderInst.renderTut(tutMsgType);
		}
		
		/************ Render Head Start Message ***********/
		if (headStartOn && headStartMessageCounter < 100)
		{
			RenderHeadStartMessage();
		}
		
		/************ Render Tutorial Message ********/
		if (Game.tutorialOn)
		{
			RenderTutorialMessage();
		}
	}
	
	// ********************** RENDER FUNCTIONS FINAL ENDS ***********************
	
	
	
	// ******* SEGMENT FUNCTIONS FINAL ********
	
	public SegmentType findSegment (float z)
	{
		return segments[findSegment1(z)];
	}
	
	public int findSegment1 (float z)
	{
		// Floors z to a segment index, then subtracts segmentCount until it is in range, so z past
		// the track end wraps. For example, with 4000 segments of 200, z 800100 gives index 0. The
		// count check prevents an endless loop when there are no segments.
		int x = (int)(System.Math.Floor(z/segmentLength));
		while (segmentCount > 0 && x >= segmentCount)
		{
			x -= segmentCount;
		}
		return x;
	}
	
    private float lastY() 
	{
		// The height at the far end of the last segment, or 0 when there are none. New segments
		// start there, so the heights join without steps.
		return (segmentCount == 0) ? 0 : segments[segmentCount-1].p2.world.y;	
	}
	
    /// <summary>
    /// Appends one segment. Its near point takes the previous end height and its far point takes y.
    /// It spans n*segmentLength to (n+1)*segmentLength in z, and its camera and screen points stay
    /// zero until Render projects them.
    /// </summary>
    public void addSegment(float curve, float y) 
	{
      int n = segmentCount;
	  SegmentType segment = new SegmentType();
	  segment.banner1Exist = false;
	  segment.banner2Exist = false;
	  segment.sprites = new List<OtherSprites>();
	  segment.cars = null;
	  segment.coins = new List<CoinSprites>();
	  segment.effectsList = new List<GameController.Effects>();
	  segment.initialBlocksList = new List<GameController.InitialBlocks>();		  
      segment.index = n;
      segment.p1.world.x = 0;
	  segment.p1.world.y = this.lastY();
      segment.p1.world.z = n * segmentLength;
      segment.p1.world.scale = 0;
      segment.p1.camera.x =  0;
      segment.p1.camera.y =  0;
      segment.p1.camera.z =  0;
      segment.p1.camera.scale = 0;
      segment.p1.screen.x =  0;
      segment.p1.screen.y =  0;
      segment.p1.screen.z =  0;
      segment.p1.screen.scale = 0;
      segment.p2.world.x = 0;
	  segment.p2.world.y = y;
      segment.p2.world.z = (n + 1) * segmentLength;
      segment.p2.world.scale = 0;
      segment.p2.camera.x =  0;
      segment.p2.camera.y =  0;
      segment.p2.camera.z =  0;
      segment.p2.camera.scale = 0;
      segment.p2.screen.x =  0;
      segment.p2.screen.y =  0;
      segment.p2.screen.z =  0;
      segment.p2.screen.scale = 0;
	  segment.curveContributed = false;
      segment.curve = curve;
      segment.waterTextureAlpha = 0;
	  // laneYes is true on even rumble blocks. For example, with rumbleLength 3, segments 0 to 2
	  // are true and 3 to 5 are false.
	  segment.laneYes = ((((int)System.Math.Floor(n/rumbleLength)) % 2) != 0) ? false : true;
   
	   /* Grass color */
	    int j = ((int)System.Math.Floor(n/rumbleLength))%2;
		segment.grassColor.r = globalColors[Game.currentMap, 0, j].r;
		segment.grassColor.g = globalColors[Game.currentMap, 0, j].g;
		segment.grassColor.b = globalColors[Game.currentMap, 0, j].b;
		segment.grassColor.a = 1.0f;
		
	  /*
	   * Sky Color (bottom)
	   */
	  segment.skyBottomColor.r = globalColors[Game.currentMap, 0, 2].r;
	  segment.skyBottomColor.g = globalColors[Game.currentMap, 0, 2].g;
	  segment.skyBottomColor.b = globalColors[Game.currentMap, 0, 2].b;
	  segment.skyBottomColor.a = 1.0f;
	  
	   /*
	   * Sky Color (top)
	   */
	  segment.skyTopColor.r = globalColors[Game.currentMap, 0, 3].r; 
	  segment.skyTopColor.g = globalColors[Game.currentMap, 0, 3].g; 
	  segment.skyTopColor.b = globalColors[Game.currentMap, 0, 3].b; 
	  segment.skyTopColor.a = 1.0f; 
	  
	   //Fog is the 2nd color for the segment
	  segment.fogColor.r = globalColors[Game.currentMap, 0, 1].r; 
	  segment.fogColor.g = globalColors[Game.currentMap, 0, 1].g; 
	  segment.fogColor.b = globalColors[Game.currentMap, 0, 1].b; 
	  segment.fogColor.a = 1.0f; 
		
      segments.Add (segment);
	  // Kept in step with the list, because lastY and the next call's index both read it.
	  segmentCount++;
    }
	
	/// <summary>
	/// n wraps to the track. House types 1 to 3 are narrowed to 0.8 on downhill segments and 0.9 on
	/// flat ones. House types 4 and 5 are narrowed to 0.9 and 0.95. Uphill segments keep the full
	/// width.
	/// </summary>
	public void addSprite(int n, int type, float offset, float widthObj, float heightObj) 
	{
	  OtherSprites otherSprite = new OtherSprites();
      n %= segmentCount;
      otherSprite.type = type;
      otherSprite.offset = offset;
	  
	  float widthModified = 1;
	  
	  if (type >= (Common.TYPE_HOUSE_1) && type <= (Common.TYPE_HOUSE_3))
	  {
		  if (this.segments[n].p2.world.y - this.segments[n].p1.world.y < 0)
		  {
			  widthModified = 0.8f;
		  }
		  else if (this.segments[n].p2.world.y - this.segments[n].p1.world.y == 0)
		  {
			  widthModified = 0.9f;
		  }
	  }
	  
	  
	  if (type >= (Common.TYPE_HOUSE_4) && type <= (Common.TYPE_HOUSE_5))
	  {
		  if (this.segments[n].p2.world.y - this.segments[n].p1.world.y < 0)
		  {
			  widthModified = 0.9f;
		  }
		  else if (this.segments[n].p2.world.y - this.segments[n].p1.world.y == 0)
		  {
			  widthModified = 0.95f;
		  }
	  }
	  
      otherSprite.width = widthObj*widthModified;
      otherSprite.height = heightObj;

	  this.segments[n].sprites.Add(otherSprite);
	}
	
	/// <summary>
	/// Adds the effect to playerEffectsList, which Render draws relative to the player, not to a
	/// road segment.
	/// </summary>
	public void addEffect(int n, int type, float offset, float widthObj, float heightObj, int counter, float z) 
	{
		Effects effect = new Effects();
		n = n % segmentCount;
		effect.type = type;
		effect.offset = offset;
		effect.width = widthObj;
		effect.height = heightObj;
		effect.destroy = false;
		effect.counter = counter;
		effect.z = z;
		playerEffectsList.Add(effect);
	}
	
	/// <summary>
	/// The segment is chosen from z, which overrides the n argument.
	/// </summary>
	public void addSegmentEffect(int n, int type, float offset, float widthObj, float heightObj, int counter, float z) 
	{
		Effects effect = new Effects();
		n = findSegment(z).index;
		effect.type = type;
		effect.offset = offset;
		effect.width = widthObj;
		effect.height = heightObj;
		effect.destroy = false;
		effect.counter = counter;
		effect.z = z;
		segments[n].effectsList.Add(effect);
	}
	
	/// <summary>
	/// The block goes into both its segment's list and the global list, and Render keeps the two in
	/// step by matching index. The index is the global count plus one at the time it is added.
	/// </summary>
	public void addInitialBlock(int n, int type, float offset, float widthObj, float heightObj, int counter, float z) 
	{
		InitialBlocks initialBlock = new InitialBlocks();
		n = findSegment(z).index;
		initialBlock.type = type;
		initialBlock.index = this.initialBlocksList.Count + 1;
		initialBlock.offset = offset;
		initialBlock.y = 0;
		initialBlock.counter = counter;
		initialBlock.width = widthObj;
		initialBlock.height = heightObj;
		initialBlock.destroyed = false;
		initialBlock.speed [0] = 0;
		initialBlock.speed [1] = 0;
		initialBlock.speed [2] = 0;
		initialBlock.speed [3] = 0;
		initialBlock.angle = 0;
		initialBlock.z = z;
		segments[n].initialBlocksList.Add(initialBlock);
		this.initialBlocksList.Add(initialBlock);
	}
	
	/// <summary>
	/// loop is the lap the banner belongs to. For example, with 4000 segments, n 4100 gives loop 1.
	/// The size is the banner texture size times 2.4.
	/// </summary>
	public BannerSprites addBanner(int n)
	{
		BannerSprites banner = new BannerSprites();
		banner.loop = (n)/segmentCount;
		n = n % segmentCount;
		
		banner.offset = 1.4f;
		banner.width = Common.otherObjectsTextureCoordinates[Common.TYPE_BANNER_1, 2]*2.4f;
		banner.height = Common.otherObjectsTextureCoordinates[Common.TYPE_BANNER_1, 3]*2.4f;
		return banner;
	}
	
	/// <summary>
	/// n is not wrapped, so it must already be a valid segment index.
	/// </summary>
	public void addCoin(int n, int type, float offset, float widthObj, float heightObj) 
	{
      CoinSprites coin = new CoinSprites();
      coin.type = type;
      coin.destroyed = false;
      coin.consumed = 0;
	  coin.offset = offset;
	  coin.width = widthObj;
      coin.height = heightObj;
	  coin.rotation = 0;

	  this.segments[n].coins.Add(coin);
	}
	
	/// <summary>
	/// Builds enter+hold+leave segments. The curve eases in from 0, holds, then eases back to 0,
	/// while the height eases across all three phases to startY + y*segmentLength. For example,
	/// 50/50/50 with y 10 and segmentLength 200 climbs 2000 over 150 segments.
	/// </summary>
	public void addRoad (float enter, float hold, float leave, float curve, float y)
	{
	  float startY   = this.lastY();
	  float endY     = startY + (y * segmentLength);
	  int n;
	  float total    = enter + hold + leave;
	  for(n = 0 ; (n < enter) ; n++)
	  {
	  	addSegment(UtilInst.easeIn(0, curve, n/enter), UtilInst.easeInOut(startY, endY, n/total));
	  }
	  for(n = 0 ; (n < hold) ; n++)
	  {
	  	addSegment(curve, UtilInst.easeInOut(startY, endY, ((enter+n)/total)));
	  }
	  for(n = 0 ; (n < leave) ; n++)
	  {
	  	addSegment(UtilInst.easeInOut(curve, 0, n/leave), UtilInst.easeInOut(startY, endY, ((enter+hold+n)/total)));
	  }
	}

	public void addStraight(int num)
	{
		// A num of 0 becomes 50. Each call makes three times num flat segments, so addStraight(5)
		// adds 15.
		num = (num == 0 ? 50 : num);
		addRoad(num, num, num, 0, 0);	
	}

	public void resetRoad()
	{
		segmentCount = 0;
		
		if (Game.isHomeScreenVisible)
		{
			// The home screen gets a single flat road of 300 segments.
			addStraight(100);
		}
		else
		{
			float oldCurve = 0.0f;
			if (Game.tutorialOn)
			{
				addStraight(100);
			}
			else
			{
				addStraight(5);
			}
			
			int t = 0;
			int curve;
			int slope;
			float middle;
			
			// Each pass adds a whole section, so the final count can pass 4000.
			while (segmentCount < 4000)
			{
				// curve starts at 0 to 9. On map 0 it is forced to 0 for the first 250 segments.
				// Values above the cap of 4, 5 or 6 (set by how far the track has grown) become 0,
				// and 1 becomes 2, so the magnitude is 0 or 2 to 6.
				curve = Common.rand.Next(10);
				if (segmentCount < 250 && Game.currentMap == 0)
				{
					curve = 0;
				}
				
				
				int maxcurve = (segmentCount < 500) ? 4 : ((segmentCount < 700) ? 5 : 6) ;

				if (curve > maxcurve)
				{
					curve = 0;
				}
					
				if (curve == 1)
				{
					curve = 2;
				}
				
				curve = curve * ((Common.rand.Next(2) != 0) ? -1 : 1);
				// The slope is a multiple of 5 from -45 to 45, with anything below -30 clamped to
				// -30.
				slope = Common.rand.Next(10) * 5 * ((Common.rand.Next(2) != 0) ? -1 : 1);
				
				if (slope < -30)
				{
					slope = -30;
				}
				
				float roadLevel = (this.lastY() + slope * this.segmentLength);
				
				// The section's end height is kept within -12000 to 60000, and the slope is
				// recomputed so the section ends on the bound.
				if (roadLevel > 60000)
				{
					roadLevel = 60000;
					slope = (int)((roadLevel - this.lastY())/this.segmentLength);
				}
				else if (roadLevel < -12000)
				{
					roadLevel = -12000;
					slope = (int)((roadLevel - this.lastY())/this.segmentLength);
				}
				middle = 25;
				
				if ((slope > 0) || (slope < 0))
				{
					// A hill uses 50 to 95 segments per phase and limits the curve to plus or
					// minus 2.
					middle = 50 + Common.rand.Next(10)*5;
					if (curve > 2)
					{
						curve = 2;
					}
					else if (curve < -2)
					{
						curve = -2;
					}
				}
				else
				{
					
					// Only positive curves match the numbered cases. Negative and zero curves take
					// the default length of 25 to 130.
					switch (curve)
					{
						case 6:
						middle = 25;
						break;
						
						case 5:
						middle = 30 + Common.rand.Next(10);
						break;
						
						case 4:
						middle = 35 + Common.rand.Next(10);
						break;
					
						case 3:
						middle = 35 + Common.rand.Next(10);
						break;
						
						case 2:
						middle = 35 + Common.rand.Next(10);
						break;
						
						case 1:
						middle = 35 + Common.rand.Next(10);
						break;
						
						default:
						middle = 25 + 15*Common.rand.Next(8);
						break;	
					}
				}
				
				
				oldCurve += curve;
				this.addRoad(middle, middle, middle, curve, slope);
				// Every curved section is followed by a short straight of 5 to 9 segments per
				// phase.
				if ((curve > 0) || (curve < 0))
				{
					middle = 5 + Common.rand.Next(5);
					this.addRoad(middle, middle, middle, 0, 0);
				}
				t++;
			}
			
			float lastHeight = this.lastY();
				
			float noUpTracks = 10;
			for (int j = 0; j < noUpTracks; j++)
			{
				float curveUp = 0;
				// Ten ramps each climb -lastHeight/10 per segment length over 150 segments, bringing the
				// end height back near zero so the wrap to segment 0 has no step in height.
				float slopeUp = -lastHeight/(noUpTracks*segmentLength);
				
				float middleUp = 50;
				this.addRoad(middleUp, middleUp, middleUp, curveUp, slopeUp);
			}
		}
		
		// Sprites and cars are placed only after the road exists, since they attach to its
		// segments.
		this.resetSprites();
		this.resetCars();
	  
      // The track length in z, which the projection subtracts for looped segments.
      this.trackLength = segmentCount * this.segmentLength;
	}
	
	// ******* SEGMENT FUNCTIONS FINAL ENDS *******
}
