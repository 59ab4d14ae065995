/*
 * Drives the main menu buttons through the shared UIMANAGER, SoundManager and AdsManager
 * instances. Start records the main menu as the current panel and shows the splash for 1.5
 * seconds. The button handlers play a click, swap panels by hiding currentActivePanel before
 * showing and recording the next one, and open or close the exit and settings dialogs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class MainMenuScipt : MonoBehaviour {

	// Use this for initialization
	void Start () {

        UIMANAGER.instance.currentActivePanel = UIMANAGER.instance.MainMenuPanel;

        StartCoroutine(SplashOff());
	}

    IEnumerator SplashOff()
    {
        UIMANAGER.instance.splash.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        UIMANAGER.instance.splash.SetActive(false);
    }


    /// <summary>
    /// Pairs with PlayClicked, which shrinks the pressed button to 0.8; this restores its normal
    /// scale of 1.
    /// </summary>
    public void buttonUnPress(GameObject obj)
    {
        obj.transform.localScale = new Vector3(1, 1, 1);
    }

    public void PlayClicked(GameObject obj)
    {
        obj.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
        SoundManager.instance.ButtonClickSound();

        UIMANAGER.instance.currentActivePanel.SetActive(false);
        UIMANAGER.instance.VehicleSelectionPanel.SetActive(true);
        // Recording the new panel lets the next handler hide it, as vehicleSelection's Back and
        // Play do.
        UIMANAGER.instance.currentActivePanel = UIMANAGER.instance.VehicleSelectionPanel;
        AdsManager.instance.ShowAppLovin();
    }

    public void MoreApps(GameObject obj)
    {
        SoundManager.instance.ButtonClickSound();
        AdsManager.instance.MoreApps();
    }

    public void feedBack(GameObject obj)
    {
        SoundManager.instance.ButtonClickSound();
        AdsManager.instance.RateUs();
    }


    public void Exit()
    {
        SoundManager.instance.ButtonClickSound();
        AdsManager.instance.ShowAppLovin();
        UIMANAGER.instance.ExitDialoge.SetActive(true);
    }

    public void Exityes()
    {
        Application.Quit();
    }

    public void ExitNo()
    {
        SoundManager.instance.ButtonClickSound();
        UIMANAGER.instance.ExitDialoge.SetActive(false);
    }

    public void SettingBtn()
    {
        SoundManager.instance.ButtonClickSound();
        UIMANAGER.instance.settingDialoge.SetActive(true);
    }

    public void SettingClose()
    {
        SoundManager.instance.ButtonClickSound();
        UIMANAGER.instance.settingDialoge.SetActive(false);
    }
}
