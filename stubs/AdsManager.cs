// Stand-in for the ad networks' manager: it logs what it would show and shows nothing.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public static AdsManager instance;

    /// <summary>
    /// Whether a rewarded video is ready; true, so that the free-cash buttons show.
    /// </summary>
    public bool rewardedVideoReady = true;

    void Awake()
    {
        instance = this;
    }

    public void ShowAppLovin() { Debug.Log("AdsManager: AppLovin ad"); }
    public void ShowInterstitial() { Debug.Log("AdsManager: interstitial ad"); }
    public void MoreApps() { Debug.Log("AdsManager: more apps page"); }
    public void RateUs() { Debug.Log("AdsManager: rate us page"); }
    public void ShowRewardedVideo() { Debug.Log("AdsManager: rewarded video"); }

    public bool CheckRewardedVideoIsAvailable()
    {
        return rewardedVideoReady;
    }
}
