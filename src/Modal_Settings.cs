/*
 * Settings dialog on its own object: Sound flips the saved mute flag and sets listener volume to
 * match; Close destroys it and runs the caller's callback.
 */
using System;
using UnityEngine;

public class Modal_Settings : MonoBehaviour
{
	private Action onClose;

	public static void Show(Action onClose)
	{
		new GameObject("Modal_Settings").AddComponent<Modal_Settings>().onClose = onClose;
	}

	public void OnButtonTapped_Sound()
	{
		Player.Muted = !Player.Muted;
		AudioListener.volume = Player.Muted ? 0f : 1f;
		Player.Save();
	}

	public void OnButtonTapped_Close()
	{
		Destroy(gameObject);
		onClose();
	}
}
