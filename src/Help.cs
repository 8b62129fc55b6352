/*
 * Shows or hides the help screen; it registers itself and starts hidden.
 */
using UnityEngine;

public class Help : MonoBehaviour
{
	public static Help instance;

	void Start ()
	{
		if (!instance)
			instance = this;
		gameObject.SetActive (false);
	}

	public void ActiavateHelp ()
	{
		gameObject.SetActive (true);
	}

	public void DeactivateHelp ()
	{
		gameObject.SetActive (false);
	}
}
