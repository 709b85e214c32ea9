/*
 * Runs one timed level of a touch shooting game. Start reads the stored score and the level number
 * held in MainMenuScrpt, picks a target score and a countdown, and blinks a tap prompt. The first
 * tap on that prompt, or the down arrow key, calls StartOnTap, which sets the clouds moving and
 * schedules repeating spawns of chickens, planes and balloons plus a one-second timer. Update
 * turns each new touch into a pause toggle, an end-board button, a reload, or a shot that turns
 * the rifle toward the touch and launches a bullet. When the countdown ends, the static
 * currentScore decides between LevelComplete and GameOver, and both freeze time.
 */
using UnityEngine;
using ChartboostSDK;

public class MainController : MonoBehaviour {

	public GameObject clouds1;

	public GameObject clouds2;

	public GameObject chicken;
	public GameObject Rifle;
	public GameObject bulletFired;
	public GameObject plane;
	/// <summary>
	/// Update moves Mark to the world position of each aimed touch.
	/// </summary>
	public GameObject Mark; // for rotation axis
	/// <summary>
	/// X position for the next cloud made by CreateClouds; StartOnTap seeds it from clouds2, and
	/// each new cloud moves it 10 units further right.
	/// </summary>
	private float lastCloudX;
	public Transform center;
	/// <summary>
	/// Shared by both cloud layers and every cloned cloud, so they all drift left together at 0.01
	/// units per second.
	/// </summary>
	public Vector2 velocity = new Vector2(-0.01f, 0);
	public Vector2 fireForce = new Vector2(0, 1);

	public GUITexture bullet1;
	public GUITexture bullet2;
	public GUITexture bullet3;
	public GUITexture bullet4;
	public GUITexture bullet5;
	public GUITexture bullet6;
	public GUITexture bullet7;
	public GUITexture reload;
	public GUITexture tap;
	public GUITexture emptyTap;
	public GUITexture levelEntry;
	public GUITexture pause;
	public GUITexture pausedStaste;

	public GUIText timePendingGUI;
	public GUIText scoreGUI;
	public GUIText targetScoreGUI;
	public GUIText targetscoreStart;

	/// <summary>
	/// lvlspeed lowers the levelEntry banner and lvlspeedUp raises it; Update compares the banner's
	/// velocity with lvlspeedUp to tell that it is rising.
	/// </summary>
	Vector2 lvlspeed = new Vector2(0, -0.5f);
	Vector2 lvlspeedUp = new Vector2(0, 0.5f);


	public Texture2D emptyBullet;
	public Texture2D fullBullet;
	public Texture2D pausetexture;
	public Texture2D playtexture;
	// End game sprites
	public Texture2D wontitle;
	public Texture2D losetitle;
	// Pending Bullets
	private int pendingbullets;
	
	// Sound handling variables
	public AudioClip shootSound;
	public AudioClip ReloadSound;
	public AudioClip emptyGun;
	
	// For empty tap blinking effect
	private int timeRemaining = 500;

	// For rotation of rifle
	Vector3 rifleOffset;

	// Game target Score, calculated on the basis of current level
	int targetScore;

	// Time pending for a level
	int timePending;

	/// <summary>
	/// Static, so it outlives scene loads; Start overwrites it with the stored "score", and
	/// advancing a level writes it back.
	/// </summary>
	public static int currentScore;

	private string FLURRY_API = "YOUR_FLURRY_API_KEY"; 
	
	// Inital Target GUI
	public GUITexture targetTextStart;
	public GUITexture targetIconStart;
	public GUITexture targetBoardStart;
	public GUITexture gameEndBoard;
	public GUITexture GameEndTitle;
	public GUITexture Exit;
	public GUITexture Replay;
	public GUITexture levelchange;

	// Handle Game Restart
	public static bool gameStarted = false;

	// For inital target blink
	int scale = 5;

	// Sounds
	public AudioClip losesound;
	public AudioClip wonsound;

