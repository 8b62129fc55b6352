/*
 * Shows the level number and star count during play, and counts down the pickups left before the
 * exit door appears. The countdown starts at the current chapter's level number, so level N needs
 * N pickups. UpdateLevel then advances the saved level and the chapter's maximum.
 */
using UnityEngine;

public class HUD_manager : MonoBehaviour
{
	public static HUD_manager _instance;
	int count;

	public UILabel LevelNumber;
	TweenScale _levelNumberTweenScale;
	public UILabel starLabel;

	void Start ()
	{
		if (_instance == null)
			_instance = this;

		_levelNumberTweenScale = LevelNumber.GetComponent<TweenScale> ();
		gameObject.SetActive (false);
	}

	public void Initialize ()
	{
		gameObject.SetActive (false);
		// Turning the object off and then on fires its components' disable and enable callbacks
		// each time play starts.
		gameObject.SetActive (true);
		string _mode = "_chapter_" + PlayerPrefs.GetInt ("CurrentChapter", 0).ToString ();
		count = PlayerPrefs.GetInt ("CurrentLevel" + _mode, 1);
		LevelNumber.text = count.ToString ("D2");
		UpdateStarLabel ();
	}

	public void UpdateStarLabel ()
	{
		starLabel.text = PlayerPrefs.GetInt ("Stars", 0).ToString ("D2");
	}

	public bool Check_OpenDoor ()
	{
		count--;
		LevelNumber.text = count.ToString ("D2");

		_levelNumberTweenScale.tweenFactor = 0f;
		_levelNumberTweenScale.enabled = true;

		// Example: at level 3 the count goes 2, 1, 0, so the third pickup returns true.
		if (count == 0)
			return true;
		else
			return false;
	}

	public void UpdateLevel ()
	{
		string _mode = "_chapter_" + PlayerPrefs.GetInt ("CurrentChapter", 0).ToString ();
		// Keys are kept per chapter, e.g. "CurrentLevel_chapter_1", and the maximum rises only
		// when the new level passes it.
		PlayerPrefs.SetInt ("CurrentLevel" + _mode, PlayerPrefs.GetInt ("CurrentLevel" + _mode, 1) + 1);
		if (PlayerPrefs.GetInt ("MaxLevel" + _mode, 1) < PlayerPrefs.GetInt ("CurrentLevel" + _mode, 1))
			PlayerPrefs.SetInt ("MaxLevel" + _mode, PlayerPrefs.GetInt ("CurrentLevel" + _mode, 1));
	}

	public void PauseButton ()
	{
		PauseMenu.instance.ActiavatePause ();
	}
}
