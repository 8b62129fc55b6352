/*
 * Shows a reward popup in one of three modes: a 20-star gift, a random character unlock, or a
 * watch-a-video offer. lastCase records the mode shown, so the buttons know what to grant. Opening
 * scales the popup in with a tween. Closing scales it out, refreshes the menu star label and
 * deactivates it shortly after.
 */
using UnityEngine;

public class GiftPopUp : MonoBehaviour
{

	public static GiftPopUp instance;
	public TweenScale _tweenScale;

	public UILabel pointLabel;

	public GameObject characterObject;
	public GameObject videoObject;
	public GameObject giftObject;

	/// <summary>
	/// Starts at 2 so the first request other than a character unlock shows the plain gift.
	/// </summary>
	int lastCase = 2;

	void Start ()
	{
		if (!instance)
			instance = this;
		gameObject.SetActive (false);
	}

	public void EnableObject (int _case)
	{
		// Requests other than 1 alternate. After a video popup the next one shows a gift (0);
		// otherwise a request for 0 becomes a video (2). Example: with lastCase 2 a call with 0
		// stays 0, and the next call with 0 becomes 2.
		if (_case != 1) {
			if (lastCase == 2)
				_case = 0;
			else if (_case == 0)
				_case = 2;
		} 

		// Show nothing when no video is ready or no character is left to unlock; lastCase
		// stays unchanged then.
		if (_case == 2 && AdNetwork.instance && !AdNetwork.instance.isVideoAdAvailable ())
			return;

		if (_case == 1 && CharacterSelection.instance.ReturnLockedCharactersCount () == 0)
			return;
		
		lastCase = _case;
		SetTweenScale (_tweenScale, Vector3.zero, Vector3.one, 0.3f);
		pointLabel.gameObject.SetActive (false);
		gameObject.SetActive (true);
		AudioManager.instance.PlayGiftPopUpEnableSound ();
		switch (_case) {
		case 0:
			characterObject.SetActive (false);
			videoObject.SetActive (false);
			giftObject.SetActive (true);
			break;
		case 1:
			characterObject.SetActive (false);
			videoObject.SetActive (false);
			giftObject.SetActive (true);
			break;
		case 2:
			characterObject.SetActive (false);
			videoObject.SetActive (true);
			giftObject.SetActive (false);
			break;
		}
	}

	public void DisableObject ()
	{
		SetTweenScale (_tweenScale, Vector3.one, Vector3.zero, 0.3f);
		Menu.instance.UpdateStarLabel ();
		// The popup deactivates after 0.1 s while the scale-out tween runs for 0.3 s.
		Invoke ("SwitchOffObject", 0.1f);
	}

	void SwitchOffObject ()
	{
		gameObject.SetActive (false);
	}

	public void GiftButton ()
	{
		if (lastCase == 0) {
			PlayerPrefs.SetInt ("Stars", PlayerPrefs.GetInt ("Stars", 0) + 20);
			pointLabel.text = "+20";
			giftObject.SetActive (false);
			pointLabel.gameObject.SetActive (true);
			HUD_manager._instance.UpdateStarLabel ();
		} else if (lastCase == 1) {
			// GetCharacter unlocks the character and deducts its stars, and that character's
			// texture replaces the gift.
			characterObject.GetComponent<UITexture> ().mainTexture = CharacterSelection.instance.GetCharacter ();
			giftObject.SetActive (false);
			characterObject.SetActive (true);
		}
		AudioManager.instance.PlayCoinBunchSound ();
		// Leaves the reward on screen for one second before closing.
		Invoke ("BackButton", 1f);
	}

	public void VideoButton ()
	{
		AdNetwork.instance.ShowRewardVideoAd ();
	}

	public void VideoAdWatched ()
	{
		PlayerPrefs.SetInt ("Stars", PlayerPrefs.GetInt ("Stars", 0) + 20);
		pointLabel.text = "+20";
		videoObject.SetActive (false);
		pointLabel.gameObject.SetActive (true);
		HUD_manager._instance.UpdateStarLabel ();
		AudioManager.instance.PlayCoinBunchSound ();
		Invoke ("BackButton", 1f);
	}

	void SetTweenScale (TweenScale _tween, Vector3 _from, Vector3 _to, float _duration)
	{
		_tween.from = _from;
		_tween.to = _to;
		_tween.duration = _duration;
		// Resetting tweenFactor to 0 makes each call replay the tween from _from.
		_tween.tweenFactor = 0f;
		_tween.enabled = true;
	}

	public void BackButton ()
	{
		DisableObject ();
	}

	void Update ()
	{
		if (Input.GetKeyUp (KeyCode.Escape)) {
			BackButton ();
		}
	}
}
