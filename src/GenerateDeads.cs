/*
 * Spawns a burst of 15 physics dots at a death position and parents them here, so Clear_Particles
 * can remove them all. Each dot gets a random integer impulse from -4 to 4 on both axes.
 */
using UnityEngine;

public class GenerateDeads : MonoBehaviour
{
	public static GenerateDeads _instance;
	public GameObject _deadDots;

	void Start ()
	{
		if (_instance == null)
			_instance = this;


	}

	public void Generate_Dead_Particles (Vector3 _pos, Color32 _color1, Color32 _color2)
	{
		for (int i = 0; i < 15; i++) {
			GameObject _tempDots = Instantiate (_deadDots);
			_tempDots.transform.parent = transform;
			_tempDots.transform.position = _pos;
			_tempDots.GetComponent<Rigidbody2D>().AddForce (new Vector2 (Random.Range (-4, 5), Random.Range (-4, 5)), ForceMode2D.Impulse);
		}
	}

	public void Clear_Particles ()
	{
		// Destroy takes effect at the end of the frame, so childCount stays fixed while this loop
		// runs.
		for (int i = 0; i < transform.childCount; i++) {
			Destroy (transform.GetChild (i).gameObject);
		}
	}
}
