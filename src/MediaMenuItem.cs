/*
 * Handles one gallery entry. Start shows LockedPanel when the requirement is unmet. A locked tap
 * punches the requirement text and re-enables taps after 0.8 seconds. An unlocked tap plays the
 * video or opens the comic; either path ends in MediaCompleted, which restores taps and the theme.
 */
using UnityEngine;

public class MediaMenuItem : MonoBehaviour
{
	public GameObject LockedPanel;
	public GameObject ReqText;
	public bool IsVideo;
	public string MediaId;
	public int LevelRequirement;

	private bool isReady;

	public void Start()
	{
		isReady = true;
		LockedPanel.SetActive(!MeetsRequirement());
	}

	bool MeetsRequirement()
	{
		// The entry is unlocked when level LevelRequirement is completed. For 120, every chapter 5
		// star must also be collected, so 120 completed with a star short stays locked.
		if (!Player.LevelCompleted(LevelRequirement) ||
		    (LevelRequirement == 120 && (Player.StarsCollectedForChapter(5) != Player.StarsAvailableForChapter(5))))
		{

			return false;
		}
		return true;
	}

	void MediaCompleted()
	{
		MediaMenu.EnableTaps();
		isReady = true;

		CritterEscape.SetTheme(ResourceManager.GetAudioClip("ce_motion_comics_theme"));
	}

	public void OnTapped()
	{
		if (!isReady)
			return;

		isReady = false;

		if (!MeetsRequirement())
		{
			LeanTween.punchScale(ReqText, 0.25f, 0.8f).setOnComplete(() =>
				{
					isReady = true;
					MediaMenu.EnableTaps();
				});

			return;
		}
		if (IsVideo)
		{
			// The theme is silenced during the video; MediaCompleted restores it.
			CritterEscape.SetTheme(null);
			MoviePlayer.Play(string.Format("{0}.mp4", MediaId), () => 
				{
					MediaCompleted();
				}, false);
		}
		else
		{
			// For comics MediaId must be numeric, since Convert.ToInt32 throws FormatException
			// otherwise.
			ComicMenu.Show(System.Convert.ToInt32(MediaId), false, () =>
				{
					MediaCompleted();
				});
		}
	}
}
