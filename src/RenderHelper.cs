/*
 * Draws a segment-by-segment road scene, its sprites, the in-game gauges and the tutorial screens
 * with Unity's immediate-mode GL calls. It works in a 480 by 320 virtual space where callers pass
 * y measured downward and the code flips it with 320 - y. Road methods fill flat or textured quads
 * per slice. Sprite methods turn a projected scale and road width into a screen rectangle, clip it
 * against a screen line, and pass it to drawImage, drawImageCoin or drawImagePlayer, which pick an
 * atlas and material pass by number and turn pixel rectangles into UVs. HUD and tutorial methods
 * also move text objects in RenderingEngine.rdrEngine.textCanvas, scaling virtual coordinates by
 * Screen.width/480 and Screen.height/320. All draws share scratch fields for vertices, UVs, color
 * and transform, and some draws step counters on GameController.gameInstance, so calling them more
 * than once per frame speeds those effects up.
 */
using UnityEngine;

/// <summary>
/// Instances keep their own scratch buffers and text caches. The colors, vectorRotate, the two coin
/// matrices, isMobile and the two counters are static, so every instance reads and writes the same
/// copies.
/// </summary>
public class RenderHelper  {
	/// <summary>
	/// Frame counter for the stage 3 tutorial coin. renderTut advances it once per call and wraps
	/// it after 28, and both the coin's spin frame and its slide across the screen are read from
	/// it.
	/// </summary>
	public static int renderTutCounter = 0;
	/// <summary>
	/// Offset added to textCanvas index 4 for each CONVICT label that spriteOtherCars places. This
	/// class only increments it, so it has to be set back to 0 from outside before each frame's
	/// cars are drawn, or the labels move into higher canvas slots.
	/// </summary>
	public static int robbersRendered = 0;


	/// <summary>
	/// Public static colors shared by all instances. Of this group, segment draws lane markers with
	/// fadedYellowColorVelrinor at alpha 0.2 and rumble strips with whiteColorVelrinor at alpha
	/// 0.4, so the road texture shows through both.
	/// </summary>
	public static Color my_white = new Color (1f, 1f, 1f, 1f);
	public static Color fadedYellowColorVelrinor = new Color (0.98039216f, 0.8235294f, 0.003921569f, 0.2f);
	public static Color actualBlackColorVelrinor = new Color (0.0f, 0.0f, 0.0f, 0.7f);
	public static Color actualWhiteColorVelrinor = new Color (0.13333334f, 0.13333334f, 0.13333334f, 1.0f);
	public static Color whiteColorVelrinor = new Color (0.80784315f, 0.7921569f, 0.70980394f, 0.4f);

	public static Color skyBlueColorVelrinor= new Color (0.07058824f, 0.52156866f, 0.4862745f, 1.0f);
	public static Color bridgeDownColor = new Color (0.1882353f, 0.2f, 0.19215687f, 1.0f);
	public static Color outerRumbleColor = new Color (0.6039216f, 0.5764706f, 0.42745098f, 1.0f);
	public static Color middleRumbleColor = new Color (0.56078434f, 0.5294118f, 0.37254903f, 1.0f);
	public static Color innerRumbleColor = new Color (0.32156864f, 0.26666668f, 0.24313726f, 1.0f);
	/// <summary>
	/// Per-car offsets for the three roof light glows drawn by drawImage id 11, one row per
	/// Game.currentCar; there are 12 rows, so the car index must stay below 12. Column 0 shifts the
	/// glows' height. Columns 1 to 3 shift the x of light 0, lights 1 and 3, and light 2, in 200ths
	/// of the sprite width. Columns 4 to 6 scale the sideways swing from the sine of the lean
	/// angle, and columns 7 and 8 scale the vertical swing of lights 0 and 2.
	/// </summary>
	private float[,] policeglowLightCoordinates = new float[,] { { 2.0f, 0.0f, 0.0f, 0.0f, 6.0f, 2.0f, 6.0f, 1.5f, 1.5f }, { 11.0f, 4.0f, 2.0f, -2.0f, 9.0f, 7.0f, 9.0f, 1.5f, 1.5f }, { 3.5f, 4.0f, 2.0f, -2.0f, 9.0f, 7.0f, 9.0f, 1.5f, 1.5f }, { -8.0f, 4.0f, 0.0f, -5.0f, 6.0f, 2.0f, 6.0f, 1.5f, 1.5f }, { -1.0f, 0.0f, -3.0f, 0.0f, 6.0f, 2.0f, 6.0f, 1.5f, 1.5f }, { 4.0f, 6.0f, 1.0f, -6.0f, 6.0f, 2.0f, 3.0f, 1.5f, 1.5f }, { 5.0f, 0.0f, 0.0f, 0.0f, 6.0f, 2.0f, 6.0f, 1.5f, 1.5f }, { 14.0f, 4.0f, 1.0f, -4.0f, 18.0f, 16.0f, 18.0f, 1.5f, 1.5f }, { 10.5f, 2.0f, 1.0f, 0.0f, 11.0f, 9.0f, 11.0f, 1.5f, 1.5f }, { -2.0f, 4.0f, 2.0f, -2.0f, 9.0f, 7.0f, 9.0f, 1.5f, 1.5f }, { 33.0f, 3.0f, 1.0f, -2.0f, 6.0f, 6.0f, 6.0f, 1.5f, 1.5f }, { 6.0f, 0.0f, 0.0f, 0.0f, 11.0f, 9.0f, 11.0f, 1.5f, 1.5f } };
	/// <summary>
	/// Shared constant vectors; vectorOne is the unit scale that drawImage passes to Matrix4x4.TRS.
	/// </summary>
	public static Vector3 vectorZero = Vector3.zero;
	public static Vector3 vectorOne = Vector3.one;
	/// <summary>
	/// Scratch translation, reused so no vector is allocated per quad; each method writes all three
	/// components before building its matrix.
	/// </summary>
	private Vector3 vectorTranslate = Vector3.zero;
	/// <summary>
	/// Unlike the other scratch vectors this one is static, so every instance writes the same
	/// rotation vector. It only holds a value between being set and being copied into
	/// rotation.eulerAngles.
	/// </summary>
	public static Vector3 vectorRotate = Vector3.zero;
	private Vector3 vectorScale = Vector3.zero;
	/// <summary>
	/// Identity model matrix, used for quads whose vertices are already given in screen units.
	/// </summary>
	public static Matrix4x4 matIdt = Matrix4x4.identity;
	/// <summary>
	/// Prebuilt transforms for coins that are not consumed: one plain, and one turned 180 degrees
	/// about Y for the mirrored half of the spin. drawImageCoin writes the coin position into their
	/// translation cells [0,3] and [1,3] in place, and because the matrices are static that change
	/// is seen by every instance.
	/// </summary>
	public static Matrix4x4 mOtherObjectNoY = Matrix4x4.TRS (Vector3.zero, Quaternion.Euler (0f, 0f, 0f), Vector3.one);
	public static Matrix4x4 mOtherObjectWithY = Matrix4x4.TRS (Vector3.zero, Quaternion.Euler (0f, 180f, 0f), Vector3.one);
	/// <summary>
	/// Scratch vertex color shared by the draws; each one writes the channels before passing it to
	/// GL.Color.
	/// </summary>
	public Color renderColorObject = new Color (0.0f, 0.0f, 0.0f, 1.0f);

	/// <summary>
	/// Scratch corners of the current quad, in triangle-strip order: bottom-left, bottom-right,
	/// top-left, top-right. In that order the strip's two triangles cover the rectangle without
	/// crossing.
	/// </summary>
	private Vector3[] vertices = new Vector3[] {new Vector3(0f,0f,0f), new Vector3(0f,0f,0f),new Vector3(0f,0f,0f),new Vector3(0f,0f,0f)};
	/// <summary>
	/// Scratch UVs, stored as four (u, v) pairs that match the four entries of vertices.
	/// </summary>
	private float[] texCoords = new float[] {0,0,0,0,0,0,0,0};
	/// <summary>
	/// Scratch rotation; draws set its eulerAngles in degrees and pass it to Matrix4x4.TRS.
	/// </summary>
	private Quaternion rotation = Quaternion.Euler (0f, 0f, 0f);

	/// <summary>
	/// Last values spriteBanner turned into text. They are kept so the star, best and fuel strings
	/// are rebuilt only when the shown number changes, not on every frame.
	/// </summary>
	private int nextStarDistance = 0;
	private int bestDistance = 0;
	private int NextFuelDistance = 0;
	/// <summary>
	/// Sign table for GameController.UtilInst.randomChoice, which gives the player bounce a random
	/// direction of -1 or 1.
	/// </summary>
	private int[] arrRandom = new int[]{ -1, 1 };

	/// <summary>
	/// Strings last written to the banner and HUD text canvases, paired with the cache keys above.
	/// </summary>
	private string NextStar = string.Empty;
	private string NextBest = string.Empty;
	private string NextFuel = string.Empty;
	private string CurrentstarsNumber = "0";
	/// <summary>
	/// Starts at -1 so that the first renderMeter call still sees a change when the count or score
	/// is 0, and writes the text.
	/// </summary>
	private int lastCurrentStar = -1;
	private string CurrentsscoreNumber = "0";
	private int lastCurrentScore = -1;

	/// <summary>
	/// Fills a flat, untextured quad in pass -1 from four corners given in y-down units, flipping
	/// each y with 320 - y. The corners are expected in order around the shape, the way segment
	/// passes them.
	/// </summary>
	public void polygon(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4, Color grassColor) {
		GL.MultMatrix (matIdt);
		RenderingEngine.rdrEngine.setMaterialPass(-1);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(grassColor);
		// The strip order 1, 2, 4, 3 turns the ring order into zigzag order. For segment's call
		// (0,y1),(width,y1),(width,y2),(0,y2), the strip sends the two y1 corners and then the two
		// y2 corners, left before right, so two triangles cover the band.
		GL.Vertex3 (x1,320f-y1,0);
		GL.Vertex3 (x2,320-y2,0);
		GL.Vertex3 (x4,320-y4,0);
		GL.Vertex3 (x3,320-y3,0);
		GL.End ();
	}
	/// <summary>
	/// Draws one road slice between two projected edges, (x1, y1, w1) and (x2, y2, w2), where x is
	/// the centre and w the half-width on screen. Order matters because later quads paint over
	/// earlier ones: ground band, optional grass texture, road texture, then rumble strips and lane
	/// markers.
	/// </summary>
	public void segment(float width, int lanes, float x1, float y1, float w1, float x2,
		float y2, float w2, float fog1, bool laneYes, int segmentIndex, int baseIndex, Color grassColor, Color fogColor, float alpha) {
		// Strip and marker widths are truncated to whole units. Example with w1 = 300 and lanes =
		// 3: rumble = (int)(150 / max(6, 6)) = 25 and marker = (int)(480 / max(32, 24)) = 15. Both
		// are computed before w1 and w2 are widened below, so they follow the unwidened widths.
		float r1 = rumbleWidth(w1 * 0.5f, lanes), r2 = rumbleWidth(w2 * 0.5f, lanes);
		float l1 = laneMarkerWidth(w1 * 1.6f, lanes), l2 = laneMarkerWidth(w2 * 1.6f, lanes);

		// Full-width ground band across the slice. When alpha is above 0 it is filled with the
		// map's colour from GameController.globalColors for Game.currentMap, otherwise with
		// grassColor.
		polygon(0, y1, width, y1, width, y2, 0, y2, alpha>0f ? GameController.globalColors[Game.currentMap, 0,0] : grassColor);

		// When alpha is above 0, grassColor is laid over the map colour, and the grass texture is
		// drawn at half that alpha over 50 road half-widths on each side, far wider than the road.
		if(alpha>0f)
		{
			polygon(0, y1, width, y1, width, y2, 0, y2, grassColor);
			drawGrass(segmentIndex, x1 - w1*50, y1, x1 + w1*50, y1, x2 + w2*50, y2, x2 - w2*50, y2,alpha);
		}

		// The road texture spans 1.5 half-widths on each side of the centre.
		drawRoad(segmentIndex,x1 - w1*1.5f, y1, x1 + w1*1.5f, y1, x2 + w2*1.5f, y2, x2 - w2*1.5f, y2);

		// Rumble strips are drawn only for baseIndex 0 to 59, and lane markers only below 30, so
		// both drop out for slices past those indexes.
		if (baseIndex<60 && baseIndex>=0) {
			// w1 and w2 are widened by 20% in place. The strips then sit just outside 1.2
			// half-widths, and the lane spacing below uses the widened size.
			w1 *= 1.2f;
			w2 *= 1.2f;
			polygon (x1 - w1 - r1, y1, x1 - w1, y1, x2 - w2, y2, x2 - w2 - r2, y2, whiteColorVelrinor);
			polygon (x1 + w1 + r1, y1, x1 + w1, y1, x2 + w2, y2, x2 + w2 + r2, y2, whiteColorVelrinor);
			if (baseIndex < 30) {
				if (laneYes) {
					// Lane width is the widened road width divided by the lane count, and the
					// first marker is one lane in from the left edge. Example: x1 = 240, widened
					// w1 = 120 and lanes = 3 give lanew1 = 80 and markers centred at 200 and 280.
					float lanew1 = w1 * 2 / lanes;
					float lanew2 = w2 * 2 / lanes;
					float lanex1 = x1 - w1 + lanew1;
					float lanex2 = x2 - w2 + lanew2;

					// Draws lanes - 1 markers, one between each pair of lanes. Each end steps by
					// its own lane width, so the markers follow the perspective; with lanes of 1
					// or less the loop draws nothing.
					for (float lane = 1; lane < lanes; lanex1 += lanew1, lanex2 += lanew2, lane++)
						polygon (lanex1 - l1 / 2, y1, lanex1 + l1 / 2, y1, lanex2 + l2 / 2, y2, lanex2 - l2 / 2, y2, fadedYellowColorVelrinor);

				}
			}
		}
	}
	/// <summary>
	/// Draws a horizontally scrolling backdrop strip from the atlas rectangle layer. rotation is
	/// the scroll position as a fraction of layer.w, and offset is the top of the strip in y-down
	/// units. When the scrolled source runs off the end of the rectangle, a second draw wraps
	/// around from layer.x to fill the rest of the screen width. Atlas id 19 treats only half of
	/// layer.w as one screen's worth of image; otherwise the two branches do the same work.
	/// </summary>
	public void background (int background, float width, float height, RECT_DEF layer, float rotation, float offset)
	{
		if (background == 19) {

			rotation = rotation != 0 ? rotation : 0;
			offset = offset != 0 ? offset : 0;

			// Example for id 19 with layer.x = 0, layer.w = 512 and rotation = 0.25: imagew = 256,
			// sourceX = 128 and sourceW = min(256, 384) = 256, so one draw covers the whole width.
			// With rotation = 0.75, sourceW = min(256, 128) = 128, and the wrap draw fills the
			// other half.
			float imagew = layer.w / 2;
			float imageh = layer.h;

			float sourceX = layer.x + layer.w * rotation;
			float sourceY = layer.y;
			float sourceW = Mathf.Min (imagew, layer.x + layer.w - sourceX);
			float sourceH = imageh;

			float destX = 0;
			float destY = offset;
			// Screen width scales with the share of the image taken from the first piece, and the
			// strip is 60% of the given height tall.
			float destW = width * (sourceW / imagew);
			float destH = height * 0.6f;
			// drawImage expects a y-up bottom edge, so the y-down top offset and height are
			// converted with 320 - destY - destH. colorFactor 1 gives an untinted white, and
			// offsetX 1 avoids drawImage's rule of mirroring when offsetX is 0.
			drawImage(background, sourceX, sourceY, sourceW, sourceH, destX, 320 - destY - destH, destW, destH, 0, 0, 1f,1f, 0);
			// The wrap piece starts at destW - 1, so it overlaps the first piece by one unit. It
			// takes the remaining imagew - sourceW source pixels from the start of the rectangle.
			if (sourceW < imagew)
			drawImage(background, layer.x, sourceY, imagew-sourceW, sourceH, destW-1, 320 - destY -destH, width-destW, destH, 0, 0, 1f,1f, 0);
		} else {
			rotation = rotation != 0 ? rotation : 0;
			offset = offset != 0 ? offset : 0;

			float imagew = layer.w;
			float imageh = layer.h;

			// Example with layer.x = 0, layer.w = 512, rotation = 0.25 and width = 480: sourceX =
			// 128, sourceW = 384 and destW = 360. The wrap draw then puts 128 source pixels into x
			// 359 to 479.
			float sourceX = layer.x + layer.w * rotation;
			float sourceY = layer.y;
			float sourceW = Mathf.Min (imagew, layer.x + layer.w - sourceX);
			float sourceH = imageh;

			float destX = 0;
			float destY = offset;
			float destW = width * (sourceW / imagew);
			float destH = height * 0.6f;

			drawImage(background, sourceX, sourceY, sourceW, sourceH, destX, 320 - destY - destH, destW, destH, 0, 0, 1f,1f, 0);
			if (sourceW < imagew)
				drawImage(background, layer.x, sourceY, imagew-sourceW, sourceH, destW-1, 320 - destY -destH, width-destW, destH, 0, 0, 1f,1f, 0);
		}
	}

