// Stand-in for the ads and billing SDK (not on these machines, not rebuilt). Ads only log, and not
// once no-ads is bought; a rewarded video is watched to its end; billing answers unpaid. Only a
// caller's own call of InAppResult can report a success.
using UnityEngine;

public enum VideoResult { success, failed }

public enum IAPResult { success, failed }

public class AdsSDKManager : MonoBehaviour
{
    public delegate void rewardedVideo(VideoResult result);
    public static rewardedVideo RewardedVideo;

    public delegate void inAppResult(IAPResult result, string ID);
    public static inAppResult InAppResult;

    public bool isNoAdsPurchased;

    public void ShowAdd()
    {
        if (!isNoAdsPurchased)
        {
            Debug.Log("Ad shown");
        }
    }

    public void showBanner(GoogleMobileAds.Api.AdPosition position)
    {
        if (!isNoAdsPurchased)
        {
            Debug.Log("Banner shown at " + position);
        }
    }

    public void showRewardVideo()
    {
        Debug.Log("Rewarded video watched");
        if (RewardedVideo != null)
        {
            RewardedVideo(VideoResult.success);
        }
    }

    public void BuyInApp(string ID)
    {
        Debug.Log("Purchase of " + ID + " not paid");
        if (InAppResult != null)
        {
            InAppResult(IAPResult.failed, ID);
        }
    }
}

// Stand-in for the ad SDK's position of a banner.
namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top }
}

// Namespaces of the ads SDK that the scripts import and call nothing from.
namespace DorvaRa { }
namespace BeeAdsSDK { }
namespace Stores.WeChat { }
