/// <summary>A roadside object: a tree, house, wall, lamp post, billboard or sign.</summary>
public class OtherSprites
{
	public int type;
	public float offset;
	public float width;
	public float height;
}