	/// <summary>
	/// Stretches the whole road texture over one slice in pass 2 with a white tint. Corners arrive
	/// in ring order and are sent in zigzag order, as in polygon, with u running across the road
	/// and v running from the first edge to the second.
	/// </summary>
	public void drawRoad(int segmentIndex, float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4)
	{
		GL.MultMatrix (matIdt);
		RenderingEngine.rdrEngine.setMaterialPass(2);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(Color.white);
		GL.TexCoord2 (0f,0f);
		GL.Vertex3 (x1,320f-y1,0f);
		GL.TexCoord2 (1f,0f);
		GL.Vertex3 (x2,320f-y2,0f);
		GL.TexCoord2 (0f,1f);
		GL.Vertex3 (x4,320f-y4,0f);
		GL.TexCoord2 (1f,1f);
		GL.Vertex3 (x3,320f-y3,0f);
		GL.End ();
	}
	/// <summary>
	/// Draws the grass texture in pass 5 across a wide slice, tinted white at half the given alpha
	/// so the ground colour underneath shows through.
	/// </summary>
	public void drawGrass(int segmentIndex, float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4, float alpha)
	{
		renderColorObject.r = 1f;
		renderColorObject.b = 1f;
		renderColorObject.g = 1f;
		renderColorObject.a = alpha/2f;

		// v steps by 0.1 per segment and repeats every 10 segments, so the texture scrolls with
		// the road. Example: segmentIndex 23 gives v = 0.3 and v1 = 0.4. segmentIndex 9 gives v =
		// 0.9 and v1 = 0.0, because (9 + 1) % 10 is 0.
		float v = ((segmentIndex)%10)/10f;
		float v1 = ((segmentIndex+1)%10)/10f;

		GL.MultMatrix (matIdt);
		RenderingEngine.rdrEngine.setMaterialPass(5);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		GL.TexCoord2 (0f,v);
		GL.Vertex3 (x1,320f-y1,0f);
		// u runs from 0 to 50 across the slice, so the texture tiles 50 times horizontally when
		// its wrap mode repeats.
		GL.TexCoord2 (50,v);
		GL.Vertex3 (x2,320f-y2,0f);
		GL.TexCoord2 (0f,v1);
		GL.Vertex3 (x4,320f-y4,0f);
		GL.TexCoord2 (50,v1);
		GL.Vertex3 (x3,320f-y3,0f);
		GL.End ();
	}
	/// <summary>
	/// Draws a vertical gradient of skyColor across the full 480-unit width. In y-up units it runs
	/// from transparent at y 100 to opaque at the top edge, y 320.
	/// </summary>
	public void RenderSky(Color skyColor)
	{
		GL.MultMatrix (matIdt);
		RenderingEngine.rdrEngine.setMaterialPass (-1);
		GL.Begin(GL.TRIANGLE_STRIP);
		renderColorObject.r = skyColor.r;
		renderColorObject.g = skyColor.g;
		renderColorObject.b = skyColor.b;
		// Alpha 0 on the lower pair and 1 on the upper pair; GL blends between them along the
		// strip.
		renderColorObject.a = (0.0f);

		GL.Color(renderColorObject);
		GL.Vertex3(0,100,0);
		GL.Vertex3(480,100,0);


		renderColorObject.a = (1.0f);
		GL.Color(renderColorObject);

		GL.Vertex3(0,320,0);
		GL.Vertex3(480,320,0);
		GL.End();
	}
	/// <summary>
	/// Central sprite drawer. It picks a material pass and texture size from the atlas id, converts
	/// a pixel rectangle (sourceX, sourceY top-down, sourceW, sourceH) to UVs, and builds a destW
	/// by destH quad centred on the origin. The quad is placed with a TRS of translation (its
	/// centre), rotation (0, rotationY, rotate) in degrees, and unit scale. updown tilts the top
	/// edge, colorFactor tints, and offsetX of 0 forces a 180 degree Y flip. Ids 11, 998 and 999
	/// are special: a roof light glow and flat red or green bars.
	/// </summary>
	public void drawImage(int background, float sourceX, float sourceY, float sourceW, float sourceH, 
		float destX, float destY, float destW, float destH, float rotate, float updown, float colorFactor, float offsetX, float rotationY = 0f)
	{
		// Id 100 uses pass 1, and ids up to 900 use their own number as the pass. Ids above 900
		// set no pass here: 998 and 999 switch to pass -1 below, while any other id above 900
		// keeps whatever pass was last set.
		if (background == 100) {
			RenderingEngine.rdrEngine.setMaterialPass (1);
		} else if (background <= 900) {
			RenderingEngine.rdrEngine.setMaterialPass (background);
		} 
		var alpha = 1f;

		// The tint moves from (72, 88, 159)/255 at colorFactor 0 to exactly white at colorFactor
		// 1, since 72 + 183, 88 + 167 and 159 + 96 are each 255. Factors in between darken the
		// sprite and shift it toward blue.
		renderColorObject.r = 0.28235295f+colorFactor*183f/255f;
		renderColorObject.g = 0.34509805f+colorFactor*167f/255f;
		renderColorObject.b = 0.62352943f+colorFactor*96f/255f;
		renderColorObject.a = alpha;

		colorFactor = 1f;
		// Tilt: the top corners move outward and upward by updown/40 units, turning the quad into
		// a trapezoid. Example: updown = 40 gives delta1 = 1, so the top edge is 2 units wider and
		// 1 unit higher.
		float delta1 = updown != 0 ? 5f * updown / 200f : 0f;

		vertices [0].x = -destW / 2f;
		vertices [0].y = -destH / 2f;
		vertices [1].x = destW / 2;
		vertices [1].y = -destH / 2f;
		vertices [2].x = -destW / 2f - delta1;
		vertices [2].y = destH / 2f + delta1;
		vertices [3].x = destW / 2f + delta1;
		vertices [3].y = destH / 2f + delta1;

		// Default atlas size, 256 by 512, for ids not matched below.
		float txtw = 256f;
		float txth = 512f;

		// Translation is the centre of the destination rectangle, because the quad is built around
		// the origin.
		float origx = destX + destW / 2f;
		float origy = destY + destH / 2f;

		if (background == 19) {
			txtw = 512f;
			txth = 128f;
			// Atlas rows are given top-down but UVs run bottom-up, so each atlas branch flips
			// sourceY against its own height.
			sourceY = txth - sourceY;
		} else if (background == 100) {
			txtw = 1024f;
			txth = 1024f;
			sourceY = txth - sourceY;
		} else if (background == 1) {
			// For ids 1, 3, 4, 8 and 9, destX is taken as the horizontal centre rather than the
			// left edge; spriteOtherCars passes destX + w / 2 for its car atlases.
			origx = destX;
			txtw = 1024f;
			txth = 1024f;
			sourceY = txth - sourceY;
		} else if (background == 3 || background == 4 || background == 8 || background == 9) {
			origx = destX;
			txtw = 1024f;
			txth = 1024f;
			sourceY = txth - sourceY;
		} else if (background == 0) {
			txtw = 512f;
			txth = 512f;
			sourceY = txth - sourceY;
		}
		else if (background == 7) {
			// Id 7 uses a 128 by 64 atlas and multiplies sourceW by 100 before the UVs are built.
			txtw = 128;
			txth = 64f;
			sourceY = txth-sourceY;
			sourceW *= 100f;
		}else if (background == 10) {	
			// Id 10 ignores the given source rectangle and maps the whole texture.
			txtw = 1f;
			txth = 1f;
			sourceX = 0;
			sourceY = 1f;
			sourceW = 1;
			sourceH = 1;	
		}else if (background == 11) {	
			txtw = 1f;
			txth = 1f;
			// Id 11 reuses the parameters. sourceX is the sprite's projected scale (the glow's
			// half-size is 10 times it), and sourceY picks the light. sourceW is the alpha minus
			// 0.1, sourceH is the visible height of the 200-pixel car frame, and rotate is the
			// car's lean angle.
			var size = 10f*sourceX;
			// Vertical position is measured down from the car sprite's top edge. The glow sits
			// (41.4 + column 0) of sourceH units below the top, scaled to destH, plus the tilt
			// offset.
			origy = destY + destH + delta1 - destH * (41.4f + policeglowLightCoordinates [Game.currentCar,0]) / sourceH;
			renderColorObject.r = 1f;
			renderColorObject.g = 1f;
			renderColorObject.b = 1f;
			// The glow is tinted white, with the caller's alpha value plus 0.1.
			renderColorObject.a = sourceW+0.1f;

			// Light 0 sits near 81/200 of the width from the left edge, lights 1 and 3 near
			// 100/200, and light 2 near 120/200. Each adds its car column and a sideways swing of
			// sin(rotate) times the car's amplitude. Lights 0 and 2 also move vertically in
			// opposite directions as the car leans.
			switch ((int)sourceY) {
			case 0:
				origx = destX + destW * (81 + policeglowLightCoordinates [Game.currentCar,1]) / 200f + (float)Mathf.Sin (rotate * Common.DEGTORAD) * policeglowLightCoordinates[Game.currentCar,4];
				origy += -(float)Mathf.Sin (rotate * Common.DEGTORAD) * policeglowLightCoordinates[Game.currentCar,7];
				break;
			case 1:
			case 3:
				origx = destX + destW * (100 + policeglowLightCoordinates [Game.currentCar,2]) / 200f + (float)Mathf.Sin (rotate * Common.DEGTORAD) * policeglowLightCoordinates[Game.currentCar,5];
				break;
			case 2:
				origx = destX + destW * (120 + policeglowLightCoordinates [Game.currentCar,3]) / 200f + (float)Mathf.Sin (rotate * Common.DEGTORAD) * policeglowLightCoordinates[Game.currentCar,6];
				origy += (float)Mathf.Sin (rotate * Common.DEGTORAD) * policeglowLightCoordinates[Game.currentCar,8];
				break;
			// Any other sourceY draws nothing and returns before GL.Begin, leaving the scratch
			// fields partly written.
			default:
				return;
			}

			// After positioning, the glow maps the full texture onto a square of side 2 × size.
			sourceX = 0f;
			sourceY = 1f;
			sourceW = 1f;
			sourceH = 1f;

			vertices [0].x = -size;
			vertices [0].y = -size;
			vertices [1].x = size;
			vertices [1].y = -size;
			vertices [2].x = -size;
			vertices [2].y = size;
			vertices [3].x = size;
			vertices [3].y = size;		
		}

		// adjw is the left u edge and adjh the right one, sourceX + sourceW, despite the names.
		var adjw = sourceX;
		var adjh = sourceX + sourceW;
		// An offsetX of 0 overrides rotationY with 180 and mirrors the quad; callers that must not
		// mirror pass a non-zero offsetX.
		if (offsetX == 0) {
			rotationY = 180f;
		}

		// Example for id 0 with sourceX 0, sourceY 0, sourceW 128 and sourceH 64: sourceY flips to
		// 512, u runs from 0 to 0.25, and v runs from 448/512 = 0.875 to 1.
		texCoords [0] = 0f + adjw / txtw;
		texCoords [1] = 0f + (sourceY - sourceH) / txth;
		texCoords [2] = 0f + adjh / txtw;
		texCoords [3] = 0f + (sourceY - sourceH) / txth;
		texCoords [4] = 0f + adjw / txtw;
		texCoords [5] = 0f + sourceY / txth;
		texCoords [6] = 0f + adjh / txtw;
		texCoords [7] = 0f + sourceY / txth;	

		// The car atlases take sourceW as the right edge in pixels, not a width; spriteOtherCars
		// passes s and d = s + 200. Example with currentdx 2: u runs from 400/1024 to 600/1024.
		if (background == 3 || background == 4 || background == 8 || background == 9) {
			texCoords [2] = (sourceW) / txtw;
			texCoords [6] = (sourceW) / txtw;
		}

		// Ids 998 and 999 draw untextured bars at 40% alpha, red for 999 and green for 998,
		// replacing the tint computed above.
		if (background == 998 || background == 999)
		{
			RenderingEngine.rdrEngine.setMaterialPass(-1);
			if (background == 999) {
				renderColorObject.r = 1f;
				renderColorObject.g = 0f;
				renderColorObject.b = 0f;
				renderColorObject.a = 0.4f;					
			} else {
				renderColorObject.r = 0f;
				renderColorObject.g = 1f;
				renderColorObject.b = 0f;
				renderColorObject.a = 0.4f;					
			}

		}
		// The Z rotation leans the sprite by rotate degrees, and a Y rotation of 180 mirrors it
		// left to right.
		vectorRotate.x = 0;
		vectorRotate.y = rotationY;
		vectorRotate.z = rotate;

		vectorTranslate.x = origx;
		vectorTranslate.y = origy;
		vectorTranslate.z = 0;

		rotation.eulerAngles = vectorRotate;
		Matrix4x4 m = Matrix4x4.TRS(vectorTranslate, rotation, vectorOne);

		GL.MultMatrix (m);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		GL.TexCoord2 (texCoords[0],texCoords[1]);
		GL.Vertex3 (vertices[0].x,vertices[0].y,0);
		GL.TexCoord2 (texCoords[2],texCoords[3]);
		GL.Vertex3 (vertices[1].x,vertices[1].y,0);
		GL.TexCoord2(texCoords[4],texCoords[5]);
		GL.Vertex3 (vertices[2].x,vertices[2].y,0);
		GL.TexCoord2(texCoords[6],texCoords[7]);
		GL.Vertex3 (vertices[3].x,vertices[3].y,0);
		GL.End ();
	}

	/// <summary>
	/// Draws one frame of the spinning coin from a 512 by 64 strip in pass 6, centred on (destX,
	/// destY). As with the car atlases, sourceW is the frame's right edge. consumed of 0 draws a
	/// normal coin; a non-zero consumed shrinks and fades the coin using a rebuilt transform.
	/// </summary>
	public void drawImageCoin(int background, float sourceX, float sourceY, float sourceW, float sourceH, 
		float destX, float destY, float destW, float destH, int rotation1, int consumed)
	{
		RenderingEngine.rdrEngine.setMaterialPass(6);

		vertices [0].x = -destW / 2f;
		vertices [0].y = -destH / 2f;
		vertices [1].x = destW / 2f;
		vertices [1].y = -destH / 2f;
		vertices [2].x = -destW / 2f;
		vertices [2].y = destH / 2f;
		vertices [3].x = destW / 2f;
		vertices [3].y = destH / 2f;

		float txtw = 512f;
		float txth = 64f;

		// Flips the top-down row against the 64-pixel strip height, as drawImage does.
		sourceY = txth-sourceY ;
		
		texCoords [0] = 0f + sourceX / txtw;
		texCoords [1] = 0f + (sourceY - sourceH) / txth;
		texCoords [2] = 0f + sourceW / txtw;
		texCoords [3] = 0f + (sourceY - sourceH) / txth;
		texCoords [4] = 0f + sourceX / txtw;
		texCoords [5] = 0f + sourceY / txth;
		texCoords [6] = 0f + sourceW / txtw;
		texCoords [7] = 0f + sourceY / txth;


		// A consumed coin is scaled by (1 - consumed/10) × 2: consumed 1 gives 1.8, 5 gives 1.0
		// and 9 gives 0.2, so the coin shrinks as consumed grows.
		float size = consumed != 0 ? (1 - consumed / 10f) * 2 : 1;
		vectorRotate.x = 0;
		vectorRotate.y = rotation1;
		vectorRotate.z = 0;

		vectorTranslate.x = destX;
		vectorTranslate.y = destY;
		vectorTranslate.z = 0;

		vectorScale.x = size;
		vectorScale.y = size;
		vectorScale.z = 1;

		// Coins that are not consumed skip building a TRS and reuse a static matrix with only its
		// translation replaced. rotation1 of 0 picks the unrotated matrix; any other value picks
		// the one turned 180 degrees about Y.
		if (consumed == 0) {
			if (rotation1 == 0) {
				mOtherObjectNoY [0, 3] = destX;
				mOtherObjectNoY [1, 3] = destY;
				GL.MultMatrix (mOtherObjectNoY);

			} else {
				mOtherObjectWithY [0, 3] = destX;
				mOtherObjectWithY [1, 3] = destY;
				GL.MultMatrix (mOtherObjectWithY);	
			}
		} else {
			rotation.eulerAngles = vectorRotate;
			Matrix4x4 m = Matrix4x4.TRS (vectorTranslate, rotation, vectorScale);
			GL.MultMatrix (m);	

		}
		GL.Begin(GL.TRIANGLE_STRIP);
		renderColorObject.r = 1f;
		renderColorObject.g = 1f;
		renderColorObject.b = 1f;
		// Consumed coins get alpha 0.01 × consumed, from 0.01 at 1 to 0.09 at 9; coins that are
		// not consumed are opaque.
		renderColorObject.a = consumed != 0 ? 0.01f*consumed : 1f;
		GL.Color(renderColorObject);
		GL.TexCoord2 (texCoords[0],texCoords[1]);
		GL.Vertex3 (vertices[0].x,vertices[0].y,0f);
		GL.TexCoord2(texCoords[2],texCoords[3]);
		GL.Vertex3 (vertices[1].x,vertices[1].y,0f);
		GL.TexCoord2(texCoords[4],texCoords[5]);
		GL.Vertex3 (vertices[2].x,vertices[2].y,0f);
		GL.TexCoord2(texCoords[6],texCoords[7]);
		GL.Vertex3 (vertices[3].x,vertices[3].y,0f);
		GL.End ();
	}

