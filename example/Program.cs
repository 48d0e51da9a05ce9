// The start: Unity's part for the scripts. It builds the scenes they load (plain objects, no art),
// starts scene 0, runs frames and passes typed clicks, keys and physics messages on, one a line.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// The array index is the scene number LoadLevel takes, so Level01 is scene 2 and Level02 is
	/// scene 3, both built by Level.
	/// </summary>
	public static readonly (string name, Action build)[] Scenes = {
		("MainMenu", MainMenu), ("LevelSelection", LevelSelection), ("Level01", Level), ("Level02", Level) };

	public static void Main ()
	{
		Application.scenes = Scenes;
		// LoadLevel only records the index. The first Frame builds scene 0 at its end and calls
		// Awake, and the second runs Start and the first Update.
		Application.LoadLevel (0);
		Application.Frame ();
		Application.Frame ();
		for (string line; (line = Console.ReadLine ()) != null && line != "quit";)
		{
			// A bad line (a missing word, an unparsable number or a name Get cannot find) only
			// prints its message, and the loop goes on.
			try { Act (line); }
			catch (Exception x) { Console.WriteLine (x.Message); }
		}
		Application.Quit ();
	}

	// One typed action, then a frame.
	public static void Act (string line)
	{
		string[] w = line.Split (' ');
		switch (w[0])
		{
			// w[2] names the method. A fourth word is parsed and passed as an int, else null, so
			// "click LevelSelection LevelButtonClick 3" calls it with 3.
			case "click": Get (w[1]).SendMessage (w[2], w.Length > 3 ? int.Parse (w[3]) : null); break;
			case "escape": Input.Press (KeyCode.Escape); break;
			case "wait": Wait (float.Parse (w[1])); break;
			case "enter": Get (w[1]).SendMessage ("OnTriggerEnter", Get (w[2]).GetComponent<Collider> ()); break;
			case "stay":
				// The nested Act sends the enter and runs a frame, each stay gets its own frame,
				// and the closing frame adds one more: "stay FailZone Bus 601" is one enter, 601
				// stays and 603 frames.
				Act ("enter " + w[1] + " " + w[2]);
				GameObject zone = Get (w[1]);
				Collider other = Get (w[2]).GetComponent<Collider> ();
				for (int i = int.Parse (w[3]); i > 0; i--)
				{
					zone.SendMessage ("OnTriggerStay", other);
					Application.Frame ();
				}
				break;
			case "particle": Get (w[1]).SendMessage ("OnParticleCollision", Get (w[2])); break;
			case "show":
				Transform t = Get (w[1]).transform;
				Console.WriteLine ($"{w[1]}: active {t.gameObject.activeSelf}, position {t.position}, local {t.localPosition}, rotation {t.rotation}");
				break;
			// The key is everything after "pref ", so keys with spaces such as "Levels Unlocked"
			// work.
			case "pref": Console.WriteLine (line.Substring (5) + " = " + PlayerPrefs.GetString (line.Substring (5))); break;
			default:
				Console.WriteLine ("unknown action: " + w[0] + " (the README lists them)");
				return;
		}
		Application.Frame ();
	}

	static void Wait (float seconds)
	{
		// Each frame adds 0.02 s times timeScale, so "wait 0.2" at scale 1 runs about ten frames,
		// plus the one Act adds after it.
		for (float t = 0; t < seconds; t += Time.deltaTime)
			Application.Frame ();
	}

	// An active object by name, then its children, inactive ones too: "LoadingScreen/LoadingImage".
	static GameObject Get (string path)
	{
		string[] names = path.Split ('/');
		// Only the first name goes through Find, which sees active objects only; the rest use
		// FindChild, which ignores activity. A missing name throws, and Main reports it.
		return names.Skip (1).Aggregate (GameObject.Find (names[0]).transform, (t, n) => t.FindChild (n)).gameObject;
	}

	static GameObject Make (string name, GameObject parent = null, bool active = true, string tag = "Untagged", float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject (name) { tag = tag };
		g.transform.parent = parent?.transform;
		g.transform.localPosition = new Vector3 (x, y, z);
		g.SetActive (active);
		return g;
	}

	static void LoadingScreen ()
	{
		GameObject screen = Make ("LoadingScreen");
		screen.AddComponent<LoadingScreen46> ().loadingImage = Make ("LoadingImage", screen, false);
	}

	public static void MainMenu ()
	{
		GameObject menu = Make ("MainMenu");
		MainMenuScript script = menu.AddComponent<MainMenuScript> ();
		script.play = Make ("Play", menu, false);
		script.moreapps = Make ("MoreApps", menu, false);
		script.rateUs = Make ("RateUs", menu, false);
		script.removeAdsButton = Make ("RemoveAds", menu);
		script.Consoli_ads = Make ("ConsoliAds", menu, false);
		GameObject music = Make ("MenuMusic");
		Make ("BackgroundSound", music);
		Make ("GPSound", music);
		music.AddComponent<MainmenuSound> ();
		LoadingScreen ();
	}

	public static void LevelSelection ()
	{
		GameObject selection = Make ("LevelSelection");
		selection.AddComponent<AudioSource> ();
		GameObject levels = Make ("Levels", selection);
		for (int i = 1; i <= 20; i++)
			Make ("Lock", Make ("Level" + i, levels, true, "Untagged", (i - 1) % 4 * 150, -600), i > 1);
		selection.AddComponent<LevelSelectionScript> ();
		Make ("Music", null, true, "Music");
		LoadingScreen ();
	}

	// Level01 and Level02 alike. The level's own logic that sets GameConstants.MoveTowards is not
	// here, so the builder sets it.
	public static void Level ()
	{
		Make ("MainCamera", null, true, "MainCamera", 10, 5, 0);
		GameObject tourist = Make ("Tourist");
		tourist.AddComponent<LookAt> ();
		tourist.AddComponent<AudioSource> ();
		tourist.AddComponent<Collider> ();
		Make ("Bus", null, true, "Bus", 0, 0, -5).AddComponent<Collider> ();
		GameObject mover = Make ("Mover", null, true, "Untagged", 0, 0, 5);
		// Mover starts at (0, 0, 5) and the target is at (10, 0, 5), so it heads straight along +x
		// at 2 units a second.
		mover.AddComponent<MoveTowards> ().speed = 2;
		mover.AddComponent<Collider> ();
		GameConstants.MoveTowards = Make ("Target", null, true, "Untagged", 10, 0, 5).transform;
		GameObject zone = Make ("FailZone");
		zone.AddComponent<testcollider> ().gameover = Make ("GameOver", zone, false);
	}
}
