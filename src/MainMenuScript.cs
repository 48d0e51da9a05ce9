/*
 * Runs the main menu. It shows the banner, shows one interstitial when the ChartBoastPart flag was
 * set by level selection, and answers the Play, More Apps and Rate Us buttons and the Escape key.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour
{
	public GameObject play;
	public GameObject moreapps;

	public GameObject rateUs;
	public GameObject removeAdsButton;
	public GameObject Consoli_ads;
	private int count;
	

	void Awake()
	{
		Consoli_ads.SetActive (true);
		ConsoliGSSUtills.showBanner ();

	}
	void Start ()
	{
		Time.timeScale = 1;
		Application.targetFrameRate = 60;
		ConsoliGSSUtills.showBanner ();

		// Both branches show ad slot 1 unless ads are removed, and MM_Ad_Call just alternates
		// between 0 and 1. Clearing the flag stops a second ad until level selection sets it
		// again.
		if (PlayerPrefs.GetInt ("ChartBoastPart") == 1) {
			Debug.Log ("Back to Main Menu Ad.");
			if (PlayerPrefs.GetInt ("MM_Ad_Call") == 0) {
				if (!ConsoliGSSUtills.areAdsRemoved ())
					ConsoliAds.Instance.ShowAd (1);

				PlayerPrefs.SetInt ("MM_Ad_Call", 1);
			} else {
				if (!ConsoliGSSUtills.areAdsRemoved ())
					ConsoliAds.Instance.ShowAd (1);

				PlayerPrefs.SetInt ("MM_Ad_Call", 0);
			}

			PlayerPrefs.SetInt ("ChartBoastPart", 0);
		}





		play.SetActive (true);
		moreapps.SetActive (true);
		rateUs.SetActive (true);
		ConsoliGSSUtills.showBanner ();


	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape shows ad slot 0 and the exit dialog only while ads are not removed; otherwise
			// it does nothing.
			if(ConsoliGSSUtills.areAdsRemoved() == false)
			{
				ConsoliAds.Instance.ShowAd(0);
				ConsoliGSSUtills.showExitDialog();

			}
		}
	}
	public void playButton()
	{
        LoadingScreen46.show();
		Application.LoadLevel("LevelSelection");
	}

	public void moreAppsButton()
	{
		Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
	}

	public void rateUsButton()
	{
		Application.OpenURL(ConsoliAds.Instance.RateUsURL());
	}

	/************* On Remove Ads button click ****************/
	public void RemoveAdsButton()
	{
	}

	public void ShowAds()
	{

		PlayerPrefs.SetInt("ChartBoastPart", 1);

		// The Ads counter picks a label by its remainder mod 4 and rises by one per call. For
		// example, a stored 6 gives remainder 2, prints the third label and saves 7.
		int totalAdsCnt = PlayerPrefs.GetInt("Ads");
		if (totalAdsCnt % 4 == 0)
		{
			print("CB Interstitial");
			totalAdsCnt++;
			PlayerPrefs.SetInt("Ads", totalAdsCnt);
		}
		else if (totalAdsCnt % 4 == 1)
		{
			print("HZ Interstitial");
			totalAdsCnt++;
			PlayerPrefs.SetInt("Ads", totalAdsCnt);
		}
		else if (totalAdsCnt % 4 == 2)
		{
			print("Admob Interstitial");
			totalAdsCnt++;
			PlayerPrefs.SetInt("Ads", totalAdsCnt);
		}
		else if (totalAdsCnt % 4 == 3)
		{
			print("CB Interstitial");
			totalAdsCnt++;
			PlayerPrefs.SetInt("Ads", totalAdsCnt);
		}
		}
}
