using System;

/// <summary>
/// The math that the road runs on: clamping, random picks, easing, fog, wrapping along the track,
/// overlap of two widths and the projection of a segment's points onto the screen.
/// </summary>
public class Util
{
	public float limit(float value, float min, float max)
	{
		return Math.Max(min, Math.Min(value, max));
	}

	/// <summary>A whole number from min to max, both included.</summary>
	public int randomInt(int min, int max)
	{
		return Common.rand.Next(min, max + 1);
	}

	public int randomChoice(int[] options, int count)
	{
		return options[Common.rand.Next(count)];
	}

	/// <summary>How far n is into its piece of length total, from 0 to 1.</summary>
	public float percentRemaining(float n, float total)
	{
		return (n % total) / total;
	}

	public float accelerate(float v, float accel, float dt)
	{
		return v + (accel * dt);
	}

	public float interpolate(float a, float b, float percent)
	{
		return a + (b - a) * percent;
	}

	public float easeIn(float a, float b, float percent)
	{
		return a + (b - a) * (float)Math.Pow(percent, 2);
	}

	public float easeInOut(float a, float b, float percent)
	{
		return a + (b - a) * (float)((-Math.Cos(percent * Math.PI) / 2) + 0.5);
	}

	/// <summary>1 at the camera, falling towards 0 with distance (a fraction of the draw distance).</summary>
	public float exponentialFog(float distance, float density)
	{
		return (float)(1 / Math.Exp(distance * distance * density));
	}

	/// <summary>start moved by increment, wrapped into 0 up to max.</summary>
	public float increase(float start, float increment, float max)
	{
		float result = start + increment;
		while (result >= max)
		{
			result -= max;
		}
		while (result < 0)
		{
			result += max;
		}
		return result;
	}

	/// <summary>Whether two things at x1 and x2, of widths w1 and w2 scaled by percent, overlap.</summary>
	public bool overlap(float x1, float w1, float x2, float w2, float percent)
	{
		float half = percent / 2;
		float min1 = x1 - (w1 * half);
		float max1 = x1 + (w1 * half);
		float min2 = x2 - (w2 * half);
		float max2 = x2 + (w2 * half);
		return !((max1 < min2) || (min1 > max2));
	}

	public void projectP1(ref SegmentType segment, float cameraX, float cameraY, float cameraZ, float cameraDepth, float width, float height, float roadWidth)
	{
		project(ref segment.p1, cameraX, cameraY, cameraZ, cameraDepth, width, height, roadWidth);
	}

	public void projectP2(ref SegmentType segment, float cameraX, float cameraY, float cameraZ, float cameraDepth, float width, float height, float roadWidth)
	{
		project(ref segment.p2, cameraX, cameraY, cameraZ, cameraDepth, width, height, roadWidth);
	}

	/// <summary>
	/// World to camera to screen: screen.scale is cameraDepth over the distance ahead, screen.x and
	/// screen.y are in screen units (y down) and screen.w is the projected half road width.
	/// </summary>
	private void project(ref SegmentType.Point p, float cameraX, float cameraY, float cameraZ, float cameraDepth, float width, float height, float roadWidth)
	{
		p.camera.x = p.world.x - cameraX;
		p.camera.y = p.world.y - cameraY;
		p.camera.z = p.world.z - cameraZ;
		p.screen.scale = cameraDepth / p.camera.z;
		p.screen.x = (width / 2) + (p.screen.scale * p.camera.x * width / 2);
		p.screen.y = (height / 2) - (p.screen.scale * p.camera.y * height / 2);
		p.screen.w = p.screen.scale * roadWidth * width / 2;
	}
}