	/// <summary>
	/// These flags gate the Exit, Replay and next-level buttons in Update; only isLevelPass allows
	/// moving to the next level.
	/// </summary>
	bool isGameOver;
	bool isLevelPass;

	/// <summary>
	/// Seconds between balloon spawns, chosen by level in StartOnTap.
	/// </summary>
	private float timeforBalloncreation;

	// Use this for initialization
	void Start () {
	// Opens the Flurry session that OnDestroy closes.
	FlurryAgent.Instance.onStartSession(FLURRY_API);
		// To handle inital start of the game
		tap.enabled = true;
		targetTextStart.enabled = true;
		targetIconStart.enabled = true;
		targetscoreStart.enabled = true;
		targetBoardStart.enabled=true;
		pausedStaste.enabled= false;
		isGameOver = false;
		isLevelPass = false;
		gameEndBoard.enabled = false;
		GameEndTitle.enabled=false;
		Exit.enabled = false;
		Replay.enabled = false;
		levelchange.enabled = false;
		// The end board and pause leave timeScale at 0, and that value persists across scene
		// loads, so it is reset here.
		Time.timeScale = 1;
		Chartboost.showInterstitial(CBLocation.Default );
		pause.enabled =false;
		levelEntry.enabled = false;
		// Parks the banner at y 1.2 until StartOnTap makes it fall.
		levelEntry.transform.position = new Vector2(levelEntry.transform.position.x, 1.2f);

		// Reset because the static flag keeps its value from an earlier run of the scene.
		gameStarted = false;
		timeRemaining = 500;
		// Toggles the tap prompt every half second until a tap or the down arrow cancels it.
		InvokeRepeating ("blinkTapScreen", 0, 0.5f);
		reload.enabled = false;

		// Level conditionals
		// Get the current Score
		currentScore = GetCurrentScore ();
		// Levels 1 to 25 each get a fixed target score and a countdown in seconds; any other level
		// leaves both at 0.
		if (MainMenuScrpt.currentLevel == 1) {
			targetScore = 300;
			timePending = 30;
		} else if (MainMenuScrpt.currentLevel == 2) {
			targetScore = 700;
			timePending = 40;
		
		} else if (MainMenuScrpt.currentLevel == 3) {
			targetScore = 1200;
			timePending = 45;			
		
		} else if (MainMenuScrpt.currentLevel == 4) {
			targetScore = 1800;
			timePending = 60;
		} else if (MainMenuScrpt.currentLevel == 5) {
			targetScore = 2500;
			timePending = 60;
		} else if (MainMenuScrpt.currentLevel == 6) {
			targetScore = 3500;
			timePending = 60;
		} else if (MainMenuScrpt.currentLevel == 7) {
			targetScore = 4200;
			timePending = 45;
		} else if (MainMenuScrpt.currentLevel == 8) {
			targetScore = 5000;
			timePending = 60;
		} else if (MainMenuScrpt.currentLevel == 9) {
			targetScore = 5800;
			timePending = 60;
		} else if (MainMenuScrpt.currentLevel == 10) {
			targetScore = 6500;
			timePending = 45;
		} else if (MainMenuScrpt.currentLevel == 11) {
			targetScore = 7500;
			timePending = 75;
		} else if (MainMenuScrpt.currentLevel == 12) {
			targetScore = 8200;
			timePending = 60;
		} else if (MainMenuScrpt.currentLevel == 13) {
			targetScore = 9500;
			timePending = 90;
		} else if (MainMenuScrpt.currentLevel == 14) {
			targetScore = 10000;
			timePending = 45;
		} else if (MainMenuScrpt.currentLevel == 15) {
			targetScore = 10600;
			timePending = 45;
		} else if (MainMenuScrpt.currentLevel == 16) {
			targetScore = 11500;
			timePending = 75;
		} else if (MainMenuScrpt.currentLevel == 17) {
			targetScore = 12300;
			timePending = 90;
		} else if (MainMenuScrpt.currentLevel == 18) {
			targetScore = 13000;
			timePending = 45;
		} else if (MainMenuScrpt.currentLevel == 19) {
			targetScore = 14000;
			timePending = 85;
		} else if (MainMenuScrpt.currentLevel == 20) {
			targetScore = 14800;
			timePending = 75;
		} else if (MainMenuScrpt.currentLevel == 21) {
			targetScore = 15500;
			timePending = 45;
		} else if (MainMenuScrpt.currentLevel == 22) {
			targetScore = 16800;
			timePending = 120;
		} else if (MainMenuScrpt.currentLevel == 23) {
			targetScore = 17500;
			timePending = 75;
		} else if (MainMenuScrpt.currentLevel == 24) {
			targetScore = 18000;
			timePending = 45;
		} else if (MainMenuScrpt.currentLevel == 25) {
			targetScore = 20000;
			timePending = 135;
		}

		// From level 3 on, a carried-over score already within 500 of the target raises the
		// target, by more the closer it is. Example: target 2500 with score 2250 gives diff 250,
		// so +350 makes it 2850. A score above the target gives a negative diff, which lands in
		// the under-100 case and adds 500.
		if ((targetScore - currentScore) < 500 && MainMenuScrpt.currentLevel > 2) {
			int diff = targetScore - currentScore;
			if (diff < 500 && diff >= 400) {
				targetScore = targetScore + 100;
			} else if (diff < 400 && diff >= 300) {
				targetScore = targetScore + 200;
			} else if (diff < 300 && diff >= 200) {
				targetScore = targetScore + 350;
			} else if (diff < 200 && diff >= 100) {
				targetScore = targetScore + 450;
			} else if (diff < 100) {
				targetScore = targetScore + 500;
			}
		}
		// The same target appears on the in-game HUD and on the start board.
		targetScoreGUI.text = targetScore.ToString ();
		timePendingGUI.text = timePending.ToString ();
		targetscoreStart.text = targetScore.ToString ();
		scoreGUI.text = currentScore.ToString ();
	}

