/*
 * Counts physics steps while a collider stays inside this trigger; past 600, it shows the
 * game-over object and, 1.5 seconds later, flags a failed game and picks an ad network.
 */
using UnityEngine;
using System.Collections;

public class testcollider : MonoBehaviour {

	int count;

	public GameObject gameover;

	private bool displayAdsOnce = false;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter(Collider other){
		// Any collider entering restarts the count.
		count = 0;
	}

	void OnTriggerStay(Collider other){
		count = count + 1;
		Debug.Log (count);
		if (count > 600) {
			Debug.Log("Mission Failed");
			StartCoroutine("Over");
			gameover.SetActive(true);
		}
	}

	IEnumerator Over(){
		yield return new WaitForSeconds (1.5f);
		GameConstants.isGameOver = true;
		GameConstants.GameSuccesful = false;
		if (!displayAdsOnce) {
			displayAdsOnce = true;
			int ad = PlayerPrefs.GetInt ("Ads");
			// The stored counter's parity picks the network, so a stored 0 logs Applovin and saves
			// 1.
			if (ad % 2 == 0) {
				Debug.Log ("Applovin Interstitial");
				ad++;
				PlayerPrefs.SetInt ("Ads", ad);
			} else if (ad % 2 == 1) {
				Debug.Log ("Admob Interstitial");
				ad++;
				PlayerPrefs.SetInt ("Ads", ad);
			}
		}
			
		Debug.Log ("Game is over!!!");
	}
}
