/*
 * Runs a level's HUD: it sets the level's time and lives, counts time down each frame, pays a
 * time-based earning, and manages pause, the save-me offer, camera views and engine pitch.
 * gameCalculation, called from Update, ends the level on arrival, time-up or lost lives. Each of
 * these exits, like SkipButton and NOFun, writes Earning, Time and the GameOver outcome to
 * PlayerPrefs and loads the "Game Over" scene that reads them. Arrival is read from the public
 * endPosition flag, which this class never sets itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class HudCameraScript : MonoBehaviour {
	public GameObject skipbtn;
	public Camera HudCamera;
	public GameObject pauseButton;
	public GameObject cameraButton;
	public GameObject[] Vehicels;
	public GameObject levelStrip;
	public GameObject objectiveDialog;
	public GameObject outsideView;
	public GameObject pauseMenu;
	public GameObject hudObj;
	public GameObject Vehicle;
	public GameObject OutSideCamera;
	public GameObject[] InSideCameras;
	public GameObject steering;
	[HideInInspector]
	public GameObject CameraTarget;
	[HideInInspector]
	public bool isPause;
	[HideInInspector]
	public bool gameOver;
	[HideInInspector]
	public int cameraPosition;
	[HideInInspector]
	public bool startPosition;
	[HideInInspector]
	public bool endPosition;
	[HideInInspector]
	public float mytime;
	/// <summary>
	/// This is the fraction of the level time left, 1 at the start, and it drives both the time-up
	/// check and the earning tier.
	/// </summary>
	[HideInInspector]
	public float timeBarValue;
    [HideInInspector]
	public float totalTime;
	[HideInInspector]
	public int lifes;
	[HideInInspector]
	public int earning;
	[HideInInspector]
	public float direction;
	[HideInInspector]
	public DriveScript driveScript;
	[HideInInspector]
	public SmoothFollowCSharp smoothFollowScript;
	public AudioClip busStartClip;
	public AudioClip busSoundClip;
	public AudioClip crashSoundClip;
	public AudioClip ParkingClip;
	private AudioSource mAudioSource;
	private AudioSource mAudioSource1;
	private AudioSource mAudioSource2;
	private RaycastHit hit;
	private Ray myRay;
	private Ray ray;
	public GameObject SaveMe;
	/// <summary>
	/// Set once the save-me offer has been accepted in this scene. After that, losing all lives
	/// again ends the level as a crash.
	/// </summary>
	private bool saveMeAdcolonyShowPerLevel;
	private int saveMeAdcolonyTotalPrefs;
	public Touch touch;
	
	private static int pauseButtonClick=0;
	private bool consumeLifeFlag;
	
	public GameObject sandinTruck;
	
	public Text timeRemaning;
	public Text lifesRemaining;

	/// <summary>
	/// Order matters here: setLevelValues must run before totalTime copies mytime. The DriveScript
	/// and SmoothFollowCSharp lookups must also come before switchCameraFunction and the first
	/// Update.
	/// </summary>
	void Start () {
		GoogleAnalytics.instance.LogScreen("Level = "+PlayerPrefs.GetInt("Level"));
		PlayerPrefs.SetInt("AdcolonyShowADCrash",0);
		// Vehicle is forced to 1, so switchCameraFunction case 6 and checkVehicles pick index 0.
		PlayerPrefs.SetInt("Vehicle",1);
		objectiveDialog.animation.Play("Dialog up");
		// The coroutine plays the objective dialog's down animation 3.5 seconds after it went up.
		StartCoroutine("wait");
		setLevelValues();
		totalTime = mytime;
		timeBarValue = 1.0f;
		consumeLifeFlag = true;
		driveScript =(DriveScript ) Vehicle.GetComponent("DriveScript");
		smoothFollowScript =(SmoothFollowCSharp ) OutSideCamera.GetComponent("SmoothFollowCSharp");
		timeRemaning.text  = " "+(int)mytime+" Sec";
		mAudioSource1 = Vehicle.AddComponent<AudioSource>();
		mAudioSource1.rolloffMode = AudioRolloffMode.Linear;
		mAudioSource2 = Vehicle.AddComponent<AudioSource>();
		levelStrip.GetComponent<SpriteRenderer>().sprite = (Sprite) Resources.Load("2D/LevelSelection/Levels Text/l"+PlayerPrefs.GetInt("Level"),typeof(Sprite));
		// Both tweens start at once with delays: the strip reaches x 0 after two seconds and
		// leaves toward x -8 from then on.
		iTween.MoveTo(levelStrip, iTween.Hash("x", 0.0f, "easeType", iTween.EaseType.easeOutBack, "loopType", iTween.LoopType.none,"time", 1.0f,"delay",1.0f));
		iTween.MoveTo(levelStrip, iTween.Hash("x", -8f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none,"time", 1.0f,"delay",2.0f));
		// Setting 1 and then switching applies the outside follow view and leaves cameraPosition
		// at 2 for the next press.
		cameraPosition = 1;
		switchCameraFunction();
	}
	IEnumerator wait() {
		yield return new WaitForSeconds(3.5f);
		objectiveDialog.animation.Play("Dialog Down");
		StopCoroutine("wait");
	}
	void Update () {
		if(Application.platform == RuntimePlatform.Android){
			if(Input.GetKey(KeyCode.F4)||Input.GetKey(KeyCode.Escape)||Input.GetKey(KeyCode.Menu)){
				PlayerPrefs.SetInt("unityad",0);
				return;
			}
		}
		// gameCalculation runs even while paused, because isPause only stops the clock inside it,
		// so the end checks still run every frame.
		gameCalculation();
		// i holds the index of the last touch that began over a collider this frame, and an ending
		// touch is routed only when its index matches. Because i starts at 0, touch 0 ending also
		// passes.
		int i=0;
	    if(Input.touchCount>0)
	    {
	    for(int index=0;index<Input.touchCount;index++)
	    {
	    touch = Input.GetTouch(index);
	    ray = HudCamera.ScreenPointToRay(touch.position);
	    if (Physics.Raycast (ray, out hit)) {
			if(touch.phase==TouchPhase.Began)
			{
				  i=index;
				touchBegainFunctions(hit);
			}
			if(touch.phase==TouchPhase.Ended && i==index)
			{
				touchEndFunctions(hit);
			}
	    }
	    }
	    }
		myRay = HudCamera.ScreenPointToRay (Input.mousePosition);
		if (Physics.Raycast (myRay, out hit)) {
		
		if(Input.GetMouseButtonUp(0)){
		// Mouse releases reach BtnFunctions only while the game is not paused.
		if(!isPause)
			BtnFunctions(hit);
		}		
		}
			
		// The cast truncates, so 12.9 seconds left shows " 12 Sec".
		timeRemaning.text  = " "+(int)mytime+" Sec";
		lifesRemaining.text = " x "+lifes;
	}
	
	void touchBegainFunctions(RaycastHit mhit){
		
    }
	void touchEndFunctions(RaycastHit mhit){
    }
	
	void BtnFunctions(RaycastHit mhit){
    }
	public void CameraButton(){
		switchCameraFunction();
	}
	public void PauseButton(){
		// The skip button stays hidden while the pause menu is up, and resumeFunction shows it
		// again.
		skipbtn.SetActive(false);
		pauseFunction();
	}
	public void SkipButton(){
		gameOver = true;
		// Zero earning and time go with the skip outcome. GameOver then raises UnlockedLevel only
		// below level 15.
		PlayerPrefs.SetInt("Earning",0);
		PlayerPrefs.SetInt("Time",0);
		PlayerPrefs.SetString("GameOver","LevelSkipped");
		Application.LoadLevel("Game Over");
	}
	public void gameCalculation(){
		if(!isPause){
			// After pauseFunction sets timeScale to 0, deltaTime is also 0, so the clock is frozen
			// two ways.
			mytime -= Time.deltaTime;
			// Once gameOver is set the bar stops updating. For example, with totalTime 100, mytime
			// 40.02 and a 0.02-second frame, the bar becomes 0.40, which pays 120 below.
			if(!gameOver)
			timeBarValue =  (mytime-Time.deltaTime)/totalTime;
		}
		// The earning written here is the tier left by earlier frames, since the tiers are
		// recalculated further down.
		if(endPosition && !gameOver){
			PlayerPrefs.SetInt("Earning",earning);
			PlayerPrefs.SetInt("Time",(int)mytime);
			PlayerPrefs.SetString("GameOver","LevelComplete");
			Application.LoadLevel("Game Over");
		}
		// Because the check uses the fraction rather than mytime, the level ends as soon as mytime
		// is within one frame of zero.
		if(timeBarValue<=0){
			gameOver = true;
			PlayerPrefs.SetInt("Earning",0);
			PlayerPrefs.SetInt("Time",0);
			PlayerPrefs.SetString("GameOver","TimeUp");
			Application.LoadLevel("Game Over");
		}
		// The first time all lives are gone with no save used, this opens SaveMe and brakes, which
		// stops the clock through isPause without touching timeScale. It repeats every frame until
		// YesFun or NOFun is called.
		if(lifes<=0){
			if(saveMeAdcolonyShowPerLevel){
				NOFun();
			}
			if(!saveMeAdcolonyShowPerLevel && saveMeAdcolonyTotalPrefs < 3){
				SaveMe.SetActive(true);
				isPause = true;
				driveScript.applyBreak();
			}
			if(saveMeAdcolonyTotalPrefs >=3){
				NOFun();
			}
		}
		// Tiers use the fraction of time left. At exactly 0.5 or 0.3 the later check wins, so 0.5
		// pays 120.
		if(timeBarValue<=1.0f&&timeBarValue>=0.5f){
			earning = 150;
		}
		if(timeBarValue<=0.5f&&timeBarValue>=0.3f){
			earning = 120;
		}
		if(timeBarValue<=0.3f&&timeBarValue>=0.0f){
			earning = 90;
		}
		// Pitch rises 0.01 per frame while raceOn, up to just over 2, and falls back toward 1 when
		// it is off. At 60 frames per second a full rise takes about 1.7 seconds.
		if(Vehicle.audio.pitch<=2f){
		if(driveScript.raceOn){
			Vehicle.audio.pitch+=0.01f;
		}
		}
		if(Vehicle.audio.pitch>1f){
		if(!driveScript.raceOn){
			Vehicle.audio.pitch-=0.01f;
		}
		}
	}
	private void showAd(){
		// This increments the stored crashCount, then ends the level as a crash with no earning.
		int value = PlayerPrefs.GetInt("crashCount");
		PlayerPrefs.SetInt("crashCount",value+1);
		gameOver = true;
		PlayerPrefs.SetInt("Earning",0);
		PlayerPrefs.SetInt("Time",0);
		PlayerPrefs.SetString("GameOver","Crash");
		Application.LoadLevel("Game Over");
	}
	public void playCrashSound(){
		mAudioSource1.PlayOneShot(crashSoundClip);
	}
	public void playBusStart(){
		Vehicle.audio.PlayOneShot(busStartClip);
	}
	public void playParkingSound(){
		mAudioSource2.PlayOneShot(ParkingClip);
	}
	public void playBreakSound(){
		
	}
	public void playBusSound(){
		Vehicle.audio.Play();
	}
	public void stopBusSound(){
		Vehicle.audio.Stop();
	}
	
	public void consumeLife(){
		// Each life taken plays the crash sound and the life-text animation. gameCalculation sees
		// a zero count on its next pass.
		if(consumeLifeFlag){
		playCrashSound();
		lifes--;
		lifesRemaining.animation.Play("Life Text");
		}
	}
	public void setConsumeLifeFlag(){
		consumeLifeFlag = true;
	}
	
	 public void BusStopFunction(){
	  driveScript.applyBreak();
	 }
	
	public void pauseFunction(){
		// With timeScale at 0, physics, deltaTime-based motion and WaitForSeconds all stop. The
		// vehicle's AudioSource is muted rather than stopped so that resumeFunction can restore
		// its volume.
		Time.timeScale = 0;
		Vehicle.GetComponent<AudioSource>().volume = 0f;
		isPause = true;
		driveScript.applyBreak();
		hudObj.SetActive(false);
		pauseMenu.SetActive(true);
	}
	public void resumeFunction(){
	    skipbtn.SetActive(true);
		Vehicle.GetComponent<AudioSource>().volume = 1f;
		Time.timeScale = 1;
		isPause = false;
		driveScript.releaseBreak();
		hudObj.SetActive(true);
		pauseMenu.SetActive(false);
	}
	
	public void switchCameraFunction(){
		
		// An object tagged CameraTarget must exist for these cases. Within this class the value
		// only cycles 1, 2, 3 and back to 1, so cases 5, 6 and 8 run only when cameraPosition is
		// set to them directly, and an unmatched value such as 9 changes nothing.
		CameraTarget = GameObject.FindWithTag("CameraTarget");
		switch(cameraPosition){
		case 1:
			 CameraTarget.transform.localRotation = Quaternion.Euler(25f,0f,0f);
			smoothFollowScript.distance = 3.0f;
			smoothFollowScript.height = 0.3f;
			 OutSideCamera.SetActive(true);
			outsideView.SetActive(true);
			InSideCameras[0].SetActive(false);
			InSideCameras[1].SetActive(false);
			cameraPosition++;
		break;
		case 8:
			smoothFollowScript.distance = 7.0f;
			smoothFollowScript.height = 3.5f;
			cameraPosition++;
			break;
		case 2:
			CameraTarget.transform.localRotation  = Quaternion.Euler(0f, 70f, 0f);
			smoothFollowScript.distance = 4.0f;
			smoothFollowScript.height = 0.7f;
			cameraPosition++;
		break;
		case 3:
			CameraTarget.transform.localRotation  = Quaternion.Euler(0f, -80f, 0f);
			smoothFollowScript.distance = 4.0f;
			smoothFollowScript.height = 1f;
			cameraPosition = 1;
		break;
		case 5:
			CameraTarget.transform.localRotation  = Quaternion.Euler(0f, 0f, 0f);
			smoothFollowScript.distance = 4.0f;
			smoothFollowScript.height = 1f;
			cameraPosition = 1;
		break;
		
		case 6:
			// This switches to the interior camera for the stored vehicle and hides the outside
			// camera and view.
			OutSideCamera.SetActive(false);
			outsideView.SetActive(false);
		if(PlayerPrefs.GetInt("Vehicle")==1){
			InSideCameras[0].SetActive(true);
		}
		if(PlayerPrefs.GetInt("Vehicle")==2){
			InSideCameras[1].SetActive(true);
		}
			cameraPosition = 1;
		break;
		}
	}
	
	public void checkVehicles(){
		// Every entry is deactivated first. Vehicle 1 then activates and adopts entry 0, vehicle 2
		// entry 1, and any other value leaves all entries inactive and Vehicle unchanged.
		for(int i=0;i<Vehicels.Length;i++){
			Vehicels[i].SetActive(false);
		}
		if(PlayerPrefs.GetInt("Vehicle")==1){
			Vehicels[0].SetActive(true);
			Vehicle = Vehicels[0];
		}
		if(PlayerPrefs.GetInt("Vehicle")==2){
			Vehicels[1].SetActive(true);
			Vehicle = Vehicels[1];
		}
	}
	
    public void set_Vehicles_Inactive()
    {
        // Vehicels must hold at least two entries, each carrying a DriveScript.
        for (int i = 0; i < 2; i++)
        {
            Vehicels[i].gameObject.GetComponent<DriveScript>().enabled = false;
        }
    }

    private	void setLevelValues() {
	// Level 0 gets 90 seconds and 5 lives, levels 1 to 15 get 100 seconds, and 16 to 20 get 160,
	// all with one life. Any other level leaves mytime and lifes untouched by this method.
	switch (PlayerPrefs.GetInt("Level")) {
	case 0:
			mytime = 90;
			lifes = 5;
			break;
		case 1:
			mytime = 100;
			lifes = 1;
			break;
		case 2:
			mytime = 100;
			lifes = 1;
			break;
		case 3:
			mytime = 100;
			lifes = 1;
			break;
		case 4:
			mytime = 100;
			lifes = 1;
			break;
		case 5:
			mytime = 100;
			lifes = 1;
			break;
		case 6:
			mytime = 100;
			lifes = 1;
			break;
		case 7:
			mytime = 100;
			lifes = 1;
			break;
		case 8:
			mytime = 100;
			lifes = 1;
			break;
		case 9:
			mytime = 100;
			lifes = 1;
			break;
		case 10:
			mytime = 100;
			lifes = 1;
			break;
		case 11:
			mytime = 100;
			lifes = 1;
			break;
		case 12:
			mytime = 100;
			lifes = 1;
			break;
		case 13:
			mytime = 100;
			lifes = 1;
			break;
		case 14:
			mytime = 100;
			lifes = 1;
			break;
		case 15:
			mytime = 100;
			lifes = 1;
			break;
		case 16:
			mytime = 160;
			lifes = 1;
			break;
		case 17:
			mytime = 160;
			lifes = 1;
			break;
		case 18:
			mytime = 160;
			lifes = 1;
			break;
		case 19:
			mytime = 160;
			lifes = 1;
			break;
		case 20:
			mytime = 160;
			lifes = 1;
			break;
		}
    }
	
	public void YesFun(){
		// One life is granted and the save is marked as used for this level, with the count stored
		// under AdcolonyShowADCrash. resumeFunction then clears isPause and releases the brake.
		Time.timeScale = 1;
		lifes = 1;
		saveMeAdcolonyShowPerLevel = true;
		saveMeAdcolonyTotalPrefs ++;
		PlayerPrefs.SetInt("LevelLoadAdColony",1);
		PlayerPrefs.SetInt("AdcolonyShowADCrash",saveMeAdcolonyTotalPrefs);
		SaveMe.SetActive(false);
		resumeFunction();
		
	}
	public void NOFun(){
		// timeScale is restored first because it carries over into the Game Over scene, whose
		// WaitForSeconds coroutines would never finish at 0.
		Time.timeScale = 1;
		gameOver = true;
		PlayerPrefs.SetInt("Earning",0);
		PlayerPrefs.SetInt("Time",0);
		PlayerPrefs.SetString("GameOver","Crash");
		Application.LoadLevel("Game Over");
	}
	IEnumerator waitRestart(){
		// After two seconds this shows an interstitial and returns to Level Selection.
		yield return new WaitForSeconds(2.0f);
		AdmobAd.Instance().ShowInterstitialAd();
		Application.LoadLevel("Level Selection");
		AdsHandler.Instance.LoadAd();
		StopCoroutine(waitRestart());
	}
}
