using System;
using UnityEngine;

public class ComicMenu : MonoBehaviour
{
	private Action onClose;

	/// <summary>
	/// The flag's use is not known.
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