	// Get Current score from player prefs
	public int GetCurrentScore ()
	{
		// If no key then its the first level score must be 0
		if (!PlayerPrefs.HasKey ("score")) {
			// Seeds the key with 0, so the first level starts from zero and GetInt reads a written
			// value.
			PlayerPrefs.SetInt ("score", 0);
		}
		
		return PlayerPrefs.GetInt ("score");
	}

  
	
	void OnDestroy() {
		FlurryAgent.Instance.onEndSession();
	}
	
	// Function to blink empty tap GUI
	void blinkTapScreen ()
	{
		// Even counts show the prompt and odd counts hide it. After 500 ticks of half a second,
		// about 250 seconds without a tap, the scene returns to the main menu.
		timeRemaining--;
		if (timeRemaining % 2 == 0) {
			tap.enabled = true;
		} else {
			tap.enabled = false;
		}
		
		if (timeRemaining == 0) {
			CancelInvoke ("blinkTapScreen");
			Application.LoadLevel("MainMenu");
		}
	}

	// Shrink target screen
	void shrinkTargetScree ()
	{
		// Each call shrinks the four start-board items by 0.05 on x and y; after five calls, with
		// scale going from 5 to 0, they are hidden and the repeat is cancelled.
		scale--;
		targetTextStart.transform.localScale = new Vector3 (targetTextStart.transform.localScale.x - 0.05f, targetTextStart.transform.localScale.y - 0.05f, 1);
		targetIconStart.transform.localScale = new Vector3 (targetIconStart.transform.localScale.x - 0.05f, targetIconStart.transform.localScale.y - 0.05f, 1);
		targetscoreStart.transform.localScale = new Vector3 (targetscoreStart.transform.localScale.x - 0.05f, targetscoreStart.transform.localScale.y - 0.05f, 1);
		targetBoardStart.transform.localScale = new Vector3 (targetBoardStart.transform.localScale.x - 0.05f, targetBoardStart.transform.localScale.y - 0.05f, 1);
		
		if (scale == 0) {
			targetTextStart.enabled = false;
			targetIconStart.enabled = false;
			targetscoreStart.enabled = false;
			targetBoardStart.enabled = false;
			CancelInvoke ("shrinkTargetScree");
		}
	}

