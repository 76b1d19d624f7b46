// Stands in for the native plug-in that asks the player for a store review: it only says it asked.
using System;

public static class NPBinding
{
	public static Utility Utility = new Utility();
}

public class Utility
{
	public RateMyApp RateMyApp = new RateMyApp();
}

public class RateMyApp
{
	public void AskForReview()
	{
		Console.WriteLine("RateMyApp: asked the player for a review");
	}
}
