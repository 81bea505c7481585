using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// This class controls all the functionality in the main menu or in other words you can say handles actions performed in main menu
/// </summary>
public class MainMenu : MonoBehaviour, IGSSInAppPurchases
{
    // levelSelectionObj contains all the levels gameobjects
    public GameObject levelSelectionObj;
    // vehicleSelectionObj contains all the bicycle gameobject from which player can select bicycle
    public GameObject vehicleSelectionObj;
    // riderSelectionObj contains all the rider gameobject from which player can select rider
    public GameObject riderSelectionObj;
    // levels contains all the levels gameObject together
    public GameObject levels;
    public GameObject rateUsDialogObj;
    public GameObject aboutUsDialogObj;

    public GameObject Mode_selection;
    public GameObject Impossible_levelsObj;
    public GameObject Levels_Imp;

    public GameObject LeftButton;
    public GameObject RightButton;

    public GameObject LeftButtonImp;

    public GameObject RightButtonImp;

    // riders contains all the rider gameobject together
    public GameObject riders;
    // loadingScreenObj contains loading screen object
    public GameObject loadingScreenObj;
    // PreviousBikeButton to go to previous bicycle
    public GameObject PreviousBikeButton;
    // NextBikeButton to go to next bicycle
    public GameObject NextBikeButton;
    // PreviousRiderButton to go to previous Rider
    public GameObject PreviousRiderButton;
    // NextRiderButton to go to next Rider
    public GameObject NextRiderButton;
    public GameObject Play_btn;
    public GameObject UnlockEverything;

   
  
    public UnityEngine.UI.Text Total_Xp_MM;


    public GameObject UnlockAllObj;
    public GameObject UnlockAllObj_imp;
    public GameObject RemoveAdsObj;
    // used to store bicycle color materials
    public Color[] bikeColors;
    // bikeMaterial contains default bicycle material
    public Material bikeMaterial;
    // imageLoader is responsible to show level loading bar(updating level loading bar value)
    public Image imageLoader;
    // variable is used to store instance of bicycle AI attached on the main bicycle gameObject
    private BicycleAI cycleAI;
    // variables used to show level,bicycle and rider visibility
    private int levelVisible = 0,levelimpVisible = 0, bikeVisible = 0;
    public int riderVisible = 0;
    public bool Impossible_mode;
    public PELDERIXInAppPurchases pelderixInApp;
	[System.Serializable]
	public class PrivacyPolicies
	{
		public string PELDERIX = "http://alpha.example/privacy-policy/";
		public string TGP = "http://bravo.example/privacy-policy/";
		public string VG = "http://charlie.example/privacy-policy/";
		public string IXVORIO = "http://delta.example/privacy/";
		public string MELROVIK = "http://echo.example/privacy-policy";
		public string SELVATIX = "http://foxtrot.example/privacy-policy/";
	}
	[SerializeField]
	public PrivacyPolicies policies;

    // used to check if load scene called
    public bool shouldLoadScene = true;

    // Use this static variable to share this script instance to other.
    public static MainMenu msh;
    IEnumerator ShowRateUsDialog()
    {
        yield return new WaitForSeconds(1f);
        RateUsDialog();
    }

    

    private void OnEnable()
    {  int xp = PlayerPrefs.GetInt("XP", 0);
        Total_Xp_MM.text = "   "+ xp.ToString("n0");
        print("the value of coins" + xp);
    }


    private void Awake()
    {
        msh = this;
    }

