/*
 * Shows the saved star count, 0 if none, at Start and on each UpdateStarLabel call.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{
	public static Menu instance;
	public UILabel starLabel;

	void Start ()
	{
		if (!instance)
			instance = this;
		UpdateStarLabel ();
	}

	public void UpdateStarLabel ()
	{
		starLabel.text = PlayerPrefs.GetInt ("Stars", 0).ToString ();
	}
}
