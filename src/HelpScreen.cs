/*
 * Keeps a Flurry session open for the life of the screen and logs an event every 300th frame. On
 * Escape it shows a Chartboost interstitial, then loads the main menu.
 */
using UnityEngine;
using ChartboostSDK;

public class HelpScreen : MonoBehaviour {

	private string FLURRY_API = "YOUR_FLURRY_API_KEY";
	
	// Use this for initialization
	void Start () {
		FlurryAgent.Instance.onStartSession(FLURRY_API);

	}
	
	void OnDestroy()
	{
		FlurryAgent.Instance.onEndSession();
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.frameCount%300 == 0){
			FlurryAgent.Instance.logEvent("test update");
		}
		
		if (Input.GetKeyDown(KeyCode.Escape)){
			Chartboost.showInterstitial(CBLocation.Default);
			Application.LoadLevel("MainMenu");
		}
		
	}
	
}
