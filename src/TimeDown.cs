/*
 * Counts a minutes-and-seconds timer down each frame and shows it in a Text. Once both reach zero,
 * it calls TimeFailed on the ParkingManager of this same object, and keeps calling it every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeDown : MonoBehaviour
{
	public Text _text;
	public float minutes;
	public float seconds = 59;
	
	void Start()
	{
		
	}

	// Update is called once per frame
	void Update()
	{
		if(seconds <= 0)
        {
			seconds = 59;
			if (minutes >= 1)
			{
				minutes--;
			}else
            {
				minutes = 0;
				seconds = 0;
				_text.text = minutes.ToString("f0") + ":0" + seconds.ToString("f0");
			}
        }else
        {
			seconds -= Time.deltaTime;
			_text.text = minutes + ":" + Mathf.FloorToInt(seconds);
		}

		if(minutes <= 0 && seconds <= 0)
        {
            GetComponent<ParkingManager>().TimeFailed();
        }
    }

}
