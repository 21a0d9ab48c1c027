/// <summary>
/// Groups the three texture regions for the background layers, as stored by the constructor.
/// </summary>
public class BACKGROUND_DEF {
	public RECT_DEF background;
	public RECT_DEF middle;
	public RECT_DEF cloud;
	
	public BACKGROUND_DEF(RECT_DEF background, RECT_DEF middle, RECT_DEF cloud) {
		this.background = background;
		this.middle = middle;
		this.cloud = cloud;
	}
}
