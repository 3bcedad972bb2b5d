using System;
using UnityEngine;

/// <summary>
/// The settings modal, over the menu that opened it: a sound toggle and a close button.
/// </summary>
public class Modal_Settings : MonoBehaviour
{
	private Action onClose;

	public static void Show(Action onClose)
	{
		new GameObject("Modal_Settings").AddComponent<Modal_Settings>().onClose = onClose;
	}

	/// <summary>
	/// Mutes or unmutes the game, and keeps that for the next start.
	/// </summary>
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
