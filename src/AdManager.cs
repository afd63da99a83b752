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
			bool interReady = Advertising.IsInterstitialAdReady();

			// When no ad is loaded, nothing shows and the call is dropped.
			if (interReady)
			{
				Advertising.ShowInterstitialAd();
			}
		
	}

	public void Reward()
	{
			bool rewardReady = Advertising.IsRewardedAdReady();

			if (rewardReady)
			{
				Advertising.ShowRewardedAd();
			}
	}


	public void HideBanner()
	{
		Advertising.HideBannerAd();
			
	}
}
