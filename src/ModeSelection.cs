/*
 * Keeps the chosen game mode in the "Modes" key, 1 for easy and 2 for challenge, which
 * LevelSelectionScript uses to build its progress keys. The two mode indicators mirror that key.
 * Navigation swaps UIMANAGER's currentActivePanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModeSelection : MonoBehaviour {

	public LevelSelectionScript levelSelection;

	void Start()
	{
		if (!PlayerPrefs.HasKey("Modes")) {

			PlayerPrefs.SetInt ("Modes",1);

		}

		// Any stored value other than 1 shows the challenge indicator.
		if (PlayerPrefs.GetInt ("Modes") == 1) {
			UIMANAGER.instance.easyModeActive.SetActive (true);
			UIMANAGER.instance.challengeModeActive.SetActive (false);
		}else
		{
			UIMANAGER.instance.easyModeActive.SetActive (false);
			UIMANAGER.instance.challengeModeActive.SetActive (true);
		}

		PlayerPrefs.SetInt ("Modes",PlayerPrefs.GetInt("Modes"));

	
	}

	public void SetEasyMode()
	{
		SoundManager.instance.ButtonClickSound();
		PlayerPrefs.SetInt ("Modes",1);
		UIMANAGER.instance.easyModeActive.SetActive (true);
		UIMANAGER.instance.challengeModeActive.SetActive (false);
	
	
	}
	public void SetChallengeMode()
	{
		SoundManager.instance.ButtonClickSound();
		PlayerPrefs.SetInt ("Modes", 2);
		UIMANAGER.instance.easyModeActive.SetActive (false);
		UIMANAGER.instance.challengeModeActive.SetActive (true);
	
	}

	public void Play()
	{
		SoundManager.instance.ButtonClickSound();
		// Initialising before the panel is shown makes the level grid read the mode picked just
		// now.
		levelSelection.SetIniatialValues ();
		UIMANAGER.instance.currentActivePanel.SetActive (false);
		UIMANAGER.instance.levelSelectionPanel.SetActive (true);
		UIMANAGER.instance.currentActivePanel = UIMANAGER.instance.levelSelectionPanel;
		AdsManager.instance.ShowInterstitial ();
	}

	public void Back()
	{
		SoundManager.instance.ButtonClickSound();
		// Hides whatever panel is current and records the vehicle panel as current, so later swaps
		// hide it.
		UIMANAGER.instance.currentActivePanel.SetActive (false);
		UIMANAGER.instance.VehicleSelectionPanel.SetActive (true);
		UIMANAGER.instance.currentActivePanel = UIMANAGER.instance.VehicleSelectionPanel;
	}

}
