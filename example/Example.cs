/*
 * Builds a small test scene in code, loads it through the player loop, then turns each console
 * line into frames, a button press, a grid drag or a printout until input ends. Every object comes
 * from Make, which records the parentless ones in roots. Press searches only those roots, and Show
 * prints only them. Build must wire every field that a Start method reads, since Load sends Start
 * to the active behaviours right after it. Objects built inactive get Start on the first frame
 * they are active.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Does the engine's part: builds the scene's objects in code, with blank named placeholder art
/// and the inspector's wiring, loads it, and plays it from typed commands, one a line.
/// </summary>
public static class Example
{
	/// <summary>
	/// Each parentless object, in creation order; Build clears it, so a reload leaves no root of
	/// the old scene here.
	/// </summary>
	static List<Transform> roots = new List<Transform> ();

	// The menu's buttons that call a panel while it is still hidden.
	static readonly string[] openers = { "Help ActiavateHelp", "CharacterSelection EnableObject" };

	static void Main ()
	{
		LoadScene ();
		string line;
		while ((line = Console.ReadLine ()) != null)
			Command (line);
	}

	public static void LoadScene ()
	{
		PlayerLoop.Load (Build);
	}

	static void Build ()
	{
		roots.Clear ();
		Transform prefabs = Make ("Prefabs", null).transform;
		// Left inactive, the templates under it take no part in updates or physics, which skip
		// objects not active in the hierarchy; a copy made from one is still active, since only
		// the template's own flag is copied.
		prefabs.gameObject.SetActive (false);

		// The chapter's shape: a square loop of side 4, walled in and out along a corridor 1 wide.
		GameObject shape = Make ("Square", null);
		GameObject background = Make ("Background", shape.transform);
		background.AddComponent<Background> ();
		background.AddComponent<TweenScale> ().duration = 0.5f;
		Transform waypoints = Make ("Waypoints_Parent", shape.transform).transform;
		// x and y each take -2, 0 and 2; skipping the centre leaves 8 waypoints at the ring's
		// corners and edge midpoints.
		for (int x = -2; x <= 2; x += 2)
			for (int y = -2; y <= 2; y += 2)
				if (x != 0 || y != 0)
					Make ("Waypoint", waypoints, x, y);
		// The inner block reaches 1.5 from the centre, and the outer walls at 2.75, 0.5 thick,
		// start at 2.5, so the corridor runs from 1.5 to 2.5 with the waypoints at 2 along its
		// middle; all walls are solid, not triggers.
		Box ("Wall", shape.transform, 0, 0, 3f, 3f, "Border", false);
		Box ("Wall", shape.transform, -2.75f, 0, 0.5f, 6f, "Border", false);
		Box ("Wall", shape.transform, 2.75f, 0, 0.5f, 6f, "Border", false);
		Box ("Wall", shape.transform, 0, 2.75f, 6f, 0.5f, "Border", false);
		Box ("Wall", shape.transform, 0, -2.75f, 6f, 0.5f, "Border", false);

		Path_handler path = Make ("Path_handler", null).AddComponent<Path_handler> ();
		path.childObjs = new [] { shape.transform };
		path._bg = background;
		Obstacle_handler obstacles = Make ("Obstacles", null).AddComponent<Obstacle_handler> ();
		obstacles.shapes = new [] { shape };
		obstacles.StarObj = Box ("Star", prefabs, 0, 0, 0.4f, 0.4f, "Star", true);
		obstacles.ReverseObj = Box ("Reverse", prefabs, 0, 0, 0.4f, 0.4f, "Reverse", true);
		obstacles.DoorObj = Box ("Door", prefabs, 0, 0, 0.4f, 0.4f, "Door", true);
		GenerateDeads deads = Make ("GenerateDeads", null).AddComponent<GenerateDeads> ();
		deads._deadDots = Make ("DeadDot", prefabs);
		deads._deadDots.AddComponent<Rigidbody2D> ();

		Color32[] tails = { new Color32 (255, 90, 90, 255), new Color32 (90, 200, 255, 255), new Color32 (120, 255, 120, 255), new Color32 (255, 220, 80, 255) };
		Color32[] deadColors = { new Color32 (160, 30, 30, 255), new Color32 (30, 90, 160, 255), new Color32 (40, 140, 40, 255), new Color32 (170, 130, 20, 255) };
		Player player = Dot<Player> ("Player", null);
		player.tailParticleSystem = player.transform.GetChild (0).GetComponent<ParticleSystem> ();
		player.tailParticleColors = tails;
		player.deadParticleColors = deadColors;
		// Inactive at load, so its Start runs on the first frame after PlayButton activates it,
		// not during Load.
		player.gameObject.SetActive (false);

		GameObject tutorial = Make ("Tutorial", null);
		PlayerTutorial tutor = Dot<PlayerTutorial> ("PlayerTutorial", tutorial.transform);
		tutor.tailParticleSystem = tutor.transform.GetChild (0).GetComponent<ParticleSystem> ();
		tutor.tailParticleColors = tails;
		tutor.deadParticleColors = deadColors;
		// x and y take only -2 and 2, giving four 0.2 square trigger boxes at the ring's corners.
		for (int x = -2; x <= 2; x += 4)
			for (int y = -2; y <= 2; y += 4)
				Box ("Box", tutorial.transform, x, y, 0.2f, 0.2f, "Box", true);
		Box ("Door", tutorial.transform, -2f, -1.2f, 0.4f, 0.4f, "Door", true);
		tutorial.SetActive (false);

		Game_Manager game = Make ("Game_Manager", null).AddComponent<Game_Manager> ();
		game.player = player;
		game.playerTutorial = tutor;
		game.tutorialObjects = tutorial;
		AudioManager audio = Make ("AudioManager", null).AddComponent<AudioManager> ();
		audio.audioSource = audio.gameObject.AddComponent<AudioSource> ();
		audio.directionChangeClip = new AudioClip { name = "turn" };
		audio.starCollectClip = new AudioClip { name = "star" };
		audio.coinBunchClip = new AudioClip { name = "coins" };
		audio.giftPopUpEnableClip = new AudioClip { name = "gift" };
		Make ("AdNetwork", null).AddComponent<AdNetwork> ();

		Transform ui = Make ("UI Root", null).transform;
		Menu menu = Make ("Menu", ui).AddComponent<Menu> ();
		menu.starLabel = Label ("StarLabel", menu.transform);

		CharacterSelection selection = Make ("CharacterSelection", ui).AddComponent<CharacterSelection> ();
		selection.menuCharacterImage = Make ("CharacterImage", menu.transform).AddComponent<UITexture> ();
		selection.player = player.GetComponent<SpriteRenderer> ();
		selection.gridTransform = Make ("Grid", selection.transform).transform;
		selection._CenterOnChildObj = selection.gridTransform.gameObject.AddComponent<UICenterOnChild> ();
		// Four characters 2 apart on the grid, at x 0, 2, 4 and 6, each with a Lock child and a
		// texture named character0 to character3.
		for (int i = 0; i < 4; i++) {
			UITexture image = Make ("Character", selection.gridTransform, i * 2, 0).AddComponent<UITexture> ();
			image.mainTexture = new Texture2D (64, 64) { name = "character" + i };
			Make ("Lock", image.transform);
		}
		selection.selectButtonObject = Make ("SelectButton", selection.transform);
		selection.starLabel = Label ("StarLabel", selection.transform);

		GiftPopUp gift = Make ("GiftPopUp", ui).AddComponent<GiftPopUp> ();
		gift._tweenScale = gift.gameObject.AddComponent<TweenScale> ();
		gift.pointLabel = Label ("PointLabel", gift.transform);
		gift.giftObject = Make ("Gift", gift.transform);
		gift.videoObject = Make ("Video", gift.transform);
		gift.characterObject = Make ("Character", gift.transform);
		gift.characterObject.AddComponent<UITexture> ();

		HUD_manager hud = Make ("HUD", ui).AddComponent<HUD_manager> ();
		hud.LevelNumber = Label ("LevelLabel", hud.transform);
		TweenScale pulse = hud.LevelNumber.gameObject.AddComponent<TweenScale> ();
		pulse.from = new Vector3 (1.5f, 1.5f, 1f);
		pulse.duration = 0.3f;
		hud.starLabel = Label ("StarLabel", hud.transform);
		Make ("Help", ui).AddComponent<Help> ();
		Make ("PauseMenu", ui).AddComponent<PauseMenu> ();
		TutorialHUD tutorialHud = Make ("TutorialHUD", ui).AddComponent<TutorialHUD> ();
		tutorialHud.arrow = Make ("Arrow", tutorialHud.transform);
	}

	static GameObject Make (string name, Transform parent, float x = 0, float y = 0)
	{
		GameObject g = new GameObject (name);
		g.transform.parent = parent;
		// The parent setter keeps world position, which would leave the object at minus the
		// parent's position; setting localPosition afterwards makes x and y relative to the
		// parent.
		g.transform.localPosition = new Vector3 (x, y, 0);
		if (parent is null)
			roots.Add (g.transform);
		return g;
	}

	static GameObject Box (string name, Transform parent, float x, float y, float width, float height, string tag, bool trigger)
	{
		GameObject g = Make (name, parent, x, y);
		g.tag = tag;
		Collider2D box = g.AddComponent<Collider2D> ();
		box.size = new Vector2 (width, height);
		box.isTrigger = trigger;
		return g;
	}

	static UILabel Label (string name, Transform parent)
	{
		return Make (name, parent).AddComponent<UILabel> ();
	}

	/// <summary>
	/// A dot with its collider, its sprite and its tail as first child.
	/// </summary>
	static T Dot<T> (string name, Transform parent) where T : MonoBehaviour, new ()
	{
		GameObject g = Make (name, parent);
		g.AddComponent<Collider2D> ().size = new Vector2 (0.4f, 0.4f);
		g.AddComponent<SpriteRenderer> ();
		Make ("tail", g.transform).AddComponent<ParticleSystem> ();
		return g.AddComponent<T> ();
	}

	/// <summary>
	/// tap, esc, wait N, press OBJECT METHOD, drag N or show.
	/// </summary>
	public static void Command (string line)
	{
		// Splitting drops empty pieces and the join restores single spaces, so "  tap " matches
		// tap; an empty line leaves no words and falls through every branch silently.
		string[] word = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		string command = string.Join (" ", word);
		int n;
		if (command == "tap" || command == "esc")
			PlayerLoop.Frame (command == "tap", command == "esc");
		else if (command == "show")
			roots.ForEach (root => Show (root, ""));
		else if (word.Length == 2 && word [0] == "wait" && int.TryParse (word [1], out n))
			for (; n > 0; n--)
				PlayerLoop.Frame (false, false);
		else if (word.Length == 2 && word [0] == "drag" && int.TryParse (word [1], out n))
			Drag (n);
		else if (word.Length == 3 && word [0] == "press")
			Press (word [1], word [2]);
		else if (word.Length > 0)
			Console.WriteLine ("unknown command: " + command);
	}

	/// <summary>
	/// As an NGUI button calls what the inspector wired to it.
	/// </summary>
	static void Press (string name, string method)
	{
		GameObject target = null;
		// The ?? keeps the first match, and Find searches depth-first in child order, so press
		// StarLabel reaches the menu's label before the picker's or the HUD's.
		foreach (Transform root in roots)
			target = target ?? Find (root, name);
		// A hidden target is refused, except an opener pair while the menu is active: press Help
		// ActiavateHelp passes with Help hidden.
		if (target is null || !target.activeInHierarchy && !(Menu.instance.gameObject.activeInHierarchy && Array.IndexOf (openers, name + " " + method) >= 0))
			Console.WriteLine (name + " is not shown");
		else if (!PlayerLoop.Send (target, method))
			Console.WriteLine (name + " has no " + method);
	}

	static GameObject Find (Transform t, string name)
	{
		if (t.name == name)
			return t.gameObject;
		for (int i = 0; i < t.childCount; i++) {
			GameObject found = Find (t.GetChild (i), name);
			if (found)
				return found;
		}
		return null;
	}

	/// <summary>
	/// The player's swipe to character n on the picker's grid.
	/// </summary>
	static void Drag (int n)
	{
		CharacterSelection selection = CharacterSelection.instance;
		// With the four characters Build makes, only n from 0 to 3 is accepted, and only while the
		// picker is active; drag 2 moves the grid to x -4.
		if (!selection.gameObject.activeInHierarchy || n < 0 || n >= selection.gridTransform.childCount)
			Console.WriteLine ("no character " + n + " to drag to");
		else
			selection._CenterOnChildObj.CenterOn (selection.gridTransform.GetChild (n));
	}

	static void Show (Transform t, string indent)
	{
		// An object whose own flag is off is skipped with its whole subtree, so the inactive
		// Prefabs root never prints.
		if (!t.gameObject.activeSelf)
			return;
		UILabel label = t.GetComponent<UILabel> ();
		UITexture image = t.GetComponent<UITexture> ();
		// World position to two decimals in invariant culture, then any label text in quotes and
		// any texture name in brackets, as in Character (2.00, 0.00) [character1].
		Console.WriteLine (FormattableString.Invariant ($"{indent}{t.name} ({t.position.x:0.00}, {t.position.y:0.00})") + (label ? " \"" + label.text + "\"" : "") + (image && image.mainTexture ? " [" + image.mainTexture.name + "]" : ""));
		for (int i = 0; i < t.childCount; i++)
			Show (t.GetChild (i), indent + "  ");
	}
}
