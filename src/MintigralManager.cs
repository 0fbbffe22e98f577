/*
 * Preloads a rewarded video when the scene starts, shows it on request, and on close either grants
 * the reward through AdManager or shows fail popup 0.
 */
using UnityEngine;

public class MintigralManager : MonoBehaviour
{
    private PopUpManager _popUpManager;
    private AdManager _adManager;

    private string AOSAppID = "YOUR_ANDROID_APP_ID";
    private string IOSAppID = "YOUR_IOS_APP_ID";

    private string AOSUnitID = "YOUR_ANDROID_UNIT_ID";
    private string IOSUnitID = "YOUR_IOS_UNIT_ID";

    private string MVSDKApiKey = "YOUR_API_KEY";

    private void OnEnable()
    {
        // Subscribed in OnEnable, before Start preloads the video, so the close event is already
        // handled.
        MobvistaManager.onRewardedVideoClosedEvent += onRewardedVideoClosedEvent;
    }

    void Start()
    {
        _popUpManager = transform.root.GetComponent<ParentComponent>()._popUpManager;
        _adManager = GetComponent<AdManager>();
        // Loading and showing both use the Android unit ID.
        MobvistaManager.loadRewardedVideo(AOSUnitID);
    }

    public void ShowRewardedAd()
    {
        MobvistaManager.showRewardedVideo(AOSUnitID);
    }

    void onRewardedVideoClosedEvent(MobvistaManager.MVRewardData rewardData)
    {
        if (rewardData.converted)
        {
            _adManager.Reward();
        }
        else
        {
            _popUpManager.FailPopUp(0);
        }
    }
}
