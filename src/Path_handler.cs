/*
 * Activates only the current chapter's shape among childObjs and initializes its Background. It
 * then toggles _bg off and on so that object's enable callbacks run again.
 */
using UnityEngine;

public class Path_handler : MonoBehaviour
{
	public static Path_handler _instance;

	public Transform[] childObjs;

	public GameObject _bg;

	void Start ()
	{
		if (_instance == null)
			_instance = this;
	}

	public void SetShape ()
	{
		for (int i = 0; i < childObjs.Length; i++) {
			childObjs [i].gameObject.SetActive (false);
		}
		int currentChapter = PlayerPrefs.GetInt ("CurrentChapter", 0);
		childObjs [currentChapter].gameObject.SetActive (true);
		childObjs [currentChapter].FindChild ("Background").GetComponent<Background> ().Intialize ();
		_bg.SetActive (false);
		_bg.SetActive (true);
	}
}
