public partial class GameController
{
	/// <summary>
	/// A road block ahead of the start. Once hit, counter counts the frames of its flight, moved by
	/// speed (sideways, up, ahead, spin).
	/// </summary>
	public class InitialBlocks
	{
		public int type;
		public int index;
		public float offset;
		public float y;
		public float z;
		public float width;
		public float height;
		public int counter;
		public float angle;
		public bool destroyed;
		public float[] speed = new float[4];
	}
}
