/*
 * Runs the vehicle selection screen, where the children of UIMANAGER.instance.vehicle are the
 * selectable vehicles. Start restores the saved CarID, marks vehicle 0 unlocked, tags and targets
 * the selected child, and fills the stat bars. Next and Prev step cyclically through the children
 * and save each choice as CarID. Locks live in PlayerPrefs keys of the form "vehicle{n}lock",
 * where 1 means unlocked. They are set by buying a vehicle with Cash, or for every child by the
 * unlock-all purchase or a saved UnLockAll flag. Play moves on to mode selection only when the
 * lock overlay is hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class vehicleSelection : MonoBehaviour
{

    /// <summary>
    /// Index of the shown child; Start, NextVehicle and PrevVehicle keep it equal to the saved
    /// CarID.
    /// </summary>
    int vehiclecount;
    /// <summary>
    /// Stays false for 0.5 seconds after Start, until ActiveButton runs, so Play and Back ignore
    /// presses during that window.
    /// </summary>
    bool isButtonActive = false;
    public SmoothFollow2 camTarget;

    private void OnEnable()
    {
        // These handlers are added here and removed in OnDisable, so purchases are handled only
        // while this screen is enabled and no stale handler stays on the static events.
        PurchaseHandler.ItemPurchasedSuccessFully += UnLockAllBuses;
        PurchaseHandler.ItemRestoredSuccessFully += UnLockAllBuses;

    }


    private void OnDisable()
    {
        PurchaseHandler.ItemPurchasedSuccessFully -= UnLockAllBuses;
        PurchaseHandler.ItemRestoredSuccessFully -= UnLockAllBuses;

    }

    // Use this for initialization
    void Start()
    {

        if (!PlayerPrefs.HasKey("CarID"))
        {
            PlayerPrefs.SetInt("CarID", 0);
        }

        // Vehicle 0 is marked unlocked on every start, so the first vehicle can be played without
        // buying it.
        PlayerPrefs.SetInt("vehicle" + 0 + "lock", 1);

        setcash();
        SetLock(PlayerPrefs.GetInt("CarID"));

        Invoke("ActiveButton", 0.5f);

        vehiclecount = PlayerPrefs.GetInt("CarID");

        // Tags the selected child as Player; Next and Prev move this tag from child to child on
        // each switch.
        UIMANAGER.instance.vehicle.transform.GetChild(PlayerPrefs.GetInt("CarID")).tag = "Player";


        // Start only hides the paint button here; Next and Prev also show it again for vehicles
        // that have a ColorPickerTester.
        if (!UIMANAGER.instance.vehicle.transform.GetChild(PlayerPrefs.GetInt("CarID")).GetComponentInChildren<ColorPickerTester>())
        {
            UIMANAGER.instance.paintbtn.SetActive(false);
        }

        camTarget.target = UIMANAGER.instance.vehicle.transform.GetChild(PlayerPrefs.GetInt("CarID")).transform.FindChild("target").transform;

        SetProperties(PlayerPrefs.GetInt("CarID"));
        // UnLockAll becomes 1 after the unlock-all purchase or restore, so later visits reapply
        // the unlocks and hide the unlock-all buttons.
        if (!PlayerPrefs.HasKey("UnLockAll"))
        {
            PlayerPrefs.SetInt("UnLockAll", 0);

        }

        if (PlayerPrefs.GetInt("UnLockAll") == 1)
        {
            for(int i=0;i< UIMANAGER.instance.UnLockAllBtn.Length; i++)
            {
                UIMANAGER.instance.UnLockAllBtn[i].SetActive(false);
            }

            CheckIAP();
        }
        // turn on or off the rewarded video buttons
        CheckRewardedVideo();

    }

    void ActiveButton()
    {
        isButtonActive = true;
    }
    /// <summary>
    /// Shows or hides all free-cash buttons together, depending on whether AdsManager reports that
    /// a rewarded video is ready at this moment.
    /// </summary>
    void CheckRewardedVideo()
    {
        if (AdsManager.instance.CheckRewardedVideoIsAvailable())
        {

            for (int i = 0; i < UIMANAGER.instance.getFreeCash.Length; i++)
            {
                UIMANAGER.instance.getFreeCash[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < UIMANAGER.instance.getFreeCash.Length; i++)
            {
                UIMANAGER.instance.getFreeCash[i].SetActive(false);
            }

        }
    }

    /// <summary>
    /// Marks every child vehicle unlocked and hides the buy button and lock overlay for the current
    /// one.
    /// </summary>
    void CheckIAP()
    {
        for (int i = 0; i < UIMANAGER.instance.vehicle.transform.childCount; i++)
        {
            PlayerPrefs.SetInt("vehicle" + i + "lock", 1);
        }

        UIMANAGER.instance.Buybtn.SetActive(false);
        UIMANAGER.instance.vehiclelock.SetActive(false);
    }

    void UnLockAllBuses(string name, string id)
    {
        // Both purchase and restore events arrive here. Only the unlock-all product id changes
        // anything, and it also saves UnLockAll so that Start reapplies the unlock later.
        if (id == UIMANAGER.instance.UnlockAllBuses_Product_id)
        {
            for (int i = 0; i < UIMANAGER.instance.vehicle.transform.childCount; i++)
            {
                PlayerPrefs.SetInt("vehicle" + i + "lock", 1);
            }

            UIMANAGER.instance.Buybtn.SetActive(false);
            UIMANAGER.instance.vehiclelock.SetActive(false);
            UIMANAGER.instance.cashWaringDialoge.SetActive(false);

            for (int i = 0; i < UIMANAGER.instance.UnLockAllBtn.Length; i++)
            {
                UIMANAGER.instance.UnLockAllBtn[i].SetActive(false);
            }

            UIMANAGER.instance.ConratulationDialoge.SetActive(true);
            PlayerPrefs.SetInt("UnLockAll", 1);
            UIMANAGER.instance.ConratulationDialoge_text.text = "Congratulation! you unlocked all buses succesfully.";
        }
    }

    void setcash()
    {
        // A missing Cash key shows as 0.
        UIMANAGER.instance.cashtext.text = PlayerPrefs.GetInt("Cash", 0).ToString();
        UIMANAGER.instance.toatalCashtext.text = PlayerPrefs.GetInt("Cash", 0).ToString();

    }

    void SetLock(int vNo)
    {

        // Any value other than 1, including a missing key read as 0, counts as locked and shows
        // the price at index vNo of vehicleprices.
        if (PlayerPrefs.GetInt("vehicle" + vNo + "lock") == 1)
        {
            UIMANAGER.instance.Buybtn.SetActive(false);
            UIMANAGER.instance.vehiclelock.SetActive(false);
        }
        else
        {
            UIMANAGER.instance.Buybtn.SetActive(true);
            UIMANAGER.instance.vehiclelock.SetActive(true);
            UIMANAGER.instance.vehicleprice.text = UIMANAGER.instance.vehicleprices[vNo].ToString();
        }
    }

    public void Locked()
    {
        UIMANAGER.instance.lockDialogText.text = "Unlock this car to Play.";
        UIMANAGER.instance.lockDialog.SetActive(true);
    }

    public void lockedOKBtn()
    {
        UIMANAGER.instance.lockDialog.gameObject.SetActive(false);
    }

    public void BuyBtn(GameObject obj)
    {
        SoundManager.instance.ButtonClickSound();
        // Worked case: with Cash 1200 and a price of 1000 for vehiclecount, Cash drops to 200 and
        // that vehicle's lock key becomes 1. With Cash 900, the cash warning opens instead.
        if (PlayerPrefs.GetInt("Cash") >= UIMANAGER.instance.vehicleprices[vehiclecount])
        {

            PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - UIMANAGER.instance.vehicleprices[vehiclecount]);

            PlayerPrefs.SetInt("vehicle" + vehiclecount + "lock", 1);
            setcash();
            // SetLock reads CarID, which equals vehiclecount after Start, Next and Prev, so the
            // buy button and lock overlay of the vehicle just bought get hidden.
            SetLock(PlayerPrefs.GetInt("CarID"));

            UIMANAGER.instance.ConratulationDialoge.SetActive(true);
            UIMANAGER.instance.ConratulationDialoge_text.text = "Congratulation! you unlocked car succesfully.";
        }
        else
        {
            UIMANAGER.instance.cashWaringDialoge.SetActive(true);
        }
    }


    public void ButtonReleased(GameObject btn)
    {
        btn.transform.localScale = new Vector3(1, 1, 1);
    }



    /// <summary>
    /// Raises the bar by 0.02 each frame while it is at or below the vehicle's target, so it ends
    /// slightly past the target: from 0 with a target of 0.5, it stops at about 0.52 after 26
    /// steps.
    /// </summary>
    IEnumerator SpeedBarfill(int vehicleno)
    {
        while (UIMANAGER.instance.SpeedBar.fillAmount <= UIMANAGER.instance.SpeedBarValue[vehicleno])
        {
            yield return new WaitForSeconds(0);
            UIMANAGER.instance.SpeedBar.fillAmount += 0.02f;
        }
    }

    /// <summary>
    /// Steps the engine bar the same way SpeedBarfill steps the speed bar.
    /// </summary>
    IEnumerator EngineBarFill(int vehicleno)
    {
        while (UIMANAGER.instance.engineBar.fillAmount <= UIMANAGER.instance.EngineBarValue[vehicleno])
        {
            yield return new WaitForSeconds(0);
            UIMANAGER.instance.engineBar.fillAmount += 0.02f;
        }
    }

    IEnumerator SteerBarFill(int vehicleno)
    {
        while (UIMANAGER.instance.SteerBar.fillAmount <= UIMANAGER.instance.SteerBarValue[vehicleno])
        {
            yield return new WaitForSeconds(0);
            UIMANAGER.instance.SteerBar.fillAmount += 0.02f;
        }
    }
    IEnumerator PowerBarFill(int vehicleno)
    {
        while (UIMANAGER.instance.Powerbar.fillAmount <= UIMANAGER.instance.PowerBarValue[vehicleno])
        {
            yield return new WaitForSeconds(0);
            UIMANAGER.instance.Powerbar.fillAmount += 0.02f;
        }
    }

    void resetBars()
    {
        UIMANAGER.instance.SpeedBar.fillAmount = 0;
        UIMANAGER.instance.engineBar.fillAmount = 0;
        UIMANAGER.instance.SteerBar.fillAmount = 0;
    }

    /// <summary>
    /// StopAllCoroutines halts any fills still running for the previous vehicle before the bars are
    /// zeroed and refilled; it also stops any other coroutine on this component.
    /// </summary>
    void SetProperties(int vehicleno)
    {
        StopAllCoroutines();
        resetBars();

        StartCoroutine(SpeedBarfill(vehicleno));
        StartCoroutine(EngineBarFill(vehicleno));
        StartCoroutine(SteerBarFill(vehicleno));
    }

    public void NextVehicle(GameObject obj)
    {
        SoundManager.instance.ButtonClickSound();
        // Untags the vehicle being left before the new one is tagged Player.
        UIMANAGER.instance.vehicle.transform.GetChild(vehiclecount).tag = "Untagged";

        // Wraps past the last child back to 0: with 5 children, index 4 goes to 0.
        if (vehiclecount + 1 <= UIMANAGER.instance.vehicle.transform.childCount - 1)
        {
            vehiclecount++;
        }
        else
        {
            vehiclecount = 0;
        }
        camTarget.target = UIMANAGER.instance.vehicle.transform.GetChild(vehiclecount).transform.FindChild("target").transform;

        UIMANAGER.instance.vehicle.transform.GetChild(vehiclecount).tag = "Player";


        if (!UIMANAGER.instance.vehicle.transform.GetChild(vehiclecount).GetComponentInChildren<ColorPickerTester>())
        {
            UIMANAGER.instance.paintbtn.SetActive(false);
        }
        else
        {
            UIMANAGER.instance.paintbtn.SetActive(true);
        }

        // Saving CarID keeps the choice across sessions, and it is the value SetLock and the
        // refresh in BuyBtn read.
        PlayerPrefs.SetInt("CarID", vehiclecount);
        SetLock(PlayerPrefs.GetInt("CarID"));

        SetProperties(vehiclecount);

    }

    public void PrevVehicle(GameObject obj)
    {
        SoundManager.instance.ButtonClickSound();
        UIMANAGER.instance.vehicle.transform.GetChild(vehiclecount).tag = "Untagged";

        // Wraps below 0 to the last child: with 5 children, index 0 goes to 4.
        if (vehiclecount - 1 >= 0)
        {
            vehiclecount--;
        }
        else
        {
            vehiclecount = UIMANAGER.instance.vehicle.transform.childCount - 1;
        }

        camTarget.target = UIMANAGER.instance.vehicle.transform.GetChild(vehiclecount).transform.FindChild("target").transform;

        UIMANAGER.instance.vehicle.transform.GetChild(vehiclecount).tag = "Player";


        if (!UIMANAGER.instance.vehicle.transform.GetChild(vehiclecount).GetComponentInChildren<ColorPickerTester>())
        {
            UIMANAGER.instance.paintbtn.SetActive(false);
        }
        else
        {
            UIMANAGER.instance.paintbtn.SetActive(true);
        }

        PlayerPrefs.SetInt("CarID", vehiclecount);
        SetLock(PlayerPrefs.GetInt("CarID"));

        SetProperties(vehiclecount);

    }

    public void Play(GameObject obj)
    {
        if (isButtonActive)
        {
            SoundManager.instance.ButtonClickSound();

            obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

            // The lock overlay's visibility, set by SetLock, decides whether the shown vehicle can
            // be played.
            if (UIMANAGER.instance.vehiclelock.activeSelf == false)
            {
                UIMANAGER.instance.currentActivePanel.SetActive(false);
                UIMANAGER.instance.ModeSelectionPanel.SetActive(true);
                UIMANAGER.instance.currentActivePanel = UIMANAGER.instance.ModeSelectionPanel;
            }
            else
            {
                Locked();
            }
        }
    }

    public void Back(GameObject obj)
    {
        if (isButtonActive)
        {
            SoundManager.instance.ButtonClickSound();

            obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);


            {
                UIMANAGER.instance.currentActivePanel.SetActive(false);
                UIMANAGER.instance.MainMenuPanel.SetActive(true);

                UIMANAGER.instance.currentActivePanel = UIMANAGER.instance.MainMenuPanel;
            }
        }
    }

    /// <summary>
    /// Adds 500 cash in the same call that asks AdsManager to show the video, then refreshes both
    /// cash labels.
    /// </summary>
    public void RewardVideo()
    {
        if (AdsManager.instance.CheckRewardedVideoIsAvailable())
        {
            AdsManager.instance.ShowRewardedVideo();
            PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") + 500);
            setcash();

        }
    }

    public void CashWarningBack()
    {
        SoundManager.instance.ButtonClickSound();
        UIMANAGER.instance.cashWaringDialoge.SetActive(false);
    }

    public void Congrats_Ok()
    {
        SoundManager.instance.ButtonClickSound();
        UIMANAGER.instance.ConratulationDialoge.SetActive(false);
    }

    public void Store()
    {
        SoundManager.instance.ButtonClickSound();
        UIMANAGER.instance.StoreDialoge.SetActive(true);
    }

    public void StoreClose()
    {
        SoundManager.instance.ButtonClickSound();
        UIMANAGER.instance.StoreDialoge.SetActive(false);
    }

    public void ColorPanel()
    {
        SoundManager.instance.ButtonClickSound();

        // Uses the same panel swap as elsewhere: hide the recorded panel, show the color panel,
        // and record it so ColorPanelBack can hide it.
        UIMANAGER.instance.currentActivePanel.SetActive(false);
        UIMANAGER.instance.CarColorPanel.SetActive(true);
        UIMANAGER.instance.currentActivePanel = UIMANAGER.instance.CarColorPanel;
    }

    public void ColorPanelBack()
    {
        SoundManager.instance.ButtonClickSound();

        UIMANAGER.instance.currentActivePanel.SetActive(false);
        UIMANAGER.instance.VehicleSelectionPanel.SetActive(true);

        UIMANAGER.instance.currentActivePanel = UIMANAGER.instance.VehicleSelectionPanel;
    }
}
