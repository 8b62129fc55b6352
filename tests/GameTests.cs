/*
 * Plays the scene through Example.Command strings ("press", "tap", "wait", "drag") and checks the
 * results through the scripts' static instances and PlayerPrefs. The constructor clears prefs and
 * reloads the scene before every test, so no test sees another's saved stars, unlocks or levels.
 * Helper properties read the player's dot, the newest obstacle child and the star count, and tests
 * sometimes move the dot onto a pickup directly instead of steering it there.
 */
using UnityEngine;
using Xunit;

// The scripts keep their instances in statics.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts from empty prefs and a freshly loaded scene, and plays it with the start's
/// commands.
/// </summary>
public class GameTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this reset runs before every test.
	/// </summary>
	public GameTests ()
	{
		// Prefs are wiped before the scene loads because the loaded scripts read prefs such as
		// stars and the current character.
		PlayerPrefs.DeleteAll ();
		Example.LoadScene ();
	}

	/// <summary>
	/// Commands run one after another in the given order, so each command acts on the state left by
	/// the one before it.
	/// </summary>
	static void Run (params string[] commands)
	{
		foreach (string command in commands)
			Example.Command (command);
	}

	static Transform Dot { get { return CharacterSelection.instance.player.transform; } }

	/// <summary>
	/// Takes the last child of the obstacle handler, so the handler needs at least one child. Right
	/// after a generate call, the tests treat this child as the newest pickup.
	/// </summary>
	static Transform Pickup { get { return Obstacle_handler._instance.transform.GetChild (Obstacle_handler._instance.transform.childCount - 1); } }

	/// <summary>
	/// PlayerPrefs.GetInt returns 0 when "Stars" was never set.
	/// </summary>
	static int Stars { get { return PlayerPrefs.GetInt ("Stars"); } }

	[Fact]
	public void TheMenuShowsStarsAndTheCurrentCharacter ()
	{
		PlayerPrefs.SetInt ("Stars", 37);
		PlayerPrefs.SetInt ("CurrentPlayer", 2);
		// The scene is loaded again so that it reads the prefs just set. The constructor's load
		// ran while the prefs were still empty.
		Example.LoadScene ();
		Assert.True (Menu.instance.gameObject.activeInHierarchy);
		Assert.Equal ("37", Menu.instance.starLabel.text);
		Assert.Equal ("character2", CharacterSelection.instance.menuCharacterImage.mainTexture.name);
		Assert.Equal (1, PlayerPrefs.GetInt ("Character_0"));
	}

	[Fact]
	public void ALevelPlaysToItsDoorAndTheNextStarts ()
	{
		Run ("press Game_Manager PlayButton", "wait 5");
		Assert.Equal ("01", HUD_manager._instance.LevelNumber.text);
		Assert.Equal (1, Obstacle_handler._instance.transform.childCount);
		Assert.Equal (new Vector3 (-2f, -1.5f, 0), Dot.position);
		Run ("tap", "wait 1");
		// The last argument compares to four decimal places. After one second of waiting, y has
		// gone from -1.5 to -1.425.
		Assert.Equal (-1.425f, Dot.position.y, 4);
		Run ("tap");
		Assert.Equal (1f, Dot.up.x, 4);
		// Putting the dot on the pickup and waiting lets the game register the touch. The first
		// pickup adds one star, and the pickup after it is tagged Door.
		Dot.position = Pickup.position;
		Run ("wait 1");
		Assert.Equal (1, Stars);
		Assert.Equal ("Door", Pickup.tag);
		Dot.position = Pickup.position;
		Run ("wait 60");
		Assert.Equal (2, PlayerPrefs.GetInt ("CurrentLevel_chapter_0"));
		Assert.Equal (2, PlayerPrefs.GetInt ("MaxLevel_chapter_0"));
		Assert.Equal ("02", HUD_manager._instance.LevelNumber.text);
	}

	[Fact]
	public void AWallBurstsTheDotAndBringsBackTheMenuWithAGift ()
	{
		Run ("press Game_Manager PlayButton", "tap", "wait 60");
		Vector3 crashed = Dot.position;
		// Fifteen children under GenerateDeads after the crash is the count of pieces the test
		// expects the dot to burst into.
		Assert.Equal (15, GenerateDeads._instance.transform.childCount);
		Assert.False (Menu.instance.gameObject.activeSelf);
		Run ("wait 60");
		Assert.Equal (crashed, Dot.position);
		Assert.True (Menu.instance.gameObject.activeSelf);
		Assert.True (GiftPopUp.instance.gameObject.activeSelf);
	}

	[Fact]
	public void APausedDotHoldsStill ()
	{
		Run ("press Game_Manager PlayButton", "tap", "press HUD PauseButton");
		Vector3 paused = Dot.position;
		Run ("wait 10");
		Assert.Equal (paused, Dot.position);
		Run ("press PauseMenu DeactivatePause", "wait 10");
		Assert.NotEqual (paused, Dot.position);
	}

	[Fact]
	public void HelpOpensAndCloses ()
	{
		Run ("press Help ActiavateHelp");
		Assert.True (Help.instance.gameObject.activeSelf);
		Run ("press Help DeactivateHelp");
		Assert.False (Help.instance.gameObject.activeSelf);
	}

	[Fact]
	public void OnlyAnUnlockedCharacterCanBeChosen ()
	{
		PlayerPrefs.SetInt ("Character_2", 1);
		CharacterSelection selection = CharacterSelection.instance;
		Run ("press CharacterSelection EnableObject", "wait 1", "drag 1");
		Assert.False (selection.selectButtonObject.activeSelf);
		Run ("drag 2", "press CharacterSelection SelectButton");
		Assert.Equal (2, PlayerPrefs.GetInt ("CurrentPlayer"));
		Assert.Equal ("character2", selection.menuCharacterImage.mainTexture.name);
		Assert.Equal ("character2", selection.player.sprite.texture.name);
		Run ("press CharacterSelection EnableObject");
		// The selection screen is opened a second time. The onCenter event must still hold only
		// one handler, not one per opening.
		Assert.Single (selection._CenterOnChildObj.onCenter.GetInvocationList ());
	}

	[Fact]
	public void GiftsGiveStarsAndACharacter ()
	{
		GiftPopUp.instance.EnableObject (0);
		Run ("press GiftPopUp GiftButton", "wait 70");
		Assert.Equal (20, Stars);
		GiftPopUp.instance.EnableObject (0);
		Run ("press GiftPopUp VideoButton", "wait 70");
		Assert.Equal (40, Stars);
		// With 100 stars, the character gift is expected to spend them all, leaving 0, and to
		// unlock a character other than 0.
		PlayerPrefs.SetInt ("Stars", 100);
		GiftPopUp.instance.EnableObject (1);
		Run ("press GiftPopUp GiftButton");
		int chosen = PlayerPrefs.GetInt ("CurrentPlayer");
		Assert.NotEqual (0, chosen);
		Assert.Equal (1, PlayerPrefs.GetInt ("Character_" + chosen));
		Assert.Equal (0, Stars);
	}

	[Fact]
	public void TheTutorialDotWaitsOnABoxForATap ()
	{
		GameObject arrow = TutorialHUD.instance.arrow;
		Transform tutor = Game_Manager._instance.playerTutorial.transform;
		Run ("press Game_Manager TutorialButton", "tap", "wait 40");
		Assert.Equal (new Vector3 (-2f, 2f, 0), tutor.position);
		Assert.True (arrow.activeSelf);
		Run ("tap", "wait 1");
		Assert.False (arrow.activeSelf);
		Assert.Equal (1f, tutor.up.x, 4);
	}

	[Fact]
	public void ThePopUpAlternatesAndSkipsACharacterGiftWithNoneLeft ()
	{
		GiftPopUp gift = GiftPopUp.instance;
		// Unlocks characters 1 to 3. Character 0 is unlocked on load, so no locked character is
		// left and EnableObject(1) keeps the popup hidden.
		for (int i = 1; i < 4; i++)
			PlayerPrefs.SetInt ("Character_" + i, 1);
		gift.EnableObject (1);
		Assert.False (gift.gameObject.activeSelf);
		// Each EnableObject(0) switches between the gift view and the video view.
		gift.EnableObject (0);
		Assert.True (gift.giftObject.activeSelf);
		gift.EnableObject (0);
		Assert.True (gift.videoObject.activeSelf);
		Assert.False (gift.giftObject.activeSelf);
		gift.EnableObject (0);
		Assert.True (gift.giftObject.activeSelf);
		Assert.False (gift.videoObject.activeSelf);
	}

	[Fact]
	public void AReverseTurnsTheDotRoundAndMirrorsItsNextTurn ()
	{
		Run ("press Game_Manager PlayButton", "tap", "wait 1");
		Obstacle_handler._instance.GenerateReverse ();
		Dot.position = Pickup.position;
		Run ("wait 1");
		Assert.Equal (-1f, Dot.up.y, 4);
		Run ("tap");
		Assert.Equal (1f, Dot.up.x, 4);
	}

	[Fact]
	public void ANewPickupLandsAtLeastTwoUnitsFromTheLast ()
	{
		Run ("press Game_Manager PlayButton");
		// Fifty rounds, each comparing the new pickup with the one generated just before it.
		for (int i = 0; i < 50; i++) {
			Vector2 last = Pickup.position;
			Obstacle_handler._instance.GenerateObstacle ();
			Assert.True (Vector2.Distance (last, Pickup.position) >= 2f);
		}
	}
}
