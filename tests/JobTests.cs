using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each job as the example starts it: its scene builders, frames and typed actions.
public class JobTests
{
	readonly StringWriter log = new StringWriter ();

	public JobTests ()
	{
		Console.SetOut (log);
		Application.scenes = Program.Scenes;
		GameObject.Destroy (GameObject.Find ("MenuMusic"));
		PlayerPrefs.DeleteAll ();
	}

	static void Open (int scene)
	{
		Application.LoadLevel (scene);
		Application.Frame ();
		Application.Frame ();
	}

	static GameObject Child (string parent, string child) => GameObject.Find (parent).transform.FindChild (child).gameObject;

	[Fact]
	public void PlayShowsTheLoadingScreenAndLoadsLevelSelection ()
	{
		Open (0);
		GameObject loading = Child ("LoadingScreen", "LoadingImage");
		Program.Act ("click MainMenu playButton");
		Assert.True (loading.activeSelf);
		Assert.Equal (1, Application.loadedLevel);
	}
}
