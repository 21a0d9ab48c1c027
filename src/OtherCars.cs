/// <summary>
/// A car on the road other than the player's. Type 0 is a convict, 1 police, 2 and up traffic,
/// and 3 also a convict once caught. The cars of one segment form a doubly linked list.
/// </summary>
public class OtherCars
{
	public int type;
	public float z;
	public float offset;
	public float percent;
	public float steer;
	public float speedCar;
	public float actualSpeed;
	public int segmentIndex;
	public int hitImpact;
	public float healthFactor;
	public bool directionAfterHit;
	public float prevCarX;
	public float lastCurrentX;
	public int tiltOn;
	public int timeSinceLastTilt;
	public OtherCars nextOtherCar;
	public OtherCars prevOtherCar;
	public bool nextCarExist;
	public bool prevCarExist;
}
