using System;
using UnityEngine;

public static class MoviePlayer
{
	/// <summary>
	/// Plays the file full screen, then runs onComplete. The flag's use is not known.
	/// </summary>
	public static void Play(string file, Action onComplete, bool flag)
	{
		Handheld.PlayFullScreenMovie(file);
		onComplete();
	}
}
