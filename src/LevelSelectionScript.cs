/*
 * Drives a paged level-select grid. It reads and writes PlayerPrefs keys of the form "Mode" + the
 * value of "Modes" + a suffix, so each game mode keeps its own progress. UIMANAGER.instance.levels
 * holds the pages. Each page's children are level buttons, and the index math assumes ten per
 * page. "CarLevelID" is the zero-based selected level and "CarLevelNum" is the highest unlocked
 * one-based level. SetIniatialValues must run before the paging or selection handlers, because it
 * sets which page is shown and rebuilds the locks that LevelSelect checks.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class LevelSelectionScript : MonoBehaviour {



	/// <summary>
	/// Running one-based level number while SetLock walks the pages; it must be zero before each
	/// walk.
	/// </summary>
	int levelsCount;

	/// <summary>
	/// Index of the page currently shown.
	/// </summary>
	int levelPanelNum;

	/// <summary>
	/// Page that holds the green highlighted level, so that level can be reset to white after the
	/// player has paged away.
	/// </summary>
	int prevLevelPanelNum;


	/// <summary>
	/// Seeds both modes with level 1 selected (ID 0) and unlocked (Num 1) on first run.
	/// </summary>
	void Start()
	{

		if (!PlayerPrefs.HasKey ("Mode" + 1 + "CarLevelID")) {
		
			PlayerPrefs.SetInt ("Mode" + 1 + "CarLevelID",0);
		
		}
		if (!PlayerPrefs.HasKey ("Mode" + 2 + "CarLevelID")) {
			
			PlayerPrefs.SetInt ("Mode" + 2 + "CarLevelID",0);
			
		}
		if (!PlayerPrefs.HasKey ("Mode" + 1 + "CarLevelNum")) {
		
			PlayerPrefs.SetInt ("Mode" + 1 + "CarLevelNum",1);
		
		}
		if (!PlayerPrefs.HasKey ("Mode" + 2 + "CarLevelNum")) {
			
			PlayerPrefs.SetInt ("Mode" + 2 + "CarLevelNum",1);
			
		}

	}


	public void SetIniatialValues()
	{
		// Integer division picks the page of the saved selection. For example, ID 23 gives page 2.
		levelPanelNum = PlayerPrefs.GetInt("Mode" + PlayerPrefs.GetInt("Modes") + "CarLevelID")/10;
		prevLevelPanelNum = levelPanelNum;
		ResetAllPanels ();
		// SetLock adds to levelsCount rather than setting it, so it is zeroed first.
		levelsCount = 0;
		// SetLock paints every label white, so the green highlight has to come after it.
		SetLock ();
		SetCurrentHighlitedLevel ();

	
	}


	void ResetAllPanels()
	{

		for(int i = 0; i<UIMANAGER.instance.levels.Length;i++)
		{
			UIMANAGER.instance.levels[i].SetActive(false);
		}

		UIMANAGER.instance.levels [levelPanelNum].SetActive (true);
	}


	void SetCurrentHighlitedLevel()
	{


		// The child index is the ID minus ten per earlier page. For example, ID 23 on page 2 gives
		// child 3, and its first child's Text turns green.
		UIMANAGER.instance.levels[levelPanelNum].transform.GetChild(PlayerPrefs.GetInt("Mode" + PlayerPrefs.GetInt ("Modes") + "CarLevelID")-(levelPanelNum*10)).transform.GetChild(0).GetComponent<Text>().color= Color.green;

			
	}


	public void SetLock()
	{

		for (int i = 0; i < UIMANAGER.instance.levels.Length; i++) {

			// Pages and children are walked in order, so levelsCount becomes the global level
			// number. With ten buttons per page, page 1 child 4 is level 15.
			for (int j =0; j<UIMANAGER.instance.levels[i].transform.childCount;j++)
			{
			
				levelsCount+=1;
				
				UIMANAGER.instance.levels[i].transform.GetChild(j).transform.GetChild(0).GetComponent<Text>().color=Color.white;
				
				// A rating of 3, 2 or 1 lights that many of the first three children under
				// "stars", and 0 or a missing key lights none. Any other value leaves the stars as
				// they were.
				if(PlayerPrefs.GetInt("Mode" + PlayerPrefs.GetInt("Modes") +  "level" + levelsCount + "Stars") == 3)
				{
					
					
					UIMANAGER.instance.levels[i].transform.GetChild(j).transform.FindChild("stars").GetChild(0).gameObject.SetActive(true);
					UIMANAGER.instance.levels[i].transform.GetChild(j).transform.FindChild("stars").GetChild(1).gameObject.SetActive(true);
					UIMANAGER.instance.levels[i].transform.GetChild(j).transform.FindChild("stars").GetChild(2).gameObject.SetActive(true);
					
				}
				else if(PlayerPrefs.GetInt("Mode" + PlayerPrefs.GetInt("Modes") +  "level" + levelsCount + "Stars") == 2)
				{
					
					
					UIMANAGER.instance.levels[i].transform.GetChild(j).transform.FindChild("stars").GetChild(0).gameObject.SetActive(true);
					UIMANAGER.instance.levels[i].transform.GetChild(j).transform.FindChild("stars").GetChild(1).gameObject.SetActive(true);
					UIMANAGER.instance.levels[i].transform.GetChild(j).transform.FindChild("stars").GetChild(2).gameObject.SetActive(false);
					
					
				}
				else if(PlayerPrefs.GetInt("Mode" + PlayerPrefs.GetInt("Modes") +  "level" + levelsCount + "Stars") == 1)
				{
					
					
					UIMANAGER.instance.levels[i].transform.GetChild(j).transform.FindChild("stars").GetChild(0).gameObject.SetActive(true);
					UIMANAGER.instance.levels[i].transform.GetChild(j).transform.FindChild("stars").GetChild(1).gameObject.SetActive(false);
					UIMANAGER.instance.levels[i].transform.GetChild(j).transform.FindChild("stars").GetChild(2).gameObject.SetActive(false);
					
				}
				else if(PlayerPrefs.GetInt("Mode" + PlayerPrefs.GetInt("Modes") +  "level" + levelsCount + "Stars") == 0)
				{
					
					
					UIMANAGER.instance.levels[i].transform.GetChild(j).transform.FindChild("stars").GetChild(0).gameObject.SetActive(false);
					UIMANAGER.instance.levels[i].transform.GetChild(j).transform.FindChild("stars").GetChild(1).gameObject.SetActive(false);
					UIMANAGER.instance.levels[i].transform.GetChild(j).transform.FindChild("stars").GetChild(2).gameObject.SetActive(false);
					
				}
			
				// A level is locked when its number is above CarLevelNum. For example, CarLevelNum
				// 3 unlocks levels 1 to 3.
				if(levelsCount > PlayerPrefs.GetInt("Mode" + PlayerPrefs.GetInt("Modes")+ "CarLevelNum"))
				{
					
					UIMANAGER.instance.levels[i].transform.GetChild(j).FindChild("lock").gameObject.SetActive(true);
					
				
				}
				else{
					UIMANAGER.instance.levels[i].transform.GetChild(j).FindChild("lock").gameObject.SetActive(false);
				
				}
			
			}



		}

		
	}


	/// <summary>
	/// levelnum is one-based and must lie on the visible page, because the child index is levelnum
	/// - 1 - page*10. Unlock state is taken from the lock object that SetLock set.
	/// </summary>
	public void LevelSelect(int levelnum)
	{
		SoundManager.instance.ButtonClickSound();

		if(!UIMANAGER.instance.levels[levelPanelNum].transform.GetChild(levelnum -1-(levelPanelNum*10)).transform.FindChild("lock").gameObject.activeSelf)
		{
			// The old highlight is found through prevLevelPanelNum and the still-unchanged saved
			// ID, so this must run before the new ID is stored.
			UIMANAGER.instance.levels[prevLevelPanelNum].transform.GetChild(PlayerPrefs.GetInt("Mode" + PlayerPrefs.GetInt ("Modes") + "CarLevelID")-(prevLevelPanelNum*10)).transform.GetChild(0).GetComponent<Text>().color= Color.white;

			PlayerPrefs.SetInt("Mode" + PlayerPrefs.GetInt("Modes")+ "CarLevelID" , levelnum - 1);

			UIMANAGER.instance.levels[levelPanelNum].transform.GetChild(levelnum -1-(levelPanelNum*10)).transform.GetChild(0).GetComponent<Text>().color= Color.green;

			prevLevelPanelNum = levelPanelNum;
		}
		else
		{

			UIMANAGER.instance.lockDialogText.text = "Complete Previous levels to unlock this!";
			UIMANAGER.instance.lockDialog.SetActive(true);

		}

	}

	/// <summary>
	/// Shows the dialog with whatever text it already has.
	/// </summary>
	public void LockClicked()
	{
		SoundManager.instance.ButtonClickSound();
		UIMANAGER.instance.lockDialog.SetActive (true);

	}

	public void LockDialogeOkBtn(GameObject obj)
	{
		SoundManager.instance.ButtonClickSound();
		// Shrinks the pressed button; ButtonReleased restores it.
		obj.transform.localScale = new Vector3(.8f,.8f,.8f);
		UIMANAGER.instance.lockDialog.SetActive (false);

	}

	/// <summary>
	/// Overload used as a button handler; Unity only calls the parameterless Start automatically.
	/// It shows the loading object and then loads the next scene by build index.
	/// </summary>
	public void Start(GameObject obj)
	{
		SoundManager.instance.ButtonClickSound();

		UIMANAGER.instance.loading.SetActive(true);
		obj.transform.localScale = new Vector3(.8f,.8f,.8f);
		Application.LoadLevel (Application.loadedLevel + 1);
	
	}

	/// <summary>
	/// Every 0.02 s it adds 0.01 to the bar and starts a fresh copy of itself instead of looping.
	/// When the fill equals 1 it loads the next scene.
	/// </summary>
	IEnumerator loadlevel() {

			
		yield return new WaitForSeconds(0.02f);
		if (UIMANAGER.instance.loadingbar.fillAmount != 1 )
		{
			UIMANAGER.instance.loadingbar.fillAmount+=0.01f;
			StartCoroutine(loadlevel());
		}
		else{

			StopAllCoroutines();
			Application.LoadLevel (Application.loadedLevel + 1);
		
		}

	}

	public void NextPanel()
	{
		SoundManager.instance.ButtonClickSound();

		UIMANAGER.instance.levels [levelPanelNum].gameObject.SetActive (false);

		// Wraps past the last page back to 0. For example, with three pages, page 2 goes to 0. The
		// highlight is not touched.
		if (levelPanelNum + 1 <= UIMANAGER.instance.levels.Length -1) {
			levelPanelNum++;
		
		}else
		{
			levelPanelNum = 0;
		}

		UIMANAGER.instance.levels [levelPanelNum].gameObject.SetActive (true);
	}
	public void PrevPanel()
	{
		SoundManager.instance.ButtonClickSound();
		UIMANAGER.instance.levels [levelPanelNum].gameObject.SetActive (false);
		
		// Wraps from page 0 to the last page.
		if (levelPanelNum - 1 >= 0) {
			levelPanelNum--;
			
		}else
		{
			levelPanelNum = UIMANAGER.instance.levels.Length-1;
		}
		
		UIMANAGER.instance.levels [levelPanelNum].gameObject.SetActive (true);
	}


	public void BackClicked(GameObject obj)
	{
		SoundManager.instance.ButtonClickSound();
		obj.transform.localScale = new Vector3(.8f,.8f,.8f);
		UIMANAGER.instance.currentActivePanel.SetActive (false);
		UIMANAGER.instance.ModeSelectionPanel.SetActive (true);
		// Recording the new panel lets the next transition hide the right one.
		UIMANAGER.instance.currentActivePanel = UIMANAGER.instance.ModeSelectionPanel;
	}

	public void ButtonReleased(GameObject obj)
	{

		// Restores the scale set to 0.8 by the click handlers.
		obj.transform.localScale = new Vector3(1f,1f,1f);
	}
}
