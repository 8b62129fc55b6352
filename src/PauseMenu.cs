using UnityEngine;

/// <summary>
/// Pause panel; while it shows, isGamePlaying is false, so the dot holds still.
/// </summary>
public class PauseMenu : MonoBehaviour
{
	public static PauseMenu instance;

	void Start ()
	{
		if (!instance)
			instance = this;
		gameObject.SetActive (false);
	}

	public void ActiavatePause ()
	{
		gameObject.SetActive (true);
		Game_Manager._instance.isGamePlaying = false;
	}

	public void DeactivatePause ()
	{
		gameObject.SetActive (false);
		Game_Manager._instance.isGamePlaying = true;
	}
}