    void Start()
    {
        // Restores normal time so the WaitForSeconds coroutines below can finish. WaitForSeconds
        // uses scaled time and never completes while timeScale is 0.
        Time.timeScale = 1;
        // The counter grows by one on every menu start. The banner coroutine therefore runs on the
        // 3rd, 6th, 9th... start, and only while the RateUs flag is still 0.
        PlayerPrefs.SetInt(GameConstants.RateUsCounter, PlayerPrefs.GetInt(GameConstants.RateUsCounter) + 1);
		
        if (PlayerPrefs.GetInt(GameConstants.RateUsCounter) % 3 == 0 && PlayerPrefs.GetInt(GameConstants.RateUs) == 0)
        {
            StartCoroutine(ShowBannerAd());
        }
        if (PlayerPrefs.GetInt(GameConstants.RemoveAds, 0) == 1)
        {
            RemoveAdsObj.SetActive(false);
        }
        // Only the exact value 10 hides this button, and 10 is the value the unlock-all purchase
        // writes.
        if (PlayerPrefs.GetInt(GameConstants.LevelsUnlocked, 1) == 10)
        {
            UnlockAllObj.SetActive(false);
        }
        // The impossible counter starts at 10, so 19 or more means at least ten impossible cards
        // are open.
        if (PlayerPrefs.GetInt(GameConstants.LevelsUnlocked_imp, 1) >= 19)
        {
            UnlockAllObj_imp.SetActive(false);
        }
        if (PlayerPrefs.GetInt(GameConstants.UnlockEverything, 0) == 1)
        {
            UnlockEverything.SetActive(false);
        }
        else
        {
            UnlockEverything.SetActive(true);
        }

        // These hold how many levels are unlocked. Cards with an index below the count lose their
        // lock overlay (child 0), and the rest become non-interactable. The default of 1 opens
        // only the first card.
        int unlockedLevels = PlayerPrefs.GetInt(GameConstants.LevelsUnlocked, 1);
        // The impossible count is offset by 9: the default 10 opens Levels_Imp child 0 only, and
        // the purchased value 20 opens children 0 to 10.
        int unlockedLevels_imp = PlayerPrefs.GetInt(GameConstants.LevelsUnlocked_imp, 10);
        for (int i = 0; i < levels.transform.childCount; i++)
        {
            if (i < unlockedLevels)
            {
                levels.transform.GetChild(i).transform.GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                levels.transform.GetChild(i).GetComponent<Button>().interactable = false;
            }
        }
        for (int i = 0; i < Levels_Imp.transform.childCount; i++)
        {
            if (i < unlockedLevels_imp - 9)
            {
                Levels_Imp.transform.GetChild(i).transform.GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                Levels_Imp.transform.GetChild(i).GetComponent<Button>().interactable = false;
            }
        }
        // A BicycleAI must exist in the scene, otherwise this line throws NullReferenceException
        // and cycleAI stays null.
        cycleAI = FindObjectOfType<BicycleAI>().GetComponent<BicycleAI>();
    }

    IEnumerator ShowBannerAd()
    {
        yield return new WaitForSeconds(2f);
        AdsUtility.showBanner();
    }

    /// <summary>
    /// call on play button click it opens mode selection screen
    /// </summary>
    public void PlayGame()
    {
        Mode_selection.SetActive(true);
    }

	public void PlayLevels_Stunts()
    {
        Mode_selection.SetActive(false);
		levelSelectionObj.SetActive(true);
        // The menu AI stays off until back_Mode_sel turns it back on.
        levelVisible = 0;
        ShowFirstLevel(levels);
		bikeVisible = 0;
        // disabled AI on bicycle
        cycleAI.enabled = false;
    }

    public void PlayLevels_Impossible()
    {
        Mode_selection.SetActive(false);
        Impossible_levelsObj.SetActive(true);
        // LeftImp, RightImp and Update read levelVisible, shared by both lists.
        levelVisible = 0;
        ShowFirstLevel(Levels_Imp);
        bikeVisible = 0;
        // disabled AI on bicycle
        cycleAI.enabled = false;
    }

    /// <summary>
    /// use to rate our game
    /// </summary>
    public void RateUs()
    {
        // The flag is set as soon as the store page opens, which stops the banner condition in
        // Start from passing again.
        Application.OpenURL(ConsoliAds.Instance.RateUsURL());
        PlayerPrefs.SetInt(GameConstants.RateUs, 1);
    }

