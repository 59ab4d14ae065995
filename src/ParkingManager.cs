using UnityEngine;

/// <summary>
/// The parking level's goal: complete once the four corners (t0 to t3) and both ends (tFront,
/// tBack) are in place, failed when the TimeDown on the same object runs out first.
/// </summary>
public class ParkingManager : MonoBehaviour
{
    public bool t0, t1, t2, t3, tFront, tBack;
    public GameObject levelComplete;
    public GameObject levelFailed;

    TimeDown timer;
    float startTime;
    bool completed;

    void Start()
    {
        timer = GetComponent<TimeDown>();
        startTime = timer.minutes * 60 + timer.seconds;
    }

    void Update()
    {
        if (!completed && t0 && t1 && t2 && t3 && tFront && tBack)
        {
            completed = true;
            timer.enabled = false;
            levelComplete.SetActive(true);
            SaveProgress();
        }
    }

    /// <summary>
    /// Stars by the time left: 3 above two thirds of the starting time, 2 above a third, else 1.
    /// A better earlier score is kept, and the next level is unlocked.
    /// </summary>
    void SaveProgress()
    {
        int mode = PlayerPrefs.GetInt("Modes");
        int level = PlayerPrefs.GetInt("Mode" + mode + "CarLevelID") + 1;
        float timeLeft = timer.minutes * 60 + timer.seconds;
        int stars = timeLeft > startTime * 2 / 3 ? 3 : timeLeft > startTime / 3 ? 2 : 1;

        if (PlayerPrefs.GetInt("Mode" + mode + "level" + level + "Stars") < stars)
        {
            PlayerPrefs.SetInt("Mode" + mode + "level" + level + "Stars", stars);
        }
        if (PlayerPrefs.GetInt("Mode" + mode + "CarLevelNum") < level + 1)
        {
            PlayerPrefs.SetInt("Mode" + mode + "CarLevelNum", level + 1);
        }
    }

    public void TimeFailed()
    {
        if (!completed)
        {
            levelFailed.SetActive(true);
        }
    }
}
