/*
 * Public wrappers over EasyMobile advertising that show or hide a bottom banner and show
 * interstitial or rewarded ads.
 */
using UnityEngine;
using EasyMobile;

public class AdManager : MonoBehaviour
{
	public void Banner()
	{
            Advertising.ShowBannerAd(BannerAdPosition.Bottom);
	}

	public void Inter()
	{
			// Does nothing if no interstitial is loaded.
			if (Advertising.IsInterstitialAdReady())
			{
				Advertising.ShowInterstitialAd();
			}
		
	}

	public void Reward()
	{
			if (Advertising.IsRewardedAdReady())
			{
				Advertising.ShowRewardedAd();
			}
	}


	public void HideBanner()
	{
		Advertising.HideBannerAd();
			
	}
}