	// Reduce timer handing
	void startGameTimer ()
	{
		// Runs once a second from one second after StartOnTap. At zero, a score equal to the
		// target counts as a pass.
		timePending--;
		if (timePending == 0) {
			CancelInvoke ("startGameTimer");
			if (currentScore >= targetScore) {
				// Level Complete
				LevelComplete ();
			} else {
				// Game Over
				GameOver ();
			}
		} 
	}
	
	// Do this on Game Over
	void GameOver ()
	{
		// Shows the board with the lose title and hides pause. Setting timeScale to 0 stops
		// physics motion and the time-scaled repeating invokes, while the clip still plays.
		gameEndBoard.enabled=true;
		GameEndTitle.enabled=true;
		Exit.enabled=true;
		Replay.enabled=true;
		isGameOver = true;
		GameEndTitle.texture = losetitle;
		pause.enabled=false;
		AudioSource.PlayClipAtPoint(losesound, this.transform.position);
		Chartboost.showInterstitial(CBLocation.Default );
		Time.timeScale = 0;

	}
	
	// Do this on Game Complete
	void LevelComplete ()
	{
		// Same board as GameOver but with the win title and the next-level button, which only this
		// path enables.
		gameEndBoard.enabled=true;
		GameEndTitle.enabled=true;
		Exit.enabled=true;
		Replay.enabled=true;
		levelchange.enabled=true;
		isLevelPass = true;
		GameEndTitle.texture = wontitle;
		AudioSource.PlayClipAtPoint(wonsound, this.transform.position);
		pause.enabled =false;
		Chartboost.showInterstitial(CBLocation.Default );
		Time.timeScale=0;
	}

	void blinkReload ()
	{
		// Toggles the reload button on parity, started every 0.3 seconds when the magazine empties
		// and cancelled by a reload tap.
		timeRemaining--;
		if (timeRemaining % 2 == 0) {
			reload.enabled = true;
		} else {
			reload.enabled = false;
		}
	}

	void StartOnTap ()
	{
		// New level entry
		levelEntry.enabled = true;
		// The banner starts falling; Update then bounces it and stops it near the top.
		levelEntry.rigidbody2D.velocity = lvlspeed;

		// Enable Pause button
		// Disable tab text
		tap.enabled = false;
		pause.enabled = true;
		// Inital Gui for target score
		targetTextStart.enabled = false;
		targetIconStart.enabled = false;
		targetscoreStart.enabled = false;
		targetBoardStart.enabled = false;



		// Clouds cloned later continue the row from where clouds2 stands.
		lastCloudX = clouds2.transform.position.x;

		clouds1.rigidbody2D.velocity = velocity;
		clouds2.rigidbody2D.velocity = velocity;


		// Assigning ballon speed
		if (MainMenuScrpt.currentLevel <= 5) {
			timeforBalloncreation = 15;
		} else if (MainMenuScrpt.currentLevel > 5 && MainMenuScrpt.currentLevel <= 10) {
			timeforBalloncreation = 15;
		} else if (MainMenuScrpt.currentLevel > 10 && MainMenuScrpt.currentLevel <= 15) {
			timeforBalloncreation = 10;
		} else if (MainMenuScrpt.currentLevel>15 && MainMenuScrpt.currentLevel<=25) {
			timeforBalloncreation = 8;
		}


		// Balloons and planes first appear after 7 seconds, while chickens appear at once and
		// every second.
		InvokeRepeating ("CreateBalloons", 7, timeforBalloncreation);
		InvokeRepeating ("CreatePlane", 7, 12);
		InvokeRepeating ("CreateChickens", 0, 1);

		// Fill pending bullets to fixed value
		pendingbullets = 7;

		// Disable Reload GUI
		reload.enabled = false;

		// Rifle Rotation center
		rifleOffset = Rifle.transform.position - center.position;

		// start Game timer
		InvokeRepeating ("startGameTimer", 1, 1);
	}

