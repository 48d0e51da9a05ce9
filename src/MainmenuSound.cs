using UnityEngine;
using System.Collections;

public class MainmenuSound : MonoBehaviour {

	private static MainmenuSound Minstance;

	GameObject Sound;
	GameObject GPSound;

	public int level;
	// Use this for initialization
	void Awake () {
		Sound = GameObject.Find ("BackgroundSound"); //game object assigned
		GPSound = GameObject.Find ("GPSound");

		// Only the first instance survives scene loads; later copies destroy themselves, so Sound
		// and GPSound stay bound to objects found when the first one woke.
		if (Minstance) { //destroy the next object if the object is already reated
			Destroy (gameObject);
		} else {
			Minstance = this;
			Minstance.GPSound.SetActive(false); //assign this and don't destroy it
			DontDestroyOnLoad(this);
		}
	}
	
	// Update is called once per frame
	void Update () {
		level = Application.loadedLevel; //check the loaded level every frame

		// Scene indices 0 and 1 keep the menu music; any higher index counts as gameplay.
		if (Application.loadedLevel > 1) { //if the level is bigger than 1 call shide()
			Shide();
		}
	}

	public static void Sshow() {
		if (!SInstanceExists ()) { //if the instance doesnt exist return
			return;
		}
		Minstance.Sound.SetActive (true); //otherwise make it active and show the gameobject
	}


	public static void Shide() { //if the instance exists hide the sound
		if (!SInstanceExists ()) {
			return;
		}
		Minstance.Sound.SetActive (false);
		Minstance.StartCoroutine ("wait");

	}
	
	private static bool SInstanceExists() {
		if (!Minstance)
			return false;
		return true;
		}
	
	/// <summary>
	/// Gameplay sound comes on 3.5 seconds after the menu music is hidden.
	/// </summary>
	IEnumerator wait() {
		yield return new WaitForSeconds (3.5f);
		Minstance.GPSound.SetActive (true);
	}

}
