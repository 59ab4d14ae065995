/*
 * Seeds default settings in PlayerPrefs on first launch, then pushes the stored values into the
 * sliders, the quality level and label, and the on/off icons. The public handlers are driven by
 * the UI. Each one writes its value back to PlayerPrefs and refreshes the same visuals, so
 * PlayerPrefs is the only state shared between launches and scenes. After every volume write,
 * SoundManager is asked to apply the new setting. Tilt sensitivity and transmission are only
 * stored here.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSettings : MonoBehaviour {

	public Slider soundSlider;
	public GameObject soundActive;
	public GameObject soundInActive;

	public Slider musicSlider;
	public GameObject musicActive;
	public GameObject musicInActive;

	public Slider tiltslider;

	public GameObject Manual;
	public GameObject Automatic;
	public Text graphicQualityText;


	void Start()
	{

		SetDefaultPrefs ();
	}

	/// <summary>
	/// Each default is written only when its key is absent, so a player's saved choices survive
	/// later launches. The reads below can then rely on every key existing.
	/// </summary>
	void SetDefaultPrefs()
	{

		if (!PlayerPrefs.HasKey ("sounds")) {

			PlayerPrefs.SetFloat ("sounds",1);

		
		}
		if (!PlayerPrefs.HasKey ("music")) {

			PlayerPrefs.SetFloat ("music",0.5f);
		
		}

		if (!PlayerPrefs.HasKey ("tiltsens")) {

			PlayerPrefs.SetFloat ("tiltsens",1);
		
		}


		if (!PlayerPrefs.HasKey ("transmission")) {

			PlayerPrefs.SetInt ("transmission",1);


		}

		if (!PlayerPrefs.HasKey ("Quality")) {

			PlayerPrefs.SetInt ("Quality",3);


		}


		// The keys were seeded above, so these reads get either the saved value or the default,
		// never the missing-key fallback.
		soundSlider.value = PlayerPrefs.GetFloat ("sounds");
		musicSlider.value = PlayerPrefs.GetFloat ("music");
		tiltslider.value = PlayerPrefs.GetFloat ("tiltsens");

		QualitySettings.SetQualityLevel (PlayerPrefs.GetInt ("Quality"));

		// The label mapping covers only the indices 0, 3 and 5 that the quality buttons write. Any
		// other stored index leaves graphicQualityText unchanged.
		if (PlayerPrefs.GetInt ("Quality") == 0) {
			graphicQualityText.text = "AVERAGE";
	
		} else if (PlayerPrefs.GetInt ("Quality") == 3) {
			graphicQualityText.text = "GOOD";
		
		} else if (PlayerPrefs.GetInt ("Quality") == 5) {
			graphicQualityText.text = "BEST";
		
		}

		
		// The comparison is exact, so only a stored 0 shows the inactive icon. For example, 0.01
		// still counts as active.
		if (PlayerPrefs.GetFloat ("sounds") == 0) {

			soundActive.SetActive(false);
			soundInActive.SetActive(true);
		

		}else{
		
			soundActive.SetActive(true);
			soundInActive.SetActive(false);
		
		}

		SoundManager.instance.SoundVolumeSetting ();

		if (PlayerPrefs.GetFloat ("music") == 0) {
		
			musicActive.SetActive(false);
			musicInActive.SetActive(true);
		
		}else{
		
			musicActive.SetActive(true);
			musicInActive.SetActive(false);
		
		}
		SoundManager.instance.MusicVolumeSetting ();


	
	}

	public void SetSoundValue()
	{

		// The value is stored first and then read back, so the icon state and SoundManager both
		// see what was just saved.
		PlayerPrefs.SetFloat ("sounds",soundSlider.value);
		if (PlayerPrefs.GetFloat ("sounds") == 0) {
			
			soundActive.SetActive(false);
			soundInActive.SetActive(true);
			
			
		}else{
			
			soundActive.SetActive(true);
			soundInActive.SetActive(false);
			
		}

		SoundManager.instance.SoundVolumeSetting ();
	}

	public void SetMusicValue()
	{
		PlayerPrefs.SetFloat ("music",musicSlider.value);

		if (PlayerPrefs.GetFloat ("music") == 0) {
			
			musicActive.SetActive(false);
			musicInActive.SetActive(true);
			
		}else{
			
			musicActive.SetActive(true);
			musicInActive.SetActive(false);
			
		}

		SoundManager.instance.MusicVolumeSetting ();
	}

	public void TiltSensitivity()
	{

		// This only stores the value and has no other effect here.
		PlayerPrefs.SetFloat ("tiltsens",tiltslider.value);

	}


	public void TransmissionControl()
	{
		print ("trans pref in fun: " + PlayerPrefs.GetInt ("transmission"));

		// The visible icon decides the toggle. If Manual is showing, the code switches to
		// Automatic and stores 1; otherwise it switches to Manual and stores 2.
		if (Manual.activeSelf) {

			Automatic.SetActive(true);
			Manual.SetActive(false);

			PlayerPrefs.SetInt ("transmission",1);
		
		}else{
		
			Automatic.SetActive (false);
			Manual.SetActive (true);

			PlayerPrefs.SetInt ("transmission",2);
		
		}
	
	}


	//Quality settings//

	public void BestQuality()
	{
		// The three quality handlers set the label, the engine level and the saved index together.
		// They use the same 0/3/5 indices that SetDefaultPrefs maps back to labels.
		SoundManager.instance.ButtonClickSound();
		graphicQualityText.text = "BEST";
		QualitySettings.SetQualityLevel (5);
		PlayerPrefs.SetInt ("Quality", 5);
	}

	public void GoodQuality()
	{
		SoundManager.instance.ButtonClickSound();
		graphicQualityText.text = "GOOD";
		QualitySettings.SetQualityLevel (3);
		PlayerPrefs.SetInt ("Quality", 3);
		
	}

	public void AverageQuality()
	{
		SoundManager.instance.ButtonClickSound();
		graphicQualityText.text = "AVERAGE";
		QualitySettings.SetQualityLevel (0);
		PlayerPrefs.SetInt ("Quality", 0);
		
	}

}
