/*
 * Shows the level buttons and hides child 0 on each unlocked one. A level starts only when its
 * number does not exceed "UnlockedLevel"; otherwise the lock dialog opens. Requests arrive either
 * as raycast hits on button colliders or as LoadLevel calls with a scene name, and both routes
 * store "Level" before nextButtonFunction checks it.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelSelection : MonoBehaviour {
	public GameObject page1;
	public GameObject page2;
	public GameObject[] Levels;
	public Button[] levelButton;
	public GameObject loading;
	public int pageNo;
	private RaycastHit hit;
	private Ray myRay;
	private int unlockLevelNum;
	public GameObject lockDialog;
	public GameObject lockDialogOkButton;

	public int levelNum = 1;
	
	void Awake () {
		AdmobAd.Instance().LoadInterstitialAd(true);
	}
	
	// Use this for initialization
	void Start () {
		GoogleAnalytics.instance.LogScreen("Level Selection");
		// A first run with no stored progress unlocks level 1.
		if(PlayerPrefs.GetInt("UnlockedLevel")==0){
			PlayerPrefs.SetInt("UnlockedLevel",1);
			unlockLevelNum = PlayerPrefs.GetInt("UnlockedLevel");
		}
		else{
		unlockLevelNum = PlayerPrefs.GetInt("UnlockedLevel");
		}
		pageNo = 1;
		levelNum = 1;
		unlockLevels(unlockLevelNum);
	}
	
	// Update is called once per frame
	void Update () {
		if(Application.platform == RuntimePlatform.Android){
			if(Input.GetKey(KeyCode.F4)||Input.GetKey(KeyCode.Escape)||Input.GetKey(KeyCode.Menu)){
				PlayerPrefs.SetInt("unityad",0);
				return;
			}
		}
		myRay = Camera.main.ScreenPointToRay (Input.mousePosition);
		if (Physics.Raycast (myRay, out hit)) {
			if(Input.GetMouseButtonUp(0)){
				buttonUpFunction(hit);
			}
		}
	}
	void buttonUpFunction(RaycastHit mhit){
	for (int i = 0; i < levelButton.Length; i++) {
	if(mhit.collider.gameObject==levelButton[i].gameObject){
				// Button index i maps to level i+1, so the third button selects Level 3. Level is
				// stored even when that level is locked.
				levelNum = 1+i;
				PlayerPrefs.SetInt("Level",levelNum);
        nextButtonFunction();
				}
			}
		}
	public void Left(){
		page1.SetActive(true);
		page2.SetActive(false);
	}
	public void Right(){
		page2.SetActive(true);
		page1.SetActive(false);
	}
	
	void nextButtonFunction(){
		if(unlockLevelNum>=levelNum){
		loading.SetActive(true);
		Application.LoadLevel("Level"+levelNum);
		}else{
		lockDialog.SetActive(true);	
		}
	}
  void unlockLevels(int num) {
	    // Child 0 is hidden on the first num buttons, so with num 4 the first four buttons lose
	    // it.
	    for(int i=0;i<num && i<levelButton.Length;i++) {
	    	levelButton[i].transform.GetChild(0).gameObject.SetActive(false);
	    }
	}
	
	public void LoadLevel(string levelName){
		string num = "";
		// Names longer than six characters contribute their last two characters, so "Level12"
		// gives 12 and "Level3" gives 3. int.Parse throws if those characters are not digits.
		if(levelName.Length>6){
		num +=levelName[levelName.Length-2];
		num +=levelName[levelName.Length-1];
		}
		else{
			num +=levelName[levelName.Length-1];
		}
		levelNum = int.Parse(num);
		PlayerPrefs.SetInt("Level",levelNum);
		nextButtonFunction();
	}
	public void OkButtonClick(){
		lockDialog.SetActive(false);
	}
	
	public void BackButton(){
		Application.LoadLevel("Main Menu");
	}
}