	void CreateClouds()
	{
		// Each clone of clouds2 is placed at lastCloudX at a fixed height and given the shared
		// drift velocity.
		GameObject newCloud = (GameObject)Instantiate (clouds2);
		newCloud.transform.position = new Vector3 (lastCloudX, 2.791359f, newCloud.transform.position.z);
		lastCloudX = newCloud.transform.position.x + 10;
		newCloud.rigidbody2D.velocity = velocity;

	}

	void CreateChickens()
	{
		GameObject newChicken = (GameObject)Instantiate (chicken);
		// Scales from 0.15 to 0.365; up to 0.2 is tagged smallChick and anything larger bigChick.
		float chickSize = Random.Range (0.15f, 0.36500f);
		if (chickSize <= 0.2f) {
			newChicken.tag = "smallChick";
		} else {
			newChicken.tag = "bigChick";
		}
		newChicken.transform.localScale = new Vector3(chickSize,chickSize,1);
		
		float PosY = Random.Range (0.0f, 4.7f);
		// The integer Range excludes its upper bound, giving 1 to 9. Even values (4 of 9) spawn at
		// the left edge turned 180 degrees about y and moving right; odd values spawn at the right
		// edge moving left.
		int PosX = Random.Range (1, 10);
		float speedVariancex = Random.Range(0.3f, 2);
		// For whole-number levels, only level 3 passes this test. Speeds range from 0.3 to 2 for
		// levels 1 and 2, 0.8 to 3.5 for level 3, and 1.5 to 4 from level 4 on.
		if (MainMenuScrpt.currentLevel > 2 && MainMenuScrpt.currentLevel < 4) {
			speedVariancex = Random.Range(0.8f, 3.5f);
		} else if (MainMenuScrpt.currentLevel >= 4) {
			speedVariancex = Random.Range(1.5f, 4);
		}

		if (PosX % 2 == 0) {
			newChicken.transform.position = new Vector3 (-9.7f,PosY,newChicken.transform.position.z);
			newChicken.transform.Rotate(0,180,0);
		} else {
			// The same level bands with negated bounds, for chickens entering from the right.
			speedVariancex = Random.Range(-0.3f, -2);
			if (MainMenuScrpt.currentLevel > 2 && MainMenuScrpt.currentLevel < 4) {
				speedVariancex = Random.Range(-0.8f, -3.5f);
			} else if (MainMenuScrpt.currentLevel >= 4) {
				speedVariancex = Random.Range(-1.5f, -4);
			}
			newChicken.transform.position = new Vector3 (9.7f,PosY,newChicken.transform.position.z);
		}

		float speedVariancey = 0;

		// Chickens spawned above y 2.4 drift upward at 0.3 and lower ones drift downward.
		if (PosY > 2.4f) {
			speedVariancey = 0.3f;
		} else {
			speedVariancey = -0.3f;
		}
		
		newChicken.rigidbody2D.velocity = new Vector2 (speedVariancex, speedVariancey );
	}

	void CreatePlane ()
	{
		GameObject newPlane = (GameObject)Instantiate (plane);

		float PosY = Random.Range (0.0f, 4.7f);
		int PosX = Random.Range (1, 10);

		// Planes fly level at 3.9 to 4 units per second from x ±15.7, further out than chickens.
		float speedVariancex = Random.Range (3.9f, 4);
		if (PosX % 2 == 0) {
			newPlane.transform.position = new Vector3 (-15.7f, PosY, newPlane.transform.position.z);
			newPlane.transform.Rotate (0, 180, 0);
		} else {
			speedVariancex = Random.Range (-3.9f, -4);
			newPlane.transform.position = new Vector3 (15.7f, PosY, newPlane.transform.position.z);
		}

		newPlane.rigidbody2D.velocity = new Vector2 (speedVariancex, 0);
	}

