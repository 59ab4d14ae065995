/*
 * Holds no logic beyond Awake. Scenes.Garage fills all its fields except currentActivePanel right
 * after adding it: panels, texts, bars and per-vehicle tables. Other scripts reach these through
 * the static instance.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu scene's references, shared by the menu scripts through instance, which is set in Awake
/// so that every Start can read it.
/// </summary>
public class UIMANAGER : MonoBehaviour {

	public static UIMANAGER instance;

	public GameObject MainMenuPanel;
	public GameObject VehicleSelectionPanel;
	public GameObject ModeSelectionPanel;
	public GameObject levelSelectionPanel;
	public GameObject CarColorPanel;
	/// <summary>
	/// Scenes.Garage leaves currentActivePanel unset, so it starts null.
	/// </summary>
	public GameObject currentActivePanel;

	public GameObject splash;
	public GameObject ExitDialoge;
	public GameObject settingDialoge;
	public GameObject StoreDialoge;
	public GameObject lockDialog;
	public Text lockDialogText;
	public GameObject loading;
	public Image loadingbar;
	public GameObject cashWaringDialoge;
	public GameObject ConratulationDialoge;
	public Text ConratulationDialoge_text;

	public GameObject easyModeActive;
	public GameObject challengeModeActive;
	public GameObject[] levels;

	public GameObject vehicle;
	public GameObject paintbtn;
	public GameObject Buybtn;
	public GameObject vehiclelock;
	public Text vehicleprice;
	public int[] vehicleprices;
	public Text cashtext;
	public Text toatalCashtext;
	public GameObject[] UnLockAllBtn;
	public GameObject[] getFreeCash;
	public string UnlockAllBuses_Product_id;

	public Image SpeedBar;
	public Image engineBar;
	public Image SteerBar;
	public Image Powerbar;
	public float[] SpeedBarValue;
	public float[] EngineBarValue;
	public float[] SteerBarValue;
	public float[] PowerBarValue;

	void Awake()
	{
		// The latest Awake wins. After a scene load, the field still points at the destroyed
		// component, which tests false, until Garage is built again.
		instance = this;
	}
}