	/// <summary>
	/// Draws a short animated effect sprite from a 256 by 64 strip in pass 16, chosen by
	/// effect.type 0 to 3. Each type sets its own size, screen position, frame (50 pixels wide,
	/// stepping with effect.counter), tint and growth. The shared tail builds a quad around
	/// (totalw, totalh) and draws it with no rotation.
	/// </summary>
	public void spriteEffect(float width, float height, float resolution, float scale, float destX, float destY, float roadWidth, SegmentType segment, GameController.Effects effect)
	{
		// Default size from effect.width and effect.height; each handled type replaces it below.
		float w = effect.width * 20 * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);
		float h = effect.height * 20 * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);

		float sourceX = 0;
		float sourceW = 64;
		float sourceY = 0;
		float sourceH = 64;

		float totalw = destX;
		float totalh = destY;
		float rotate = 0;
		float txtw = 0;
		float txth = 0;
		float sizeX = 1;
		float sizeY = 1;

		switch (effect.type) {
			case 0:
				// Type 0 uses a fixed base size of 120 units and follows the player rather than
				// the given x.
				w = 120 * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);
				h = 120 * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);

				// Maps playerX from -1..1 to 0..width: playerX 0 with width 480 gives 240.
				destX = GameController.gameInstance.playerX * width / 2 + width / 2;
				// Flips the given y-down position and lifts the effect by 40% of its height.
				destY = 320 - destY + h*0.4f;

				txtw = 256;
				txth = 64;
				sourceH= 64;
				sourceW = 50;

				// The frame steps back one 50-pixel cell every 2 counts: counter 6 gives sourceX
				// 0, and counter 0 gives 150.
				sourceX = (3 - effect.counter / 2) * sourceW;
				sourceY = 0;
				renderColorObject.r = 1f;
				renderColorObject.g = 1f;
				renderColorObject.b = 1f;
				renderColorObject.a = 1f;
				RenderingEngine.rdrEngine.setMaterialPass(16);

				totalw = destX;
				totalh = destY;

				break;
			case 1:
				w = effect.width * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);
				h = effect.height * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);

				destY = 320 -destY ;

				txtw = 256;
				txth = 64;
				sourceH= 64;
				sourceW = 50;

				// Frame x is (6 - counter/2) × 50, capped at 200, the last cell that fits the
				// 256-wide strip. Counter 12 gives 0 and counter 4 gives 200; counter 0 would give
				// 300 and is capped.
				sourceX = (6 - effect.counter / 2) * sourceW;
				if (sourceX > 200)
					sourceX = 200;
				sourceY = 0;
				renderColorObject.r = 1f;
				renderColorObject.g = 1f;
				renderColorObject.b = 1f;
				renderColorObject.a = 1f;
				RenderingEngine.rdrEngine.setMaterialPass(16);

				// The effect grows as the counter falls: counter 12 gives scale 1, counter 6 gives
				// 3, and counter 0 gives 5.
				sizeX = 1 + (12 - effect.counter) / 3f;
				sizeY = 1 + (12 - effect.counter) / 3f;

				totalw = destX;
				totalh = destY;

				break;
			case 2:
				w = effect.width * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);
				h = effect.height * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);

				destY = 320 - destY + h * 0.8f ;

				txtw = 256;
				txth = 64;
				sourceH= 64;
				sourceW = 50;

				sourceX = (6 - effect.counter / 2) * sourceW;
				if (sourceX > 200)
					sourceX = 200;
				sourceY = 0;

				sizeX = 1 + (12 - effect.counter) / 3f;
				sizeY = 1 + (12 - effect.counter) / 3f;

				// Type 2 uses the same frames, lift and growth as type 3, but tinted black.
				renderColorObject.r = 0f;
				renderColorObject.g = 0f;
				renderColorObject.b = 0f;
				renderColorObject.a = 1f;

				RenderingEngine.rdrEngine.setMaterialPass(16);

				totalw = destX;
				totalh = destY;

				break;
			case 3:
				w = effect.width * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);
				h = effect.height * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);

				destY = 320 - destY + h * 0.8f ;

				txtw = 256;
				txth = 64;
				sourceH= 64;
				sourceW = 50;

				sourceX = (6 - effect.counter / 2) * sourceW;
				if (sourceX > 200)
					sourceX = 200;
				sourceY = 0;
				renderColorObject.r = 1f;
				renderColorObject.g = 1f;
				renderColorObject.b = 1f;
				renderColorObject.a = 1f;
				RenderingEngine.rdrEngine.setMaterialPass(16);				

				sizeX = 1 + (12 - effect.counter) / 3f;
				sizeY = 1 + (12 - effect.counter) / 3f;

				totalw = destX;
				totalh = destY;

				break;
		}

		float adjw = w/2;
		float adjh = h/2;
		vertices [0].x = -adjw;
		vertices [0].y = -adjh;
		vertices [1].x = adjw;
		vertices [1].y = -adjh;
		vertices [2].x = -adjw;
		vertices [2].y = adjh;
		vertices [3].x = adjw;
		vertices [3].y = adjh;
		// These UVs are not flipped: v runs from sourceY/txth to (sourceY + sourceH)/txth, which
		// is 0 to 1 for the full 64-pixel height.
		texCoords [0] = 0f + sourceX / txtw;
		texCoords [1] = sourceY / txth;
		texCoords [2] = 0f + (sourceX + sourceW) / txtw;
		texCoords [3] = sourceY / txth;
		texCoords [4] = 0f + sourceX / txtw;
		texCoords[5] = (sourceY + sourceH) / txth;
		texCoords[6] = 0.0f + (sourceX + sourceW) / txtw;
		texCoords[7] = (sourceY + sourceH) / txth;

		vectorRotate.x = 0;
		vectorRotate.y = 0;
		vectorRotate.z = rotate;
		vectorTranslate.x = totalw;
		vectorTranslate.y = totalh;
		vectorTranslate.z = 0;
		vectorScale.x = sizeX;
		vectorScale.y = sizeY;
		vectorScale.z = 1;
		rotation.eulerAngles = vectorRotate;
		Matrix4x4 m = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);

		GL.MultMatrix (m);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		GL.TexCoord2 (texCoords[0],texCoords[1]);
		GL.Vertex3 (vertices[0].x,vertices[0].y,0);
		GL.TexCoord2 (texCoords[2],texCoords[3]);
		GL.Vertex3 (vertices[1].x,vertices[1].y,0);
		GL.TexCoord2 (texCoords[4],texCoords[5]);
		GL.Vertex3 (vertices[2].x,vertices[2].y,0);
		GL.TexCoord2 (texCoords[6],texCoords[7]);
		GL.Vertex3 (vertices[3].x,vertices[3].y,0);
		GL.End ();
	}

	/// <summary>
	/// Draws the block sprite from a fixed rectangle of the 1024 atlas in pass 1. It is sized from
	/// initialBlock.width and height times the projected scale, rotated by initialBlock.angle
	/// degrees, and shifted up by initialBlock.y.
	/// </summary>
	public void spriteInitialBlock(float width, float height, float resolution, float scale, float destX, float destY, float roadWidth, SegmentType segment, GameController.InitialBlocks initialBlock)
	{
		float w = 0f;
		float h = 0f;

		float totalw = destX;
		float totalh = destY;
		float rotate = initialBlock.angle;
		float sizeX = 1f;
		float sizeY = 1f;

		w = initialBlock.width*scale*width/2*(GameController.SPRITES_SCALE*roadWidth);
		h = initialBlock.height*scale*width/2*(GameController.SPRITES_SCALE*roadWidth);
		// y is flipped to y-up before initialBlock.y is added, so a positive y raises the block.
		destY = 320 - destY;

		RenderingEngine.rdrEngine.setMaterialPass(1);

		totalw = destX;
		totalh = destY + initialBlock.y;

		
		vertices [0].x = -w/2;
		vertices [0].y = -h/2;
		vertices [1].x = w/2;
		vertices [1].y = -h/2;
		vertices [2].x = -w/2;
		vertices [2].y = h/2;
		vertices [3].x = w/2;
		vertices [3].y = h/2;

		// Fixed UV rectangle. v is not flipped as it is in drawImage, so these fractions are used
		// directly as bottom-up coordinates.
		texCoords [0]= (563.0f/1024.0f);
		texCoords [1]= (489.0f/1024.0f);
		texCoords [2]= (794.0f/1024.0f);
		texCoords [3]= (489.0f/1024.0f);
		texCoords [4]= (563.0f/1024.0f);
		texCoords [5]= (659.0f/1024.0f);
		texCoords [6]= (794.0f/1024.0f);
		texCoords [7]= (659.0f/1024.0f);

		vectorRotate.x = 0;
		vectorRotate.y = 0;
		vectorRotate.z = rotate;
		vectorTranslate.x = totalw;
		vectorTranslate.y = totalh;
		vectorTranslate.z = 0;
		vectorScale.x = sizeX;
		vectorScale.y = sizeY;
		vectorScale.z = 1;
		rotation.eulerAngles = vectorRotate;
		Matrix4x4 m = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);
		
		GL.MultMatrix (m);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(Color.white);
		GL.TexCoord2 (texCoords[0],texCoords[1]);
		GL.Vertex3 (vertices[0].x,vertices[0].y,0);
		GL.TexCoord2 (texCoords[2],texCoords[3]);
		GL.Vertex3 (vertices[1].x,vertices[1].y,0);
		GL.TexCoord2 (texCoords[4],texCoords[5]);
		GL.Vertex3 (vertices[2].x,vertices[2].y,0);
		GL.TexCoord2 (texCoords[6],texCoords[7]);
		GL.Vertex3 (vertices[3].x,vertices[3].y,0);
		GL.End ();
	}

	/// <summary>
	/// Draws a roadside object sprite. w and h are the object's size times the projected scale, and
	/// destX/destY is its top-left corner in y-down units. offsetX and offsetY shift it by
	/// fractions of its own size, and clipY hides the part below a screen line. The visible part
	/// goes to drawImage with atlas id sprites and the object's atlas rectangle from
	/// Common.otherObjectsTextureCoordinates.
	/// </summary>
	public void spriteOtherObjects(float width, float height, float resolution, float roadWidth, int sprites, int objectType, float scale, float destX, float destY, float offsetX, float offsetY, float clipY, float objectWidth, float objectHeight, float factor)
	{
		// Projected size = object units × scale × half the screen width × SPRITES_SCALE ×
		// roadWidth.
		float w = objectWidth * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);
		float h = objectHeight * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);

		// Offsets are fractions of the sprite size. Example: offsetX -0.5 moves the left edge half
		// a width to the left, so the given destX becomes the sprite's centre.
		destX = destX + w * (offsetX != 0 ? offsetX : 0);
		// Each object is lowered by 2% of its height, and TYPE_WALL_1 by a further 8%.
		destY = destY + h * (offsetY != 0 ? offsetY : 0) + 0.02f * h;
		if(objectType == Common.TYPE_WALL_1)
			destY = destY + 0.08f * h;

		// clipH is how far the sprite's bottom (destY + h) reaches past clipY; clipY of 0 means no
		// clipping, and a negative overlap counts as 0. Example: destY 100, h 50 and clipY 130
		// give clipH 20, so 30 units are drawn with their bottom at y-up 190 = 320 - 130.
		float clipH = destY + h - clipY;

		clipH = clipY == 0 ? 0 : clipH > 0 ? clipH : 0;
		// Nothing is drawn once the clipped part covers the whole height.
		if (clipH < h) {
			// Billboards force offsetX to -1 after it has already moved destX, so drawImage does
			// not apply the 180 degree flip it uses when offsetX is 0.
			if (objectType >= Common.TYPE_BILLBOARD_1 && objectType <= Common.TYPE_BILLBOARD_4) {
				offsetX = -1;				
			}
			// The source height shrinks by the clipped share times factor. The destination is the
			// clipped rectangle times factor, centred at destX + w/2, with its bottom raised by
			// clipH.
			drawImage(sprites, Common.otherObjectsTextureCoordinates[objectType,0], 
				Common.otherObjectsTextureCoordinates[objectType,1], 
				Common.otherObjectsTextureCoordinates[objectType,2], 
				Common.otherObjectsTextureCoordinates[objectType,3]-Common.otherObjectsTextureCoordinates[objectType,3] * (clipH / h) * factor, 
				destX + w / 2, 320 - destY - h + clipH, w *factor, (h - clipH) * factor, 0, 0, factor, offsetX,0);
		}
	}

	/// <summary>
	/// Draws a banner sprite from atlas 100. For a non-zero type, while the game is not over, it
	/// also places text on the banner: type 1 writes "New Best!!!" into canvases 3, 19 and 22, and
	/// any other type writes the Miles, Best and Fuel labels and their values into canvases 2, 20,
	/// 21, 23, 24 and 25. destX and destY move across the banner as columns and rows are placed, so
	/// the order of the blocks below matters.
	/// </summary>
	public void spriteBanner(float width, float height, float resolution, float roadWidth, int sprites, int objectType, float scale, float destX, float destY, float offsetX, float offsetY, float clipY, float objectWidth, float objectHeight, float factor, int type, float starNumber)
	{
		float w = objectWidth * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);
		float h = objectHeight * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);
		destX = destX + w * (offsetX != 0 ? offsetX : 0);
		destY = destY + h * (offsetY != 0 ? offsetY : 0);

		// Same clipping as spriteOtherObjects, without the extra lift.
		float clipH = clipY == 0 ? 0 : Mathf.Max(0, destY + h - clipY);
		if (clipH < h) {
			// The banner uses the given w without scaling it by factor, unlike its height.
			drawImage(100, Common.otherObjectsTextureCoordinates[objectType,0], 
				Common.otherObjectsTextureCoordinates[objectType,1], 
				Common.otherObjectsTextureCoordinates[objectType,2], 
				Common.otherObjectsTextureCoordinates[objectType,3]-Common.otherObjectsTextureCoordinates[objectType,3] * (clipH / h) * factor, 
				destX, 320 - destY - h + clipH, w, (h - clipH) * factor, 0, 0, factor, 1f,0);
			if (type != 0) {
				if (!GameController.gameOver) {

					// scale1 is the projected scale on its own, used to size the text to match the
					// banner's distance.
					float scale1 = scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);
					// The label row sits at destY + 0.97h - 0.9h × factor; with factor 1 that is
					// 7% of the height below the banner's top.
					destY = destY + h * 0.97f - 0.9f * h * factor;
					if (type == 1) {
						destX = destX + w * 0.3f;
						RenderingEngine.rdrEngine.textCanvas[3].text = "New Best!!!";
						// Virtual coordinates become screen coordinates by scaling x by
						// Screen.width/480 and flipping y with (320 - destY) × Screen.height/320;
						// the text scale follows the same ratios times the parent scale.
						RenderingEngine.rdrEngine.textCanvas[3].transform.position = new Vector3 (destX * Screen.width / 480f, (320f - destY) * Screen.height / 320f, 0);
						RenderingEngine.rdrEngine.textCanvas[3].transform.localScale = new Vector3 (RenderingEngine.parentScaleX * scale1 * Screen.width / 480f, RenderingEngine.parentScaleY * scale1 * factor * Screen.height / 320f, 1);
					} else {
						destX = destX + w * 0.2f;
						RenderingEngine.rdrEngine.textCanvas[2].text = "Miles";
						RenderingEngine.rdrEngine.textCanvas[2].transform.position = new Vector3 ((destX + w * 0.02f) * Screen.width / 480f, (320f - destY) * Screen.height / 320f, 0);
						RenderingEngine.rdrEngine.textCanvas[2].transform.localScale = new Vector3 (RenderingEngine.parentScaleX * 1f * scale1 * Screen.width / 480f, RenderingEngine.parentScaleY * 1f * scale1 * factor * Screen.height / 320f, 1);						
					}
						
					scale1 = scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);

					// The value row sits 8% of the height × factor below the label row, and the
					// next block moves back up by the same amount.
					destY = destY + 0.08f * h * factor;
					if (type == 1) {
					} else {
						// The star text is cached on tenths: starNumber 3.14 gives key 31 and the
						// text "3.1", and the string is rebuilt only when the key changes.
						if(nextStarDistance != (int)(starNumber*10))
						{
							nextStarDistance = (int)(starNumber * 10);
							NextStar = starNumber.ToString("0.0");
							RenderingEngine.rdrEngine.textCanvas[20].text = NextStar;
						}

						// Values under 10 are nudged right by 0.8% of the banner width.
						RenderingEngine.rdrEngine.textCanvas[20].transform.position = new Vector3 ((destX + w * 0.025f + (starNumber<10 ? w*0.008f : 0)) * Screen.width / 480f, (320f - destY) * Screen.height / 320f, 0);
						RenderingEngine.rdrEngine.textCanvas[20].transform.localScale = new Vector3 (RenderingEngine.parentScaleX * 1.5f * scale1 * Screen.width / 480f, RenderingEngine.parentScaleY * 1.5f * scale1 * factor * Screen.height / 320f, 1);


					}

					destY = destY - 0.08f * h * factor;
					if (type == 1) {
						destX = destX + w * 0.25f;
						RenderingEngine.rdrEngine.textCanvas[19].text = "New Best!!!";
						RenderingEngine.rdrEngine.textCanvas[19].transform.position = new Vector3 (destX * Screen.width / 480f, (320f - destY) * Screen.height / 320f, 0);
						RenderingEngine.rdrEngine.textCanvas[19].transform.localScale = new Vector3 (RenderingEngine.parentScaleX * scale1 * Screen.width / 480f, RenderingEngine.parentScaleY * scale1 * factor * Screen.height / 320f, 1);

					} else {
						destX = destX + w * 0.25f;
						RenderingEngine.rdrEngine.textCanvas[21].text = "Best";
						RenderingEngine.rdrEngine.textCanvas[21].transform.position = new Vector3 ((destX + w * 0.02f) * Screen.width / 480f, (320f - destY) * Screen.height / 320f, 0);
						RenderingEngine.rdrEngine.textCanvas[21].transform.localScale = new Vector3 (RenderingEngine.parentScaleX * 1f * scale1 * Screen.width / 480f, RenderingEngine.parentScaleY * 1f * scale1 * factor * Screen.height / 320f, 1);						
					}

					scale1 = scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);

					destY = destY + 0.08f * h * factor;
					if (type == 1) {
					} else {
						// The best shown is the larger of the stored best for the current mode and
						// the current pointsScored, truncated to an int.
						int bestscore = (int)Game.bestScore [Common.currentMode];
						if (GameController.gameInstance.pointsScored > bestscore)
							bestscore = (int)GameController.gameInstance.pointsScored;
						if(bestDistance != bestscore)
						{
							bestDistance = bestscore;
							// Pads the value to seven digits: 4321 becomes "0004321" and 5 becomes
							// "0000005". Values above 999999 are written as they are.
							if (bestscore > 999999) {
								NextBest = bestscore.ToString ();
							} else {
								if (bestscore > 99999) {
									NextBest = "0"+bestscore.ToString ();
								} else if (bestscore > 9999) {
									NextBest = "00"+bestscore.ToString ();
								} else if (bestscore > 999) {
									NextBest = "000"+bestscore.ToString ();
								} else if (bestscore > 99) {
									NextBest = "0000"+bestscore.ToString ();
								} else if (bestscore > 9) {
									NextBest = "00000"+bestscore.ToString ();
								} else {
									NextBest = "000000"+bestscore.ToString ();
								}							
							}
							RenderingEngine.rdrEngine.textCanvas[23].text = NextBest;
						}
						RenderingEngine.rdrEngine.textCanvas[23].transform.position = new Vector3 ((destX - w * 0.01f) * Screen.width / 480f, (320f - destY) * Screen.height / 320f, 0);
						RenderingEngine.rdrEngine.textCanvas[23].transform.localScale = new Vector3 (RenderingEngine.parentScaleX * 1f * scale1 * Screen.width / 480f, RenderingEngine.parentScaleY * 1f * scale1 * factor * Screen.height / 320f, 1);
					}

					destY = destY - 0.08f * h * factor;
					if (type == 1) {
						destX = destX + w * 0.3f;
						RenderingEngine.rdrEngine.textCanvas[22].text = "New Best!!!";
						RenderingEngine.rdrEngine.textCanvas[22].transform.position = new Vector3 (destX * Screen.width / 480f, (320f - destY) * Screen.height / 320f, 0);
						RenderingEngine.rdrEngine.textCanvas[22].transform.localScale = new Vector3 (RenderingEngine.parentScaleX * scale1 * Screen.width / 480f, RenderingEngine.parentScaleY * scale1 * factor * Screen.height / 320f, 1);
					} else {
						destX = destX + w * 0.25f;
						RenderingEngine.rdrEngine.textCanvas[24].text = "Fuel";
						RenderingEngine.rdrEngine.textCanvas[24].transform.position = new Vector3 ((destX + w * 0.02f) * Screen.width / 480f, (320f - destY) * Screen.height / 320f, 0);
						RenderingEngine.rdrEngine.textCanvas[24].transform.localScale = new Vector3 (RenderingEngine.parentScaleX * 1f * scale1 * Screen.width / 480f, RenderingEngine.parentScaleY * 1f * scale1 * factor * Screen.height / 320f, 1);						
					}

					scale1 = scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);

					destY = destY + 0.08f * h * factor;
					if (type == 1) {
					} else {

						// The fuel shown is coinsLeft × 10 × carProperties[Game.currentCar, 1] /
						// (SEGMENTSPERMILE × 3), written with one decimal and an "L". The cache
						// key is that value × 100, truncated, so the text is rebuilt on changes of
						// 0.01. Example: 2.34 gives key 234 and the text "2.3L".
						if(NextFuelDistance != (int)(100*GameController.gameInstance.coinsLeft*10*Common.carProperties[Game.currentCar,1]/(Common.SEGMENTSPERMILE*3f)))
						{
							NextFuel = (GameController.gameInstance.coinsLeft*10*Common.carProperties[Game.currentCar,1]/(Common.SEGMENTSPERMILE*3f)).ToString ("0.0")+"L";
							RenderingEngine.rdrEngine.textCanvas[25].text = NextFuel;
							NextFuelDistance = (int)(100*GameController.gameInstance.coinsLeft*10*Common.carProperties[Game.currentCar,1]/(Common.SEGMENTSPERMILE*3f));
						}

						RenderingEngine.rdrEngine.textCanvas[25].transform.position = new Vector3 ((destX + w * 0.013f) * Screen.width / 480f, (320f - destY) * Screen.height / 320f, 0);
						RenderingEngine.rdrEngine.textCanvas[25].transform.localScale = new Vector3 (RenderingEngine.parentScaleX * 1.5f * scale1 * Screen.width / 480f, RenderingEngine.parentScaleY * 1.5f * scale1 * factor * Screen.height / 320f, 1);
					}

				}
			}
		}
	}

	/// <summary>
	/// Draws a coin on the road. It sizes and clips the coin like the other sprites, picks one of
	/// 15 spin frames from rotation/3, and hands the frame, the clipped height and the centre point
	/// to drawImageCoin.
	/// </summary>
	public void spriteCoinObjects(float width, float height, float resolution, float roadWidth, int sprites, int rotation, float scale, float destX, float destY, float offsetX, float offsetY, float clipY, float objectWidth, float objectHeight, float factor, int consumed)
	{
		float SpecialSizing = 3 * (Common.rand.Next (50) / 100f) * resolution * GameController.UtilInst.randomChoice (arrRandom, 2);
		float w = objectWidth * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);
		float h = objectHeight * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);
		
		destX = destX + w * (offsetX != 0 ? offsetX : 0);
		destY = destY + h * (offsetY != 0 ? offsetY : 0);

		// Same clipping rule as the other sprites: clipY of 0 disables it, and a fully clipped
		// coin is skipped.
		float clipH = clipY == 0 ? 0 : Mathf.Max(0, destY + h - clipY);
		if (clipH < h) {
			float xpos=0;
			float ypos=0;
			bool rot180 = false;
			// A consumed coin is forced to rotation 0, so it shows frame 0 without mirroring while
			// drawImageCoin shrinks and fades it.
			if(consumed > 0)
				rotation = 0;
			// Frames 0 to 7 walk across the strip, and frames 8 to 14 reuse frames 6 to 0 with
			// rot180 set, so the spin continues as a mirror image. Example: rotation 25 gives 25/3
			// = 8, the cell from 386 to 452, mirrored. Rotation values of 45 or more match no case
			// and leave both edges at 0.
			switch(rotation/3) {
			case 0:
				xpos=0;
				ypos=64;
				break;
			case 1:
				xpos=64;
				ypos=128;
				break;								
			case 2:
				xpos=128;
				ypos=192;
				break;								
			case 3:
				xpos=192;
				ypos=256;
				break;														
			case 4:
				xpos=256;
				ypos=320;
				break;								
			case 5:
				xpos=320;
				ypos=386;
				break;								
			case 6:
				xpos=386;
				ypos=452;
				break;								
			case 7:
				xpos=452;
				ypos=512;
				break;	
			case 8:
				xpos=386;
				ypos=452;
				rot180 = true;
				break;								
			case 9:
				xpos=320;
				ypos=386;
				rot180 = true;
				break;								
			case 10:
				xpos=256;
				ypos=320;
				rot180 = true;
				break;								
			case 11:
				xpos=192;
				ypos=256;
				rot180 = true;
				break;								
			case 12:
				xpos=128;
				ypos=192;
				rot180 = true;
				break;								
			case 13:
				xpos=64;
				ypos=128;
				rot180 = true;
				break;
			case 14:
				xpos=0;
				ypos=64;
				rot180 = true;
				break;
			}
			// ypos is passed as sourceW, which drawImageCoin reads as the right edge. sourceY 0
			// becomes 64 after its flip, so v runs from (64 - visible height)/64 to 1.
			drawImageCoin(6, xpos, 0f, ypos, 64 - 64 * (clipH / h) * factor, destX + w / 2, 320 - 0 - (destY + h - clipH), w*factor , (h - clipH)*factor, rot180 ? 180 : 0, consumed);
		}
	}

	/// <summary>
	/// Draws another car. It sizes and clips the car, works out how far it sits from straight ahead
	/// (adjusted for curve, steering and hit impact), and smooths that into car.lastCurrentX. The
	/// result picks one of 5 × 5 angle frames of 200 pixels, mirrored for cars to the left.
	/// objectType 0 cars also get a CONVICT label and a red and green health bar.
	/// </summary>
	public void spriteOtherCars(float width, float height, float resolution, float roadWidth, int sprites, int objectType, float scale, float destX, float destY, float offsetX, float offsetY, float clipY, float objectWidth, float objectHeight, float factor, float curve, float carOffsetX, SegmentType playerSegment, float steer, float updown, float hitImpactValue, OtherCars car)
	{
		float w = objectWidth * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);
		float h = objectHeight * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);

		destX = destX + w * (offsetX != 0 ? offsetX : 0);
		destY = destY + h * (offsetY != 0 ? offsetY : 0) + 0.2f * h;

		// The clip measures the bottom at destY + h for cars with a non-zero car.type, and at
		// destY + h × factor for type 0.
		float clipH = clipY == 0 ? 0 : Mathf.Max(0, destY + h * (car.type != 0 ? 1 : factor*1) - clipY);
		if (clipH < h) {
			// Normalised horizontal position of the car's centre: -1 at the left screen edge, 0 at
			// the centre and 1 at the right. Example: width 480, destX 215 and w 50 give (430 + 50
			// - 480)/480 = 0.
			float xOffset = (destX * 2 + w - width) / width;
			// Reference depth ahead of playerZ, used for the curve correction: 375 by default, or
			// 450 for objectType 1. For objectType 1 it becomes 700 when updown is 0 and 1200 when
			// updown is positive.
			float offset = objectType != 1 ? 375 : 450;
			if (objectType == 1 && updown >=0 ) {
				offset = updown!=0 ? 1200 : 700;
			}
			// The road curve is removed in proportion to how much larger this car's scale is than
			// the projection scale at the reference depth, divided by 15, or by 10 for objectType
			// 0.
			if (objectType != 0) {
				xOffset -= curve*scale/(15*GameController.gameInstance.cameraDepth/(GameController.gameInstance.playerZ+offset));
			}
			else {
				xOffset -= curve*scale/(10*GameController.gameInstance.cameraDepth/(GameController.gameInstance.playerZ+offset));				
			}
			// When the car is nearer than the reference depth, its x is rebuilt as if it stood at
			// that depth. That x is the road centre interpolated across the player's segment at
			// position + playerZ + offset, plus carOffsetX in projected road half-widths, and the
			// curve term becomes curve/15 or curve/10.
			if(scale>GameController.gameInstance.cameraDepth/(GameController.gameInstance.playerZ+offset)) {
				float finalw,finalx;
				finalw =  objectWidth * GameController.gameInstance.cameraDepth/(GameController.gameInstance.playerZ+offset) * width / 2 * (GameController.SPRITES_SCALE * roadWidth);
				finalx = destX - (w - finalw) * (offsetX != 0 ? offsetX : 0);
				finalx = GameController.UtilInst.interpolate(playerSegment.p1.screen.x,playerSegment.p2.screen.x,GameController.UtilInst.percentRemaining(GameController.gameInstance.position+(GameController.gameInstance.playerZ+offset),GameController.gameInstance.segmentLength)) + GameController.gameInstance.cameraDepth/(GameController.gameInstance.playerZ+offset)*carOffsetX*roadWidth*width/2+finalw*(offsetX != 0 ? offsetX : 0);
				xOffset = (finalx * 2 + finalw - width) / width;
				if (objectType != 0) {
					xOffset -= curve/15;
				}
				else {
					xOffset -= curve/10;				
				}
			}

			// The player's steering shifts the angle by 4 per unit, or 12 for objectType 0, and
			// hitImpactValue shifts it by 4 per unit.
			xOffset -= steer * (objectType != 0 ? 4 : 12) + hitImpactValue*4;

			var dx = xOffset*44; //angle factoring constant. Slopes or altitudes should factoring in this too.

			// dx is capped at ±21 before smoothing.
			if (dx > 21)
				dx = 21;
			if (dx < -21)
				dx = -21;

			float lastdx = car.lastCurrentX;
			// Exponential smoothing: 10% of the new value plus 90% of the last one. Example:
			// starting from 0 with dx held at 21, the stored value goes 2.1, 3.99, 5.69, so the
			// car turns toward its angle over several frames.
			car.lastCurrentX = dx*0.1f+car.lastCurrentX*0.9f;

			dx = car.lastCurrentX;
				

			// Only the size of the angle picks the frame; its sign is applied later by mirroring.
			if (dx < 0)
				dx *= -1;

			int positiondx = 0;
			int currentdx = 0;
			// Bands: below 2.5 it is row 0 with column dx/0.5 (0 to 4). From 2.5 to 7 it is row 1,
			// with column 0 below 3 and (int)(dx - 3) + 1 above. At 7 and over it is rows 2 to 4,
			// 5 units each. Example: dx 13.4 leaves 6.4, giving row (int)(3.28) = 3 and column
			// (int)(6.4 - 5) = 1.
			if (dx < 2.5f) {
				positiondx = 0;
				currentdx = (int)(dx / 0.5f);
			} else if (dx < 7) {
				positiondx = 1;
				if (dx < 3)
					currentdx = 0;
				else
					currentdx = (int)(dx - 3)+1;
			}
			else {
				dx = dx-7;
				positiondx = (int)(dx/5+2);
				currentdx = (int)(dx-(positiondx-2)*5);
			}

			if (positiondx > 4)
				positiondx = 4;
			if (currentdx > 4)
				currentdx = 4;

			// Column and row become a 200-pixel cell: column 1 gives s = 200 and right edge d =
			// 400, and the row becomes the atlas y, positiondx × 200.
			var s = currentdx * 200;
			var d = currentdx * 200+200;

			var carRotation = -steer*50;
			// At game over, a car within 0.05 of the player's lane is drawn upright.
			if (GameController.gameOver && car.offset < GameController.gameInstance.playerX+0.05f && car.offset > GameController.gameInstance.playerX-0.05f) {
				carRotation = 0;
			}

			// Atlas 4 is used for objectType 3, 9 for objectType 0 and 8 otherwise, and only
			// non-zero types tilt with updown × 0.1. offsetX 1 turns off the flip-on-zero rule, so
			// mirroring comes only from xOffset < 0.
			drawImage(objectType != 3 ? (objectType != 0 ? 8 : 9) : 4, s, positiondx * 200, d, 200 - 200 * (clipH / h), destX + w / 2, 320 - destY - h + clipH, w*factor, (h - clipH) * factor, carRotation, objectType != 0 ? updown*0.1f : 0, factor, 1f,xOffset < 0 ? 180 : 0);

			if (objectType == 0) {

				if (!GameController.gameOver) {
					// Each convict drawn this frame takes the next canvas from index 4 upward.
					RenderingEngine.rdrEngine.textCanvas[4 + robbersRendered].text = "CONVICT";
					RenderingEngine.rdrEngine.textCanvas[4 + robbersRendered].transform.position = new Vector3 ((destX + w * 0.2f*factor) * Screen.width / 480f, (320f - destY - h + clipH + h*factor) * Screen.height / 320f, 0);
					float scaleWidth = 0.9f * factor * scale * width / 2f * (GameController.SPRITES_SCALE * roadWidth);
					RenderingEngine.rdrEngine.textCanvas[4 + robbersRendered].transform.localScale = new Vector3 (RenderingEngine.parentScaleX*scaleWidth * Screen.width / 480f, RenderingEngine.parentScaleY*scaleWidth * Screen.height / 320f, 1);
				}
				// Red bar (id 999): half the car's scaled width, 5% of its height tall, placed 85%
				// of the height above the bottom.
				drawImage(999, s, positiondx * 200, d, 200 - 200 * (clipH / h), destX + w / 2 - w*factor/4, 320 - destY - h + clipH + 0.85f*h*factor, w*factor*0.5f, h*0.05f*factor, carRotation, objectType != 0 ? updown*0.1f : 0, factor, 1f,0);
				// Green bar (id 998) starts at the same x. drawImage centres each bar on x +
				// width/2, so both bars share a left edge and the green one shortens toward the
				// left as healthFactor falls. Example: healthFactor 50 draws a green bar half the
				// red bar's length, starting at its left end.
				drawImage(998, s, positiondx * 200, d, 200 - 200 * (clipH / h), destX + w / 2 - w*factor/4, 320 - destY - h + clipH + 0.85f*h*factor, 0.5f*w*factor*car.healthFactor/100f, h*0.05f*factor, carRotation, objectType != 0 ? updown*0.1f : 0, factor, 1f,0);
				robbersRendered++;
			}

		}
	}

	/// <summary>
	/// Player version of drawImage for the 1024 atlas in pass 3. It applies the same flip, tilt and
	/// centring, reads sourceW as the right edge, and uses a white tint.
	/// </summary>
	public void drawImagePlayer(int background, float sourceX, float sourceY, float sourceW, float sourceH, float destX, float destY, float destW, float destH, float updown, float rotate, float rotatey)
	{
		RenderingEngine.rdrEngine.setMaterialPass(3);
		float delta1 = updown != 0 ? 5f * updown / 200f : 0f;
		vertices [0].x = -destW / 2f;
		vertices [0].y = -destH / 2f;
		vertices [1].x = destW / 2;
		vertices [1].y = -destH / 2f;
		vertices [2].x = -destW / 2f - delta1;
		vertices [2].y = destH / 2f + delta1;
		vertices [3].x = destW / 2f + delta1;
		vertices [3].y = destH / 2f + delta1;

		float txtw = 1024f;
		float txth = 1024f;

		// Flips the top-down row against the 1024-pixel atlas height.
		sourceY = txth-sourceY ;
		
		texCoords [0] = 0f + sourceX / txtw;
		texCoords [1] = 0f + (sourceY - sourceH) / txth;
		texCoords [2] = 0f + sourceW / txtw;
		texCoords [3] = 0f + (sourceY - sourceH) / txth;
		texCoords [4] = 0f + sourceX / txtw;
		texCoords [5] = 0f + sourceY / txth;
		texCoords [6] = 0f + sourceW / txtw;
		texCoords [7] = 0f + sourceY / txth;

		rotation.eulerAngles = new Vector3(0,rotatey,rotate);
		// The translation is the rectangle's centre, so destX and destY here are its bottom-left
		// corner in y-up units.
		Matrix4x4 m = Matrix4x4.TRS(new Vector3(destX + destW / 2f, destY + destH / 2f, 0), rotation, new Vector3(1, 1, 1));
		
		GL.MultMatrix (m);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(Color.white);
		GL.TexCoord2 (texCoords[0],texCoords[1]);
		GL.Vertex3 (vertices[0].x,vertices[0].y,0);
		GL.TexCoord2 (texCoords[2],texCoords[3]);
		GL.Vertex3 (vertices[1].x,vertices[1].y,0);
		GL.TexCoord2 (texCoords[4],texCoords[5]);
		GL.Vertex3 (vertices[2].x,vertices[2].y,0);
		GL.TexCoord2 (texCoords[6],texCoords[7]);
		GL.Vertex3 (vertices[3].x,vertices[3].y,0);
		GL.End ();
	}

	/// <summary>
	/// Draws the player car and its effects: horn rings, acceleration smoke and three roof light
	/// glows. Frames are chosen with the same angle bands as spriteOtherCars, but without
	/// smoothing. The angle comes from the player's position, the speed-scaled curve, steering and
	/// hitImpact. Each call also moves hitImpact one step toward 0 and steps hornCounter,
	/// addAccelerationEffectCounter and the three light counters.
	/// </summary>
	public void spritePlayer(float width, float height, float resolution, float roadWidth, int sprites, float scale, float destX, float destY, float offsetX, float offsetY, float clipY, float updown, float steer, float curve)
	{
		// The base sprite is 127 by 112 units, scaled by the car's columns 4 and 5 in
		// Common.carProperties.
		float w = 127 * Common.carProperties[Game.currentCar, 4] * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);
		float h = 112 * Common.carProperties[Game.currentCar, 5] * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);

		destX = destX + w * (offsetX != 0 ? offsetX : 0);
		// Lifted by 20% of its height, like the other cars.
		destY = destY + h * (offsetY != 0 ? offsetY : 0) + 0.2f*h;


		float clipH = clipY == 0 ? 0 : Mathf.Max(0, destY + h - clipY);
		if (clipH < h) {
			float xOffset = (destX * 2 + w - width) / width;
			// When updown is below 0 the angle grows: updown -56 multiplies xOffset by 1.1.
			if (updown<0) {
				xOffset*=(1-updown/560);
			}

			// The curve shift scales with speed/maxSpeed clamped to 0..1 and is divided by the
			// car's column 7.
			float factor = GameController.gameInstance.speed/GameController.gameInstance.maxSpeed;
			if (factor > 1)
				factor = 1;
			if (factor < 0)
				factor = 0;
			xOffset -= curve*factor/Common.carProperties[Game.currentCar, 7];
			xOffset -= steer/1.8f;

			// hitImpact shifts the angle by hitImpact × 3/80, then moves one step toward 0 per
			// call. A value of 40 kicks the angle by 1.5 and takes 40 calls to decay.
			float bumpValue = GameController.gameInstance.hitImpact/10.0f/8.0f;
			xOffset -= bumpValue*3;
			if(GameController.gameInstance.hitImpact < 0)
				GameController.gameInstance.hitImpact++;
			if(GameController.gameInstance.hitImpact > 0)
				GameController.gameInstance.hitImpact--;

			var dx = xOffset*44; //angle factoring constant. Slopes or altitudes should factoring in this too.
			// The frame bands work on the size of the angle, as in spriteOtherCars.
			if (dx < 0)
				dx *= -1;

			int posdx = 0;
			int curdx = 0;
			if (dx < 2.5f) {
				posdx = 0;
				curdx = (int)(dx / 0.5f);
			} else if (dx < 7) {
				posdx = 1;
				if (dx < 3)
					curdx = 0;
				else
					curdx = (int)(dx - 3)+1;
			}
			else 
			{
				dx = dx-7;
				posdx = (int)(dx/5+2);
				curdx = (int)(dx-(posdx-2)*5);
			}

			if (posdx > 4)
				posdx = 4;
			if (curdx > 4)
				curdx = 4;

			var s = curdx * 200;
			var d = curdx * 200+200;

			// For angles of 7 or more, dx now holds the value minus 7 from the band step. This
			// clamped value, given the sign of xOffset below, is what positions the horn and the
			// smoke.
			if (dx > 21)
				dx = 21;
			else if (dx < -21)
				dx = -21;

			if (xOffset < 0 && dx > 0) {
				dx = -dx;
			}


			// Horn rings are drawn while hornCounter is above 15, with 20 - hornCounter passed as
			// the ring step: hornCounter 20 gives step 0 and 16 gives step 4.
			if (GameController.gameInstance.hornCounter > 15) {
				drawHornSignal((float)(destX + w / 2 + h * 0.9f * System.Math.Tan(-dx * System.Math.PI / 180)), 320 - 0 - destY - h * 0.5f, 20 - GameController.gameInstance.hornCounter, dx);
				GameController.gameInstance.hornCounter--;
			}
			// Smoke is drawn while addAccelerationEffectCounter is above 0. It is placed above the
			// car at 0.9 of its height for Game.currentCar 1 and at 1.08 for other cars, and
			// shifted sideways with the lean.
			if (GameController.gameInstance.addAccelerationEffectCounter > 0) {
				if (Game.currentCar == 1) {
					drawCarSmoke((float)(destX + w / 2 + h * 0.9f * System.Math.Tan(dx * System.Math.PI / 180)), 320 - 0 - destY - h * 0.9f, GameController.gameInstance.addAccelerationEffectCounter, dx);
				} else {
					drawCarSmoke((float)(destX + w / 2 + h * 0.9f * System.Math.Tan(dx * System.Math.PI / 180)), 320 - 0 - destY - h * 1.08f, GameController.gameInstance.addAccelerationEffectCounter, dx);
				}
				GameController.gameInstance.addAccelerationEffectCounter--;
			}

			// The player's lean is a tenth of the other cars' lean (steer × 5 against steer × 50).
			var carRotation = -steer*5;
			// The player is drawn from its bottom-left corner with the clipped height.
			drawImagePlayer(sprites, s, posdx * 200, d, 200 - 200 * (clipH / h), destX, 320 - 0 - destY - h + clipH, w, (h - clipH), updown, carRotation,xOffset < 0 ? 180 : 0);


			// Each light counter steps once per call. With integer counters, counter/3 % 3 / 3
			// gives 0, 1/3 and 2/3, changing every 3 calls, so after drawImage adds 0.1 each glow
			// cycles through alpha 0.1, 0.43 and 0.77 every 9 calls.
			GameController.gameInstance.copLightCounter1++;
			GameController.gameInstance.copLightCounter2++;
			GameController.gameInstance.copLightCounter3++;
			// sourceY 0, 1 and 2 select the three lights, and xOffset × 44 is passed as the lean
			// angle for the glow swing.
			drawImage(11, scale*width/2*(GameController.SPRITES_SCALE*roadWidth), 0f, GameController.gameInstance.copLightCounter1 / 3 % 3 / 3.0f, 200 - 200 * (clipH / h), destX, 320 - 0 - destY - h + clipH, w, (h - clipH), xOffset * 44, updown,1,1f,xOffset < 0 ? 180 : 0);

			drawImage(11, scale*width/2*(GameController.SPRITES_SCALE*roadWidth), 1f, GameController.gameInstance.copLightCounter2 / 3 % 3 / 3.0f, 200 - 200 * (clipH / h), destX, 320 - 0 - destY - h + clipH, w, (h - clipH), xOffset * 44, updown,1,1f,xOffset < 0 ? 180 : 0);

			drawImage(11, scale*width/2*(GameController.SPRITES_SCALE*roadWidth), 2f, GameController.gameInstance.copLightCounter3 / 3 % 3 / 3.0f, 200 - 200 * (clipH / h), destX, 320 - 0 - destY - h + clipH, w, (h - clipH), xOffset * 44, updown,1,1f,xOffset < 0 ? 180 : 0);
		}
	}
	/// <summary>
	/// Draws one frame of acceleration smoke in pass 12, rotated by rotation1 degrees. The 60 by 60
	/// quad hangs below its origin, which sits 30 units above the given point.
	/// </summary>
	public void drawCarSmoke(float destX, float destY, int counter, float rotation1)
	{
		RenderingEngine.rdrEngine.setMaterialPass(12);
		vertices [0].x = -30f;
		vertices [0].y = -60f;
		vertices [1].x = 30f;
		vertices [1].y = -60f;
		vertices [2].x = -30f;
		vertices [2].y = 0f;
		vertices [3].x = 30f;
		vertices [3].y = 0f;

		// Counts of 3 or less draw nothing.
		if (counter <= 3)
			return;

		// Picks the frame from the counter, two counts per 50-pixel cell of a 256-wide strip.
		// Counter 10 or 11 gives cell 0 (u 0 to 50/256), and 4 or 5 gives cell 3, so the cells
		// advance from 0 toward 3 as the counter falls.
		int pos = 3 - (counter-4)/2;
		var destBeginX = pos*50/256f;
		var destEndX = (pos + 1)*50/256f;


		texCoords [0] = destBeginX;
		texCoords [1] = 0;
		texCoords [2] = destEndX;
		texCoords [3] = 0;
		texCoords [4] = destBeginX;
		texCoords [5] = 1;
		texCoords [6] = destEndX;
		texCoords [7] = 1;

		vectorRotate.x = 0;
		vectorRotate.y = 0;
		vectorRotate.z = rotation1;

		vectorTranslate.x = destX;
		vectorTranslate.y = destY + 30f;
		vectorTranslate.z = 0;

		vectorScale.x = 1f;
		vectorScale.y = 1f;
		vectorScale.z = 1;

		rotation.eulerAngles = vectorRotate;
		Matrix4x4 m = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);

		GL.MultMatrix (m);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(Color.white);
		GL.TexCoord2 (texCoords[0],texCoords[1]);
		GL.Vertex3 (vertices[0].x,vertices[0].y,0);
		GL.TexCoord2 (texCoords[2],texCoords[3]);
		GL.Vertex3 (vertices[1].x,vertices[1].y,0);
		GL.TexCoord2 (texCoords[4],texCoords[5]);
		GL.Vertex3 (vertices[2].x,vertices[2].y,0);
		GL.TexCoord2 (texCoords[6],texCoords[7]);
		GL.Vertex3 (vertices[3].x,vertices[3].y,0);
		GL.End ();
	}
	/// <summary>
	/// Draws the horn ring texture in pass 7 as a 60 by 40 quad with no rotation.
	/// </summary>
	public void drawHornSignal(float destX, float destY, int counter, float rotation)
	{		
		RenderingEngine.rdrEngine.setMaterialPass(7);
		vertices [0].x = -30f;
		vertices [0].y = -20f;
		vertices [1].x = 30f;
		vertices [1].y = -20f;
		vertices [2].x = -30f;
		vertices [2].y = 20f;
		vertices [3].x = 30f;
		vertices [3].y = 20f;

		texCoords [0] = 0;
		texCoords [1] = 0;
		texCoords [2] = 1f;
		texCoords [3] = 0;
		texCoords [4] = 0;
		texCoords [5] = 1f;
		texCoords [6] = 1f;
		texCoords [7] = 1f;

		// The ring moves toward x 240 by counter/9 and rises 12 units per step. Counter 0 gives
		// (destX, destY + 12); counter 4 gives destX plus 4/9 of the way to 240, and destY + 60.
		vectorTranslate.x = destX + (240-destX)*counter/9f;
		vectorTranslate.y = destY + 12*(counter+1);
		vectorTranslate.z = 0;

		vectorScale.x = 1f;
		vectorScale.y = 1f;
		vectorScale.z = 1;

		Matrix4x4 m = Matrix4x4.TRS(vectorTranslate, Quaternion.identity, vectorScale);

		GL.MultMatrix (m);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(Color.white);
		GL.TexCoord2 (texCoords[0],texCoords[1]);
		GL.Vertex3 (vertices[0].x,vertices[0].y,0);
		GL.TexCoord2 (texCoords[2],texCoords[3]);
		GL.Vertex3 (vertices[1].x,vertices[1].y,0);
		GL.TexCoord2 (texCoords[4],texCoords[5]);
		GL.Vertex3 (vertices[2].x,vertices[2].y,0);
		GL.TexCoord2 (texCoords[6],texCoords[7]);
		GL.Vertex3 (vertices[3].x,vertices[3].y,0);
		GL.End ();
	}

	/// <summary>
	/// Adds a random vertical bounce to the player and draws it with offsets -0.5 and -1, so destX
	/// is the car's centre and destY its base, with no clipping.
	/// </summary>
	public void player(float width, float height, float resolution, float roadWidth, int sprites, float speedPercent, float scale, float destX, float destY, float steer, float updown, float curve)
	{
		// The bounce amplitude is 0.1 while playerX is within ±0.56 and 6 outside that range. It
		// is multiplied by a random 0 to 0.99, speedPercent, resolution and a random sign.
		float bounce = ((GameController.gameInstance.playerX < 0.56f && GameController.gameInstance.playerX > -0.56f) ? 0.1f : 6)
			* (Common.rand.Next (100) / 100f) * speedPercent * resolution * GameController.UtilInst.randomChoice (arrRandom, 2);
		// Below 5 coins the amplitude is 2, wherever the car is.
		if(GameController.gameInstance.coinsLeft < 5)
			bounce = (2f)*(Common.rand.Next (100) / 100f) * speedPercent * resolution * GameController.UtilInst.randomChoice (arrRandom, 2);

		spritePlayer(width, height, resolution, roadWidth, sprites, scale,  destX, destY + bounce, -0.5f, -1f, 0, updown, steer, curve);
	}

	/// <summary>
	/// Tints a rectangle given in y-down units with fogColor in pass -1; fog of 1 or more draws
	/// nothing.
	/// </summary>
	public void fog(float x, float y, float width, float height, float fog, Color fogColor) 
	{
		if (fog < 1) {
			// No model matrix is set here, so the rectangle goes through whatever matrix the
			// previous draw left. For screen coordinates, call it after a draw that set matIdt.
			RenderingEngine.rdrEngine.setMaterialPass (-1);
			GL.Begin(GL.TRIANGLE_STRIP);
			renderColorObject.r = fogColor.r;
			renderColorObject.g = fogColor.g;
			renderColorObject.b = fogColor.b;
			// Alpha is (1 - fog) × 0.6: fog 0 gives 0.6, and fog 0.5 gives 0.3.
			renderColorObject.a = ((1-fog)*0.6f);

			GL.Color(renderColorObject);
			GL.Vertex3(x,320 - y-height,0);
			GL.Vertex3(x+width,320 - y-height,0);
			GL.Vertex3(x,320 - y,0);
			GL.Vertex3(x+width,320 - y,0);
			GL.End ();
		}
	}

	/// <summary>
	/// Draws the in-game HUD in y-up 480 by 320 units: the speedometer and needle, the fuel gauge
	/// and its fill, the mode icon or star slots, the pedal and horn buttons, and the score text,
	/// then calls RenderIndicator. Everything before the pedal uses the pass 13 atlas with
	/// different UV windows.
	/// </summary>
	public void renderMeter()
	{
		RenderingEngine.rdrEngine.setMaterialPass(13);
		// Speedometer face, 50 by 22 units, at the top centre of the screen.
		vertices [0].x = 215f;
		vertices [0].y = 298f;
		vertices [1].x = 265f;
		vertices [1].y = 298f;
		vertices [2].x = 215f;
		vertices [2].y = 320f;
		vertices [3].x = 265f;
		vertices [3].y = 320f;

		float x1 = 1f / 512;
		float x2 = 153f / 512;
		texCoords [0] = x1;
		texCoords [1] = 378f / 512f;
		texCoords [2] = x2;
		texCoords [3] = 378f / 512f;
		texCoords [4] = x1;
		texCoords [5] = 512f / 512f;
		texCoords [6] = x2;
		texCoords [7] = 512f / 512f;
		GL.MultMatrix (matIdt);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(Color.white);
		GL.TexCoord2 (texCoords[0],texCoords[1]);
		GL.Vertex3 (vertices[0].x,vertices[0].y,0f);
		GL.TexCoord2 (texCoords[2],texCoords[3]);
		GL.Vertex3 (vertices[1].x,vertices[1].y,0f);
		GL.TexCoord2 (texCoords[4],texCoords[5]);
		GL.Vertex3 (vertices[2].x,vertices[2].y,0f);
		GL.TexCoord2 (texCoords[6],texCoords[7]);
		GL.Vertex3 (vertices[3].x,vertices[3].y,0f);
		GL.End ();

		// The needle quad pivots 6 units up from its base, about the point (240, 320).
		vertices [0].x = -4f;
		vertices [0].y = -6f;
		vertices [1].x = 4f;
		vertices [1].y = -6f;
		vertices [2].x = -4f;
		vertices [2].y = 24f;
		vertices [3].x = 4f;
		vertices [3].y = 24f;

		x1 = 172f / 512;
		x2 = 200f / 512;
		texCoords [0] = x1;
		texCoords [1] = 316/512f;
		texCoords [2] = x2;
		texCoords [3] = 316/512f;
		texCoords [4] = x1;
		texCoords [5] = 452f / 512f;
		texCoords [6] = x2;
		texCoords [7] = 452f / 512f;
		// Needle angle in degrees: 90 at a standstill and 90 + 180/1.4 ≈ 218.6 at maxSpeed.
		var rotate1 = GameController.gameInstance.speed*180/(GameController.gameInstance.maxSpeed*1.4f)+90;

		vectorRotate.x = 0;
		vectorRotate.y = 0;
		vectorRotate.z = rotate1;
		vectorTranslate.x = 240f;
		vectorTranslate.y = 320f;
		vectorTranslate.z = 0f;
		vectorScale.x = 1f;
		// The needle is squashed to 60% along y.
		vectorScale.y = 0.6f;
		vectorScale.z = 1f;

		rotation.eulerAngles = vectorRotate;
		Matrix4x4 m = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);

		GL.MultMatrix (m);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(Color.white);
		GL.TexCoord2 (texCoords[0],texCoords[1]);
		GL.Vertex3 (vertices[0].x,vertices[0].y,0f);
		GL.TexCoord2 (texCoords[2],texCoords[3]);
		GL.Vertex3 (vertices[1].x,vertices[1].y,0f);
		GL.TexCoord2 (texCoords[4],texCoords[5]);
		GL.Vertex3 (vertices[2].x,vertices[2].y,0f);
		GL.TexCoord2 (texCoords[6],texCoords[7]);
		GL.Vertex3 (vertices[3].x,vertices[3].y,0f);
		GL.End ();

		// fuelEmptyCounter advances once per call while coins are below 10.
		if (GameController.gameInstance.coinsLeft < 10) {
			GameController.gameInstance.fuelEmptyCounter++;
		}

		// Fuel gauge frame, 73 by 95 units, drawn red below 10 coins.
		vertices [0].x = 3f;
		vertices [0].y = 106f;
		vertices [1].x = 3f+73f;
		vertices [1].y = 106f;
		vertices [2].x = 3f;
		vertices [2].y = 106f+95;
		vertices [3].x = 3f+73f;
		vertices [3].y = 106f+95;
		x1 = 360f/512f;
		x2 = 500f/512f;
		texCoords [0] = x1;
		texCoords [1] = 41f/128f;
		texCoords [2] = x2;
		texCoords [3] = 41f/128f;
		texCoords [4] = x1;
		texCoords [5] = 1f;
		texCoords [6] = x2;
		texCoords [7] = 1f;
		GL.MultMatrix (matIdt);
		GL.Begin(GL.TRIANGLE_STRIP);
		if (GameController.gameInstance.coinsLeft < 10) {
			GL.Color(Color.red);
		} else {
			GL.Color(Color.white);
		}
		GL.TexCoord2 (texCoords[0],texCoords[1]);
		GL.Vertex3 (vertices[0].x,vertices[0].y,0f);
		GL.TexCoord2 (texCoords[2],texCoords[3]);
		GL.Vertex3 (vertices[1].x,vertices[1].y,0f);
		GL.TexCoord2 (texCoords[4],texCoords[5]);
		GL.Vertex3 (vertices[2].x,vertices[2].y,0f);
		GL.TexCoord2 (texCoords[6],texCoords[7]);
		GL.Vertex3 (vertices[3].x,vertices[3].y,0f);
		GL.End ();

		// The fill share is coinsLeft divided by the car's column 3, and it scales both the fill
		// height (95 × xx) and the top v. Example: xx 0.5 gives a height of 47.5 and v up to (41 +
		// 43.5)/128. xx is not clamped, so a share over 1 draws above the frame.
		float xx = GameController.gameInstance.coinsLeft / Common.carProperties[Game.currentCar, 3];
		x1 = 212f/512f;
		x2 = 352f/512f;
		texCoords [0] = x1;
		texCoords [1] = 41f/128f;
		texCoords [2] = x2;
		texCoords [3] = 41f/128f;
		texCoords [4] = x1;
		texCoords [5] = (41+87*xx) / 128f;
		texCoords [6] = x2;
		texCoords [7] = (41+87*xx) / 128f;
		vertices [0].x = 3f;
		vertices [0].y = 106f;
		vertices [1].x = 3f+73f;
		vertices [1].y = 106f;
		vertices [2].x = 3f;
		vertices [2].y = 106f+95*xx;
		vertices [3].x = 3f+73f;
		vertices [3].y = 106f+95*xx;
		GL.MultMatrix (matIdt);
		GL.Begin(GL.TRIANGLE_STRIP);
		renderColorObject.r = 1f;
		renderColorObject.g = 1f;
		renderColorObject.b = 1f;
		renderColorObject.a = 0.8f;
		GL.Color(renderColorObject);
		GL.TexCoord2 (texCoords[0],texCoords[1]);
		GL.Vertex3 (vertices[0].x,vertices[0].y,0f);
		GL.TexCoord2 (texCoords[2],texCoords[3]);
		GL.Vertex3 (vertices[1].x,vertices[1].y,0f);
		GL.TexCoord2 (texCoords[4],texCoords[5]);
		GL.Vertex3 (vertices[2].x,vertices[2].y,0f);
		GL.TexCoord2 (texCoords[6],texCoords[7]);
		GL.Vertex3 (vertices[3].x,vertices[3].y,0f);
		GL.End ();

		// Cruise mode shows one icon at (22, 280). Other modes show three empty star slots, with a
		// filled star drawn over them for each robber caught.
		if (Common.currentMode == MODE.CRUISE) {
			vertices [0].x = -20f;
			vertices [0].y = -18f;
			vertices [1].x = 20f;
			vertices [1].y = -18f;
			vertices [2].x = -20f;
			vertices [2].y = 18f;
			vertices [3].x = 20f;
			vertices [3].y = 18f;
			x1 = 3f/512f;
			x2 = 72f/512f;
			texCoords [0] = x1;
			texCoords [1] = 44f/128f;
			texCoords [2] = x2;
			texCoords [3] = 44f/128f;
			texCoords [4] = x1;
			texCoords [5] = 78f/128f;
			texCoords [6] = x2;
			texCoords [7] = 78f/128f;

			vectorRotate.x = 0;
			vectorRotate.y = 0;
			vectorRotate.z = 0;
			vectorTranslate.x = 22f;
			vectorTranslate.y = 280f;
			vectorTranslate.z = 0f;
			vectorScale.x = 0.6f;
			vectorScale.y = 0.6f;
			vectorScale.z = 1f;
			rotation.eulerAngles = vectorRotate;
			m = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);

			GL.MultMatrix (m);
			GL.Begin(GL.TRIANGLE_STRIP);
			GL.Color(Color.white);
			GL.TexCoord2 (texCoords[0],texCoords[1]);
			GL.Vertex3 (vertices[0].x,vertices[0].y,0f);
			GL.TexCoord2 (texCoords[2],texCoords[3]);
			GL.Vertex3 (vertices[1].x,vertices[1].y,0f);
			GL.TexCoord2 (texCoords[4],texCoords[5]);
			GL.Vertex3 (vertices[2].x,vertices[2].y,0f);
			GL.TexCoord2 (texCoords[6],texCoords[7]);
			GL.Vertex3 (vertices[3].x,vertices[3].y,0f);
			GL.End ();
		} else {
			vertices [0].x = -12f;
			vertices [0].y = -10.8f;
			vertices [1].x = 12f;
			vertices [1].y = -10.8f;
			vertices [2].x = -12f;
			vertices [2].y = 10.8f;
			vertices [3].x = 12f;
			vertices [3].y = 10.8f;
			x1 = 77f/512f;
			x2 = 146f/512f;
			texCoords [0] = x1;
			texCoords [1] = 44f/128f;
			texCoords [2] = x2;
			texCoords [3] = 44f/128f;
			texCoords [4] = x1;
			texCoords [5] = 78f/128f;
			texCoords [6] = x2;
			texCoords [7] = 78f/128f;

			for (int starSlot = 0; starSlot < 3; starSlot++) {
				vectorRotate.x = 0;
				vectorRotate.y = 0;
				vectorRotate.z = 0;
				vectorTranslate.x = 20 + 24 * starSlot;
				vectorTranslate.y = 280f;
				vectorTranslate.z = 0f;
				vectorScale.x = 0.8f;
				vectorScale.y = 0.8f;
				vectorScale.z = 1f;
				rotation.eulerAngles = vectorRotate;
				m = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);

				GL.MultMatrix (m);
				GL.Begin(GL.TRIANGLE_STRIP);
				GL.Color(Color.white);
				GL.TexCoord2 (texCoords[0],texCoords[1]);
				GL.Vertex3 (vertices[0].x,vertices[0].y,0f);
				GL.TexCoord2 (texCoords[2],texCoords[3]);
				GL.Vertex3 (vertices[1].x,vertices[1].y,0f);
				GL.TexCoord2 (texCoords[4],texCoords[5]);
				GL.Vertex3 (vertices[2].x,vertices[2].y,0f);
				GL.TexCoord2 (texCoords[6],texCoords[7]);
				GL.Vertex3 (vertices[3].x,vertices[3].y,0f);
				GL.End ();
			}

			x1 = 3f/512f;
			x2 = 72f/512f;
			texCoords [0] = x1;
			texCoords [1] = 44f/128f;
			texCoords [2] = x2;
			texCoords [3] = 44f/128f;
			texCoords [4] = x1;
			texCoords [5] = 78f/128f;
			texCoords [6] = x2;
			texCoords [7] = 78f/128f;

			// Filled stars sit at the same x as the slots, 20 + 24 × caught, so counts above 3
			// continue to the right.
			for (int caught = 0; caught < GameController.gameInstance.robbersCaught; caught++) {
				vectorRotate.x = 0;
				vectorRotate.y = 0;
				vectorRotate.z = 0;
				vectorTranslate.x = 20 + 24 * caught;
				vectorTranslate.y = 280f;
				vectorTranslate.z = 0f;
				vectorScale.x = 0.8f;
				vectorScale.y = 0.8f;
				vectorScale.z = 1f;
				rotation.eulerAngles = vectorRotate;
				m = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);

				GL.MultMatrix (m);
				GL.Begin(GL.TRIANGLE_STRIP);
				GL.Color(Color.white);
				GL.TexCoord2 (texCoords[0],texCoords[1]);
				GL.Vertex3 (vertices[0].x,vertices[0].y,0f);
				GL.TexCoord2 (texCoords[2],texCoords[3]);
				GL.Vertex3 (vertices[1].x,vertices[1].y,0f);
				GL.TexCoord2 (texCoords[4],texCoords[5]);
				GL.Vertex3 (vertices[2].x,vertices[2].y,0f);
				GL.TexCoord2 (texCoords[6],texCoords[7]);
				GL.Vertex3 (vertices[3].x,vertices[3].y,0f);
				GL.End ();
			}
		}

		RenderingEngine.rdrEngine.setMaterialPass(15);
		texCoords [0] = 0f;
		texCoords [1] = 0f;
		texCoords [2] = 1f;
		texCoords [3] = 0f;
		texCoords [4] = 0f;
		texCoords [5] = 1f;
		texCoords [6] = 1f;
		texCoords [7] = 1f;
		vertices [0].x = -22f;
		vertices [0].y = -24f;
		vertices [1].x = 22f;
		vertices [1].y = -24f;
		vertices [2].x = -22f;
		vertices [2].y = 24f;
		vertices [3].x = 22f;
		vertices [3].y = 24f;
		// The pedal and horn buttons shrink to 90% while their key is held.
		float pedalScale = GameController.gameInstance.keyFaster ? 0.9f : 1f;
		vectorTranslate.x = 437.5f;
		vectorTranslate.y = 86f;
		vectorTranslate.z = 0f;
		vectorScale.x = pedalScale;
		vectorScale.y = pedalScale;
		vectorScale.z = 1f;
		m = Matrix4x4.TRS(vectorTranslate, Quaternion.identity, vectorScale);

		GL.MultMatrix (m);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(Color.white);
		GL.TexCoord2 (texCoords[0],texCoords[1]);
		GL.Vertex3 (vertices[0].x,vertices[0].y,0f);
		GL.TexCoord2 (texCoords[2],texCoords[3]);
		GL.Vertex3 (vertices[1].x,vertices[1].y,0f);
		GL.TexCoord2 (texCoords[4],texCoords[5]);
		GL.Vertex3 (vertices[2].x,vertices[2].y,0f);
		GL.TexCoord2 (texCoords[6],texCoords[7]);
		GL.Vertex3 (vertices[3].x,vertices[3].y,0f);
		GL.End ();

		RenderingEngine.rdrEngine.setMaterialPass(14);
		texCoords [0] = 0f;
		texCoords [1] = 0f;
		texCoords [2] = 1f;
		texCoords [3] = 0f;
		texCoords [4] = 0f;
		texCoords [5] = 1f;
		texCoords [6] = 1f;
		texCoords [7] = 1f;
		vertices [0].x = -22f;
		vertices [0].y = -24f;
		vertices [1].x = 22f;
		vertices [1].y = -24f;
		vertices [2].x = -22f;
		vertices [2].y = 24f;
		vertices [3].x = 22f;
		vertices [3].y = 24f;
		float hornScale = GameController.gameInstance.keyHorn ? 0.9f : 1f;
		vectorTranslate.x = 437.5f;
		vectorTranslate.y = 166f;
		vectorTranslate.z = 0f;
		vectorScale.x = hornScale;
		vectorScale.y = hornScale;
		vectorScale.z = 1f;
		m = Matrix4x4.TRS(vectorTranslate, Quaternion.identity, vectorScale);

		GL.MultMatrix (m);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(Color.white);
		GL.TexCoord2 (texCoords[0],texCoords[1]);
		GL.Vertex3 (vertices[0].x,vertices[0].y,0f);
		GL.TexCoord2 (texCoords[2],texCoords[3]);
		GL.Vertex3 (vertices[1].x,vertices[1].y,0f);
		GL.TexCoord2 (texCoords[4],texCoords[5]);
		GL.Vertex3 (vertices[2].x,vertices[2].y,0f);
		GL.TexCoord2 (texCoords[6],texCoords[7]);
		GL.Vertex3 (vertices[3].x,vertices[3].y,0f);
		GL.End ();

		RenderingEngine.rdrEngine.textCanvas[28].text = "SCORE:";
		// Screen.width and Screen.height are ints here, so the positions use integer arithmetic
		// and are truncated.
		RenderingEngine.rdrEngine.textCanvas[28].transform.position = new Vector3 (10*Screen.width / 480, 293* Screen.height / 320, 0);
		RenderingEngine.rdrEngine.textCanvas[28].transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.4f * Screen.width / 480, RenderingEngine.parentScaleY * 0.5f*Screen.height/320, 1);

		// The score text is rebuilt only when pointsScored/10 changes. 1234 and 1239 share key
		// 123, so the text set at 1234 stays until the score reaches 1240.
		if(lastCurrentScore != (int)(GameController.gameInstance.pointsScored/10.0f))
		{
			CurrentsscoreNumber = GameController.gameInstance.pointsScored.ToString ("0");
			lastCurrentScore = (int)(GameController.gameInstance.pointsScored/10.0f);
			RenderingEngine.rdrEngine.textCanvas[0].text = CurrentsscoreNumber;
		}

			RenderingEngine.rdrEngine.textCanvas[0].transform.position = new Vector3 (40*Screen.width / 480, 293* Screen.height / 320, 0);
			RenderingEngine.rdrEngine.textCanvas[0].transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.4f * Screen.width / 480, RenderingEngine.parentScaleY * 0.5f*Screen.height/320, 1);

		if (Common.currentMode == MODE.CRUISE) {
				// Cruise mode also shows robbersCaught, rebuilt only when it changes.
				if(lastCurrentStar != GameController.gameInstance.robbersCaught)
				{
					CurrentstarsNumber = (GameController.gameInstance.robbersCaught).ToString ();
					lastCurrentStar = GameController.gameInstance.robbersCaught;
					RenderingEngine.rdrEngine.textCanvas[1].text = CurrentstarsNumber;
				}

				RenderingEngine.rdrEngine.textCanvas[1].transform.position = new Vector3 (40*Screen.width / 480, 272* Screen.height / 320, 0);
				RenderingEngine.rdrEngine.textCanvas[1].transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.75f * Screen.width / 480, RenderingEngine.parentScaleY * 0.75f*Screen.height/320, 1);
		}

		RenderIndicator ();
	}
	/// <summary>
	/// Draws the progress strip at the top left: a grey track, a red marker for each car ahead up
	/// to a count that depends on the mode, and a white player marker at the start. While the
	/// arrest counter is moving, it also draws a circular arrest gauge at (205, 180).
	/// </summary>
	public void RenderIndicator () {
		vertices [0].x = 10f;
		vertices [0].y = 304f;
		vertices [1].x = 10f+77;
		vertices [1].y = 304f;
		vertices [2].x = 10f;
		vertices [2].y = 305f;
		vertices [3].x = 10f+77;
		vertices [3].y = 305f;		
		RenderingEngine.rdrEngine.setMaterialPass(-1);
		GL.MultMatrix (matIdt);
		GL.Begin(GL.TRIANGLE_STRIP);
		renderColorObject.r = 96/255f;
		renderColorObject.g = 96f/255f;
		renderColorObject.b = 96f/255f;
		renderColorObject.a = 1f;
		GL.Color(renderColorObject);
		GL.Vertex3(vertices[0].x,vertices[0].y,0);
		GL.Vertex3(vertices[1].x,vertices[1].y,0);
		GL.Vertex3(vertices[2].x,vertices[2].y,0);
		GL.Vertex3(vertices[3].x,vertices[3].y,0);
		GL.End ();

		int i = 0;
		float distanceAhead;
		// Looks at the first 3 cars outside cruise mode and the first
		// Common.NUMBEROFCONVICTSINENDLESS cars in cruise mode, or fewer if the list is shorter.
		while (i < (Common.currentMode != MODE.CRUISE ? 3 : Common.NUMBEROFCONVICTSINENDLESS) && GameController.gameInstance.cars.Count > i)
		{
			// Distance ahead is the z gap × 0.002 in track units. Example: a car 20000 ahead gives
			// 40 and a marker at x 50 to 67. Cars more than 2500 behind (below -5) are skipped.
			distanceAhead = (GameController.gameInstance.cars[i].z - (GameController.gameInstance.position + GameController.gameInstance.playerZ)) * 0.002f;
			if(distanceAhead >= -5)
			{
				RenderingEngine.rdrEngine.setMaterialPass (13);

				renderColorObject.r = 1f;
				renderColorObject.g = 0f;
				renderColorObject.b = 0f;
				renderColorObject.a = 1f;

				// Capped at 60, so the 17-wide marker ends at x 87, the end of the 77-wide track.
				if (distanceAhead > 60)
					distanceAhead = 60;

				vertices [0].x = distanceAhead + 10f;
				vertices [0].y = 304f;
				vertices [1].x = distanceAhead + 10f + 17;
				vertices [1].y = 304f;
				vertices [2].x = distanceAhead + 10f;
				vertices [2].y = 304f + 8;
				vertices [3].x = distanceAhead + 10f + 17;
				vertices [3].y = 304f + 8;

				float x1 = 148f / 512f;
				float x2 = 279f / 512f;
				texCoords [0] = x1;
				texCoords [1] = 0f;
				texCoords [2] = x2;
				texCoords [3] = 0f;
				texCoords [4] = x1;
				texCoords [5] = 94f / 512f;
				texCoords [6] = x2;
				texCoords [7] = 94f / 512f;
			
				GL.MultMatrix(matIdt);
				GL.Begin(GL.TRIANGLE_STRIP);
				GL.Color(renderColorObject);
				GL.TexCoord2 (texCoords[0],texCoords[1]);
				GL.Vertex3 (vertices[0].x,vertices[0].y,0f);
				GL.TexCoord2 (texCoords[2],texCoords[3]);
				GL.Vertex3 (vertices[1].x,vertices[1].y,0f);
				GL.TexCoord2 (texCoords[4],texCoords[5]);
				GL.Vertex3 (vertices[2].x,vertices[2].y,0f);
				GL.TexCoord2 (texCoords[6],texCoords[7]);
				GL.Vertex3 (vertices[3].x,vertices[3].y,0f);
				GL.End ();
			}

			i++;
		}

		RenderingEngine.rdrEngine.setMaterialPass (13);
			renderColorObject.r = 1f;
			renderColorObject.g = 1f;
			renderColorObject.b = 1f;
			renderColorObject.a = 1f;

			// The player marker sits at the start of the track and is drawn after the cars, so it
			// lies on top of them.
			vertices [0].x = 10f;
			vertices [0].y = 304f;
			vertices [1].x = 10f + 17;
			vertices [1].y = 304f;
			vertices [2].x = 10f;
			vertices [2].y = 304f + 8;
			vertices [3].x = 10f + 17;
			vertices [3].y = 304f + 8;

			float xx1 = 2f/512f;
			float xx2 = 150f/512f;
			texCoords [0] = xx1;
			texCoords [1] = 0f;
			texCoords [2] = xx2;
			texCoords [3] = 0f;
			texCoords [4] = xx1;
			texCoords [5] = 94f/512f;
			texCoords [6] = xx2;
			texCoords [7] = 94f/512f;
			
		GL.MultMatrix(matIdt);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		GL.TexCoord2 (texCoords[0],texCoords[1]);
		GL.Vertex3 (vertices[0].x,vertices[0].y,0f);
		GL.TexCoord2 (texCoords[2],texCoords[3]);
		GL.Vertex3 (vertices[1].x,vertices[1].y,0f);
		GL.TexCoord2 (texCoords[4],texCoords[5]);
		GL.Vertex3 (vertices[2].x,vertices[2].y,0f);
		GL.TexCoord2 (texCoords[6],texCoords[7]);
		GL.Vertex3 (vertices[3].x,vertices[3].y,0f);
		GL.End ();

	// The gauge counter chases arrestingMaxValue + 600 in steps of 55, and the gauge is drawn
	// while the two differ. Once they are equal, the else branch resets the max to -600 and the
	// counter to 0. That makes them equal again, so the gauge stays hidden until arrestingMaxValue
	// is raised.
	if(GameController.gameInstance.arrestingMaxValue + 600 !=  GameController.gameInstance.arrestingCompleteCounter)
	{
		if(GameController.gameInstance.arrestingMaxValue + 600 < GameController.gameInstance.arrestingCompleteCounter)
		{
			// On the way down the counter may drop below the target by up to 54; the next call
			// then climbs back and clamps.
			GameController.gameInstance.arrestingCompleteCounter -= 55;
			if(GameController.gameInstance.arrestingCompleteCounter < 0)
				GameController.gameInstance.arrestingCompleteCounter = 0;
		}
		else
		{
			// On the way up the counter clamps at the target. Example: arrestingMaxValue 500 gives
			// a target of 1100, reached in 20 calls from 0.
			GameController.gameInstance.arrestingCompleteCounter += 55;
			if(GameController.gameInstance.arrestingMaxValue + 600 < GameController.gameInstance.arrestingCompleteCounter)
				GameController.gameInstance.arrestingCompleteCounter = GameController.gameInstance.arrestingMaxValue + 600;
		}

		float x = 205, y = 180, w = 70, h = 70;
		// part is the counter's share of 1100, capped at 1, and angle is the same share of a full
		// turn.
		float part = (GameController.gameInstance.arrestingCompleteCounter)/1100.0f;
		if(part > 1)
				part = 1;
		float angle = (part)*360;

		// Gauge background, 70 by 70 units.
		RenderingEngine.rdrEngine.setMaterialPass(21);
		xx1 = 0f;
		xx2 = 1f;
		texCoords [0] = xx1;
		texCoords [1] = 0;
		texCoords [2] = xx2;
		texCoords [3] = 0;
		texCoords [4] = xx1;
		texCoords [5] = 1f;
		texCoords [6] = xx2;
		texCoords [7] = 1f;
		vertices [0].x = x;
		vertices [0].y = y;
		vertices [1].x = w + x;
		vertices [1].y = y;
		vertices [2].x = x;
		vertices [2].y = h + y;
		vertices [3].x = w + x;
		vertices [3].y = h + y;

		GL.MultMatrix(matIdt);
		GL.Begin(GL.TRIANGLE_STRIP);
		renderColorObject.r = 1.0f;
		renderColorObject.g = 1.0f;
		renderColorObject.b = 1.0f;
		renderColorObject.a = 1.0f;
		GL.Color(renderColorObject);
		GL.TexCoord2 (texCoords[0],texCoords[1]);
		GL.Vertex3 (vertices[0].x,vertices[0].y,0);
		GL.TexCoord2 (texCoords[2],texCoords[3]);
		GL.Vertex3 (vertices[1].x,vertices[1].y,0);
		GL.TexCoord2 (texCoords[4],texCoords[5]);
		GL.Vertex3 (vertices[2].x,vertices[2].y,0);
		GL.TexCoord2 (texCoords[6],texCoords[7]);
		GL.Vertex3 (vertices[3].x,vertices[3].y,0);
		GL.End ();

		// The fill is a pie built in a unit square, scaled to 70 × 70 and moved to (205, 180),
		// with UVs equal to positions. It starts at the top centre (0.5, 1) and sweeps clockwise
		// around the square's edge, one 90 degree sector per edge, with triangles fanned from the
		// centre (0.5, 0.5).
		if(angle<45)
		{
			RenderingEngine.rdrEngine.setMaterialPass(22);
			xx1 = 0.5f;
			// Up to 45 degrees, the edge point runs along the top from x 0.5 to 1: part 0.0625
			// gives x 0.75.
			xx2 = 0.5f+(part)*4;
			texCoords [0] = xx1;
			texCoords [1] = 0f+0.5f;
			texCoords [2] = xx2;
			texCoords [3] = 0f+1;
			texCoords [4] = xx1;
			texCoords [5] = 0f+1;
			texCoords [6] = xx2;
			texCoords [7] = 0f+1;
			vertices [0].x = 0f+0.5f;
			vertices [0].y = 0f+0.5f;
			vertices [1].x = 0.5f+(part)*4;
			vertices [1].y = 0f+1;
			vertices [2].x = 0f+0.5f;
			vertices [2].y = 0f+1;
			vertices [3].x = 0.5f+(part)*4;
			vertices [3].y = 0f+1;

			vectorTranslate.x = x;
			vectorTranslate.y = y;
			vectorTranslate.z = 0;

			vectorScale.x = w;
			vectorScale.y = h;
			vectorScale.z = 1;

			Matrix4x4 m = Matrix4x4.TRS(vectorTranslate, Quaternion.identity, vectorScale);
			GL.MultMatrix(m);

			GL.Begin(GL.TRIANGLE_STRIP);
			renderColorObject.r = 1.0f;
			renderColorObject.g = 1.0f;
			renderColorObject.b = 1.0f;
			renderColorObject.a = 1.0f;
			GL.Color(renderColorObject);
			GL.TexCoord2 (texCoords[0],texCoords[1]);
			GL.Vertex3 (vertices[0].x,vertices[0].y,0);
			GL.TexCoord2 (texCoords[2],texCoords[3]);
			GL.Vertex3 (vertices[1].x,vertices[1].y,0);
			GL.TexCoord2 (texCoords[4],texCoords[5]);
			GL.Vertex3 (vertices[2].x,vertices[2].y,0);
			GL.TexCoord2 (texCoords[6],texCoords[7]);
			GL.Vertex3 (vertices[3].x,vertices[3].y,0);
			GL.End ();
		}
		else if(angle<135)
		{
			RenderingEngine.rdrEngine.setMaterialPass(22);
			xx1 = 0.5f;
			xx2 = 1f;
			texCoords [0] = xx1;
			texCoords [1] = 0f+0.5f;
			texCoords [2] = xx2;
			// From 45 to 135 degrees, the point runs down the right edge with y = 1 - (4 × part -
			// 0.5), from 1 at part 0.125 to 0 at 0.375.
			texCoords [3] = 1-(part*4-0.5f);
			texCoords [4] = xx1;
			texCoords [5] = 0f+1;
			texCoords [6] = xx2;
			texCoords [7] = 0f+1;
			vertices [0].x = 0.0f+0.5f;
			vertices [0].y = 0.0f+0.5f;
			vertices [1].x = 0.0f+1;
			vertices [1].y = 0f+(1-(part*4-0.5f));
			vertices [2].x = 0.0f+0.5f;
			vertices [2].y = 0.0f+1;
			vertices [3].x = 0.0f+1;
			vertices [3].y = 0.0f+1;

			vectorTranslate.x = x;
			vectorTranslate.y = y;
			vectorTranslate.z = 0;

			vectorScale.x = w;
			vectorScale.y = h;
			vectorScale.z = 1;

			Matrix4x4 m = Matrix4x4.TRS(vectorTranslate, Quaternion.identity, vectorScale);
			GL.MultMatrix(m);

			GL.Begin(GL.TRIANGLE_STRIP);
			renderColorObject.r = 1.0f;
			renderColorObject.g = 1.0f;
			renderColorObject.b = 1.0f;
			renderColorObject.a = 1.0f;
			GL.Color(renderColorObject);
			GL.TexCoord2 (texCoords[0],texCoords[1]);
			GL.Vertex3 (vertices[0].x,vertices[0].y,0);
			GL.TexCoord2 (texCoords[2],texCoords[3]);
			GL.Vertex3 (vertices[1].x,vertices[1].y,0);
			GL.TexCoord2 (texCoords[4],texCoords[5]);
			GL.Vertex3 (vertices[2].x,vertices[2].y,0);
			GL.TexCoord2 (texCoords[6],texCoords[7]);
			GL.Vertex3 (vertices[3].x,vertices[3].y,0);
			GL.End ();
		}
		else if(angle<225)
		{
			// At 135 degrees and over, two triangles first fill the whole right half, and edge
			// triangles are then added for the part swept past it.
			RenderingEngine.rdrEngine.setMaterialPass(22);
			xx1 = 0.5f;
			xx2 = 1f;
			texCoords [0] = xx1;
			texCoords [1] = 0f+0.5f;
			texCoords [2] = xx2;
			texCoords [3] = 0f+0;
			texCoords [4] = xx1;
			texCoords [5] = 0f+1;
			texCoords [6] = xx2;
			texCoords [7] = 0f+1;
			vertices [0].x = 0f+0.5f;
			vertices [0].y = 0f+0.5f;
			vertices [1].x = 0 + 1;
			vertices [1].y = 0 + 0f;
			vertices [2].x = 0 + 0.5f;
			vertices [2].y = 0 + 1;
			vertices [3].x = 0 + 1;
			vertices [3].y = 0 + 1;

			vectorTranslate.x = x;
			vectorTranslate.y = y;
			vectorTranslate.z = 0;

			vectorScale.x = w;
			vectorScale.y = h;
			vectorScale.z = 1;

			Matrix4x4 m = Matrix4x4.TRS(vectorTranslate, Quaternion.identity, vectorScale);
			GL.MultMatrix(m);

			GL.Begin(GL.TRIANGLE_STRIP);
			renderColorObject.r = 1.0f;
			renderColorObject.g = 1.0f;
			renderColorObject.b = 1.0f;
			renderColorObject.a = 1.0f;
			GL.Color(renderColorObject);
			GL.TexCoord2 (texCoords[0],texCoords[1]);
			GL.Vertex3 (vertices[0].x,vertices[0].y,0);
			GL.TexCoord2 (texCoords[2],texCoords[3]);
			GL.Vertex3 (vertices[1].x,vertices[1].y,0);
			GL.TexCoord2 (texCoords[4],texCoords[5]);
			GL.Vertex3 (vertices[2].x,vertices[2].y,0);
			GL.TexCoord2 (texCoords[6],texCoords[7]);
			GL.Vertex3 (vertices[3].x,vertices[3].y,0);
			GL.End ();

				RenderingEngine.rdrEngine.setMaterialPass(22);
				texCoords [0] = 1f;
				texCoords [1] = 0f;
				texCoords [2] = 0.5f;
				texCoords [3] = 0.5f;
				// Along the bottom edge, x = 2.5 - 4 × part, from 1 at part 0.375 to 0 at 0.625.
				texCoords [4] = 1-(part*4-1.5f);
				texCoords [5] = 0f;
				vertices [0].x = 1f;
				vertices [0].y = 0f;
				vertices [1].x = 0f + 0.5f;
				vertices [1].y = 0f + 0.5f;
				vertices [2].x = 1-(part*4-1.5f);
				vertices [2].y = 0;

				vectorTranslate.x = x;
				vectorTranslate.y = y;
				vectorTranslate.z = 0;

				vectorScale.x = w;
				vectorScale.y = h;
				vectorScale.z = 1;

				Matrix4x4 m1 = Matrix4x4.TRS(vectorTranslate, Quaternion.identity, vectorScale);
				GL.MultMatrix(m1);

				GL.Begin(GL.TRIANGLE_STRIP);
				renderColorObject.r = 1.0f;
				renderColorObject.g = 1.0f;
				renderColorObject.b = 1.0f;
				renderColorObject.a = 1.0f;
				GL.Color(renderColorObject);
				GL.TexCoord2 (texCoords[0],texCoords[1]);
				GL.Vertex3 (vertices[0].x,vertices[0].y,0);
				GL.TexCoord2 (texCoords[2],texCoords[3]);
				GL.Vertex3 (vertices[1].x,vertices[1].y,0);
				GL.TexCoord2 (texCoords[4],texCoords[5]);
				GL.Vertex3 (vertices[2].x,vertices[2].y,0);
				GL.End ();
		}
		else if(angle<315)
		{
			RenderingEngine.rdrEngine.setMaterialPass(22);
			xx1 = 0.5f;
			xx2 = 1f;
			texCoords [0] = xx1;
			texCoords [1] = 0f+0.5f;
			texCoords [2] = xx2;
			texCoords [3] = 0f+0;
			texCoords [4] = xx1;
			texCoords [5] = 0f+1;
			texCoords [6] = xx2;
			texCoords [7] = 0f+1;
			vertices [0].x = 0f+0.5f;
			vertices [0].y = 0f+0.5f;
			vertices [1].x = 0 + 1;
			vertices [1].y = 0 + 0f;
			vertices [2].x = 0 + 0.5f;
			vertices [2].y = 0 + 1;
			vertices [3].x = 0 + 1;
			vertices [3].y = 0 + 1;

			vectorTranslate.x = x;
			vectorTranslate.y = y;
			vectorTranslate.z = 0;

			vectorScale.x = w;
			vectorScale.y = h;
			vectorScale.z = 1;

			Matrix4x4 m = Matrix4x4.TRS(vectorTranslate, Quaternion.identity, vectorScale);
			GL.MultMatrix(m);

			GL.Begin(GL.TRIANGLE_STRIP);
			renderColorObject.r = 1.0f;
			renderColorObject.g = 1.0f;
			renderColorObject.b = 1.0f;
			renderColorObject.a = 1.0f;
			GL.Color(renderColorObject);
			GL.TexCoord2 (texCoords[0],texCoords[1]);
			GL.Vertex3 (vertices[0].x,vertices[0].y,0);
			GL.TexCoord2 (texCoords[2],texCoords[3]);
			GL.Vertex3 (vertices[1].x,vertices[1].y,0);
			GL.TexCoord2 (texCoords[4],texCoords[5]);
			GL.Vertex3 (vertices[2].x,vertices[2].y,0);
			GL.TexCoord2 (texCoords[6],texCoords[7]);
			GL.Vertex3 (vertices[3].x,vertices[3].y,0);
			GL.End ();

				RenderingEngine.rdrEngine.setMaterialPass(22);
				// Once the sweep has passed the bottom edge, the whole bottom triangle is filled.
				texCoords [0] = 1f;
				texCoords [1] = 0f;
				texCoords [2] = 0.5f;
				texCoords [3] = 0.5f;
				texCoords [4] = 0f;
				texCoords [5] = 0f;
				vertices [0].x = 1f;
				vertices [0].y = 0f;
				vertices [1].x = 0f + 0.5f;
				vertices [1].y = 0f + 0.5f;
				vertices [2].x = 0f;
				vertices [2].y = 0f;

				vectorTranslate.x = x;
				vectorTranslate.y = y;
				vectorTranslate.z = 0;

				vectorScale.x = w;
				vectorScale.y = h;
				vectorScale.z = 1;

				Matrix4x4 m1 = Matrix4x4.TRS(vectorTranslate, Quaternion.identity, vectorScale);
				GL.MultMatrix(m1);

				GL.Begin(GL.TRIANGLE_STRIP);
				renderColorObject.r = 1.0f;
				renderColorObject.g = 1.0f;
				renderColorObject.b = 1.0f;
				renderColorObject.a = 1.0f;
				GL.Color(renderColorObject);
				GL.TexCoord2 (texCoords[0],texCoords[1]);
				GL.Vertex3 (vertices[0].x,vertices[0].y,0);
				GL.TexCoord2 (texCoords[2],texCoords[3]);
				GL.Vertex3 (vertices[1].x,vertices[1].y,0);
				GL.TexCoord2 (texCoords[4],texCoords[5]);
				GL.Vertex3 (vertices[2].x,vertices[2].y,0);
				GL.End ();

				RenderingEngine.rdrEngine.setMaterialPass(22);
				texCoords [0] = 0f;
				texCoords [1] = 0f;
				texCoords [2] = 0.5f;
				texCoords [3] = 0.5f;
				texCoords [4] = 0f;
				// Along the left edge, y = 4 × part - 2.5, from 0 at part 0.625 to 1 at 0.875.
				texCoords [5] = 0f+(part*4-2.5f);
				vertices [0].x = 0f;
				vertices [0].y = 0f;
				vertices [1].x = 0f + 0.5f;
				vertices [1].y = 0f + 0.5f;
				vertices [2].x = 0f;
				vertices [2].y = 0f+(part*4-2.5f);

				vectorTranslate.x = x;
				vectorTranslate.y = y;
				vectorTranslate.z = 0;

				vectorScale.x = w;
				vectorScale.y = h;
				vectorScale.z = 1;

				Matrix4x4 m11 = Matrix4x4.TRS(vectorTranslate, Quaternion.identity, vectorScale);
				GL.MultMatrix(m11);

				GL.Begin(GL.TRIANGLE_STRIP);
				renderColorObject.r = 1.0f;
				renderColorObject.g = 1.0f;
				renderColorObject.b = 1.0f;
				renderColorObject.a = 1.0f;
				GL.Color(renderColorObject);
				GL.TexCoord2 (texCoords[0],texCoords[1]);
				GL.Vertex3 (vertices[0].x,vertices[0].y,0);
				GL.TexCoord2 (texCoords[2],texCoords[3]);
				GL.Vertex3 (vertices[1].x,vertices[1].y,0);
				GL.TexCoord2 (texCoords[4],texCoords[5]);
				GL.Vertex3 (vertices[2].x,vertices[2].y,0);
				GL.End ();
		}
		else
		{
			RenderingEngine.rdrEngine.setMaterialPass(22);
			xx1 = 0.5f;
			xx2 = 1f;
			texCoords [0] = xx1;
			texCoords [1] = 0f+0.5f;
			texCoords [2] = xx2;
			texCoords [3] = 0f+0;
			texCoords [4] = xx1;
			texCoords [5] = 0f+1;
			texCoords [6] = xx2;
			texCoords [7] = 0f+1;
			vertices [0].x = 0f+0.5f;
			vertices [0].y = 0f+0.5f;
			vertices [1].x = 0 + 1;
			vertices [1].y = 0 + 0f;
			vertices [2].x = 0 + 0.5f;
			vertices [2].y = 0 + 1;
			vertices [3].x = 0 + 1;
			vertices [3].y = 0 + 1;

			vectorTranslate.x = x;
			vectorTranslate.y = y;
			vectorTranslate.z = 0;

			vectorScale.x = w;
			vectorScale.y = h;
			vectorScale.z = 1;

			Matrix4x4 m = Matrix4x4.TRS(vectorTranslate, Quaternion.identity, vectorScale);
			GL.MultMatrix(m);

			GL.Begin(GL.TRIANGLE_STRIP);
			renderColorObject.r = 1.0f;
			renderColorObject.g = 1.0f;
			renderColorObject.b = 1.0f;
			renderColorObject.a = 1.0f;
			GL.Color(renderColorObject);
			GL.TexCoord2 (texCoords[0],texCoords[1]);
			GL.Vertex3 (vertices[0].x,vertices[0].y,0);
			GL.TexCoord2 (texCoords[2],texCoords[3]);
			GL.Vertex3 (vertices[1].x,vertices[1].y,0);
			GL.TexCoord2 (texCoords[4],texCoords[5]);
			GL.Vertex3 (vertices[2].x,vertices[2].y,0);
			GL.TexCoord2 (texCoords[6],texCoords[7]);
			GL.Vertex3 (vertices[3].x,vertices[3].y,0);
			GL.End ();

				RenderingEngine.rdrEngine.setMaterialPass(22);
				texCoords [0] = 1f;
				texCoords [1] = 0f;
				texCoords [2] = 0.5f;
				texCoords [3] = 0.5f;
				texCoords [4] = 0f;
				texCoords [5] = 0f;
				vertices [0].x = 1f;
				vertices [0].y = 0f;
				vertices [1].x = 0f + 0.5f;
				vertices [1].y = 0f + 0.5f;
				vertices [2].x = 0f;
				vertices [2].y = 0f;

				vectorTranslate.x = x;
				vectorTranslate.y = y;
				vectorTranslate.z = 0;

				vectorScale.x = w;
				vectorScale.y = h;
				vectorScale.z = 1;

				Matrix4x4 m1 = Matrix4x4.TRS(vectorTranslate, Quaternion.identity, vectorScale);
				GL.MultMatrix(m1);

				GL.Begin(GL.TRIANGLE_STRIP);
				renderColorObject.r = 1.0f;
				renderColorObject.g = 1.0f;
				renderColorObject.b = 1.0f;
				renderColorObject.a = 1.0f;
				GL.Color(renderColorObject);
				GL.TexCoord2 (texCoords[0],texCoords[1]);
				GL.Vertex3 (vertices[0].x,vertices[0].y,0);
				GL.TexCoord2 (texCoords[2],texCoords[3]);
				GL.Vertex3 (vertices[1].x,vertices[1].y,0);
				GL.TexCoord2 (texCoords[4],texCoords[5]);
				GL.Vertex3 (vertices[2].x,vertices[2].y,0);
				GL.End ();

					RenderingEngine.rdrEngine.setMaterialPass(22);
					texCoords [0] = 0f;
					texCoords [1] = 0f;
					texCoords [2] = 0.5f;
					texCoords [3] = 0.5f;
					texCoords [4] = 0f;
					texCoords [5] = 1f;
					vertices [0].x = 0f;
					vertices [0].y = 0f;
					vertices [1].x = 0f + 0.5f;
					vertices [1].y = 0f + 0.5f;
					vertices [2].x = 0f;
					vertices [2].y = 1f;

					vectorTranslate.x = x;
					vectorTranslate.y = y;
					vectorTranslate.z = 0;

					vectorScale.x = w;
					vectorScale.y = h;
					vectorScale.z = 1;

					Matrix4x4 m11 = Matrix4x4.TRS(vectorTranslate, Quaternion.identity, vectorScale);
					GL.MultMatrix(m11);

					GL.Begin(GL.TRIANGLE_STRIP);
					renderColorObject.r = 1.0f;
					renderColorObject.g = 1.0f;
					renderColorObject.b = 1.0f;
					renderColorObject.a = 1.0f;
					GL.Color(renderColorObject);
					GL.TexCoord2 (texCoords[0],texCoords[1]);
					GL.Vertex3 (vertices[0].x,vertices[0].y,0);
					GL.TexCoord2 (texCoords[2],texCoords[3]);
					GL.Vertex3 (vertices[1].x,vertices[1].y,0);
					GL.TexCoord2 (texCoords[4],texCoords[5]);
					GL.Vertex3 (vertices[2].x,vertices[2].y,0);
					GL.End ();

						RenderingEngine.rdrEngine.setMaterialPass(22);
						texCoords [0] = 0f;
						texCoords [1] = 1f;
						texCoords [2] = 0.5f;
						texCoords [3] = 0.5f;
						// Along the top edge back toward the start, x = 4 × part - 3.5, from 0 at
						// part 0.875 to 0.5 at part 1.
						texCoords [4] = part*4-3.5f;
						texCoords [5] = 1f;
						vertices [0].x = 0f;
						vertices [0].y = 1f;
						vertices [1].x = 0f + 0.5f;
						vertices [1].y = 0f + 0.5f;
						vertices [2].x = part*4-3.5f;
						vertices [2].y = 1f;

						vectorTranslate.x = x;
						vectorTranslate.y = y;
						vectorTranslate.z = 0;

						vectorScale.x = w;
						vectorScale.y = h;
						vectorScale.z = 1;

						Matrix4x4 m111 = Matrix4x4.TRS(vectorTranslate, Quaternion.identity, vectorScale);
						GL.MultMatrix(m111);

						GL.Begin(GL.TRIANGLE_STRIP);
						renderColorObject.r = 1.0f;
						renderColorObject.g = 1.0f;
						renderColorObject.b = 1.0f;
						renderColorObject.a = 1.0f;
						GL.Color(renderColorObject);
						GL.TexCoord2 (texCoords[0],texCoords[1]);
						GL.Vertex3 (vertices[0].x,vertices[0].y,0);
						GL.TexCoord2 (texCoords[2],texCoords[3]);
						GL.Vertex3 (vertices[1].x,vertices[1].y,0);
						GL.TexCoord2 (texCoords[4],texCoords[5]);
						GL.Vertex3 (vertices[2].x,vertices[2].y,0);
						GL.End ();
			}

	}
	else
	{
		GameController.gameInstance.arrestingMaxValue = -600;
		GameController.gameInstance.arrestingCompleteCounter = 0;
	}
	}

	/// <summary>
	/// Projected rumble width, truncated: half-width divided by max(6, 2 × lanes). Example: 150
	/// with 4 lanes gives (int)(150/8) = 18.
	/// </summary>
	private int rumbleWidth (float projectedRoadWidth, int lanes) {
		return (int)(projectedRoadWidth/System.Math.Max (6,  2*lanes));
	}

	/// <summary>
	/// Projected lane-marker width, truncated: width divided by max(32, 8 × lanes). Example: 480
	/// with 5 lanes gives (int)(480/40) = 12.
	/// </summary>
	private int laneMarkerWidth (float projectedRoadWidth, int lanes) {
		return (int)(projectedRoadWidth/System.Math.Max (32, 8*lanes));
	}
	/// <summary>
	/// Draws the spinning coin icon on the HUD at (40, 137), 30 by 30 units at 80% alpha. It uses
	/// the same 15-frame table as spriteCoinObjects, driven by GameController.coinRotatedCounter.
	/// </summary>
	public void renderConsumedCoin() {
		bool flipImage = false;
		float pos=0;
		float pos2=0;
		// Two counts per frame, wrapping every 30 counts: counter 17 gives frame 8, the first
		// mirrored one.
		var coinFrame = (GameController.coinRotatedCounter/2)%15;
		switch(coinFrame) {
		case 0:
			pos=0;
			pos2=64;
			break;
		case 1:
			pos=64;
			pos2=128;
			break;								
		case 2:
			pos=128;
			pos2=192;
			break;								
		case 3:
			pos=192;
			pos2=256;
			break;														
		case 4:
			pos=256;
			pos2=320;
			break;								
		case 5:
			pos=320;
			pos2=386;
			break;								
		case 6:
			pos=386;
			pos2=452;
			break;								
		case 7:
			pos=452;
			pos2=512;
			break;	
		case 8:
			pos=386;
			pos2=452;
			flipImage = true;
			break;								
		case 9:
			pos=320;
			pos2=386;
			flipImage = true;
			break;								
		case 10:
			pos=256;
			pos2=320;
			flipImage = true;
			break;								
		case 11:
			pos=192;
			pos2=256;
			flipImage = true;
			break;								
		case 12:
			pos=128;
			pos2=192;
			flipImage = true;
			break;								
		case 13:
			pos=64;
			pos2=128;
			flipImage = true;
			break;
		case 14:
			pos=0;
			pos2=64;
			flipImage = true;
			break;
		}

		RenderingEngine.rdrEngine.setMaterialPass(6);
		vertices [0].x = -15f;
		vertices [0].y = -15f;
		vertices [1].x = 15f;
		vertices [1].y = -15f;
		vertices [2].x = -15f;
		vertices [2].y = 15f;
		vertices [3].x = 15f;
		vertices [3].y = 15f;	

		float txtw = 512f;

		float sourceX = pos ;
		// pos2 is the right u edge, not a width.
		float sourceW = pos2 ;
		
		texCoords [0] = 0f + sourceX / txtw;
		texCoords [1] = 0f;
		texCoords [2] = 0f + sourceW / txtw;
		texCoords [3] = 0f;
		texCoords [4] = 0f + sourceX / txtw;
		texCoords [5] = 1f;
		texCoords [6] = 0f + sourceW / txtw;
		texCoords [7] = 1f;		
		vectorRotate.x = 0f;
		vectorRotate.y = flipImage ? 180 : 0;
		vectorRotate.z = 0f;

		vectorTranslate.x = 40f;
		vectorTranslate.y = 137f;
		vectorTranslate.z = 0;

		vectorScale.x = 1f;
		vectorScale.y = 1f;
		vectorScale.z = 1;

		rotation.eulerAngles = vectorRotate;
		Matrix4x4 m = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);

		GL.MultMatrix (m);
		GL.Begin(GL.TRIANGLE_STRIP);
		renderColorObject.r = 1.0f;
		renderColorObject.g = 1.0f;
		renderColorObject.b = 1.0f;
		renderColorObject.a = 0.8f;
		GL.Color(renderColorObject);
		GL.TexCoord2 (texCoords[0],texCoords[1]);
		GL.Vertex3 (vertices[0].x,vertices[0].y,0f);
		GL.TexCoord2 (texCoords[2],texCoords[3]);
		GL.Vertex3 (vertices[1].x,vertices[1].y,0f);
		GL.TexCoord2(texCoords[4],texCoords[5]);
		GL.Vertex3 (vertices[2].x,vertices[2].y,0f);
		GL.TexCoord2(texCoords[6],texCoords[7]);
		GL.Vertex3 (vertices[3].x,vertices[3].y,0f);
		GL.End ();
	}

	/// <summary>
	/// Draws tutorial stages 0 to 4: an image from pass 17, a white frame made of four thin
	/// rectangles, and instruction text in canvases 10 to 13, with wording that depends on
	/// isMobile. Stage 3 also animates a coin; any other stage draws nothing.
	/// </summary>
	public void renderTut (int stage) {
		switch (stage) {
			// Stage 0 shows the bottom-left quarter of the image (UVs 0 to 0.25) at x 180 to 300,
			// y 120 to 220.
			case 0:
				RenderingEngine.rdrEngine.setMaterialPass(17);
			texCoords [0] = 0;
			texCoords [1] = 0;
			texCoords [2] = 0.25f;
			texCoords [3] = 0;
			texCoords [4] = 0;
			texCoords [5] = 0.25f;
			texCoords [6] = 0.25f;
			texCoords [7] = 0.25f;
			vertices [0].x = 180;
				vertices [0].y = 220 - 100;
			vertices [1].x = 300;
				vertices [1].y = 220 - 100;
			vertices [2].x = 180;
				vertices [2].y = 220;
			vertices [3].x = 300;
				vertices [3].y = 220;
			GL.MultMatrix (matIdt);
			GL.Begin(GL.TRIANGLE_STRIP);
			GL.Color(Color.white);
			GL.TexCoord2 (texCoords[0],texCoords[1]);
			GL.Vertex3 (vertices[0].x,vertices[0].y,0f);
			GL.TexCoord2 (texCoords[2],texCoords[3]);
			GL.Vertex3 (vertices[1].x,vertices[1].y,0f);
			GL.TexCoord2 (texCoords[4],texCoords[5]);
			GL.Vertex3 (vertices[2].x,vertices[2].y,0f);
			GL.TexCoord2 (texCoords[6],texCoords[7]);
			GL.Vertex3 (vertices[3].x,vertices[3].y,0f);
			GL.End ();

			// Each bar is the square -1..1 scaled by its TRS: scale (60, 1) at x 240 gives a bar
			// from 180 to 300, two units thick, so the four bars outline the image.
			RenderingEngine.rdrEngine.setMaterialPass(-1);
			Matrix4x4 m = Matrix4x4.TRS(new Vector3(240f, 220f, 0), Quaternion.identity, new Vector3(60, 1, 1));
			GL.MultMatrix (m);
			GL.Begin(GL.TRIANGLE_STRIP);
			GL.Color(Color.white);
			GL.Vertex3(-1,-1,0);
			GL.Vertex3(1,-1,0);
			GL.Vertex3(-1,1,0);
			GL.Vertex3(1,1,0);
			GL.End ();

			m = Matrix4x4.TRS(new Vector3(240f, 120f, 0), Quaternion.identity, new Vector3(60, 1, 1));
			GL.MultMatrix (m);
			GL.Begin(GL.TRIANGLE_STRIP);
			GL.Vertex3(-1,-1,0);
			GL.Vertex3(1,-1,0);
			GL.Vertex3(-1,1,0);
			GL.Vertex3(1,1,0);
			GL.End ();

			m = Matrix4x4.TRS(new Vector3(300f, 170f, 0), Quaternion.identity, new Vector3(1, 51, 1));
			GL.MultMatrix (m);
			GL.Begin(GL.TRIANGLE_STRIP);
			GL.Vertex3(-1,-1,0);
			GL.Vertex3(1,-1,0);
			GL.Vertex3(-1,1,0);
			GL.Vertex3(1,1,0);
			GL.End ();

			m = Matrix4x4.TRS(new Vector3(180f, 170f, 0), Quaternion.identity, new Vector3(1, 51, 1));
			GL.MultMatrix (m);
			GL.Begin(GL.TRIANGLE_STRIP);
			GL.Vertex3(-1,-1,0);
			GL.Vertex3(1,-1,0);
			GL.Vertex3(-1,1,0);
			GL.Vertex3(1,1,0);
			GL.End ();

			if (isMobile) {
				RenderingEngine.rdrEngine.setMaterialPass(13);
					float x1 = 158f/256f;
					float x2 = (228f)/256f;
				vertices [0].x = (-40);
				vertices [0].y = -10;
				vertices [1].x = 0;
				vertices [1].y = -10;
				vertices [2].x = -40;
				vertices [2].y = 10;
				vertices [3].x = 0;
				vertices [3].y = 10;

				float angle1 = -90;
				// Rocks the tilt icon every 3 tutorialCounter counts over a 4-step cycle: -105,
				// -90, -75 and -90 degrees.
				var rockStep = (GameController.gameInstance.tutorialCounter / 3) % 4;
					switch (rockStep) {
					case 0:
						angle1 += -15;
						break;
					case 1:
					case 3:
						angle1 += 0;
						break;
					case 2:
						angle1 += 15;
						break;
					}

				texCoords [0] = x1;
				texCoords [1] = 0;
				texCoords [2] = x2;
				texCoords [3] = 0;
				texCoords [4] = x1;
				texCoords [5] = 80f/256f;
				texCoords [6] = x2;
				texCoords [7] = 80f/256f;

				// The icon pivots at its right end, because its quad spans x -40 to 0.
				rotation.eulerAngles = new Vector3(0,0,angle1);
				Matrix4x4 m11 = Matrix4x4.TRS(new Vector3(240f, 100.0f + 60.0f, 0), rotation, new Vector3(1, 1, 1));

				GL.MultMatrix (m11);
				GL.Begin(GL.TRIANGLE_STRIP);
				GL.Color(Color.white);
				GL.TexCoord2 (texCoords[0],texCoords[1]);
				GL.Vertex3 (vertices[0].x,vertices[0].y,0f);
				GL.TexCoord2 (texCoords[2],texCoords[3]);
				GL.Vertex3 (vertices[1].x,vertices[1].y,0f);
				GL.TexCoord2 (texCoords[4],texCoords[5]);
				GL.Vertex3 (vertices[2].x,vertices[2].y,0f);
				GL.TexCoord2 (texCoords[6],texCoords[7]);
				GL.Vertex3 (vertices[3].x,vertices[3].y,0f);
				GL.End ();

				RenderingEngine.rdrEngine.textCanvas[10].text = "Tilt to steer";
				RenderingEngine.rdrEngine.textCanvas[10].transform.position = new Vector3 (188*Screen.width / 480, 135* Screen.height / 320, 0);
				RenderingEngine.rdrEngine.textCanvas[10].transform.localScale = new Vector3(RenderingEngine.parentScaleX *0.7f* Screen.width / 480f, RenderingEngine.parentScaleY *0.7f* Screen.height / 320f, 1);
			} else {
				RenderingEngine.rdrEngine.textCanvas[11].text = "Use arrow keys";
				RenderingEngine.rdrEngine.textCanvas[11].transform.position = new Vector3 (188*Screen.width / 480, 185* Screen.height / 320, 0);
				RenderingEngine.rdrEngine.textCanvas[11].transform.localScale = new Vector3(RenderingEngine.parentScaleX *0.6f* Screen.width / 480f, RenderingEngine.parentScaleY *0.6f* Screen.height / 320f, 1);

				RenderingEngine.rdrEngine.textCanvas[12].text = "Or";
				RenderingEngine.rdrEngine.textCanvas[12].transform.position = new Vector3 (230*Screen.width / 480, 160* Screen.height / 320, 0);
				RenderingEngine.rdrEngine.textCanvas[12].transform.localScale = new Vector3(RenderingEngine.parentScaleX *0.7f* Screen.width / 480f, RenderingEngine.parentScaleY *0.7f* Screen.height / 320f, 1);

				RenderingEngine.rdrEngine.textCanvas[10].text = "Tilt to steer";
				RenderingEngine.rdrEngine.textCanvas[10].transform.position = new Vector3 (193*Screen.width / 480, 135* Screen.height / 320, 0);
				RenderingEngine.rdrEngine.textCanvas[10].transform.localScale = new Vector3(RenderingEngine.parentScaleX *0.7f* Screen.width / 480f, RenderingEngine.parentScaleY *0.7f* Screen.height / 320f, 1);
			}
			break;
		// Stage 1 stretches the full image over x 0 to 998 and y -140 to 320, so much of it lies
		// past the right screen edge. The frame's verticals are at x 390 and 479, and its
		// horizontal bars at y 40 and 140 run on to x 608.
		case 1:
			RenderingEngine.rdrEngine.setMaterialPass(17);
			texCoords [0] = 0;
			texCoords [1] = 0;
			texCoords [2] = 1f;
			texCoords [3] = 0;
			texCoords [4] = 0;
			texCoords [5] = 1f;
			texCoords [6] = 1f;
			texCoords [7] = 1f;
			vertices [0].x = 0;
			vertices [0].y = -140;
			vertices [1].x = 998;
			vertices [1].y = -140;
			vertices [2].x = 0;
			vertices [2].y = 320;
			vertices [3].x = 998;
			vertices [3].y = 320;
			GL.MultMatrix (matIdt);
			GL.Begin(GL.TRIANGLE_STRIP);
			GL.Color(Color.white);
			GL.TexCoord2 (texCoords[0],texCoords[1]);
			GL.Vertex3 (vertices[0].x,vertices[0].y,0f);
			GL.TexCoord2 (texCoords[2],texCoords[3]);
			GL.Vertex3 (vertices[1].x,vertices[1].y,0f);
			GL.TexCoord2 (texCoords[4],texCoords[5]);
			GL.Vertex3 (vertices[2].x,vertices[2].y,0f);
			GL.TexCoord2 (texCoords[6],texCoords[7]);
			GL.Vertex3 (vertices[3].x,vertices[3].y,0f);
			GL.End ();

			RenderingEngine.rdrEngine.setMaterialPass(-1);
			Matrix4x4 m1 = Matrix4x4.TRS(new Vector3(499f, 40.0f, 0), Quaternion.identity, new Vector3(109, 1, 1));
			GL.MultMatrix (m1);
			GL.Begin(GL.TRIANGLE_STRIP);
			GL.Color(Color.white);
			GL.Vertex3(-1,-1,0);
			GL.Vertex3(1,-1,0);
			GL.Vertex3(-1,1,0);
			GL.Vertex3(1,1,0);
			GL.End ();

			m1 = Matrix4x4.TRS(new Vector3(499f, 140.0f, 0), Quaternion.identity, new Vector3(109, 1, 1));
			GL.MultMatrix (m1);
			GL.Begin(GL.TRIANGLE_STRIP);
			GL.Vertex3(-1,-1,0);
			GL.Vertex3(1,-1,0);
			GL.Vertex3(-1,1,0);
			GL.Vertex3(1,1,0);
			GL.End ();

			m1 = Matrix4x4.TRS(new Vector3(390f, 90.0f, 0), Quaternion.identity, new Vector3(1, 51, 1));
			GL.MultMatrix (m1);
			GL.Begin(GL.TRIANGLE_STRIP);
			GL.Vertex3(-1,-1,0);
			GL.Vertex3(1,-1,0);
			GL.Vertex3(-1,1,0);
			GL.Vertex3(1,1,0);
			GL.End ();

			m1 = Matrix4x4.TRS(new Vector3(479f, 90.0f, 0), Quaternion.identity, new Vector3(1, 51, 1));
			GL.MultMatrix (m1);
			GL.Begin(GL.TRIANGLE_STRIP);
			GL.Vertex3(-1,-1,0);
			GL.Vertex3(1,-1,0);
			GL.Vertex3(-1,1,0);
			GL.Vertex3(1,1,0);
			GL.End ();

			RenderingEngine.rdrEngine.textCanvas[10].text = "Press Gas pedal";
			RenderingEngine.rdrEngine.textCanvas[10].transform.position = new Vector3 (220*Screen.width / 480, 100* Screen.height / 320, 0);
			RenderingEngine.rdrEngine.textCanvas[10].transform.localScale = new Vector3(RenderingEngine.parentScaleX *0.7f* Screen.width / 480f, RenderingEngine.parentScaleY *0.7f* Screen.height / 320f, 1);
			if (!isMobile) {
				RenderingEngine.rdrEngine.textCanvas[12].text = "or use Up Arrow";
				RenderingEngine.rdrEngine.textCanvas[12].transform.position = new Vector3 (220*Screen.width / 480, 75* Screen.height / 320, 0);
				RenderingEngine.rdrEngine.textCanvas[12].transform.localScale = new Vector3(RenderingEngine.parentScaleX *0.7f* Screen.width / 480f, RenderingEngine.parentScaleY *0.7f* Screen.height / 320f, 1);

				RenderingEngine.rdrEngine.textCanvas[11].text = "to accelerate.";
				RenderingEngine.rdrEngine.textCanvas[11].transform.position = new Vector3 (235*Screen.width / 480, 50* Screen.height / 320, 0);
				RenderingEngine.rdrEngine.textCanvas[11].transform.localScale = new Vector3(RenderingEngine.parentScaleX *0.7f* Screen.width / 480f, RenderingEngine.parentScaleY *0.7f* Screen.height / 320f, 1);
			} else {
				RenderingEngine.rdrEngine.textCanvas[11].text = "to accelerate.";
				RenderingEngine.rdrEngine.textCanvas[11].transform.position = new Vector3 (235*Screen.width / 480, 75* Screen.height / 320, 0);
				RenderingEngine.rdrEngine.textCanvas[11].transform.localScale = new Vector3(RenderingEngine.parentScaleX *0.7f* Screen.width / 480f, RenderingEngine.parentScaleY *0.7f* Screen.height / 320f, 1);
			}
			break;
		// Stage 2 uses the same layout as stage 1, with the image raised 80 units and the frame at
		// y 120 to 220.
		case 2:
			RenderingEngine.rdrEngine.setMaterialPass(17);
			texCoords [0] = 0;
			texCoords [1] = 0;
			texCoords [2] = 1f;
			texCoords [3] = 0;
			texCoords [4] = 0;
			texCoords [5] = 1f;
			texCoords [6] = 1f;
			texCoords [7] = 1f;
			vertices [0].x = 0;
				vertices [0].y = -60;
			vertices [1].x = 998;
				vertices [1].y = -60;
			vertices [2].x = 0;
				vertices [2].y = 400;
			vertices [3].x = 998;
				vertices [3].y = 400;
			// m1 was declared in case 1. All switch sections share one scope, so this case assigns
			// it before use.
			m1 = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));

			GL.MultMatrix (m1);
			GL.Begin(GL.TRIANGLE_STRIP);
			GL.Color(Color.white);
			GL.TexCoord2 (texCoords[0],texCoords[1]);
			GL.Vertex3 (vertices[0].x,vertices[0].y,0f);
			GL.TexCoord2 (texCoords[2],texCoords[3]);
			GL.Vertex3 (vertices[1].x,vertices[1].y,0f);
			GL.TexCoord2 (texCoords[4],texCoords[5]);
			GL.Vertex3 (vertices[2].x,vertices[2].y,0f);
			GL.TexCoord2 (texCoords[6],texCoords[7]);
			GL.Vertex3 (vertices[3].x,vertices[3].y,0f);
			GL.End ();

			RenderingEngine.rdrEngine.setMaterialPass(-1);
			m1 = Matrix4x4.TRS(new Vector3(499f, 120.0f, 0), Quaternion.identity, new Vector3(109, 1, 1));
			GL.MultMatrix (m1);
			GL.Begin(GL.TRIANGLE_STRIP);
			GL.Color(Color.white);
			GL.Vertex3(-1,-1,0);
			GL.Vertex3(1,-1,0);
			GL.Vertex3(-1,1,0);
			GL.Vertex3(1,1,0);
			GL.End ();

			m1 = Matrix4x4.TRS(new Vector3(499f, 220.0f, 0), Quaternion.identity, new Vector3(109, 1, 1));
			GL.MultMatrix (m1);
			GL.Begin(GL.TRIANGLE_STRIP);
			GL.Vertex3(-1,-1,0);
			GL.Vertex3(1,-1,0);
			GL.Vertex3(-1,1,0);
			GL.Vertex3(1,1,0);
			GL.End ();

			m1 = Matrix4x4.TRS(new Vector3(390f, 170.0f, 0), Quaternion.identity, new Vector3(1, 51, 1));
			GL.MultMatrix (m1);
			GL.Begin(GL.TRIANGLE_STRIP);
			GL.Vertex3(-1,-1,0);
			GL.Vertex3(1,-1,0);
			GL.Vertex3(-1,1,0);
			GL.Vertex3(1,1,0);
			GL.End ();

			m1 = Matrix4x4.TRS(new Vector3(479f, 170.0f, 0), Quaternion.identity, new Vector3(1, 51, 1));
			GL.MultMatrix (m1);
			GL.Begin(GL.TRIANGLE_STRIP);
			GL.Vertex3(-1,-1,0);
			GL.Vertex3(1,-1,0);
			GL.Vertex3(-1,1,0);
			GL.Vertex3(1,1,0);
			GL.End ();

			RenderingEngine.rdrEngine.textCanvas[10].text = "Press Horn";
			RenderingEngine.rdrEngine.textCanvas[10].transform.position = new Vector3 (245*Screen.width / 480, 180* Screen.height / 320, 0);
			RenderingEngine.rdrEngine.textCanvas[10].transform.localScale = new Vector3(RenderingEngine.parentScaleX *0.7f* Screen.width / 480f, RenderingEngine.parentScaleY *0.7f* Screen.height / 320f, 1);
			if (!isMobile) {
				RenderingEngine.rdrEngine.textCanvas[12].text = "or use Down Arrow / Space";
				RenderingEngine.rdrEngine.textCanvas[12].transform.position = new Vector3 (182*Screen.width / 480, 155* Screen.height / 320, 0);
				RenderingEngine.rdrEngine.textCanvas[12].transform.localScale = new Vector3(RenderingEngine.parentScaleX *0.7f* Screen.width / 480f, RenderingEngine.parentScaleY *0.7f* Screen.height / 320f, 1);

				RenderingEngine.rdrEngine.textCanvas[11].text = "to clear Small Cars.";
				RenderingEngine.rdrEngine.textCanvas[11].transform.position = new Vector3 (210*Screen.width / 480, 130* Screen.height / 320, 0);
				RenderingEngine.rdrEngine.textCanvas[11].transform.localScale = new Vector3(RenderingEngine.parentScaleX *0.7f* Screen.width / 480f, RenderingEngine.parentScaleY *0.7f* Screen.height / 320f, 1);
			} else {
				RenderingEngine.rdrEngine.textCanvas[11].text = "to clear Small Cars.";
				RenderingEngine.rdrEngine.textCanvas[11].transform.position = new Vector3 (210*Screen.width / 480, 155* Screen.height / 320, 0);
				RenderingEngine.rdrEngine.textCanvas[11].transform.localScale = new Vector3(RenderingEngine.parentScaleX *0.7f* Screen.width / 480f, RenderingEngine.parentScaleY *0.7f* Screen.height / 320f, 1);
			}
			break;
		// Stage 3 draws the image at x -508 to 480, a frame around x 1 to 94 and y 95 to 214, and
		// a coin that moves toward the HUD coin position.
		case 3:
			RenderingEngine.rdrEngine.setMaterialPass(17);
			texCoords [0] = 0;
			texCoords [1] = 0;
			texCoords [2] = 1f;
			texCoords [3] = 0;
			texCoords [4] = 0;
			texCoords [5] = 1f;
			texCoords [6] = 1f;
			texCoords [7] = 1f;
			vertices [0].x = -508;
				vertices [0].y = -115;
			vertices [1].x = 480;
				vertices [1].y = -115;
			vertices [2].x = -508;
				vertices [2].y = 425;
			vertices [3].x = 480;
				vertices [3].y = 425;
			m1 = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));

			GL.MultMatrix (m1);
			GL.Begin(GL.TRIANGLE_STRIP);
			GL.Color(Color.white);
			GL.TexCoord2 (texCoords[0],texCoords[1]);
			GL.Vertex3 (vertices[0].x,vertices[0].y,0f);
			GL.TexCoord2 (texCoords[2],texCoords[3]);
			GL.Vertex3 (vertices[1].x,vertices[1].y,0f);
			GL.TexCoord2 (texCoords[4],texCoords[5]);
			GL.Vertex3 (vertices[2].x,vertices[2].y,0f);
			GL.TexCoord2 (texCoords[6],texCoords[7]);
			GL.Vertex3 (vertices[3].x,vertices[3].y,0f);
			GL.End ();

			RenderingEngine.rdrEngine.setMaterialPass(-1);
			m1 = Matrix4x4.TRS(new Vector3(47.5f, 95f, 0), Quaternion.identity, new Vector3(46.5f, 1, 1));
			GL.MultMatrix (m1);
			GL.Begin(GL.TRIANGLE_STRIP);
			GL.Color(Color.white);
			GL.Vertex3(-1,-1,0);
			GL.Vertex3(1,-1,0);
			GL.Vertex3(-1,1,0);
			GL.Vertex3(1,1,0);
			GL.End ();

			m1 = Matrix4x4.TRS(new Vector3(47.5f, 214f, 0), Quaternion.identity, new Vector3(46.5f, 1, 1));
			GL.MultMatrix (m1);
			GL.Begin(GL.TRIANGLE_STRIP);
			GL.Vertex3(-1,-1,0);
			GL.Vertex3(1,-1,0);
			GL.Vertex3(-1,1,0);
			GL.Vertex3(1,1,0);
			GL.End ();

			m1 = Matrix4x4.TRS(new Vector3(1, 154.5f, 0), Quaternion.identity, new Vector3(1, 60, 1));
			GL.MultMatrix (m1);
			GL.Begin(GL.TRIANGLE_STRIP);
			GL.Vertex3(-1,-1,0);
			GL.Vertex3(1,-1,0);
			GL.Vertex3(-1,1,0);
			GL.Vertex3(1,1,0);
			GL.End ();

			m1 = Matrix4x4.TRS(new Vector3(94, 154.5f, 0), Quaternion.identity, new Vector3(1, 60, 1));
			GL.MultMatrix (m1);
			GL.Begin(GL.TRIANGLE_STRIP);
			GL.Vertex3(-1,-1,0);
			GL.Vertex3(1,-1,0);
			GL.Vertex3(-1,1,0);
			GL.Vertex3(1,1,0);
			GL.End ();

			RenderingEngine.rdrEngine.textCanvas[10].text = "Collect Fuel Coins";
			RenderingEngine.rdrEngine.textCanvas[10].transform.position = new Vector3 (120*Screen.width / 480, 170* Screen.height / 320, 0);
			RenderingEngine.rdrEngine.textCanvas[10].transform.localScale = new Vector3(RenderingEngine.parentScaleX *0.7f* Screen.width / 480f, RenderingEngine.parentScaleY *0.7f* Screen.height / 320f, 1);

			RenderingEngine.rdrEngine.textCanvas[11].text = "to keep your car moving.";
			RenderingEngine.rdrEngine.textCanvas[11].transform.position = new Vector3 (100*Screen.width / 480, 145* Screen.height / 320, 0);
			RenderingEngine.rdrEngine.textCanvas[11].transform.localScale = new Vector3(RenderingEngine.parentScaleX *0.7f* Screen.width / 480f, RenderingEngine.parentScaleY *0.7f* Screen.height / 320f, 1);

			bool flipImage = false;
			float pos=0;
			float pos2=0;
			// renderTutCounter is reset at 28 further down, so coinFrame stays within the 15 frame
			// cases.
			var coinFrame = (renderTutCounter/2);
			switch(coinFrame) {
			case 0:
				pos=0;
				pos2=64;
				break;
			case 1:
				pos=64;
				pos2=128;
				break;								
			case 2:
				pos=128;
				pos2=192;
				break;								
			case 3:
				pos=192;
				pos2=256;
				break;														
			case 4:
				pos=256;
				pos2=320;
				break;								
			case 5:
				pos=320;
				pos2=386;
				break;								
			case 6:
				pos=386;
				pos2=452;
				break;								
			case 7:
				pos=452;
				pos2=512;
				break;	
			case 8:
				pos=386;
				pos2=452;
				flipImage = true;
				break;								
			case 9:
				pos=320;
				pos2=386;
				flipImage = true;
				break;								
			case 10:
				pos=256;
				pos2=320;
				flipImage = true;
				break;								
			case 11:
				pos=192;
				pos2=256;
				flipImage = true;
				break;								
			case 12:
				pos=128;
				pos2=192;
				flipImage = true;
				break;								
			case 13:
				pos=64;
				pos2=128;
				flipImage = true;
				break;
			case 14:
				pos=0;
				pos2=64;
				flipImage = true;
				break;
			}

				RenderingEngine.rdrEngine.setMaterialPass(6);
				vertices [0].x = -20;
				vertices [0].y = -20;
				vertices [1].x = 20;
				vertices [1].y = -20;
				vertices [2].x = -20;
				vertices [2].y = 20;
				vertices [3].x = 20;
				vertices [3].y = 20;	

				texCoords [0] = pos/512;
				texCoords [1] = 0;
				texCoords [2] = (pos2)/512;
				texCoords [3] = 0;
				texCoords [4] = pos/512;
				texCoords [5] = 1;
				texCoords [6] = (pos2)/512;
				texCoords [7] = 1;

				rotation.eulerAngles = new Vector3(0,flipImage ? 180 : 0,0);
				// As renderTutCounter goes from 0 to 28, the coin moves from (240, 70) to (40,
				// 137) and shrinks from 1.2 to 0.2, ending at the point where renderConsumedCoin
				// draws the HUD coin.
				Matrix4x4 m12 = Matrix4x4.TRS(new Vector3(240f - 200*renderTutCounter/28f, 70+67f*renderTutCounter/28f, 0), rotation, new Vector3(1.2f-renderTutCounter/28f, 1.2f-renderTutCounter/28f , 1));

				GL.MultMatrix (m12);
				GL.Begin(GL.TRIANGLE_STRIP);
				GL.Color(Color.white);
				GL.TexCoord2 (texCoords[0],texCoords[1]);
				GL.Vertex3 (vertices[0].x,vertices[0].y,0f);
				GL.TexCoord2 (texCoords[2],texCoords[3]);
				GL.Vertex3 (vertices[1].x,vertices[1].y,0f);
				GL.TexCoord2 (texCoords[4],texCoords[5]);
				GL.Vertex3 (vertices[2].x,vertices[2].y,0f);
				GL.TexCoord2 (texCoords[6],texCoords[7]);
				GL.Vertex3 (vertices[3].x,vertices[3].y,0f);
				GL.End ();

			// Post-increment: the counter is compared before it grows, so it reads 0 to 28 (29
			// values) and is reset to 0 by the call that saw 28.
			if(renderTutCounter++>=28) {
				renderTutCounter = 0;
			}
			if (isMobile) {
				RenderingEngine.rdrEngine.textCanvas[12].text = "Touch to continue.";
				RenderingEngine.rdrEngine.textCanvas[12].transform.position = new Vector3 (150*Screen.width / 480, 20* Screen.height / 320, 0);
				RenderingEngine.rdrEngine.textCanvas[12].transform.localScale = new Vector3(RenderingEngine.parentScaleX *0.7f* Screen.width / 480f, RenderingEngine.parentScaleY *0.7f* Screen.height / 320f, 1);
			} else {
				RenderingEngine.rdrEngine.textCanvas[12].text = "Touch or press up/down arrow to continue.";
				RenderingEngine.rdrEngine.textCanvas[12].transform.position = new Vector3 (130*Screen.width / 480, 20* Screen.height / 320, 0);
				RenderingEngine.rdrEngine.textCanvas[12].transform.localScale = new Vector3(RenderingEngine.parentScaleX *0.5f* Screen.width / 480f, RenderingEngine.parentScaleY *0.5f* Screen.height / 320f, 1);
			}
			break;
		// Stage 4 draws the image at x -30 to 500 and y -100 to 390, with the frame at x 177 to
		// 293 and y 91 to 198.
		case 4:
			RenderingEngine.rdrEngine.setMaterialPass(17);
			texCoords [0] = 0;
			texCoords [1] = 0;
			texCoords [2] = 1f;
			texCoords [3] = 0;
			texCoords [4] = 0;
			texCoords [5] = 1f;
			texCoords [6] = 1f;
			texCoords [7] = 1f;
			vertices [0].x = -30;
				vertices [0].y = -100;
			vertices [1].x = 500;
				vertices [1].y = -100;
			vertices [2].x = -30;
				vertices [2].y = 390;
			vertices [3].x = 500;
				vertices [3].y = 390;
			m1 = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));

			GL.MultMatrix (m1);
			GL.Begin(GL.TRIANGLE_STRIP);
			GL.Color(Color.white);
			GL.TexCoord2 (texCoords[0],texCoords[1]);
			GL.Vertex3 (vertices[0].x,vertices[0].y,0f);
			GL.TexCoord2 (texCoords[2],texCoords[3]);
			GL.Vertex3 (vertices[1].x,vertices[1].y,0f);
			GL.TexCoord2 (texCoords[4],texCoords[5]);
			GL.Vertex3 (vertices[2].x,vertices[2].y,0f);
			GL.TexCoord2 (texCoords[6],texCoords[7]);
			GL.Vertex3 (vertices[3].x,vertices[3].y,0f);
			GL.End ();

			RenderingEngine.rdrEngine.setMaterialPass(-1);
			m1 = Matrix4x4.TRS(new Vector3(235f, 91f, 0), Quaternion.identity, new Vector3(58, 1, 1));
			GL.MultMatrix (m1);
			GL.Begin(GL.TRIANGLE_STRIP);
			GL.Color(Color.white);
			GL.Vertex3(-1,-1,0);
			GL.Vertex3(1,-1,0);
			GL.Vertex3(-1,1,0);
			GL.Vertex3(1,1,0);
			GL.End ();

			m1 = Matrix4x4.TRS(new Vector3(235f, 198f, 0), Quaternion.identity, new Vector3(58, 1, 1));
			GL.MultMatrix (m1);
			GL.Begin(GL.TRIANGLE_STRIP);
			GL.Vertex3(-1,-1,0);
			GL.Vertex3(1,-1,0);
			GL.Vertex3(-1,1,0);
			GL.Vertex3(1,1,0);
			GL.End ();

			m1 = Matrix4x4.TRS(new Vector3(177, 144.5f, 0), Quaternion.identity, new Vector3(1, 53.5f, 1));
			GL.MultMatrix (m1);
			GL.Begin(GL.TRIANGLE_STRIP);
			GL.Vertex3(-1,-1,0);
			GL.Vertex3(1,-1,0);
			GL.Vertex3(-1,1,0);
			GL.Vertex3(1,1,0);
			GL.End ();

			m1 = Matrix4x4.TRS(new Vector3(293, 144.5f, 0), Quaternion.identity, new Vector3(1, 53.5f, 1));
			GL.MultMatrix (m1);
			GL.Begin(GL.TRIANGLE_STRIP);
			GL.Vertex3(-1,-1,0);
			GL.Vertex3(1,-1,0);
			GL.Vertex3(-1,1,0);
			GL.Vertex3(1,1,0);
			GL.End ();

			RenderingEngine.rdrEngine.textCanvas[10].text = "Arrest Convicts And Win Stars";
			RenderingEngine.rdrEngine.textCanvas[10].transform.position = new Vector3 (125*Screen.width / 480, 235* Screen.height / 320, 0);
			RenderingEngine.rdrEngine.textCanvas[10].transform.localScale = new Vector3(RenderingEngine.parentScaleX *0.7f* Screen.width / 480f, RenderingEngine.parentScaleY *0.7f* Screen.height / 320f, 1);

			RenderingEngine.rdrEngine.textCanvas[11].text = "By Smashing Their Cars Hard.";
			RenderingEngine.rdrEngine.textCanvas[11].transform.position = new Vector3 (127.5f*Screen.width / 480, 215* Screen.height / 320, 0);
			RenderingEngine.rdrEngine.textCanvas[11].transform.localScale = new Vector3(RenderingEngine.parentScaleX *0.7f* Screen.width / 480f, RenderingEngine.parentScaleY *0.7f* Screen.height / 320f, 1);

			RenderingEngine.rdrEngine.textCanvas[12].text = "Stars help in promotions, new maps and cars.";
			RenderingEngine.rdrEngine.textCanvas[12].transform.position = new Vector3 (80*Screen.width / 480, 45* Screen.height / 320, 0);
			RenderingEngine.rdrEngine.textCanvas[12].transform.localScale = new Vector3(RenderingEngine.parentScaleX *0.7f* Screen.width / 480f, RenderingEngine.parentScaleY *0.7f* Screen.height / 320f, 1);

			if (isMobile) {
				RenderingEngine.rdrEngine.textCanvas[13].text = "Touch to continue.";
				RenderingEngine.rdrEngine.textCanvas[13].transform.position = new Vector3 (170*Screen.width / 480, 20* Screen.height / 320, 0);
				RenderingEngine.rdrEngine.textCanvas[13].transform.localScale = new Vector3(RenderingEngine.parentScaleX *0.7f* Screen.width / 480f, RenderingEngine.parentScaleY *0.7f* Screen.height / 320f, 1);
			} else {
				RenderingEngine.rdrEngine.textCanvas[13].text = "Touch or press up/down arrow to continue.";
				RenderingEngine.rdrEngine.textCanvas[13].transform.position = new Vector3 (115*Screen.width / 480, 20* Screen.height / 320, 0);
				RenderingEngine.rdrEngine.textCanvas[13].transform.localScale = new Vector3(RenderingEngine.parentScaleX *0.5f* Screen.width / 480f, RenderingEngine.parentScaleY *0.5f* Screen.height / 320f, 1);
			}

			break;
		}
	}
	/// <summary>
	/// Selects the touch wording in renderTut, and in stage 0 also draws the tilt icon; defaults to
	/// true.
	/// </summary>
	public static bool isMobile = true;
}
