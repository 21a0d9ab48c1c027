/// <summary>
/// A banner across the road at a star flag. loop is the lap it shows on; type 0 shows the banner
/// alone, 1 a new best, others the distance in starNumber with the best and the fuel.
/// </summary>
public class BannerSprites
{
	public int loop;
	public float offset;
	public float width;
	public float height;
	public int type;
	public float starNumber;
}