    /// <summary>
    /// Use it to show more games
    /// </summary>
    public void MoreApps()
    {
		Application.OpenURL("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
    }

    /// <summary>
    /// Use this method to open or close rate us dialog
    /// </summary>
    public void RateUsDialog()
    {
        rateUsDialogObj.SetActive(!rateUsDialogObj.activeInHierarchy);
    }

    /// <summary>
    /// Use this method to open or close about us dialog
    /// </summary>
    public void AboutUsDialog()
    {
        aboutUsDialogObj.SetActive(!aboutUsDialogObj.activeInHierarchy);
    }

	/// <summary>
	/// Shows our policy
	/// </summary>
	public void PrivacyPolicy()
	{
		Application.OpenURL ("http://golf.example/privacy-policy/");
	}

    // Use to go to previous rider
    public void PreviousRider()
    {
        // There is no bounds check here. Update hides the previous button at index 0 and the next
        // button at the last child, which keeps riderVisible within the children of riders.
        riders.transform.GetChild(riderVisible).gameObject.SetActive(false);
        riderVisible--;
        riders.transform.GetChild(riderVisible).gameObject.SetActive(true);
        
    }

    //use to go to next rider
    public void NextRider()
    {
        riders.transform.GetChild(riderVisible).gameObject.SetActive(false);
        riderVisible++;
        riders.transform.GetChild(riderVisible).gameObject.SetActive(true);
		
    }

    //call on click of select rider button
    public void RiderSelected()
    {
        // Activating the loading screen with shouldLoadScene true makes Update start LoadTheScene
        // exactly once.
        PlayerPrefs.SetInt(GameConstants.RiderSelected, riderVisible);
        loadingScreenObj.SetActive(true);
		shouldLoadScene = true;
    }

    /// <summary>
    /// Use to go back to bicycle selection
    /// </summary>
    public void BackToBicycleSelection()
    {
        bikeVisible = 0;
        // The lock follows the bike shown, which starts again at the first.
        Cycle_Selection.gsh.CheckCycles(Cycle_Selection.gsh.Cycle_no = bikeVisible);
        // bikeMaterial is a shared material, so changing its colour recolours every renderer that
        // uses it.
        bikeMaterial.color = bikeColors[bikeVisible];
        vehicleSelectionObj.SetActive(true);
        riderSelectionObj.SetActive(false);
    }

    /// <summary>
    /// Used to go to previous bicycle
    /// </summary>
    public void PreviousBike()
    {
        // Update hides the bike buttons at the ends, keeping bikeVisible in 0 to bikeColors.Length
        // - 1.
        bikeVisible--;
        bikeMaterial.color = bikeColors[bikeVisible];
    }

    /// <summary>
    /// Used to go to next bicycle
    /// </summary>
    public void NextBike()
    {
        bikeVisible++;
        bikeMaterial.color = bikeColors[bikeVisible];
    }


    /// <summary>
    /// Call on select button clicked after selecting bicycle
    /// </summary>
    public void BikeSelected()
    {
        // The stored value is the colour index. The rider list is reset so that only child 0
        // shows, matching riderVisible = 0.
        PlayerPrefs.SetInt(GameConstants.VehicleSelected, bikeVisible);
        riderVisible = 0;
        riderSelectionObj.SetActive(true);
        vehicleSelectionObj.SetActive(false);
        for (int i = 0; i < riders.transform.childCount; i++)
        {
            riders.transform.GetChild(i).gameObject.SetActive(false);
        }
        riders.transform.GetChild(0).gameObject.SetActive(true);
    }

    /// <summary>
    /// Used to back level selection 
    /// </summary>
    public void BackToLevelSelection()
    {
        levelSelectionObj.SetActive(true);
        vehicleSelectionObj.SetActive(false);
        levelVisible = 0;
        ShowFirstLevel(levels);
    }

    // Shows only the first card of a level list, the one that levelVisible = 0 stands for.
    void ShowFirstLevel(GameObject list)
    {
        for (int i = 0; i < list.transform.childCount; i++)
        {
            list.transform.GetChild(i).gameObject.SetActive(i == 0);
        }
    }

    /// <summary>
    /// it is calle on level selection
    /// </summary>
    /// <param name="val"></param>
    public void LevelSelected(int val)
    {
        // val below 10 belongs to stunts mode, and 10 or more belongs to impossible mode. This
        // decides which level panel gets closed.
        bikeVisible = 0;
        Cycle_Selection.gsh.CheckCycles(Cycle_Selection.gsh.Cycle_no = bikeVisible);
        AdsUtility.showAd(false);
        bikeMaterial.color = bikeColors[bikeVisible];
        PlayerPrefs.SetInt(GameConstants.LevelSelected, val);
        vehicleSelectionObj.SetActive(true);
	 if (val < 10)
        { levelSelectionObj.SetActive(false); }
	else
        {
        Impossible_levelsObj.SetActive(false);
        }
       
    }

  
    public void Back()
    {
        if(levelSelectionObj.activeInHierarchy)
        {
            levelSelectionObj.SetActive(false);
        }
        Mode_selection.SetActive(true);
    }
    public void Back_impossible()
    {
        if (Impossible_levelsObj.activeInHierarchy)
        {
            Impossible_levelsObj.SetActive(false);
        }
        Mode_selection.SetActive(true);
    }

    /// <summary>
    /// Returns to the idle menu. The UnlockEverything button is refreshed here because a purchase
    /// may have changed the flag.
    /// </summary>
    public void back_Mode_sel()
    {
        Mode_selection.SetActive(false);
        
        AdsUtility.showAd(false);
        
        if (levelSelectionObj.activeInHierarchy)
        {
            levelSelectionObj.SetActive(false);
        }
        cycleAI.enabled = true;
        if (PlayerPrefs.GetInt(GameConstants.UnlockEverything, 0) == 1)
        {
            UnlockEverything.SetActive(false);
        }
        else
        {
            UnlockEverything.SetActive(true);
        }
    }
    /// <summary>
    /// Used to go to previous level in level menu
    /// </summary>
    public void Left()
    {
        // levelVisible is shared by both level lists. Update hides Left at 0 and Right at 9, so
        // each list needs at least 10 children.
        StartCoroutine(MoveLeft(levels.transform.GetChild(levelVisible).gameObject.GetComponent<RectTransform>(), levels.transform.GetChild(levelVisible - 1).gameObject.GetComponent<RectTransform>()));
    }

    /// <summary>
    /// Used to go to next level in level menu
    /// </summary>
    public void Right()
    {
        StartCoroutine(MoveRight(levels.transform.GetChild(levelVisible).gameObject.GetComponent<RectTransform>(), levels.transform.GetChild(levelVisible + 1).gameObject.GetComponent<RectTransform>()));
    }

    /// <summary>
    /// Used to go to previous level in level menu of impossible mode
    /// </summary>
    public void LeftImp()
    {
        StartCoroutine(MoveLeftImp(Levels_Imp.transform.GetChild(levelVisible).gameObject.GetComponent<RectTransform>(), Levels_Imp.transform.GetChild(levelVisible - 1).gameObject.GetComponent<RectTransform>()));
    }
    /// <summary>
    /// Used to go to next level in level menu of impossible mode
    /// </summary>
    public void RightImp()
    {
        StartCoroutine(MoveRightImp(Levels_Imp.transform.GetChild(levelVisible).gameObject.GetComponent<RectTransform>(), Levels_Imp.transform.GetChild(levelVisible + 1).gameObject.GetComponent<RectTransform>()));
    }
    /// <summary>
    /// The counter changes before the single-frame yield, so it already matches the card that is
    /// shown.
    /// </summary>
    IEnumerator MoveLeft(RectTransform objOut, RectTransform objIn)
    {
        objIn.gameObject.SetActive(true);
        objOut.gameObject.SetActive(false);
        levelVisible -= 1;
        yield return null;
    }

    IEnumerator MoveRight(RectTransform objOut, RectTransform objIn)
    {
        objIn.gameObject.SetActive(true);
        objOut.gameObject.SetActive(false);
        levelVisible += 1;
        yield return null;
    }
    IEnumerator MoveLeftImp(RectTransform objOut, RectTransform objIn)
    {
        objIn.gameObject.SetActive(true);
        objOut.gameObject.SetActive(false);
        levelVisible -= 1;
        yield return null;
    }

    IEnumerator MoveRightImp(RectTransform objOut, RectTransform objIn)
    {
        objIn.gameObject.SetActive(true);
        objOut.gameObject.SetActive(false);
        levelVisible += 1;
        yield return null;
    }
    #region In-App-Purchase-Functions
    public void RestorePurchases()
    {
        //call In App Purchases script to perform this action
        PELDERIXInAppPurchases.restorePurchases(this);
    }
    public void InAppButtonClicked(int no)
    {
        //call In App Purchases script to perform this action
        PELDERIXInAppPurchases.PurchaseItem(pelderixInApp.SKUS[no].ID,this);
    }
    /// <summary>
    /// SKU indices used here and below: 0 removes ads, 1 unlocks stunt levels, 3 unlocks impossible
    /// levels, 4 unlocks everything.
    /// </summary>
    public void PurchaseFailed(string Id) //deliverables for In App Purchase
    {               //Id returns which in app purchase is canceled
        if (pelderixInApp.SKUS[0].ID.Equals(Id))       //condition true if remove ads is canceled
        {
            Debug.Log("######################## Remove Ads InApp Canceled ###########################");
        }
        if (pelderixInApp.SKUS[1].ID.Equals(Id))    //condition true if unlock all levels is canceled
        {
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
        }
        if (pelderixInApp.SKUS[3].ID.Equals(Id))    // condition true for impossible levels
        {
            Debug.Log("######################## Unlock app impossible levels InApp Canceled ###########################");
        }
    }
    /// <summary>
    /// Each check is independent, so one Id runs one branch only if the SKU IDs are distinct.
    /// </summary>
    public void PurchaseSuccessful(string Id) // call when in app is successfull
    {
        if (Id.Equals(pelderixInApp.SKUS[0].ID))       //condition true if buy close ad success
        {
            CustomAnalytics.logDesignEvent("Remove Ads In Apps Purchased Successfully");
            AdsUtility.removeAds();
            PlayerPrefs.SetInt(GameConstants.RemoveAds, 1);
            RemoveAdsObj.SetActive(false);
        }
        if (Id.Equals(pelderixInApp.SKUS[1].ID))    //condition true of unlock all levels success
        {
            CustomAnalytics.logDesignEvent("Unlock All Levels In Apps Purchased Successfully");
            // 10 matches the exact check in Start that hides UnlockAllObj.
            PlayerPrefs.SetInt(GameConstants.LevelsUnlocked, 10);
            PlayerPrefs.Save();
            UnlockAllObj.SetActive(false);
        }
        if (Id.Equals(pelderixInApp.SKUS[3].ID))    // condition true for impossible levels
        {
            CustomAnalytics.logDesignEvent("Unlock All Impossible Levels In Apps Purchased Successfully");
            // 20 satisfies the >= 19 check in Start and opens impossible cards 0 to 10.
            PlayerPrefs.SetInt(GameConstants.LevelsUnlocked_imp, 20);
            PlayerPrefs.Save();
            UnlockAllObj_imp.SetActive(false);
        }

        // Writes the same keys as the single purchases, plus unlockcycle1 to unlockcycle4.
        // Cycle_Selection.gsh must be set, or the last two lines throw.
        if (Id.Equals(pelderixInApp.SKUS[4].ID))    //condition true of buy Unlock Everything
        {
            PlayerPrefs.SetInt(GameConstants.UnlockEverything, 1);
            CustomAnalytics.logDesignEvent("Unlock everything  In Apps Purchased Successfully");
            PlayerPrefs.SetInt(GameConstants.LevelsUnlocked_imp, 20);
            PlayerPrefs.SetInt(GameConstants.LevelsUnlocked, 10);
            AdsUtility.removeAds();
            PlayerPrefs.SetInt(GameConstants.RemoveAds, 1);
            RemoveAdsObj.SetActive(false);
            UnlockAllObj_imp.SetActive(false);
            for (int i = 0; i < 4; i++)
            {
                PlayerPrefs.SetInt("unlockcycle" + (i + 1), 1);

            }
            Cycle_Selection.gsh.Lockeddialoge.SetActive(false);
            Cycle_Selection.gsh.unlockButton_cycle.SetActive(false);

        }
    }
    #endregion
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            AdsUtility.showAd(false);
        }
        // These buttons are re-evaluated every frame, and they are what keep the index fields in
        // range.
        LeftButton.SetActive(levelVisible == 0 ? false : true);
        RightButton.SetActive(levelVisible == 9 ? false : true);

