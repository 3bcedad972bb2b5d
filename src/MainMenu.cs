/*
 * Controls the main menu. The gear button toggles the Info, Media and Settings buttons out from
 * under it and back with tweens. An exclamation badge is shown and shaken until the gear is first
 * tapped, and PlayerPrefs key "gear" remembers that tap. The isReady flag lets only one
 * scene-changing tap through; the Settings modal restores it through its close callback. Several
 * handlers call Android Java classes through AndroidJavaClass, and most wrap those calls in
 * try/catch that ignores or logs failures.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : BaseMenu
{
	public Transform Button_Info;
	public Transform Button_Media;
	public Transform Button_Settings;
	public Transform Button_Costumes;
	public Transform Button_Kiz;
	public Transform Button_Gear;
	public Transform Button_Play;
	public Transform Image_Exclamation;

	/// <summary>
	/// False while the gear tween runs and set true again by its completion callback, so taps
	/// during the animation are dropped.
	/// </summary>
	private bool gearReady = false;
	private bool gearOpened = false;
	/// <summary>
	/// Stays false after a tap that loads another scene, blocking double taps; only the Settings
	/// modal sets it back.
	/// </summary>
	private bool isReady = false;

	protected override void OnAwake()
	{
		// Buttons start collapsed at the gear's centre at half scale, which matches the
		// closed-state targets in OnButtonTapped_Gear.
		Button_Info.localPosition = Vector3.zero;
		Button_Media.localPosition = Vector3.zero;
		Button_Settings.localPosition = Vector3.zero;

		Button_Info.localScale = Vector3.one * 0.5f;
		Button_Media.localScale = Vector3.one * 0.5f;
		Button_Settings.localScale = Vector3.one * 0.5f;

		Image_Exclamation.gameObject.SetActive(PlayerPrefs.GetInt("gear", 0) != 1);
	}

	void Start()
	{
		gearReady = true;
		isReady = true;

		if(PlayerPrefs.GetInt("gear", 0) != 1)
			StartCoroutine(ShakeExclamation());

		// Calls showBanner with 0 on the current activity obtained through UnityPlayer; this call
		// has no try/catch around it.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		activity.Call<string>("showBanner",0);
	}

	private IEnumerator ShakeExclamation()
	{
		// The loop ends once a gear tap deactivates the badge. Each pass punches the scale for 1
		// second, then waits 2 seconds.
		while (Image_Exclamation.gameObject.activeInHierarchy)
		{
			LeanTween.punchScale(Image_Exclamation.gameObject, 0.5f, 1f);
			yield return new WaitForSeconds(2f);
		}
	}

	public void OnButtonTapped_Play()
	{
		if (!isReady)
			return;

		isReady = false;

		AndroidJavaClass bannerClass = new AndroidJavaClass("edu.Ka");
		bannerClass.CallStatic("closeBanner");
		
		try
		{	
			AndroidJavaClass jc = new AndroidJavaClass("com.cyvidex.zjgs.vivo.a");
			// The closeIcon call runs only when b returns 0; any exception in this block is
			// swallowed.
			int qrc = jc.CallStatic<int>("b");
			if(qrc==0)
			{
				AndroidJavaClass jcs = new AndroidJavaClass("edu.vivo.Comm");
				jcs.CallStatic("closeIcon");
			}
		}
		catch
		{
		}
		
		try
		{	
			AndroidJavaClass jc = new AndroidJavaClass("com.ralvelio.addwatchvideo.AddMoreGame");
			jc.CallStatic("GetUserInfoRemove");
		}
		catch
		{
			Debug.Log("====> btnBackGetUserInfoAdd==catch");
		}

		// Level 0 not yet completed means a first play. The intro movie plays, and its callback
		// sets prologue level 1 and chapter 0 before loading the current level. The callback uses
		// only static state, so it still works after this menu object is destroyed.
		if (!Player.LevelCompleted(0))
		{
			MoviePlayer.Play("intro.mp4", () =>
			{
				CritterEscape.CurrentPrologueLevel = 1;
				Player.CurrentChapter = 0;
				CritterEscape.LoadLevel(Player.CurrentLevel);
			}, false);
			Destroy(gameObject);
		}
		else
		{
			SceneManager.LoadScene("UI_ChapterSelect");
		}
	}

	public void OnButtonTapped_Gear()
	{
		if (!gearReady)
		{
			return;
		}

		Image_Exclamation.gameObject.SetActive(false);
		gearReady = false;

		PlayerPrefs.SetInt("gear", 1);
		PlayerPrefs.Save();

		LeanTween.punchScale(Button_Gear.gameObject, 0.5f, 1f);

		// When the menu is closed, the buttons grow to full scale and move out with easeOutBack:
		// Info to x -270, Media to x 270 and Settings to y -270. When it is open they return to 0
		// at half scale with easeInBack, all over 0.25 seconds.
		LeanTween.scale(Button_Info.gameObject, !gearOpened ? Vector3.one : Vector3.one * 0.5f, 0.25f).setEase(!gearOpened ? LeanTweenType.easeOutBack : LeanTweenType.easeInBack);
		LeanTween.scale(Button_Media.gameObject, !gearOpened ? Vector3.one : Vector3.one * 0.5f, 0.25f).setEase(!gearOpened ? LeanTweenType.easeOutBack : LeanTweenType.easeInBack);
		LeanTween.scale(Button_Settings.gameObject, !gearOpened ? Vector3.one : Vector3.one * 0.5f, 0.25f).setEase(!gearOpened ? LeanTweenType.easeOutBack : LeanTweenType.easeInBack);

		LeanTween.moveLocalX(Button_Info.gameObject, !gearOpened ? -270 : 0, 0.25f).setEase(!gearOpened ? LeanTweenType.easeOutBack : LeanTweenType.easeInBack);
		LeanTween.moveLocalX(Button_Media.gameObject, !gearOpened ? 270 : 0, 0.25f).setEase(!gearOpened ? LeanTweenType.easeOutBack : LeanTweenType.easeInBack);
		// All three tweens share one duration, so only the Settings tween re-enables gearReady.
		LeanTween.moveLocalY(Button_Settings.gameObject, !gearOpened ? -270 : 0, 0.25f).setEase(!gearOpened ? LeanTweenType.easeOutBack : LeanTweenType.easeInBack).setOnComplete(() => 
			{
				gearReady = true;	
			});

		// The flip comes after the tweens start, so every expression above reads the previous
		// state.
		gearOpened = !gearOpened;
	}

	/// <summary>
	/// A background tap closes the menu only when it is open, reusing the gear toggle and its
	/// gearReady guard.
	/// </summary>
	public void OnButtonTapped_Background()
	{
		if (!gearOpened)
		{
			return;
		}

		OnButtonTapped_Gear();
	}

	public void OnButtonTapped_Info()
	{
		if (!isReady)
			return;

		isReady = false;

		SceneManager.LoadScene("UI_About");
	}

	public void OnButtonTapped_Media()
	{
		if (!isReady)
			return;

		isReady = false;

		SceneManager.LoadScene("UI_Media");
	}

	public void OnButtonTapped_Settings()
	{
		Debug.Log("====>MainMenu.OnButtonTapped_Settings");
		if (!isReady)
			return;

		isReady = false;

		Modal_Settings.Show(() => 
			{
				isReady = true;	
			});
	}

	public void OnButtonTapped_Costumes()
	{
		if (!isReady)
			return;

		isReady = false;

		// LoadScene takes effect on the next frame, so the Java calls below still run.
		SceneManager.LoadScene("UI_Costumes");
		

		try
		{	
			AndroidJavaClass jc = new AndroidJavaClass("com.cyvidex.zjgs.vivo.a");
			int qrc = jc.CallStatic<int>("b");
			if(qrc==0)
			{
				AndroidJavaClass jcs = new AndroidJavaClass("edu.vivo.Comm");
				jcs.CallStatic("closeIcon");
			}
		}
		catch
		{
		}
		
		try
		{	
			AndroidJavaClass jc = new AndroidJavaClass("com.ralvelio.addwatchvideo.AddMoreGame");
			jc.CallStatic("GetUserInfoRemove");
		}
		catch
		{
			Debug.Log("====> btnBackGetUserInfoAdd==catch");
		}
	}
	/// <summary>
	/// Not gated by isReady; a failed Java call is only logged.
	/// </summary>
	public void OnButtonTapped_Kiz()
	{
		Debug.Log("====>MainMenu.OnButtonTapped_Kiz");
		try
		{	
			AndroidJavaClass jc = new AndroidJavaClass("com.ralvelio.addwatchvideo.AddMoreGame");
			jc.CallStatic("JumpLeisureSubject");
		}
		catch
		{
			Debug.Log("====> MenuController.Start===没找到JumpLeisureSubject");
		}
	}
}
