/*
 * Runs the bicycle selection screen, where Cycle_no picks one of four cycles (0 to 3). Each browse
 * step calls CheckCycles to show either the play button or the locked dialog, price and unlock
 * button, and to hide the arrow at either end. Unlock state is kept in PlayerPrefs keys
 * "unlockcycle1" to "unlockcycle4". The shared currency is kept in "XP", which BuyButtonClicked
 * spends and the rewarded-ad callbacks increase. A successful purchase matching the third SKU
 * unlocks every cycle, and Start relies on MainMenu.msh already being set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Cycle_Selection : MonoBehaviour, IGSSInAppPurchases, RewardedVideoListenrer
{

    public GameObject left, right;
    public GameObject[] Bicylces;
    public GameObject main_menu_screen;
    public GameObject levelselection;
    public GameObject Bicycle_selection;
    int counter;
    public UnityEngine.UI.Text XPText;
    public GameObject Lockeddialoge;
    public int Cycle_no;
    public int[] xps;
    public UnityEngine.UI.Text buyText;
    int backcounter_cycle;
    public GameObject notEnoughCash;
    public GameObject unlockButton_cycle;
    /// <summary>
    /// Assigned in Awake, so it stays null until an instance has awakened and then refers to the
    /// latest one.
    /// </summary>
    public static Cycle_Selection gsh;
    public Button unlockButton_cycle_Inapp;
    [Header("######### Other Important Variables Stuff #########")]
    public bool stop;
    /// <summary>
    /// Adds 300 XP, saves it and refreshes the label, so 1000 stored becomes 1300. Unlike Awake,
    /// this label has no thousands separators.
    /// </summary>
    public void RewardedVideoComplete()
    {
        int XP = PlayerPrefs.GetInt("XP", 0);
        XP = XP + 300;
        XPText.text = "   "
        + XP.ToString();
        PlayerPrefs.SetInt("XP", XP);
    }

    public void showRewardedAd()
    {

        AdsUtility.showRewardedVideo(this);
    }

    void Awake()
    {
        // Singleton
        gsh = this;
        int XP = PlayerPrefs.GetInt("XP", 0);
        XPText.text = "   "
        + XP.ToString("n0");
    }



    void Start()
    {

        Cycle_no = MainMenu.msh.riderVisible;
        // Cycle 0 maps to "unlockcycle1", so the first cycle is marked unlocked on every start.
        PlayerPrefs.SetInt("unlockcycle1", 1);
        CheckCycles(Cycle_no);
        backcounter_cycle = Bicylces.Length;
        InAppButtons_Check();
    }


    public void CheckCycles(int Cycle_no)
    {
        // Keys are one-based: Cycle_no 2 reads "unlockcycle3", and a missing key counts as locked.
        if (PlayerPrefs.GetInt("unlockcycle" + (
           Cycle_no + 1), 0) == 1)
        {

            Lockeddialoge.SetActive(false);
            MainMenu.msh.Play_btn.SetActive(true);
            unlockButton_cycle.SetActive(false);
            if (Cycle_no < 4)
            {
                // An unlocked cycle shows the first price, xps[0], not its own.
                buyText.text = xps[0].ToString();
            }


        }
        else
        {
            // A locked cycle shows its own price, so xps needs at least Cycle_no + 1 entries.
            buyText.text = xps[Cycle_no].ToString();

            Debug.Log("price bike " + Cycle_no + " " + xps[Cycle_no]);


            Lockeddialoge.SetActive(true);
            MainMenu.msh.Play_btn.SetActive(false);
            unlockButton_cycle.SetActive(true);

        }

        // Hides the right arrow on cycle 3 and the left one on cycle 0, matching the clamps in
        // OnNextButton and OnBackButton.
        if (Cycle_no == 3)
        {
            right.SetActive(false);
        }
        else
        {
            right.SetActive(true);
        }


        if (Cycle_no == 0)
        {
            left.SetActive(false);
        }
        else
        {
            left.SetActive(true);
        }

    }



    public void OnNextButton()
    {


        // Clamped to at most 3, so on the last cycle the press only re-runs CheckCycles.
        if (Cycle_no < 3)
        {
            Cycle_no++;
        }
        CheckCycles(Cycle_no);


        if (counter == Bicylces.Length - 1)
        {
            counter = -1;

        }
    }
    public void OnBackButton()
    {
        if (Cycle_no > 0)
        {
            Cycle_no--;
        }
        CheckCycles(Cycle_no);


        if (counter == 0)
        {
            counter = Bicylces.Length;
        }
        if (counter > 6)
        {
            counter--;
        }
    }


    public void BuyButtonClicked()
    {
        int XP = PlayerPrefs.GetInt("XP", 0);
        // With 500 XP and a price of 400, 100 is saved and the cycle's key is set to 1. With less
        // XP than the price, a notice shows for three seconds instead.
        if (XP >= xps[Cycle_no])
        {

            XP = XP - xps[Cycle_no];
            Lockeddialoge.SetActive(false);
            PlayerPrefs.SetInt("unlockcycle" + (
                Cycle_no + 1), 1);
            PlayerPrefs.SetInt("XP", XP);
            XPText.text = " " + PlayerPrefs.GetInt("XP", 0).ToString("n0");
            unlockButton_cycle.SetActive(false);
            MainMenu.msh.Play_btn.SetActive(true);

        }
        else
        {


            StartCoroutine(NotEnoughCash());


        }
    }

    IEnumerator NotEnoughCash()
    {
        notEnoughCash.SetActive(true);
        yield return new WaitForSeconds(3f);
        notEnoughCash.SetActive(false);
    }



    public void onRewardedVideoAdShownEvent()
    {
        // A second reward path, adding 200 XP instead of the 300 that RewardedVideoComplete adds.
        int value = PlayerPrefs.GetInt("XP", 0) + 200;
        PlayerPrefs.SetInt("XP", value);
        XPText.text = "   "
        + value.ToString("n0");
    }


    public void PurchaseFailed(string Id)
    {
        if (PELDERIXInAppPurchases.instance.SKUS[0].ID.Equals(Id))
        {
            Debug.Log("######################## Remove Ads InApp Canceled ###########################");
        }
    }

    public void PurchaseSuccessful(string Id)
    {
        // Only the third SKU's id triggers anything here.
        if (Id.Equals(PELDERIXInAppPurchases.instance.SKUS[2].ID))
        {
            UnlockAllcycles();
        }
    }

    public void handlerIAPItem(string id)
    {
        PELDERIXInAppPurchases.PurchaseItem(id, this);

    }

    //				BUY ALL BIKES 	//

    public void Buyallrobots()
    {
        handlerIAPItem(PELDERIXInAppPurchases.instance.SKUS[2].ID);
    }




    public void UnlockAllcycles()
    {
        Lockeddialoge.SetActive(false);
        unlockButton_cycle.SetActive(false);
        // Writes "unlockcycle1" through "unlockcycle4", the same four keys InAppButtons_Check
        // tests.
        for (int a = 0; a < 4; a++)
        {
            PlayerPrefs.SetInt("unlockcycle" + (a + 1), 1);
        }

    }

    public void InAppButtons_Check()
    {
        // Both unlock buttons are disabled only when all four keys equal 1; Start calls this.
        if (PlayerPrefs.GetInt("unlockcycle1", 0) == 1 && PlayerPrefs.GetInt("unlockcycle2", 0) == 1 && PlayerPrefs.GetInt("unlockcycle3", 0) == 1 && PlayerPrefs.GetInt("unlockcycle4", 0) == 1)
        {
            unlockButton_cycle.SetActive(false);
            unlockButton_cycle_Inapp.interactable = false;
        }
    }



}
