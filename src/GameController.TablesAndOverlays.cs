/*
 * Holds shared static state and tables for the game controller, and draws the overlays shown
 * during play with Unity's immediate-mode GL. The overlays are a game-over camera zoom, a fading
 * black screen, sliding head-start and tutorial banners, and a final textured quad. Drawing goes
 * through RenderingEngine.rdrEngine's material pass and color, with coordinates in a 480x320
 * space. Both banners reuse textCanvas[9] and scale its position to the real Screen size. Each
 * banner advances its own counter when called while the game is neither paused nor over, so the
 * animation moves one step per call.
 */
using UnityEngine;
using System;

public partial class GameController {

	public static Util UtilInst = null;
	public static RenderHelper RenderInst = null;
	public static bool gamePaused = false;
	public static DateTime counterLastCoin;
	public static int multiplierCoin = 0;

	/// <summary>
	/// Indexed as [set, row, entry]: three sets of eight rows, each row holding four colors, all
	/// fully opaque.
	/// </summary>
	public static Color[,,] globalColors = {{
			{new Color(0.41960785f, 0.4117647f, 0.30980393f, 1), new Color(0.41960785f, 0.4117647f, 0.30980393f, 1), new Color(1f, 1f, 1f, 1), new Color(0.6f, 0.8627451f, 0.91764706f, 1)},
			{new Color(0.07058824f, 0.52156866f, 0.4862745f, 1), new Color(0.07058824f, 0.52156866f, 0.4862745f, 1), new Color(1f, 1f, 1f, 1), new Color(0.6f, 0.8627451f, 0.91764706f, 1)},
			{new Color(0.89411765f, 0.6392157f, 0.19215687f, 1), new Color(0.7647059f, 0.56078434f, 0.15294118f, 1), new Color(1f, 0.9647059f, 0.6666667f, 1), new Color(0.627451f, 0.8117647f, 1f, 1)},
			{new Color(0.56078434f, 0.90588236f, 0.12941177f, 1), new Color(0.45882353f, 0.76862746f, 0.09803922f, 1), new Color(0.654902f, 0.88235295f, 1f, 1), new Color(0.62352943f, 0.80784315f, 1, 1)},
			{new Color(0.6666667f, 0.80784315f, 0.22745098f, 1), new Color(0.54901963f, 0.6745098f, 0.1764706f, 1), new Color(0.6117647f, 0.8509804f, 0.9843137f, 1), new Color(0.21568628f, 0.69411767f, 1, 1)},
			{new Color(0.8745098f, 0.78039217f, 0.15294118f, 1), new Color(0.7411765f, 0.6745098f, 0.11764706f, 1), new Color(0.9607843f, 0.89411765f, 0.6784314f, 1), new Color(0.4745098f, 0.7921569f, 0.9764706f, 1)},
			{new Color(0.68235296f, 0.79607844f, 0.33333334f, 1), new Color(0.5764706f, 0.6784314f, 0.28235295f, 1), new Color(0.5803922f, 0.6784314f, 1f, 1), new Color(0.53333336f, 0.54509807f, 1, 1)},
			{new Color(0.69411767f, 0.37254903f, 0.1882353f, 1), new Color(0.6039216f, 0.328f, 0.16470589f, 1), new Color(0.9607843f, 0.8901961f, 0.6784314f, 1), new Color(0.4745098f, 0.7921569f, 0.9764706f, 1)},
		},{
			{new Color(0.5882353f, 0.57254905f, 0.5137255f, 1), new Color(0.5882353f, 0.57254905f, 0.5137255f, 1), new Color(1f, 1f, 1f, 1), new Color(0.6f, 0.8627451f, 0.91764706f, 1)},
			{new Color(0.07058824f, 0.52156866f, 0.4862745f, 1), new Color(0.07058824f, 0.52156866f, 0.4862745f, 1), new Color(1f, 1f, 1f, 1), new Color(0.6f, 0.8627451f, 0.91764706f, 1)},
			{new Color(0.8666667f, 0.9607843f, 1, 1), new Color(0.7058824f, 0.8352941f, 0.95686275f, 1), new Color(0.8235294f, 0.99607843f, 0.9411765f, 1), new Color(0.69803923f, 0.8627451f, 1, 1)},
			{new Color(0.7058824f, 0.84313726f, 0.8509804f, 1), new Color(0.627451f, 0.7764706f, 0.81960785f, 1), new Color(0.8901961f, 0.91764706f, 0.9882353f, 1), new Color(0.7058824f, 0.8392157f, 0.99607843f, 1)},
			{new Color(0.90588236f, 0.9529412f, 1, 1), new Color(0.78431374f, 0.84313726f, 0.93333334f, 1), new Color(0.81960785f, 1, 0.9411765f, 1), new Color(0.69803923f, 0.8627451f, 1, 1)},
			{new Color(0.8509804f, 0.92156863f, 1f, 1), new Color(0.6666667f, 0.7921569f, 0.9843137f, 1), new Color(0.8745098f, 0.9764706f, 0.9882353f, 1), new Color(0.47058824f, 0.7529412f, 0.99215686f, 1)},
			{new Color(0.9098039f, 0.92156863f, 1, 1), new Color(0.7882353f, 0.7882353f, 0.94509804f, 1), new Color(0.8784314f, 0.92941177f, 0.9882353f, 1), new Color(0.47058824f, 0.54509807f, 0.99215686f, 1)},
			{new Color(0.8901961f, 0.9411765f, 0.8901961f, 1), new Color(0.8117647f, 0.8666667f, 0.8117647f, 1), new Color(0.89411765f, 1, 1, 1), new Color(0.63529414f, 0.76862746f, 1, 1)},
		},{
			{new Color(0.36862746f, 0.3019608f, 0.16862746f, 1), new Color(0.36862746f, 0.3019608f, 0.16862746f, 1), new Color(0.7529412f, 0.78431374f, 0.91764706f, 1), new Color(0.6f, 0.8627451f, 0.91764706f, 1)},
			{new Color(0.015686275f, 0.62352943f, 0.7529412f, 1), new Color(0.015686275f, 0.62352943f, 0.7529412f, 1), new Color(0.7529412f, 0.78431374f, 0.91764706f, 1), new Color(0.6f, 0.8627451f, 0.91764706f, 1)},
			{new Color(1, 0.8784314f, 0.003921569f, 1), new Color(0.9529412f, 0.77254903f, 0, 1), new Color(1f, 0.9372549f, 0.6156863f, 1), new Color(0.7529412f, 0.9137255f, 0.90588236f, 1)},
			{new Color(0.93333334f, 0.85882354f, 0.38431373f, 1), new Color(0.8509804f, 0.8f, 0.3529412f, 1), new Color(0.65882355f, 0.88235295f, 1f, 1), new Color(0.62352943f, 0.80784315f, 1, 1)},
			{new Color(1, 0.8666667f, 0.03529412f, 1), new Color(0.9254902f, 0.78039217f, 0.1254902f, 1), new Color(0.98039216f, 1f, 0.6666667f, 1), new Color(0.75686276f, 0.9411765f, 0.9607843f, 1)},
			{new Color(0.99607843f, 0.77254903f, 0.08627451f, 1), new Color(0.9137255f, 0.69803923f, 0, 1), new Color(1, 0.9372549f, 0.69803923f, 1), new Color(0.83137256f, 0.90588236f, 0.96862745f, 1)},
			{new Color(1, 0.8980392f, 0.14901961f, 1), new Color(0.8627451f, 0.77254903f, 0.09019608f, 1), new Color(0.88235295f, 0.9372549f, 0.9882353f, 1), new Color(0.6784314f, 0.8980392f, 0.99215686f, 1)},
			{new Color(0.85882354f, 0.5372549f, 0.047058824f, 1), new Color(0.75686276f, 0.45490196f, 0, 1), new Color(1, 0.9254902f, 0.7294118f, 1), new Color(0.7647059f, 1f, 0.92156863f, 1)},
		}};
		
