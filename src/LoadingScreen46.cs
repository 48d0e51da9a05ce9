using UnityEngine;

// The loading image of the current scene, off until show() is called as the scene is left; it
// goes with the old scene when the next one loads.
public class LoadingScreen46 : MonoBehaviour
{
	public GameObject loadingImage;
	static LoadingScreen46 current;

	void Awake ()
	{
		current = this;
	}

	public static void show ()
	{
		current.loadingImage.SetActive (true);
	}
}
