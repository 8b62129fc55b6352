using UnityEngine;

public class TutorialHUD : MonoBehaviour
{
	public static TutorialHUD instance;
	public GameObject arrow;

	void Start ()
	{
		if (!instance)
			instance = this;
		gameObject.SetActive (false);
	}

	/// <summary>
	/// Shows the hint arrow while the tutorial dot waits for a tap.
	/// </summary>
	public void ActivateArrow (bool _active)
	{
		arrow.SetActive (_active);
	}
}