	public static float SPRITES_SCALE = 0.0036585368f;
	public static float SPRITES_PLAYER_STRAIGHT_w = 125f;
	public static int numberOfRiverMaps = 0;
	/// <summary>
	/// Fixed at twenty slots; numberOfRiverMaps is kept separately.
	/// </summary>
	public static int[] startEndOfRiverMap = new int[20];
		
	public static BACKGROUND_DEF BACKGROUND = new BACKGROUND_DEF(
		new RECT_DEF(1f, 1f, 1023f, 240f), //background
		new RECT_DEF(1f, 1f, 512f, 128f), //middle
		new RECT_DEF(1f, 256f, 1023f, 250f)); //cloud

	public static int[] otherCarType = {0, 3, 2, 3};
	public static int coinRotateCounter = 0;
	public static int coinRotatedCounter = 0;
	public static int starsEarned = 0;
	public static float offsetYCloud = 0;
	public static float offsetXCloud = 0;
	public static float finalValueXCloud = 0;
	public static float finalValueYCloud = 0;
	/// <summary>
	/// Has four rows of two values, the same count as the four entries in otherCarType.
	/// </summary>
	public static int[,] otherCarSizes = {{127, 112}, {190, 155}, {127, 112}, {127, 112}};
	public static GameController gameInstance = null;
	public static int segmentCount = 1;
	
