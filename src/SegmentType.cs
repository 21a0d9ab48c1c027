using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One slice of the road: its two edge points as placed in the world, seen from the camera and
/// projected on the screen, its colours, and what stands or drives on it.
/// </summary>
public class SegmentType
{
	public struct Coordinates
	{
		public float x;
		public float y;
		public float z;
		public float w;
		public float scale;
	}

	public struct Point
	{
		public Coordinates world;
		public Coordinates camera;
		public Coordinates screen;
	}

	public int index;
	public float curve;
	public Point p1;
	public Point p2;
	public Color grassColor;
	public Color skyTopColor;
	public Color skyBottomColor;
	public Color fogColor;
	public float fog;
	public float clip;
	public bool looped;
	public bool laneYes;
	public bool curveContributed;
	public float waterTextureAlpha;
	/// <summary>Head of the linked list of the cars in this segment.</summary>
	public OtherCars cars;
	public List<OtherSprites> sprites;
	public List<CoinSprites> coins;
	public List<GameController.Effects> effectsList;
	public List<GameController.InitialBlocks> initialBlocksList;
	public BannerSprites banner1;
	public BannerSprites banner2;
	public bool banner1Exist;
	public bool banner2Exist;
}
