// Plain stand-in for the rewarded-video ad service, which can't be had here: a video is always
// ready, and showing one reports it watched at once.
using UnityEngine;

public class AdNetwork : MonoBehaviour
{
	public static AdNetwork instance;

	void Start ()
	{
		if (!instance)
			instance = this;
	}

	public bool isVideoAdAvailable ()
	{
		return true;
	}

	public void ShowRewardVideoAd ()
	{
		GiftPopUp.instance.VideoAdWatched ();
	}
}
