/*
 * Moves the player sprite and reacts to pickups and walls. The delegate thisUpdate holds the
 * current per-frame behavior: FirstInput waits for a tap off the UI, GetInput then moves forward
 * and turns on each tap, MoveToDoor shrinks the player into the door, and null stops it. Stars and
 * reverses count the level down through HUD_manager, whose result decides whether Obstacle_handler
 * places the door or another pickup. Hitting a border ends the game with a particle burst.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
	public static Player _instance;

	delegate void ThisUpdate ();

	ThisUpdate thisUpdate;
	int _direction;

	Vector3 _doorPos;

	public Color32[] tailParticleColors;
	public Color32[] deadParticleColors;

	public ParticleSystem tailParticleSystem;

	void Start ()
	{
		if (_instance == null)
			_instance = this;
	}

	public void Initialize ()
	{
		transform.localEulerAngles = Vector3.zero;
		transform.localScale = new Vector3 (0.6f, 0.6f, 1f);
		transform.position = new Vector3 (-2f, -1.5f, 0);
		_direction = 1;
		transform.GetComponent<Collider2D> ().enabled = true;
		transform.GetComponent<SpriteRenderer> ().enabled = true;
		transform.GetChild (0).gameObject.SetActive (true);
		Game_Manager._instance.isGamePlaying = true;
		// Each Initialize waits for a first tap before the player moves.
		thisUpdate = FirstInput;
		SetTailColorParticle ();
	}

	void SetTailColorParticle ()
	{
		tailParticleSystem.startColor = tailParticleColors [PlayerPrefs.GetInt ("CurrentPlayer", 0)];
	}

	void Update ()
	{
		if (thisUpdate != null)
			thisUpdate ();
	}

	void FirstInput ()
	{
		if (Input.GetMouseButtonDown (0)) {
			// Taps whose last NGUI hit is the object named UI Root are ignored, so they neither
			// start nor steer the player.
			if (UICamera.lastHit.transform && UICamera.lastHit.transform.name == "UI Root")
				return;
			thisUpdate = GetInput;
		}
	}

	void GetInput ()
	{
		if (!Game_Manager._instance.isGamePlaying)
			return;
		if (Input.GetMouseButtonDown (0)) {
			if (UICamera.lastHit.transform && UICamera.lastHit.transform.name == "UI Root")
				return;
			AudioManager.instance.PlayDirectionChangeSound ();
			// Each tap turns the player 90 degrees: clockwise while _direction is 1, and
			// counterclockwise after a reverse.
			transform.localEulerAngles -= new Vector3 (0, 0, 90 * _direction);
		}
		// Moves 0.075 units per frame along the facing direction.
		transform.localPosition += transform.up * 0.075f;
	}

	public void NoPlayerInput ()
	{
		thisUpdate = null;
	}

	void MoveToDoor ()
	{
		transform.localPosition = Vector3.Lerp (transform.position, _doorPos, Time.deltaTime * 10f);
		transform.localScale = Vector3.Lerp (transform.localScale, Vector3.zero, Time.deltaTime * 10f);
		// Scale shrinks from 0.6. Once it is under 0.1 the player is hidden and LevelClear runs
		// only once, because thisUpdate is cleared.
		if (transform.localScale.x < 0.1f) {
			transform.GetComponent<Collider2D> ().enabled = false;
			transform.GetComponent<SpriteRenderer> ().enabled = false;
			transform.GetChild (0).gameObject.SetActive (false);
			Game_Manager._instance.LevelClear ();
			thisUpdate = null;
		}
	}

	void OnCollisionEnter2D (Collision2D col)
	{

		if (col.transform.tag == "Border") {
			thisUpdate = null;
			transform.GetComponent<Collider2D> ().enabled = false;
			transform.GetComponent<SpriteRenderer> ().enabled = false;
			transform.GetChild (0).gameObject.SetActive (false);
			GenerateDeads._instance.Generate_Dead_Particles (transform.position, deadParticleColors [PlayerPrefs.GetInt ("CurrentPlayer", 0)], tailParticleColors [PlayerPrefs.GetInt ("CurrentPlayer", 0)]);
			Game_Manager._instance.GameOver ();
		}
	}

	void OnTriggerEnter2D (Collider2D col)
	{

		if (col.transform.tag == "Star") {
			col.transform.GetComponent<Collider2D> ().enabled = false;
			Destroy (col.gameObject);
			// The countdown and the next pickup come before the star is added to the saved total.
			Check_Level_Complete ();
			PlayerPrefs.SetInt ("Stars", PlayerPrefs.GetInt ("Stars", 0) + 1);
			HUD_manager._instance.UpdateStarLabel ();
			AudioManager.instance.PlayStarCollectSound ();
		}
		if (col.transform.tag == "Reverse") {
			col.transform.GetComponent<Collider2D> ().enabled = false;
			Destroy (col.gameObject);
			// A half turn plus negating _direction makes later taps turn the other way.
			transform.localEulerAngles -= new Vector3 (0, 0, 180);
			_direction = -_direction;
			Check_Level_Complete ();
			PlayerPrefs.SetInt ("Stars", PlayerPrefs.GetInt ("Stars", 0) + 1);
			HUD_manager._instance.UpdateStarLabel ();
			AudioManager.instance.PlayStarCollectSound ();
			AudioManager.instance.PlayDirectionChangeSound ();
		}
		if (col.transform.tag == "Door") {
			transform.GetComponent<Collider2D> ().enabled = false;
			col.transform.GetComponent<Collider2D> ().enabled = false;
			_doorPos = col.transform.position;
			thisUpdate = MoveToDoor;
			// The next level is saved as soon as the door is touched, before MoveToDoor finishes.
			HUD_manager._instance.UpdateLevel ();
		}
	}

	void Check_Level_Complete ()
	{
		if (HUD_manager._instance.Check_OpenDoor ())
			Obstacle_handler._instance.GenerateDoor ();
		else
			Obstacle_handler._instance.GenerateObstacle ();
	}
}