	void CreateBalloons()
	{
		// Loads the balloon prefab by path on each call and launches it upward from y -7 at a
		// random x between -10 and 7.
		GameObject newBalloon = (GameObject)Instantiate(Resources.Load("Prefabs/Balloon", typeof(GameObject)));

		float PosX = Random.Range(-10.0f,7.0f);
		float speedVariancey =  Random.Range(2.9f,4);

		newBalloon.transform.position = new Vector3 (PosX, -7.0f, newBalloon.transform.position.z);

		newBalloon.rigidbody2D.velocity = new Vector2 (0, speedVariancey);
	}


	
	// Update is called once per frame
	void Update () {
		// Logs a Flurry event once every 300 frames.
		if (Time.frameCount % 300 == 0 )
	    {
		    FlurryAgent.Instance.logEvent("test update");
	    }
		
		// Escape, which is also the Android back button, shows an ad and returns to the menu.
		if(Input.GetKeyDown(KeyCode.Escape)) {
		      Chartboost.showInterstitial( CBLocation.Default );
		      Application.LoadLevel("MainMenu");
		}

		// The banner falls until y is 0.6 or less, is pushed up, and stops once it is rising and y
		// lies between 0.93 and 1.
		if (levelEntry.transform.position.y >= 0.93f) {
			if(levelEntry.transform.position.y <=1 && levelEntry.rigidbody2D.velocity == lvlspeedUp)
				levelEntry.rigidbody2D.velocity = new Vector2 (0,0);
		}

		if (levelEntry.transform.position.y <= 0.6f) {
			levelEntry.rigidbody2D.velocity = lvlspeedUp;
		}

		// Only the first touch is read, and handlers act only in the Began phase, so a held finger
		// triggers once.
		if (Input.touchCount >= 1)
		{
			// This is where the effect goes (at touch point)
			if (emptyTap.HitTest (Input.GetTouch(0).position) && gameStarted == false)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Began)
				{
					CancelInvoke ("blinkTapScreen");
					StartOnTap ();
					gameStarted = true;
					return;
				}
			}

			// Resuming returns early so the same touch doesn't fire. Pausing doesn't return, but
			// the shot branch needs timeScale 1, so nothing fires.
			if(pause.HitTest(Input.GetTouch(0).position)){
				if(Input.GetTouch(0).phase == TouchPhase.Began){
					if(Time.timeScale == 1 ){
						Time.timeScale = 0;
						pausedStaste.enabled= true;
						pause.texture = playtexture;

					}else{
						Time.timeScale=1;
						pause.texture= pausetexture;
						pausedStaste.enabled= false;
						return;
					}
				}
			}else if(Exit.HitTest(Input.GetTouch(0).position)){
				// The end-board buttons respond only after the level has ended; the else-if chain
				// skips them when pause was hit.
				if(isGameOver || isLevelPass)
				if(Input.GetTouch(0).phase == TouchPhase.Began){
					Application.LoadLevel("MainMenu");
				}
			
			}else if(levelchange.HitTest(Input.GetTouch(0).position)){

				if(isGameOver || isLevelPass)
				if(Input.GetTouch(0).phase == TouchPhase.Began && isLevelPass){
					
					// The level is capped at 25, saved with the score, and the scene named "Level"
					// plus the number is loaded.
					if (MainMenuScrpt.currentLevel < 25)
						MainMenuScrpt.currentLevel += 1;
					PlayerPrefs.SetInt ("levels", MainMenuScrpt.currentLevel);
					PlayerPrefs.SetInt ("score", currentScore);
					Application.LoadLevel("Level"+ MainMenuScrpt.currentLevel);
				}
			
			}else if(Replay.HitTest(Input.GetTouch(0).position)){
				if(isGameOver || isLevelPass)
				if(Input.GetTouch(0).phase == TouchPhase.Began){
					Application.LoadLevel("Level"+ MainMenuScrpt.currentLevel);
				}
			}

