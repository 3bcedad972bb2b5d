using System;
using UnityEngine;

public static class MoviePlayer
{
	/// <summary>
	/// Plays the file full screen and runs onComplete once it has ended. The flag is kept for its
	/// callers; what it is for can't be told from them.
	/// </summary>
	public static void Play(string file, Action onComplete, bool flag)
	{
		Handheld.PlayFullScreenMovie(file);
		onComplete();
	}
}
