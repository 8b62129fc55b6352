/*
 * Tutorial version of the player: it moves like Player but stops at "Box" triggers and waits for a
 * tap. FirstInput starts plain forward motion in SpeedUp. A Box snaps the player to it, shows the
 * hint arrow and switches to TapInput, whose tap turns the player and resumes motion. Stars and
 * reverses only place the next pickup, with no star reward and no countdown. Door and border
 * handling match Player.
 */
using UnityEngine;

public class PlayerTutorial : MonoBehaviour
{
	public static PlayerTutorial _instance;

	delegate void ThisUpdate ();

	ThisUpdate thisUpdate;
	int _direction;

	Vector3 _doorPos;

	public Color32[] tailParticleColors;
	public Color32[] deadParticleColors;

	public ParticleSystem tailParticleSystem;

	bool isReturn;

	void Start ()
	{
		if (_instance == null)
			_instance = this;
	}

	public void Initialize ()
	{
		transform.localEulerAngles = Vector3.zero;
		transform.localScale = new Vector3 (0.6f, 0.6f, 1f);
		// Starts 1 unit higher than Player's start position.
		transform.position = new Vector3 (-2f, -0.5f, 0);
		_direction = 1;
		transform.GetComponent<Collider2D> ().enabled = true;
		transform.GetComponent<SpriteRenderer> ().enabled = true;
		transform.GetChild (0).gameObject.SetActive (true);
		Game_Manager._instance.isGamePlaying = true;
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
			if (UICamera.lastHit.transform && UICamera.lastHit.transform.name == "UI Root")
				return;
			thisUpdate = SpeedUp;
			// Hides the hint arrow once the player starts moving.
			TutorialHUD.instance.ActivateArrow (false);
		}
	}

	void GetInput ()
	{
		// Turns 90 degrees per tap without moving forward, using the same UI Root check as
		// FirstInput.
		if (Input.GetMouseButtonDown (0)) {
			if (UICamera.lastHit.transform && UICamera.lastHit.transform.name == "UI Root")
				return;
			AudioManager.instance.PlayDirectionChangeSound ();
			transform.localEulerAngles -= new Vector3 (0, 0, 90 * _direction);
		}
	}

	void SpeedUp ()
	{
		// Moves 0.075 units per frame but never turns; turning happens only in TapInput.
		transform.localPosition += transform.up * 0.075f;
	}

	void TapInput ()
	{
		// Has no UI Root check, so any tap counts as the turn.
		if (Input.GetMouseButtonDown (0)) {
			AudioManager.instance.PlayDirectionChangeSound ();
			transform.localEulerAngles -= new Vector3 (0, 0, 90 * _direction);
			thisUpdate = SpeedUp;
			TutorialHUD.instance.ActivateArrow (false);
		}
	}

	public void NoPlayerInput ()
	{
		thisUpdate = null;
	}

	void MoveToDoor ()
	{
		transform.localPosition = Vector3.Lerp (transform.position, _doorPos, Time.deltaTime * 10f);
		transform.localScale = Vector3.Lerp (transform.localScale, Vector3.zero, Time.deltaTime * 10f);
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
		if (col.transform.tag == "Box") {
			TutorialHUD.instance.ActivateArrow (true);
			// Snapping to the box's center fixes where the turn happens, whatever frame the
			// trigger fired on.
			transform.position = col.transform.position;
			thisUpdate = TapInput;
		}
		if (col.transform.tag == "Star") {
			col.transform.GetComponent<Collider2D> ().enabled = false;
			Destroy (col.gameObject);
			// Unlike Player, nothing is counted or awarded; the next pickup is placed right away.
			Obstacle_handler._instance.GenerateObstacle ();
			AudioManager.instance.PlayStarCollectSound ();
		}
		if (col.transform.tag == "Reverse") {
			col.transform.GetComponent<Collider2D> ().enabled = false;
			Destroy (col.gameObject);
			transform.localEulerAngles -= new Vector3 (0, 0, 180);
			_direction = -_direction;
			Obstacle_handler._instance.GenerateObstacle ();
			AudioManager.instance.PlayStarCollectSound ();
			AudioManager.instance.PlayDirectionChangeSound ();
		}
		if (col.transform.tag == "Door") {
			transform.GetComponent<Collider2D> ().enabled = false;
			col.transform.GetComponent<Collider2D> ().enabled = false;
			_doorPos = col.transform.position;
			thisUpdate = MoveToDoor;
			// Advances the saved level just as Player does.
			HUD_manager._instance.UpdateLevel ();
		}
	}

	void Check_Level_Complete ()
	{
		// Makes the same door-or-pickup choice as Player, driven by HUD_manager's countdown.
		if (HUD_manager._instance.Check_OpenDoor ())
			Obstacle_handler._instance.GenerateDoor ();
		else
			Obstacle_handler._instance.GenerateObstacle ();
	}
}
