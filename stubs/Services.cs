// Stand-ins for the outside services that the game reaches: the app store's billing and the
// sign-in and leaderboard service. Neither is rebuilt. Billing answers unpaid: only a test's own
// call may set it to pay. The leaderboard has nobody signed in.
using System.Collections.Generic;

public static class Billing
{
	/// <summary>False: every purchase is refused. Only a test sets it.</summary>
	public static bool answersPaid;
	private static readonly List<string> bought = new List<string>();

	/// <summary>True when the store took the payment for the product.</summary>
	public static bool Buy(string product)
	{
		if (!answersPaid) return false;
		bought.Add(product);
		return true;
	}

	/// <summary>The products bought before, as the store hands them back.</summary>
	public static List<string> Restore()
	{
		return answersPaid ? new List<string>(bought) : new List<string>();
	}
}

public static class VelrinorBoard
{
	/// <summary>The name shown for a player who hasn't signed in.</summary>
	public static string PlayerName => "Guest";
}