			// Reload on tap
			if (reload.HitTest (Input.GetTouch(0).position)) {
				if (Input.GetTouch(0).phase == TouchPhase.Began) {
					pendingbullets = 7;
					bullet1.enabled = true;
					bullet2.enabled = true;
					bullet3.enabled = true;
					bullet4.enabled = true;
					bullet5.enabled = true;
					bullet6.enabled = true;
					bullet7.enabled = true;
					AudioSource.PlayClipAtPoint(ReloadSound, this.transform.position);
					reload.enabled = false;
					CancelInvoke ("blinkReload");
					return;
				}


			} else {
				// Shots need timeScale 1, so a paused or ended level can't fire.
				if (Input.GetTouch (0).phase == TouchPhase.Began && Time.timeScale == 1) {
					//Get the Screen position of the mouse
					Vector2 pivot = new Vector2 (Rifle.transform.position.x, Rifle.transform.position.y);
					Vector3 touchPoint = Camera.main.ScreenToWorldPoint (Input.GetTouch (0).position);
					Mark.transform.position = new Vector2 (touchPoint.x, touchPoint.y);
					
					// With center set, the pivot is its screen position; otherwise the rifle's
					// world x and y are used as they are.
					if (center != null)
						pivot = Camera.main.WorldToScreenPoint (center.position);
					Vector2 aim = (Input.GetTouch (0).position - pivot);
					// Adding 270 (the same as subtracting 90) turns the transform's up axis toward
					// the touch. Example: a touch straight above the pivot gives 90, then 360, so
					// no rotation.
					float angle = Mathf.Atan2 (aim.y, aim.x) * Mathf.Rad2Deg;
					Quaternion quat = Quaternion.AngleAxis (angle + 270, Vector3.forward);
					Rifle.transform.rotation = quat;

					// Code for shooting bullet start
					if (pendingbullets >= 1) {


						AudioSource.PlayClipAtPoint(shootSound, this.transform.position);
						// 8 minus the rounds left picks the icon: with 7 left, bullet1 is hidden;
						// with 1 left, bullet7.
						switch (8 - pendingbullets) {
						case 1:
							bullet1.enabled = false;
							break;
						case 2:
							bullet2.enabled = false;
							break;
						case 3:
							bullet3.enabled = false;
							break;
						case 4:
							bullet4.enabled = false;
							break;
						case 5:
							bullet5.enabled = false;
							break;
						case 6:
							bullet6.enabled = false;
							break;
						case 7:
							bullet7.enabled = false;
							break;
						default:
				
							break;
						}
				
				
						// Start processing Bullet firing

						// Get a bullet instance
						GameObject newBullet = (GameObject)Instantiate (bulletFired);

						// Position it at right location
						newBullet.transform.position = new Vector3 (bulletFired.transform.position.x, bulletFired.transform.position.y, bulletFired.transform.position.z);
						quat = Quaternion.AngleAxis (angle + 270, Vector3.forward);
						newBullet.transform.rotation = quat;
				
						// Drive the bullet towards right direction
						Vector3 direction = Quaternion.AngleAxis (angle + 90, Vector3.forward) * Vector3.up;
						newBullet.rigidbody2D.velocity = direction * (-20.0f);
				
					} else {
						AudioSource.PlayClipAtPoint(emptyGun, this.transform.position);
					}
					
					// Decremented on empty clicks too; it reaches zero right after the seventh
					// shot, which starts the reload blink.
					pendingbullets--;
					if (pendingbullets == 0) {
						InvokeRepeating ("blinkReload", 0, 0.3f);
					}
				}
			}
		}
		
		// Start on key press
		if (Input.GetKeyDown(KeyCode.DownArrow) && gameStarted == false)
		{
			// Keyboard start, the same as the tap start path.
			CancelInvoke ("blinkTapScreen");
			StartOnTap ();
			gameStarted = true;
			return;
		}
		
		// Refreshes the HUD every frame except on frames that returned early above.
		scoreGUI.text = currentScore.ToString ();
		timePendingGUI.text = timePending.ToString ();
	}
}