        LeftButtonImp.SetActive(levelVisible == 0 ? false : true);
        RightButtonImp.SetActive(levelVisible == 9 ? false : true);

        PreviousBikeButton.SetActive(bikeVisible == 0 ? false : true);
        NextBikeButton.SetActive(bikeVisible < bikeColors.Length - 1 ? true : false);

        PreviousRiderButton.SetActive(riderVisible > 0 ? true : false);
        NextRiderButton.SetActive(riderVisible < riders.transform.childCount -1 ? true : false);

        if (loadingScreenObj.activeInHierarchy && shouldLoadScene)
        {
            StartCoroutine(LoadTheScene());
            // Cleared right away so later frames don't start a second load while the screen stays
            // active.
            shouldLoadScene = false;
        }
    }

    /// <summary>
    /// Loads the gameplay scene in the background and updates the loading bar
    /// </summary>
    IEnumerator LoadTheScene()
    {
        // With allowSceneActivation false, Unity holds progress at 0.9. The division maps 0 to 0.9
        // onto a full bar, e.g. progress 0.45 gives fill 0.5.
        AsyncOperation operation = SceneManager.LoadSceneAsync(GameConstants.GamePlayScene);
        operation.allowSceneActivation = false;
        while (operation.progress < 0.9f)
        {
            imageLoader.fillAmount = operation.progress / 0.9f;
            yield return null;
        }
        operation.allowSceneActivation = true;
    }
}
