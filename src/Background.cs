using UnityEngine;

public class Background : MonoBehaviour
{
	/// <summary>
	/// Restarts the scale tween so the shape grows in.
	/// </summary>
	public void Intialize ()
	{
		TweenScale _tweenScale = GetComponent<TweenScale> ();
		_tweenScale.tweenFactor = 0f;
		_tweenScale.enabled = true;
	}
}
