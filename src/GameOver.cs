/*
 * Shows the end-of-level screen for the outcome the level scene wrote to the "GameOver" key
 * (TimeUp, Crash, LevelSkipped or LevelComplete). It raises "UnlockedLevel" where that outcome
 * allows, adds the level's "Earning" to the running "TotalEarning", and prints the level, time and
 * money. Update casts a ray from the main camera under the pointer, and on mouse-button release
 * buttonFunctions matches the hit collider against each button object. Restart and Next wait two
 * seconds, show an interstitial ad and then load the scene named "Level" plus the level number,
 * with Next incrementing "Level" first.
 */
using UnityEngine;
using System.Collections;

public class GameOver : MonoBehaviour {
	public GameObject skipLevelDialogue;
	public GameObject NextBtnSkip;
	public GameObject crash;
	public GameObject timeUp;
	public GameObject levelComplete;
	public GameObject buttons;
	public GameObject restartButton;
	public GameObject mainMenuButton;
	public GameObject nextButton;
	public GameObject loading;
	public GameObject earningTxt;
	public GameObject totalEarningTxt;
	public GameObject timeTxt;
	public GameObject levelTxt;
	public GameObject dialog;
	public GameObject dialogYesButton;
	public GameObject dialogNoButton;
	public GameObject newdialog;
	public GameObject dialogNowButton;
	public GameObject dialogLaterButton;
	public AudioClip levelCompleteClip;
	public AudioClip gameOverClip;
	private AudioSource mAudioSource1;
	private AudioSource mAudioSource2;
	public int totalEarning;
	private RaycastHit hit;
	private Ray myRay;
	
	/// <summary>
	/// An interstitial is requested as the scene wakes, before any tap, because the restart and
	/// next coroutines call ShowInterstitialAd on it.
	/// </summary>
	void Awake(){
		AdmobAd.Instance().LoadInterstitialAd(true);
	}
	
	void Start(){
		// All four checks read the same key, so at most one branch runs. A value matching none
		// shows no outcome panel but still updates the totals below.
		if(PlayerPrefs.GetString("GameOver") == "TimeUp"){
			GoogleAnalytics.instance.LogScreen("TimeUp"+PlayerPrefs.GetInt("Level"));
			mAudioSource1 = gameObject.AddComponent<AudioSource>();
			mAudioSource1.clip = gameOverClip;
			mAudioSource1.Play();
			timeUp.SetActive(true);
		}
		if(PlayerPrefs.GetString("GameOver") == "Crash"){
			GoogleAnalytics.instance.LogScreen("Crash"+PlayerPrefs.GetInt("Level"));
			mAudioSource1 = gameObject.AddComponent<AudioSource>();
			mAudioSource1.clip = gameOverClip;
			mAudioSource1.Play();
			crash.SetActive(true);
		}
		if(PlayerPrefs.GetString("GameOver") == "LevelSkipped"){
			GoogleAnalytics.instance.LogScreen("LevelSkipped = "+PlayerPrefs.GetInt("Level"));
			// A skip unlocks the next level only when the skipped level is the highest unlocked, and
			// only below level 15. At level 15 neither the skip dialog nor its Next button appears.
			if(PlayerPrefs.GetInt("Level")<15){
			// For example, skipping Level 5 with UnlockedLevel 5 makes it 6, while skipping a
			// replayed Level 5 when UnlockedLevel is 8 changes nothing.
			if(PlayerPrefs.GetInt("UnlockedLevel")==PlayerPrefs.GetInt("Level"))
				PlayerPrefs.SetInt("UnlockedLevel",PlayerPrefs.GetInt("UnlockedLevel")+1);
			skipLevelDialogue.SetActive(true);
			NextBtnSkip.SetActive(true);
			}
		}
		if(PlayerPrefs.GetString("GameOver") == "LevelComplete"){
			// This follows the same rule as a skip but has no level cap, so completing Level 15
			// while it is the highest unlocked raises UnlockedLevel to 16.
			if(PlayerPrefs.GetInt("UnlockedLevel")==PlayerPrefs.GetInt("Level")){
				PlayerPrefs.SetInt("UnlockedLevel",PlayerPrefs.GetInt("UnlockedLevel")+1); 
			}
			mAudioSource2 = gameObject.AddComponent<AudioSource>();
			mAudioSource2.clip = levelCompleteClip;
			mAudioSource2.Play();
			// Levels 3, 6, 9, 12 and 15 slide the dialog in until the player has rated.
			if(PlayerPrefs.GetInt("RateUs")==0 && (PlayerPrefs.GetInt("Level")==3 || PlayerPrefs.GetInt("Level")==6 || PlayerPrefs.GetInt("Level")==9 || PlayerPrefs.GetInt("Level")==12 || PlayerPrefs.GetInt("Level")==15)){
				iTween.MoveTo(dialog, iTween.Hash("y", -0.44f, "easeType", iTween.EaseType.easeOutBack, "loopType", iTween.LoopType.none,"time", 1.0f));
			}
			// Level 15 shows the completion panel without Next. The tap handler and NextFun also
			// refuse to advance from 15.
			if(PlayerPrefs.GetInt("Level")<15){
				nextButton.SetActive(true);
				levelComplete.SetActive(true);
			}
			if(PlayerPrefs.GetInt("Level")==15){
				levelComplete.SetActive(true);
				nextButton.SetActive(false);
			}
		}
		// This runs on every visit whatever the outcome. HudCameraScript writes Earning as 0 for
		// time-up, crash and skip, so only completions add money: 300 banked plus 150 earned
		// stores and shows 450.
		totalEarning = PlayerPrefs.GetInt("TotalEarning")+PlayerPrefs.GetInt("Earning");
		PlayerPrefs.SetInt("TotalEarning",totalEarning);
		levelTxt.transform.GetComponent<TextMesh>().text = ""+PlayerPrefs.GetInt("Level");
		timeTxt.transform.GetComponent<TextMesh>().text = " "+PlayerPrefs.GetInt("Time")+" Sec";
		earningTxt.transform.GetComponent<TextMesh>().text = " $ "+PlayerPrefs.GetInt("Earning");
		totalEarningTxt.transform.GetComponent<TextMesh>().text = " $ "+totalEarning;
    }
	void Update(){
		if(Application.platform == RuntimePlatform.Android){
			// While Back, Menu or F4 is held on Android, the frame clears "unityad" and skips all
			// pointer handling.
			if(Input.GetKey(KeyCode.F4)||Input.GetKey(KeyCode.Escape)||Input.GetKey(KeyCode.Menu)){
				PlayerPrefs.SetInt("unityad",0);
				return;
			}
		}
		myRay = Camera.main.ScreenPointToRay (Input.mousePosition);
		// The buttons must be colliders hit by a ray from the camera tagged MainCamera, and a
		// press acts only on the frame the button is released.
		if (Physics.Raycast (myRay, out hit)) {
			if(Input.GetMouseButtonUp(0))
				buttonFunctions(hit);
		}
	}
	void buttonFunctions(RaycastHit mhit){
		if(mhit.collider.gameObject==restartButton.gameObject){
			loading.SetActive(true);
			StartCoroutine(waitRestart());
		}
		if(mhit.collider.gameObject==mainMenuButton.gameObject){
			loading.SetActive(true);
			Application.LoadLevel("Main Menu");
		}
		// Level 15 does nothing here, which matches the Next button hidden in Start.
		if(mhit.collider.gameObject==nextButton.gameObject){
			if(PlayerPrefs.GetInt("Level")<15){
				loading.SetActive(true);
				StartCoroutine(waitNext());
			}
		}
		if(mhit.collider.gameObject==dialogYesButton.gameObject){
			// Setting RateUs stops the first dialog from returning on later multiples of three.
			// The second dialog slides into the y position the first one used.
			PlayerPrefs.SetInt("RateUs",1);
			iTween.MoveTo(dialog, iTween.Hash("y", -5f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none,"time", 1.0f));
			iTween.MoveTo(newdialog, iTween.Hash("y", -0.44f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none,"time", 1.0f));
		}
		// Answering No leaves RateUs at 0, so the dialog slides in again on the next qualifying
		// level.
		if(mhit.collider.gameObject==dialogNoButton.gameObject){
			iTween.MoveTo(dialog, iTween.Hash("y", -5f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none,"time", 1.0f));
		}
		if(mhit.collider.gameObject==dialogNowButton.gameObject){
			Application.OpenURL("market://details?id=com.example.bridgeengineerconstruction");
			PlayerPrefs.SetInt("RateUs",1);
			iTween.MoveTo(newdialog, iTween.Hash("y", -5f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none,"time", 1.0f));
		}
		if(mhit.collider.gameObject==dialogLaterButton.gameObject){
			iTween.MoveTo(newdialog, iTween.Hash("y", -5f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none,"time", 1.0f));
		}
	}
	
