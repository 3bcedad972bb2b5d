// Stand-in for the analytics service: a session start prints one line.
using UnityEngine;

public static class Analytics
{
	public static void StartSession()
	{
		Debug.Log("Analytics session started");
	}
}
