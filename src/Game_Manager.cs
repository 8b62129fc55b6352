using UnityEngine;

/// <summary>
/// Starts a level or the tutorial from the menu, the next level at a door, and brings the menu
/// back after a crash.
/// </summary>
public class Game_Manager : MonoBehaviour
{
	public static Game_Manager _instance;
	public bool isGamePlaying;

	public Player player;
	public PlayerTutorial playerTutorial;
	public GameObject tutorialObjects;

	void Start ()
	{
		if (_instance == null)
			_instance = this;
		// The default character is always owned.
		PlayerPrefs.SetInt ("Character_0", 1);
	}

	public void PlayButton ()
	{
		Menu.instance.gameObject.SetActive (false);
		tutorialObjects.SetActive (false);
		TutorialHUD.instance.gameObject.SetActive (false);
		player.gameObject.SetActive (true);
		StartLevel ();
		HUD_manager._instance.Initialize ();
		player.Initialize ();
	}

	public void TutorialButton ()
	{
		Menu.instance.gameObject.SetActive (false);
		HUD_manager._instance.gameObject.SetActive (false);
		player.gameObject.SetActive (false);
		tutorialObjects.SetActive (true);
		StartLevel ();
		TutorialHUD.instance.gameObject.SetActive (true);
		TutorialHUD.instance.ActivateArrow (true);
		playerTutorial.Initialize ();
	}

	void StartLevel ()
	{
		Path_handler._instance.SetShape ();
		GenerateDeads._instance.Clear_Particles ();
		Obstacle_handler._instance.Initialize ();
	}

	/// <summary>
	/// The door has already advanced CurrentLevel. The dot clears its own update right after this
	/// call, so the next level starts a moment later.
	/// </summary>
	public void LevelClear ()
	{
		Invoke ("PlayButton", 0.5f);
	}

	/// <summary>
	/// The menu comes back about a second later, so the burst can be seen.
	/// </summary>
	public void GameOver ()
	{
		isGamePlaying = false;
		Invoke ("ShowMenu", 1f);
	}

	void ShowMenu ()
	{
		HUD_manager._instance.gameObject.SetActive (false);
		tutorialObjects.SetActive (false);
		TutorialHUD.instance.gameObject.SetActive (false);
		Obstacle_handler._instance.ClearObstacles ();
		Menu.instance.gameObject.SetActive (true);
		Menu.instance.UpdateStarLabel ();
		// 1 asks for a character gift; the pop-up alternates 0 between a gift and a video by itself.
		GiftPopUp.instance.EnableObject (PlayerPrefs.GetInt ("Stars", 0) >= 100 ? 1 : 0);
	}
}
