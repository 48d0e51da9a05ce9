/*
 * Drives the level selection screen. On start it reads how many levels are unlocked, hides the
 * first child of each unlocked level button, tweens the buttons into three rows and sets the
 * ChartBoastPart flag that MainMenuScript reads. A click on an unlocked level stores Time,
 * Selected Level and Select Level in PlayerPrefs and loads a scene. GetLevelData then copies that
 * level's objective, stop count, passenger count and time from parallel arrays into further
 * PlayerPrefs keys.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionScript : MonoBehaviour
{
	public GameObject watchAdsButton;
	/// <summary>
	/// Highest unlocked level, read in Start. It defaults to 1 when the key was never written, so
	/// only level 1 can be chosen.
	/// </summary>
	private int totalUnlockedLevels;

	public Transform objectiveDialogs;
	int selectedLevel;

	/// <summary>
	/// These four arrays are parallel and indexed by level number minus one. Each holds ten
	/// entries, so they cover levels 1 to 10; all four must stay the same length.
	/// </summary>
	string[] missionObjectives = new string[] {"Pick up the Tourist and Drop him to the next stop", "Pick up Tourists and Drop them to the check post",
												"Pick up the tourist and drop them to the hill top", "Pick tourist and drop them to the check point",
												"Pick up tourists and Drop them to the check post", "Pick the tourist up and go to the hill top",
												"Pick up tourists and Drop them to the check post", "Pick up tourist and Drop them to the next stop",
												"Pick up the tourist to the hill top", "Pick up tourist and Drop them to the check post"
												};
	int[] busStops = new int[] {1 ,1 , 2,1 , 1, 3 , 1, 4 , 2 , 5 };
	int[] passengers = new int[] { 1, 2 ,4 , 3, 1 , 6, 3 , 7 ,5 , 11 } ;
	int[] time = new int[] { 300, 300 , 320 , 320 , 380 , 305 , 320 , 320, 310,  280};

	// Use this for initialization
	void Start ()
    {
		// This must be loaded before CheckUnlockedLevels, which compares button indices against
		// it.
		totalUnlockedLevels = PlayerPrefs.GetInt("Levels Unlocked", 1);
		CheckUnlockedLevels();
		ButtonsAnimation();
		// MainMenuScript.Start sees this flag when the player returns, shows an ad and clears it.
		PlayerPrefs.SetInt("ChartBoastPart", 1);
    }
	

	void Update()
	{
	}

	//======================= To CheckUnlocked Levels ============================	check level number and block unlocked level
	void CheckUnlockedLevels()
	{
		GameObject levels = GameObject.Find("Levels");
		
		// Button index i stands for level i + 1. With 3 levels unlocked, children 1 and 2 get
		// their first child hidden, and child 0 (level 1) is never touched.
		for (int i = 1; i < 20; i++)
		{
			if ( i < totalUnlockedLevels)
			{
				Transform levelButton = levels.transform.GetChild(i);
				levelButton.GetChild(0).gameObject.SetActive(false);
			}
		}

	}

	/************** Buttons Animation **************/
	void ButtonsAnimation()
	{
		Transform levelButtons = transform.FindChild("Levels");
		// Children 0 to 3 move to local y 144, 4 to 7 to -23, and 8 to 19 to -185, each over 0.4
		// seconds. Only y is given to the tween.
		for (int i = 0; i < 20; i++) 
		{
			float buttonHeight = 144;
			if (i <= 3)
			{
				buttonHeight = 144;
			}
			else if (i <= 7)
			{
				buttonHeight = -23;
			}
			else 
			{
				buttonHeight = -185;
			}
			iTween.MoveTo(levelButtons.GetChild(i).gameObject, iTween.Hash("y", buttonHeight, "time", 0.4f, "islocal", true));
		}
	}

	public void WatchAdButtonClick() {
	}

	/************** Back Button *******************/
	public void BackButtonClick ()
    {
        audio.Play();
		LoadingScreen46.show();
		Application.LoadLevel(0);
    }
	//check the level and set the level data in playerprefs    
	public void LevelButtonClick (int levelNum)
	{
		audio.Play();

        // Levels are 1-based, matching the unlock count. A locked level only plays the click
        // sound.
        if(levelNum > totalUnlockedLevels)
        {
			return;
        }
		LoadingScreen46.show();

		// Levels 1 to 10 come in pairs that store the same Selected Level: odd levels load Level01
		// and even levels load Level02. For example, level 7 stores 4 and loads Level01. All ten
		// store a Time of 900.
		selectedLevel = levelNum;
		if(selectedLevel == 1)
		{
			PlayerPrefs.SetInt("Time" , 900);
			PlayerPrefs.SetInt("Selected Level", 1);
			PlayerPrefs.SetInt("Select Level", selectedLevel);
			Application.LoadLevel("Level01");
		}
		else if(selectedLevel == 2)
		{
			PlayerPrefs.SetInt("Time" , 900);
			PlayerPrefs.SetInt("Selected Level", 1);
			PlayerPrefs.SetInt("Select Level", selectedLevel);
			Application.LoadLevel("Level02");
		}
		else if(selectedLevel == 3)
		{
			PlayerPrefs.SetInt("Time" , 900);
			PlayerPrefs.SetInt("Selected Level", 2);
			PlayerPrefs.SetInt("Select Level", selectedLevel);
			Application.LoadLevel("Level01");
		}
		else if(selectedLevel == 4)
		{
			PlayerPrefs.SetInt("Time" , 900);
			PlayerPrefs.SetInt("Selected Level", 2);
			PlayerPrefs.SetInt("Select Level", selectedLevel);
			Application.LoadLevel("Level02");
		}
		else if(selectedLevel == 5)
		{
			PlayerPrefs.SetInt("Time" , 900);
			PlayerPrefs.SetInt("Selected Level", 3);
			PlayerPrefs.SetInt("Select Level", selectedLevel);
			Application.LoadLevel("Level01");
		}
		else if(selectedLevel == 6)
		{
			PlayerPrefs.SetInt("Time" , 900);
			PlayerPrefs.SetInt("Selected Level", 3);
			PlayerPrefs.SetInt("Select Level", selectedLevel);
			Application.LoadLevel("Level02");
		}
		else if(selectedLevel == 7)
		{
			PlayerPrefs.SetInt("Time" , 900);
			PlayerPrefs.SetInt("Selected Level", 4);
			PlayerPrefs.SetInt("Select Level", selectedLevel);
			Application.LoadLevel("Level01");
		}
		else if(selectedLevel == 8)
		{
			PlayerPrefs.SetInt("Time" , 900);
			PlayerPrefs.SetInt("Selected Level", 4);
			PlayerPrefs.SetInt("Select Level", selectedLevel);
			Application.LoadLevel("Level02");
		}
		else if(selectedLevel == 9)
		{
			PlayerPrefs.SetInt("Time" , 900);
			PlayerPrefs.SetInt("Selected Level", 5);
			PlayerPrefs.SetInt("Select Level", selectedLevel);
			Application.LoadLevel("Level01");
		}
		else if(selectedLevel == 10)
		{
			PlayerPrefs.SetInt("Time" , 900);
			PlayerPrefs.SetInt("Selected Level" , 5);
			PlayerPrefs.SetInt("Select Level", selectedLevel);
			Application.LoadLevel("Level02");
		}
		else if(selectedLevel == 11)
		{
			// Levels 11 and 12 write no Time, so the value stored by an earlier selection stays in
			// place.
			PlayerPrefs.SetInt("Selected Level" , 6);
			PlayerPrefs.SetInt("Select Level", selectedLevel);
			Application.LoadLevel("Level01");
		}
		else if(selectedLevel == 12)
		{
            PlayerPrefs.SetInt("Selected Level", 7);
			PlayerPrefs.SetInt("Select Level", selectedLevel);
			Application.LoadLevel("Level01");
		}
		else if (selectedLevel == 13) {
			// From level 13 each level has its own Time. Levels 13 to 16 load Level01 with
			// Selected Level 8 to 11, while 17 and 18 reuse 8 and 9 in Level02.
			PlayerPrefs.SetInt ("Time" , 45);
			PlayerPrefs.SetInt ("Selected Level", 8);
			PlayerPrefs.SetInt ("Select Level", selectedLevel);
			Application.LoadLevel ("Level01");
		}
		else if (selectedLevel == 14) {
			PlayerPrefs.SetInt ("Time" , 25);
			PlayerPrefs.SetInt ("Selected Level", 9);
			PlayerPrefs.SetInt ("Select Level", selectedLevel);
			Application.LoadLevel ("Level01");
		}
		else if (selectedLevel == 15) {
			PlayerPrefs.SetInt ("Time" , 60);
			PlayerPrefs.SetInt ("Selected Level", 10);
			PlayerPrefs.SetInt ("Select Level", selectedLevel);
			Application.LoadLevel ("Level01");
		}
		else if (selectedLevel == 16) {
			PlayerPrefs.SetInt ("Time" , 35);
			PlayerPrefs.SetInt ("Selected Level", 11);
			PlayerPrefs.SetInt ("Select Level", selectedLevel);
			Application.LoadLevel ("Level01");
		}
		else if (selectedLevel == 17) {
			PlayerPrefs.SetInt ("Time" , 70);
			PlayerPrefs.SetInt ("Selected Level", 8);
			PlayerPrefs.SetInt ("Select Level", selectedLevel);
			Application.LoadLevel ("Level02");
		}
		else if (selectedLevel == 18) {
			PlayerPrefs.SetInt ("Time" , 90);
			PlayerPrefs.SetInt ("Selected Level", 9);
			PlayerPrefs.SetInt ("Select Level", selectedLevel);
			Application.LoadLevel ("Level02");
		}


		// This still runs after the load call, because the rest of the method executes. It reads
		// back the Select Level value written just above.
		GetLevelData();

        Destroy(GameObject.FindGameObjectWithTag("Music"));

    }
	// get the level data from playerprefs    
	public void GetLevelData()
	{
		// Falls back to level 1 when nothing is stored. Example: level 4 reads index 3 and stores
		// 1 bus stop, 3 passengers and a Level Time of 320.
		selectedLevel = PlayerPrefs.GetInt("Select Level", 1);
		PlayerPrefs.SetInt("Select Level", selectedLevel);
		// The index is the level number minus one. The arrays hold levels 1 to 10; a later level
		// stores none of these four.
		if (selectedLevel > time.Length)
			return;
		PlayerPrefs.SetString("Objective", missionObjectives[selectedLevel - 1]);
		PlayerPrefs.SetInt("Bus Stops Count", busStops[selectedLevel - 1]);
		PlayerPrefs.SetInt("Passengers Count", passengers[selectedLevel - 1]);
		PlayerPrefs.SetInt("Level Time", time[selectedLevel - 1]);
	}

	public void incentivizeUsers() {

    }

	void OnApplicationPause(bool pause)
	{

	}

	void OnApplicationResume()
	{

	}

	void OnApplicationQuit()
	{
		Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
    }
}
