/*
 * Runs the main menu. Start attaches to the JVM, looks up the Android bridge class, shows a
 * Chartboost interstitial and starts a Flurry session. Each frame, Update reads only the first
 * touch and acts only when that touch begins. It tests the world-space 2D colliders of the play,
 * help, more-games and exit buttons, then the screen-space GUITextures for Facebook sharing,
 * WhatsApp sharing and the sound toggle. The WhatsApp path needs the bridge class that Start sets
 * up.
 */
using UnityEngine;

public class MainMenuScrpt : MonoBehaviour
{
	/// <summary>
	/// Static so the value survives scene loads; it is refreshed from stored progress just before
	/// "Level"+n is loaded.
	/// </summary>
	public static int currentLevel = 1;
	private const string FACEBOOK_APP_ID = "YOUR_FACEBOOK_APP_ID";
	private const string FACEBOOK_URL = "http://www.facebook.com/dialog/share";
	public GameObject PlayButtonGUI;
	public GameObject ExitGUI;
	public GameObject HelpGUI;
	public GameObject moregames;
	public GUITexture soundGUI;
	public GUITexture fb;
	public GUITexture share;
	public Texture2D sound;
	public Texture2D muted;
	private AndroidJavaClass androidClass;
	private AndroidJavaObject playerActivityContext;
	public Vector2 velocityleft = new Vector2(-4f, 0.0f);
	public Vector2 velocityright = new Vector2(4f, 0.0f);
	private string FLURRY_API = "YOUR_FLURRY_API_KEY";

	/// <summary>
	/// Shares to facebook with different parameters
	/// </summary>
	private void ShareToFacebook(string linkParameter, string nameParameter, string descriptionParameter, string redirectParameter)
	{
		// Every parameter except the app id is URL-escaped, so spaces or ampersands in the name or
		// description cannot split the query string.
		Application.OpenURL(

			FACEBOOK_URL +
			"?app_id="+FACEBOOK_APP_ID +

			"&display=" + WWW.EscapeURL("popup") +

			"&href=" + WWW.EscapeURL(linkParameter) +
			
			"&name=" + WWW.EscapeURL(nameParameter) +
			
			"&description=" + WWW.EscapeURL(descriptionParameter) +
			
			"&redirect_uri=" + WWW.EscapeURL(redirectParameter)
			);
	}
	
	// Share to WhatsApp
	public void shareToWhatsApp(string message)
	{
		// Only the literal "READY" triggers a share; any other message does nothing.
		if (message == "READY")
		{	
			using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				playerActivityContext = jc.GetStatic<AndroidJavaObject>("currentActivity");
			}
			
			// The current activity is the only argument passed to the bridge's static method.
			androidClass.CallStatic("shareToWhatsApp",new object[1] { playerActivityContext } );
		}
	}

	void Awake()
	{
		ChartboostSDK.CBExternal.init();
	}

	// Use this for initialization
	void Start ()
	{
		// The thread is attached to the JVM before any AndroidJavaClass is created.
		AndroidJNI.AttachCurrentThread();
		androidClass = new AndroidJavaClass("com.appbar.footballisland2.UnityBridge");	
		ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
		FlurryAgent.Instance.onStartSession(FLURRY_API);
	}
	
	public int GetLevelsCleared()
	{
		// On first run "levels" is seeded with 1, so a fresh install returns 1 and Play loads
		// "Level1".
		if (!PlayerPrefs.HasKey ("levels"))
		{
			PlayerPrefs.SetInt("levels",1);	
		} 
		int levelNum = PlayerPrefs.GetInt("levels");
		Debug.Log ("GetLevelsCleared_LevelScreen"+levelNum);
		return levelNum;
	}
	void OnDestroy(){
		FlurryAgent.Instance.onEndSession();
	}

	// Update is called once per frame
	void Update ()
	{
		// This logs once every 300 frames, for example at frames 300 and 600.
		if(Time.frameCount % 300 == 0){
			FlurryAgent.Instance.logEvent("test update");		
		}
		if(Input.GetKeyDown(KeyCode.Escape)){
			ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
		}
		if(Input.touchCount > 0)
		{
			Vector3 pos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
			Vector2 wp = new Vector2(pos.x,pos.y);
			// OverlapPoint returns a single collider at the touch point, which is compared with
			// each button's collider. Each matching button returns, so no later button is handled
			// in the same frame.
			if(this.PlayButtonGUI.collider2D == Physics2D.OverlapPoint(wp) )
			{
		
				if(Input.GetTouch(0).phase == TouchPhase.Began)
				{
					currentLevel = GetLevelsCleared();
					Application.LoadLevel ("Level"+currentLevel);
					return;
				}
			}
			if(this.HelpGUI.collider2D == Physics2D.OverlapPoint(wp) )
			{
				if(Input.GetTouch(0).phase == TouchPhase.Began)
				{
					Application.LoadLevel ("Help");
					return;
				}
			}
			if(this.moregames.collider2D == Physics2D.OverlapPoint(wp) )
			{
				if(Input.GetTouch(0).phase == TouchPhase.Began)
				{
					Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Games");
					return;
				}
			}
			if(this.ExitGUI.collider2D == Physics2D.OverlapPoint(wp) )
			{
				if(Input.GetTouch(0).phase == TouchPhase.Began)
				{
					Application.Quit ();
					return;
				}
			}
			// GUITexture hit tests use the raw screen position rather than the world point. The
			// else-if chain lets at most one of these three act per touch.
			if (this.fb.HitTest(Input.GetTouch(0).position))
			{	
				
				if (Input.GetTouch(0).phase == TouchPhase.Began) 
				{
					ShareToFacebook("https://play.google.com/store/apps/details?id=com.selrino.chickenhunt","Chicken Hunter","Hey Guys, Try this cool game","https://facebook.com");
				}
			}
			else if(this.share.HitTest(Input.GetTouch(0).position))
			{
				if (Input.GetTouch(0).phase == TouchPhase.Began)
				{
					shareToWhatsApp("READY");
				}
			}
			else if (this.soundGUI.HitTest(Input.GetTouch(0).position)) 
			{	
				
				if (Input.GetTouch(0).phase == TouchPhase.Began) 
				{
					// This flips the global audio pause and swaps the icon to match.
					if(AudioListener.pause == true){
						AudioListener.pause = false;
						soundGUI.texture = sound;
					}else{
						soundGUI.texture = muted;
						AudioListener.pause = true;
					}
				}
			}
		}
		
	}


}
