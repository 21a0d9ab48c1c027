public partial class GameController
{
	/// <summary>Dust, smoke or skid marks, shown while counter runs down.</summary>
	public class Effects
	{
		public int type;
		public float offset;
		public float width;
		public float height;
		public int counter;
		public float z;
		public bool destroy;
	}
}
