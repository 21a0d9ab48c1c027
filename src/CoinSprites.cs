/// <summary>A fuel coin on the road. consumed counts down the frames it still shows once taken.</summary>
public class CoinSprites
{
	public int type;
	public float offset;
	public float width;
	public float height;
	public int rotation;
	public int consumed;
	public bool destroyed;
}
