/*
 * Loads audio clips by resource name through Resources.Load.
 */
using UnityEngine;

public static class ResourceManager
{
	public static AudioClip GetAudioClip(string name)
	{
		return Resources.Load<AudioClip>(name);
	}
}