	public void MainMenuFun(){
		loading.SetActive(true);
		Application.LoadLevel("Main Menu");
	}
	
	/// <summary>
	/// This has the same guard and effect as the Next branch in buttonFunctions, through an
	/// identical coroutine.
	/// </summary>
	public void NextFun(){
		if(PlayerPrefs.GetInt("Level")<15){
			loading.SetActive(true);
	StartCoroutine(waitforNextLevel());
		}
	}
	/// <summary>
	/// Level is incremented before the scene name is built, so from Level 4 this loads "Level5".
	/// The new level is stored before the ad shows.
	/// </summary>
	IEnumerator waitforNextLevel(){
			yield return new WaitForSeconds(2.0f);
			PlayerPrefs.SetInt("Level",PlayerPrefs.GetInt("Level")+1);
			AdmobAd.Instance().ShowInterstitialAd();
			Application.LoadLevel("Level"+PlayerPrefs.GetInt("Level"));
		AdsHandler.Instance.LoadAd();
			StopCoroutine(waitforNextLevel());
	}
	/// <summary>
	/// This reloads the current level's scene without changing Level or UnlockedLevel.
	/// </summary>
	IEnumerator waitRestart(){
		yield return new WaitForSeconds(2.0f);
		AdmobAd.Instance().ShowInterstitialAd();
		Application.LoadLevel("Level"+PlayerPrefs.GetInt("Level"));
		AdsHandler.Instance.LoadAd();
		StopCoroutine(waitRestart());
	}
	IEnumerator waitNext(){
		yield return new WaitForSeconds(2.0f);
		PlayerPrefs.SetInt("Level",PlayerPrefs.GetInt("Level")+1);
		AdmobAd.Instance().ShowInterstitialAd();
		Application.LoadLevel("Level"+PlayerPrefs.GetInt("Level"));
		AdsHandler.Instance.LoadAd();
		StopCoroutine(waitNext());
	}
}
