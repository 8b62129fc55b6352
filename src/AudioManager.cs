/*
 * Plays the four wired clips through one AudioSource on request; instance is set by the first
 * AudioManager to run Start and stays null before that.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	public static AudioManager instance;
	public AudioSource audioSource;

	public AudioClip directionChangeClip;
	public AudioClip starCollectClip;
	public AudioClip coinBunchClip;
	public AudioClip giftPopUpEnableClip;

	void Start ()
	{
		if (!instance)
			instance = this;
	}

	public void PlayDirectionChangeSound ()
	{
		audioSource.PlayOneShot (directionChangeClip);
	}

	public void PlayStarCollectSound ()
	{
		audioSource.PlayOneShot (starCollectClip);
	}

	public void PlayCoinBunchSound ()
	{
		audioSource.PlayOneShot (coinBunchClip);
	}

	public void PlayGiftPopUpEnableSound ()
	{
		audioSource.PlayOneShot (giftPopUpEnableClip);
	}
}