	/// <summary>
	/// The factor grows by 1 for every 75 steps of gameOverCounter past 470. At 470 it is exactly
	/// 1, which gives camera (240,160) with size 160. At 500 it is 1.4, which gives camera (168,96)
	/// with size 80, so the view narrows and moves toward the lower left.
	/// </summary>
	public void RenderZoomEffect() {
		float factor = 1f + (gameOverCounter - 470) / 75f;
		mainCamera.transform.position = new Vector3(240f + 180f * (1f - factor), 160f + 160f * (1f - factor), 0f);
		mainCamera.orthographicSize = 160f - 200f * (factor - 1f);
		// At factor 1 the camera keeps its existing projection. Otherwise an orthographic matrix
		// is rebuilt with half-width 1.5 times the half-height, matching the 480:320 layout.
		if(factor != 1) {
			mainCamera.projectionMatrix = Matrix4x4.Ortho(-mainCamera.orthographicSize * 1.5f, mainCamera.orthographicSize * 1.5f, -mainCamera.orthographicSize, mainCamera.orthographicSize, -10f, 10f);
		}
	}

	/// <summary>
	/// Draws a black quad over the whole 480x320 area using matIdt. Alpha is 1 - counter/30, so
	/// counter 0 is opaque, 15 is half and 30 is clear. Nothing is drawn while RenderInst is null.
	/// </summary>
	public void renderBlackScreen(int counter) {
		if (RenderInst != null) {
			RenderingEngine.rdrEngine.setMaterialPass(-1);
			GL.MultMatrix(RenderHelper.matIdt);
			GL.Begin(GL.TRIANGLE_STRIP);
			RenderingEngine.setColor(0f, 0f, 0f, 1f - (counter / 30f));
			GL.Vertex3(0, 0, 0);
			GL.Vertex3(480, 0, 0);
			GL.Vertex3(0, 320, 0);
			GL.Vertex3(480, 320, 0);
			GL.End();
		}
	}
	
	/// <summary>
	/// The banner slides in, holds, then slides out. transitionY falls 3 units per step from 60 to
	/// 0 over the first 20 steps. It stays 0 until step 80, then rises 3 per step, so step 100
	/// gives 60 again.
	/// </summary>
	public void RenderHeadStartMessage() {
		int transitionY = 60;
		if(headStartMessageCounter < 20) {
			transitionY = 60 - (headStartMessageCounter * 3);
		} else if(headStartMessageCounter < 80) {
			transitionY = 0;
		} else {
			transitionY = (headStartMessageCounter - 80) * 3;
		}
		if (RenderInst != null) {
			RenderingEngine.rdrEngine.setMaterialPass(-1);
			// The strip below is one unit wide and 60 tall, so the x scale of 294 sets the backing
			// bar's width starting at x=102. From step 110 the scale drops to 1, collapsing the
			// bar.
			Matrix4x4 mat = Matrix4x4.TRS(new Vector3(102f,290f + transitionY,0), Quaternion.identity, new Vector3(headStartMessageCounter >= 110 ? 1 : 294, 1, 1));
			GL.MultMatrix(mat);
			GL.Begin(GL.TRIANGLE_STRIP);
			RenderingEngine.setColor(0f, 0f, 0f, 0.2f);
			GL.Vertex3(0, -30, 0);
			GL.Vertex3(1, -30, 0);
			GL.Vertex3(0, 30, 0);
			GL.Vertex3(1, 30, 0);
			GL.End();
		}
		// The multiply by 1.0f forces float division, so segments are turned into miles to two
		// decimals instead of truncating.
		RenderingEngine.rdrEngine.textCanvas[9].text = "Head Start " + ((Common.headStartSegmentCar[Game.currentCar] * 1.0f) / Common.SEGMENTSPERMILE).ToString("0.00") + " miles";
		// Screen.width and Screen.height are ints, so the virtual coordinate is mapped with
		// integer division and the result is truncated to whole pixels.
		RenderingEngine.rdrEngine.textCanvas[9].transform.position = new Vector3((123) * Screen.width / 480, (285+transitionY) * Screen.height / 320, 0);
		RenderingEngine.rdrEngine.textCanvas[9].transform.localScale = new Vector3(0.9f * RenderingEngine.parentScaleX * Screen.width / 480, 0.9f * RenderingEngine.parentScaleY * Screen.height / 320, 1);
		// Frozen while paused or after game over, so the slide resumes where it stopped.
		if(gamePaused == false && gameOver == false) {
			headStartMessageCounter++;
		}
	}
	
