// Stand-in for the ad network: logs the ad type asked for instead of showing an ad.
using UnityEngine;

public class _Ads_Manager
{
    public static readonly _Ads_Manager Instance = new _Ads_Manager();

    public void ShowAds(int ad_type) => Debug.Log("show ad type " + ad_type);
}
