/// <summary>Game modes, as kept in Common.currentMode: 0 is the endless run, 1 to 15 the missions.</summary>
public static class MODE
{
	public const int CRUISE = 0;
}