	/// <summary>
	/// Uses the same slide-hold-slide pattern as the head-start banner, at 2.5 units per step.
	/// transitionY goes from 50 down to 0 over 20 steps, holds until tutorialCounter reaches 151,
	/// then rises.
	/// </summary>
	public void RenderTutorialMessage() {
		float transitionY = 50;
		if(tutorialCounter < 20) {
			transitionY = 50 - (tutorialCounter * 2.5f);
		} else if(tutorialCounter < 151) {
			transitionY = 0;
		} else {
			transitionY = (tutorialCounter - 151) * 2.5f;
		}
		if(RenderInst != null) {
			RenderingEngine.rdrEngine.setMaterialPass(-1);
			// The unit-wide strip is 50 tall and scaled to a width of 126 from x=177.
			Matrix4x4 mat = Matrix4x4.TRS(new Vector3(177,295 + transitionY,0), Quaternion.identity, new Vector3(headStartMessageCounter >= 110 ? 1 : 126, 1, 1));
			GL.MultMatrix(mat);
			GL.Begin(GL.TRIANGLE_STRIP);
			RenderingEngine.setColor(0f, 0f, 0f, 0.2f);
			GL.Vertex3(0, -25, 0);
			GL.Vertex3(1, -25, 0);
			GL.Vertex3(0, 25, 0);
			GL.Vertex3(1, 25, 0);
			GL.End();
		}
		RenderingEngine.rdrEngine.textCanvas[9].text = "Tutorial";
		RenderingEngine.rdrEngine.textCanvas[9].transform.position = new Vector3((198) * Screen.width / 480, (290 + transitionY) * Screen.height / 320, 0);
		RenderingEngine.rdrEngine.textCanvas[9].transform.localScale = new Vector3(0.9f * RenderingEngine.parentScaleX * Screen.width / 480, 0.9f * RenderingEngine.parentScaleY * Screen.height / 320, 1);
		// This method only advances tutorialCounter once it is at least 151; below that, the
		// banner stays where the counter places it. From 151 each unpaused call adds one. At 181,
		// after 30 steps of sliding out with transitionY at 75, the tutorial is switched off on
		// Game.
		if(gamePaused == false && gameOver == false && tutorialCounter >= 151) {
			tutorialCounter++;
			if(tutorialCounter == 181) {
				Game.tutorialOn = false;
				Game.setTutorialOff();
			}
		}
	}

	/// <summary>
	/// Draws a textured square from (0,0) to (1,0) to (0,1) to (1,1) under matIdt, using material
	/// pass 20. Texture coordinates run 0 to 1 over the same corners, so the whole texture maps
	/// onto the square. It fills the shared texCoords and vertices buffers first, so their earlier
	/// contents are overwritten. Unlike the other overlays, it reads RenderInst without a null
	/// check, so RenderInst must be set before this is called.
	/// </summary>
	public void renderFinalLines() {
		RenderingEngine.rdrEngine.setMaterialPass(20);
		texCoords[0] = 0; texCoords[1] = 0;
		texCoords[2] = 1; texCoords[3] = 0;
		texCoords[4] = 0; texCoords[5] = 1;
		texCoords[6] = 1; texCoords[7] = 1;
		vertices[0].x = 0; vertices[0].y = 0;
		vertices[1].x = 1; vertices[1].y = 0;
		vertices[2].x = 0; vertices[2].y = 1;
		vertices[3].x = 1; vertices[3].y = 1;
		GL.MultMatrix(RenderHelper.matIdt);
		// Strip order gives two triangles, (0,0)-(1,0)-(0,1) and (1,0)-(0,1)-(1,1), which together
		// cover the square.
		GL.Begin(GL.TRIANGLE_STRIP);
		RenderInst.renderColorObject.r = 1;
		RenderInst.renderColorObject.g = 1;
		RenderInst.renderColorObject.b = 1;
		// The vertex color is white with zero alpha; how that shows depends on the shader bound by
		// pass 20.
		RenderInst.renderColorObject.a = 0;
		GL.Color(RenderInst.renderColorObject);

		GL.TexCoord2(texCoords[0], texCoords[1]);
		GL.Vertex3(vertices[0].x, vertices[0].y, 0);
		GL.TexCoord2(texCoords[2], texCoords[3]);
		GL.Vertex3(vertices[1].x, vertices[1].y, 0);

		GL.TexCoord2(texCoords[4], texCoords[5]);
		GL.Vertex3(vertices[2].x, vertices[2].y, 0);
		GL.TexCoord2(texCoords[6], texCoords[7]);
		GL.Vertex3(vertices[3].x, vertices[3].y, 0);
		GL.End();
	}
}
