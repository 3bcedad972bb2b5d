using System;
using UnityEngine;

/// <summary>
/// A modal that shows one comic until it is closed.
/// </summary>
public class ComicMenu : MonoBehaviour
{
	private Action onClose;

	/// <summary>
	/// The flag is kept for its callers; what it is for can't be told from them.
	/// </summary>
	public static void Show(int comicId, bool flag, Action onClose)
	{
		new GameObject("Comic_" + comicId).AddComponent<ComicMenu>().onClose = onClose;
	}

	public void OnButtonTapped_Close()
	{
		Destroy(gameObject);
		onClose();
	}
}
