// Stand-in for the analytics service: it sends nothing; each call prints one line.
using System;

public static class AGameUtils
{
	public static void initAnalytics()
	{
		Console.WriteLine("analytics started");
	}

	public static void LogAnalyticEvent(string name)
	{
		Console.WriteLine("analytics event: " + name);
	}
}
