/*
 * On a click, if the AdMob singleton exists, waits half a second and then asks it to show an
 * interstitial.
 */
using UnityEngine;
using System.Collections;

public class InterAdsOnClick : MonoBehaviour
{
    WaitForSeconds adsDelay = new WaitForSeconds(0.5f);

    private IEnumerator InterstAds()
    {
        yield return adsDelay; 
        AdMob.Instance.ShowInterstitialBanner();
    }

    void OnClick()
    {
        if(AdMob.Instance)
        StartCoroutine(InterstAds());
    }

}
