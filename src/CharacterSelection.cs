/*
 * Runs the character-picker screen. On each open it rebuilds the list of character images from the
 * grid's children, shades the locked ones and centers the current pick. Centering a child shows
 * the select button only if that character is unlocked. Unlock state is kept in PlayerPrefs as
 * "Character_<index>" and the chosen index as "CurrentPlayer", which also sets the in-game sprite
 * and the menu image. GetCharacter and ReturnLockedCharactersCount serve the gift popup, where a
 * random locked character is unlocked for 100 stars.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterSelection : MonoBehaviour
{

	public static CharacterSelection instance;
	public UITexture menuCharacterImage;
	public SpriteRenderer player;


	public Transform gridTransform;
	public UITexture[] playerImages;

	public UICenterOnChild _CenterOnChildObj;
	public GameObject selectButtonObject;

	string currentObjectNumber;
	public UILabel starLabel;


	void Start ()
	{

		if (!instance)
			instance = this;
		SetPlayerImages ();
		// Start builds the sprite before hiding the screen, so the player's look is set before the
		// picker is ever opened.
		gameObject.SetActive (false);
	}

	void OnEnable ()
	{
		GetTheArray ();
		// Removed again in OnDisable, so each open holds one handler.
		_CenterOnChildObj.onCenter += OnCenteredObj;
		starLabel.text = PlayerPrefs.GetInt ("Stars", 0).ToString () + "/100";
		Invoke ("setCenterObj", 0.01f);
	}

	void OnDisable ()
	{
		_CenterOnChildObj.onCenter -= OnCenteredObj;
	}

	void setCenterObj ()
	{
		// The saved index is used directly into playerImages, so it relies on GetTheArray having
		// filled the array in grid-child order.
		_CenterOnChildObj.CenterOn (playerImages [PlayerPrefs.GetInt ("CurrentPlayer", 0)].transform);

	}

	void OnCenteredObj (GameObject go)
	{
		// GetTheArray renamed each child to its index, so this string parses as the character
		// index in SelectButton.
		currentObjectNumber = go.name;
		if (PlayerPrefs.GetInt ("Character_" + go.name, 0) == 0) {
			selectButtonObject.SetActive (false);
		} else {
			selectButtonObject.SetActive (true);
		}
	}

	public void SelectButton ()
	{
		PlayerPrefs.SetInt ("CurrentPlayer", System.Convert.ToInt32 (currentObjectNumber));
		SetPlayerImages ();
		BackButton ();
	}

	void SetPlayerImages ()
	{
		Texture2D playerTexture = (Texture2D)playerImages [PlayerPrefs.GetInt ("CurrentPlayer", 0)].mainTexture;
		// A pixels-per-unit of 1000 with a centered pivot makes a 200-pixel-wide texture 0.2 world
		// units wide.
		player.sprite = Sprite.Create (playerTexture, new Rect (0, 0, playerTexture.width, playerTexture.height), new Vector2 (0.5f, 0.5f), 1000);
		menuCharacterImage.mainTexture = playerTexture;
	}

	void GetTheArray ()
	{
		playerImages = new UITexture[gridTransform.childCount];
		for (int i = 0; i < gridTransform.childCount; i++) {
			playerImages [i] = gridTransform.GetChild (i).GetComponent<UITexture> ();
			// Renaming each child to its index lets OnCenteredObj and SelectButton recover its
			// position from the GameObject alone.
			playerImages [i].name = i.ToString ();

			if (PlayerPrefs.GetInt ("Character_" + i.ToString (), 0) == 0) {
				// Locked characters are tinted dark grey and their first child is shown; unlocked
				// ones get full color with that child hidden.
				playerImages [i].color = new Color32 (36, 36, 36, 255);

				playerImages [i].transform.GetChild (0).gameObject.SetActive (true);
			} else {
				playerImages [i].color = Color.white;

				playerImages [i].transform.GetChild (0).gameObject.SetActive (false);
			}
		}
	}

	public Texture2D GetCharacter ()
	{
		List<int> lockedCharacters = new List<int> ();
		for (int i = 0; i < playerImages.Length; i++) {
			if (PlayerPrefs.GetInt ("Character_" + i.ToString (), 0) == 0) {
				lockedCharacters.Add (i);
			}
		}
		if (lockedCharacters.Count > 0) {
			int character = lockedCharacters [Random.Range (0, lockedCharacters.Count)];
			PlayerPrefs.SetInt ("Character_" + character.ToString (), 1);
			PlayerPrefs.SetInt ("CurrentPlayer", character);
			// Unlocking costs 100 stars, the same figure the star label shows as its target.
			PlayerPrefs.SetInt ("Stars", PlayerPrefs.GetInt ("Stars", 0) - 100);
			SetPlayerImages ();
			return (Texture2D)playerImages [character].mainTexture;
		} else
			return (Texture2D)playerImages [PlayerPrefs.GetInt ("CurrentPlayer", 0)].mainTexture;
	}

	public int ReturnLockedCharactersCount ()
	{
		int count = 0;
		// Counts over the grid's children directly rather than over playerImages.
		for (int i = 0; i < gridTransform.childCount; i++) {
			if (PlayerPrefs.GetInt ("Character_" + i.ToString (), 0) == 0) {
				count++;
			}
		}

		return count;
	}

	public void EnableObject ()
	{
		gameObject.SetActive (true);
	}

	public void DisableObject ()
	{
		gameObject.SetActive (false);
		Menu.instance.gameObject.SetActive (true);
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
