/*
 * Runs one level of the bike game: Awake reads the chosen level and bike colour from PlayerPrefs
 * and activates only that level, Start places the bike and shows the objective dialog, and Update
 * checks the checkpoints and crash state each frame to start one end-of-level sequence. UI buttons
 * call the public methods to drive the shared controlHub, open dialogs and perform stunts.
 * Time.timeScale works as the shared pause signal: dialogs set it near zero, Update hides the map
 * and controls whenever it is below 0.5, and scene changes go through ActivateScene, which shows
 * load progress before activating the next scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using Consolidermobile;
using Random = UnityEngine.Random;

public class Gameplay : MonoBehaviour
{

	/// <summary>
	/// Static handle to the instance, assigned in Awake; if several instances wake, the last one
	/// assigned wins.
	/// </summary>
	public static Gameplay gsh;

	[HideInInspector]
	public string[] levelIntroductorySentences = new string[] {
		"Hey Rider! ",
		"Hey Champ! ",
		"Hey Buddy! ",
		"Hey! ",
	};

	[SerializeField]
	public Dialogs dialogs;
	[System.Serializable]
	public class Dialogs
	{
		public GameObject PauseMenu;
		public GameObject levelComplete;
		public GameObject levelFailed;
		public GameObject loadingScreen;
		public GameObject levelObjective;

		[SerializeField]
		public SettingsClass settings;
		[System.Serializable]
		public class SettingsClass
		{
			public GameObject Settings;
			public Image musicImage, soundImage;
			public Sprite ON;
			public Sprite OFF;

		}
	}

	[SerializeField]
	public Stunts stunts;
	[System.Serializable]
	public class Stunts
	{
		public GameObject Flip360;
		public GameObject Flip180;
		public GameObject BunnyHop;
	}

	public GameObject mainCamera;
	public GameObject BikeButtons;
	public GameObject StuntsButtons;
	public GameObject Bike;
	public GameObject AppreciationTextObj;
	public Image imageLoader;
	public GameObject Envoirnment_stunts;

	public Text objectiveText;
    public Text Total_cash_text;

    [HideInInspector]
	public int currentLevel;
	[SerializeField]
	public Level[] levels;

	[HideInInspector]
	public GameObject MapCanvas;

	[HideInInspector]
	public keyboardControls keyControls;

	[HideInInspector]
	public controlHub hub;

	[HideInInspector]
	public int Flip360Count;

	[HideInInspector]
	public int Flip180Count;

	[HideInInspector]
	public int BunnyHopCount;

	[HideInInspector]
	public Animator playerAnimator;

	[HideInInspector]
	public float LevelTimer;

	[HideInInspector]
	public SoundManager soundManager;

	[HideInInspector]
	public int currentCheckPoint;
	/// <summary>
	/// Indexed by the saved VehicleSelected value in Awake, and that colour is written into
	/// bikeMaterial, so the saved index must be within this array's length.
	/// </summary>
	public Color[] bikeColors;
	public Material bikeMaterial;

	bool startTimer;
	bool racePressed;
	bool brakePressed;

	/// <summary>
	/// Per-level scene data; objectiveCompleted is set by CheckLevelObjectiveCompleted and
	/// ObjectiveText by GenerateObjective.
	/// </summary>
	[System.Serializable]
	public class Level
	{
		public Transform startingLocation;
		public GameObject levelObject;
		public GameObject checkPoints;

		[HideInInspector]
		public bool objectiveCompleted;
		[HideInInspector]
		public string ObjectiveText;
	}
	void Awake ()
	{
		// Resets the scale because the pause, result dialogs and ActivateScene leave it below 1
		// when a scene is loaded from here.
		Time.timeScale = 1;
		gsh = this;
		currentLevel = PlayerPrefs.GetInt (GameConstants.LevelSelected, 0);

		// Only the selected level's object stays active; if the saved index is out of range, the
		// level objects are left as they are.
		if (currentLevel < levels.Length)
		{
			for (int i = 0; i < levels.Length; i++)
			{
				levels[i].levelObject.SetActive (i == currentLevel ? true : false);
			}
		}
		// Stunt scenery is shown for levels 0 to 9 and hidden from level 10 on, the same split
		// that NextLevelClicked uses.
		if (currentLevel < 10) {
			Envoirnment_stunts.SetActive (true);
		} else {
			Envoirnment_stunts.SetActive (false);
		}

		keyControls = FindObjectOfType<keyboardControls>();
		hub = FindObjectOfType<controlHub>();
		// Keyboard input starts disabled, so driving goes through the on-screen buttons.
		keyControls.enabled = false;

		BikeButtons.SetActive (true);

		MapCanvas = GameObject.FindGameObjectWithTag (GameConstants.MapTag);

		bikeMaterial.color = bikeColors [PlayerPrefs.GetInt (GameConstants.VehicleSelected, 0)]; 

		soundManager = FindObjectOfType<SoundManager> ();
	}
	/// <summary>
	/// shouldCallCompleteOrFailed lets Update start only one end-of-level sequence, complete or
	/// failed, for the life of this scene.
	/// </summary>
	bool shouldCall = true;
	bool shouldCallCompleteOrFailed = true;
	IEnumerator showBannerAd()
	{
		yield return new WaitForSeconds (2.0f);
		AdsUtility.showBanner ();
	}
	void OnDisable()
	{
		AdsUtility.hideBigBanner ();
	}
	void Start ()
	{
		
		StartCoroutine (showBannerAd ());
		StartCoroutine (showLevelObjective());
		Bike.transform.position = levels[currentLevel].startingLocation.position;
		Bike.transform.rotation = levels [currentLevel].startingLocation.rotation;

		GenerateObjective ();
		// Starts at index 1, so only the first checkpoint child stays visible and the others are
		// hidden at the start.
		for (int i = 1; i < levels [currentLevel].checkPoints.transform.childCount; i++) {
			levels [currentLevel].checkPoints.transform.GetChild (i).gameObject.SetActive (false);
		}
	}
	void GenerateObjective ()
	{
		levels [currentLevel].ObjectiveText = "Go to the location shown in map";
	}
	void Update ()
	{
		CheckLevelObjectiveCompleted ();
		// Completion is checked before the crash, so if both hold in the same frame, the level
		// counts as complete.
		if (levels [currentLevel].objectiveCompleted && shouldCallCompleteOrFailed)
		{
			StartCoroutine(LevelComplete ());
			StartCoroutine(SlowDownTime ());
			shouldCallCompleteOrFailed = false;
		}
		if (hub.crashed && shouldCallCompleteOrFailed)
		{
			StartCoroutine (LevelFailed ());
			StartCoroutine (SlowDownTime ());
			shouldCallCompleteOrFailed = false;
		}

		// Holding brake at zero speed switches the hub to reverse and releases the rear brake, and
		// letting go leaves reverse and zeroes the throttle. While both hold, Vertical is fixed at
		// about 1/1.112, the value Accelerate gives a full forward input of 1.
		if (brakePressed && hub.bikeSpeed == 0) {
			hub.reverse = true;
			hub.rearBrakeOn = false;
		}
		if (!brakePressed && hub.reverse) {
			hub.reverse = false;
			hub.Vertical = 0;
		}
		if (brakePressed && hub.reverse) {
			hub.Vertical = 0.8992806f;
		}

		// Every reduced scale used here (0.00001, SlowDownTime's floor of 0.25, ActivateScene's
		// 0.45) is below 0.5, so the map and controls vanish while any of them holds.
		MapCanvas.SetActive (Time.timeScale < 0.5f ? false : true);
		BikeButtons.SetActive (Time.timeScale < 0.5f ? false : true);
		StuntsButtons.SetActive(Time.timeScale < 0.5f ? false : true);
		// The 360 flip button appears only while the bike is above a height of 2.5.
		stunts.Flip360.SetActive (Bike.transform.position.y > 2.5f ? true : false);
	}

	void CheckLevelObjectiveCompleted ()
	{
		// Logical AND over every checkpoint child's flag, and each child needs a Checkpoint
		// component; with no children, Completed stays true and the level completes at once.
		bool Completed = true;
		for (int i = 0; i < levels [currentLevel].checkPoints.transform.childCount; i++) {
			Completed = Completed && levels [currentLevel].checkPoints.transform.GetChild (i).GetComponent<Checkpoint>().checkPointCompleted;
		}
		if (Completed) {
			levels [currentLevel].objectiveCompleted = true;
		}
	}

	IEnumerator showLevelObjective()
	{
		yield return new WaitForSeconds(1.0f);
		objectiveText.text = levels [currentLevel].ObjectiveText;
		dialogs.levelObjective.SetActive (true);
		// Time stays nearly frozen until HideObjectiveDialog restores it to 1 and starts the
		// timer.
		Time.timeScale = 0.00001f;
	}

	/// <summary>
	/// Starts the failure sequence without checking shouldCallCompleteOrFailed, then clears it so
	/// Update starts no other sequence.
	/// </summary>
	public void failcall(){
		StartCoroutine (LevelFailed ());
		StartCoroutine (SlowDownTime ());
		shouldCallCompleteOrFailed = false;    
	}

	#region DIALOG OPENINGS AND CLOSINGS
	public void HideObjectiveDialog()
	{
		dialogs.levelObjective.SetActive (false);
		Time.timeScale = 1;
		startTimer = true;
	}

	public void SettingsClicked()
	{
		dialogs.settings.Settings.SetActive (true);
		// Music and sound are stored as 1 for on and 0 for off, and both default to on.
		dialogs.settings.musicImage.sprite = PlayerPrefs.GetInt (GameConstants.Music, 1) == 1 ? dialogs.settings.ON : dialogs.settings.OFF;
		dialogs.settings.soundImage.sprite = PlayerPrefs.GetInt (GameConstants.Sound, 1) == 1 ? dialogs.settings.ON : dialogs.settings.OFF;
	}
	public void HideSettings()
	{
		dialogs.settings.Settings.SetActive (false);
	}
	public void toggleMusic()
	{
		// Flips the stored value between 0 and 1, then refreshes the icon from the new value.
		PlayerPrefs.SetInt (GameConstants.Music, PlayerPrefs.GetInt (GameConstants.Music, 1) == 0 ? 1 : 0);
		dialogs.settings.musicImage.sprite = PlayerPrefs.GetInt (GameConstants.Music, 1) == 1 ? dialogs.settings.ON : dialogs.settings.OFF;
	}
	public void toggleSound()
	{
		PlayerPrefs.SetInt (GameConstants.Sound, PlayerPrefs.GetInt (GameConstants.Sound, 1) == 0 ? 1 : 0);
		dialogs.settings.soundImage.sprite = PlayerPrefs.GetInt (GameConstants.Sound, 1) == 1 ? dialogs.settings.ON : dialogs.settings.OFF;
	}

	/// <summary>
	/// Waits a tiny scaled delay, shows an ad, and logs a design event naming the level and
	/// functionName.
	/// </summary>
	IEnumerator showTheAds(int id, string functionName)
	{
		yield return new WaitForSeconds (0.00002f);
		AdsUtility.showAd (false);
		CustomAnalytics.logDesignEvent ("Level " + currentLevel + " " + functionName);
	}
	public void PauseButtonPressed ()
	{
		AdsUtility.showAd (false);
		dialogs.PauseMenu.SetActive (true);
		BikeButtons.SetActive (false);
		StuntsButtons.SetActive (false);
		Time.timeScale = 0.00001f;
	}

	public void ResumeButtonPressed ()
	{
		dialogs.PauseMenu.SetActive (false);
		BikeButtons.SetActive (true);
		StuntsButtons.SetActive (true);
		Time.timeScale = 1;
	}

	public void HomeClicked ()
	{
		dialogs.loadingScreen.SetActive (true);
		// With allowSceneActivation false, the scene loads in the background while ActivateScene
		// animates the loader and decides when to switch.
		AsyncOperation ScenePreLoadOp = SceneManager.LoadSceneAsync (GameConstants.MainMenuScene);
		ScenePreLoadOp.allowSceneActivation = false;
		StartCoroutine (ActivateScene (ScenePreLoadOp));
	}

	public void RestartClicked ()
	{
		
		dialogs.loadingScreen.SetActive (true);
		AsyncOperation ScenePreLoadOp = SceneManager.LoadSceneAsync (GameConstants.GamePlayScene);
		ScenePreLoadOp.allowSceneActivation = false;
		StartCoroutine (ActivateScene (ScenePreLoadOp));
	}




	IEnumerator SlowDownTime()
	{
		// Lowers the scale by 0.25 per frame: from 1 it goes to 0.75, 0.5 and 0.25, then stops
		// because 0.25 is not above 0.26. LevelComplete and LevelFailed later set it to 0.00001.
		while (Time.timeScale > 0.26f) {
			Time.timeScale -= 0.25f;
			yield return null;
		}
	}
	#endregion

	#region LEVEL COMPLETE AND FAILED
	IEnumerator LevelComplete ()
	{
		yield return new WaitForSeconds(1);
		// Unlocks the next level only when the one just finished is the highest unlocked. At
		// currentLevel 2 with 3 unlocked, the count becomes 4, and replaying an older level
		// changes nothing.
		if (currentLevel + 1 == PlayerPrefs.GetInt (GameConstants.LevelsUnlocked, 1)) {
			PlayerPrefs.SetInt (GameConstants.LevelsUnlocked, PlayerPrefs.GetInt (GameConstants.LevelsUnlocked, 1) + 1);
		}

		soundManager.PlayMusic (3);
		Time.timeScale = 0.00001f;
		dialogs.levelComplete.SetActive (true);
		AdsUtility.showAd (false);
		AdsUtility.showBigBanner (BigBannerPosition.Right);

		BikeButtons.SetActive (false);
		StuntsButtons.SetActive (false);

		// Each completion adds 2000 to the saved XP total, which is also shown in the cash text.
		int Player_XP = PlayerPrefs.GetInt ("XP", 0);
		Player_XP += 2000;

		Total_cash_text.text = "   " + Player_XP.ToString ();
		PlayerPrefs.SetInt ("XP", Player_XP);
	}

	IEnumerator LevelFailed ()
	{
		// This 1.5 s is scaled time, which SlowDownTime is stretching, so the failed dialog comes
		// later in real time.
		yield return new WaitForSeconds(1.5f);
		soundManager.PlayMusic (2);
		Time.timeScale = 0.00001f;
		AdsUtility.showAd (false);
		AdsUtility.showBigBanner (BigBannerPosition.Right);
		dialogs.levelFailed.SetActive (true);
		BikeButtons.SetActive (false);
		StuntsButtons.SetActive (false);
	}

	public void NextLevelClicked ()
	{
		dialogs.loadingScreen.SetActive (true);

		// Below level 10 the saved selection advances and wraps: from 9, 9 + 1 is not below 10, so
		// it becomes 0.
		if (currentLevel < 10) {
			if (PlayerPrefs.GetInt (GameConstants.LevelSelected, 0) + 1 < 10) {
				PlayerPrefs.SetInt (GameConstants.LevelSelected, PlayerPrefs.GetInt (GameConstants.LevelSelected, 0) + 1);
			} else {
				PlayerPrefs.SetInt (GameConstants.LevelSelected, 0);
			}
		} else {
			// From level 10 on, a separate unlock counter moves forward instead, and is held at
			// GameConstants.NumberOfLevels once it would reach it.
			if (PlayerPrefs.GetInt (GameConstants.LevelsUnlocked_imp, 10) + 1 < GameConstants.NumberOfLevels) {
				PlayerPrefs.SetInt (GameConstants.LevelsUnlocked_imp, PlayerPrefs.GetInt (GameConstants.LevelsUnlocked_imp, 10) + 1);
			} else {
				PlayerPrefs.SetInt (GameConstants.LevelsUnlocked_imp, GameConstants.NumberOfLevels);
			}
		}

			
		// Both branches return to the main menu scene instead of loading gameplay directly.
		AsyncOperation ScenePreLoadOp = SceneManager.LoadSceneAsync (GameConstants.MainMenuScene);
		ScenePreLoadOp.allowSceneActivation = false;
		StartCoroutine (ActivateScene (ScenePreLoadOp));
	}
	#endregion
	IEnumerator ActivateScene (AsyncOperation operation)
	{
		Time.timeScale = 0.45f;
		// With activation held back, Unity reports progress only up to 0.9. Dividing by 0.9 maps
		// that onto a 0 to 1 fill, so progress 0.45 fills half the loader.
		while (operation.progress < 0.9f) {
			imageLoader.fillAmount = operation.progress / 0.9f;
			yield return null;
		}
		// WaitForSeconds uses scaled time, so at the 0.45 scale set above, this pause lasts about
		// 2.2 real seconds.
		yield return new WaitForSeconds(1);
		operation.allowSceneActivation = true;
	}

	#region CONTROLS BUTTONS

	public void Accelerate(float val)
	{
		StartCoroutine (AccelerationDown (val));
	}

	IEnumerator AccelerationDown(float val)
	{
		// Positive input is scaled by 1/1.112, so 1 becomes about 0.899, and negative input passes
		// through unchanged. The assignment runs before the only yield, so it takes effect during
		// the call.
		if (val > 0) {
			hub.Vertical = val / 1.112f;
		} else {
			hub.Vertical = val;
		}
		yield return null;
	}

	public void Brake(bool val)
	{
		// Sets both the hub's brake and the local flag, and Update reads the flag for the reverse
		// logic.
		hub.rearBrakeOn = val;
		brakePressed = val;
	}
	public void Steer(float val)
	{
		hub.Horizontal = val;
	}
	#endregion

	#region STUNTS OPERATIONS
	public void DoAFlip360 ()
	{
		StartCoroutine (CheckFlip360Finish ());
		soundManager.PlayVoiceOverSound ();
	}

	public void DoAFlip180 ()
	{
		StartCoroutine (CheckFlip180Finish ());
		soundManager.PlayVoiceOverSound ();
	}

	public void DoABunnyHop ()
	{
		
        // The bunny hop button stays hidden until CheckBunnyHopFinish turns it back on.
        stunts.BunnyHop.SetActive (false);
		StartCoroutine (CheckBunnyHopFinish ());
		soundManager.PlayVoiceOverSound ();
	}

	IEnumerator CheckBunnyHopFinish()
	{
		// The 0.1 s wait comes before inStunt is first read. The loop then waits for the stunt to
		// end, plus 0.5 s more. A hop counts only if the bike has not crashed, but the
		// appreciation text shows either way.
		yield return new WaitForSeconds (0.1f);
		while (hub.inStunt) {
			yield return null;
		}
		yield return new WaitForSeconds (0.5f);
		if (!hub.crashed) {
			BunnyHopCount++;
		}
		AppreciationTextObj.SetActive (true);
	    stunts.BunnyHop.SetActive (true);
 
	}

	IEnumerator CheckFlip360Finish ()
	{
		// Same timing as CheckBunnyHopFinish, counting into Flip360Count.
		yield return new WaitForSeconds (0.1f);
		while (hub.inStunt) {
			yield return null;
		}
		yield return new WaitForSeconds (0.5f);
		if (!hub.crashed) {
			Flip360Count++;
		}
		AppreciationTextObj.SetActive (true);
	}

	IEnumerator CheckFlip180Finish ()
	{
		// Same timing as CheckBunnyHopFinish, counting into Flip180Count.
		yield return new WaitForSeconds (0.1f);
		while (hub.inStunt) {
			yield return null;
		}
		yield return new WaitForSeconds (0.5f);
		if (!hub.crashed) {
			Flip180Count++;
		}
		AppreciationTextObj.SetActive (true);
	}
	#endregion
}
