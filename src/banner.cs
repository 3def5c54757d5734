using UnityEngine;
using GoogleMobileAds.Api;

public class banner : MonoBehaviour
{
	private BannerView bannerView;

	void Start()
	{
		#if UNITY_ANDROID
		string appId = "YOUR_ADMOB_APP_ID";
		#elif UNITY_IPHONE
		string appId = "YOUR_ADMOB_IOS_APP_ID"; //uygulamanın ID'si
		#else
		string appId = "unexpected_platform";
		#endif

		MobileAds.Initialize(appId);	

		bannerView = new BannerView("YOUR_BANNER_AD_UNIT_ID", AdSize.SmartBanner, AdPosition.Bottom);

		AdRequest request = new AdRequest.Builder().Build();

		bannerView.LoadAd(request);
	
	}
	void Update()
	{		
	
	}
	public void aqleveli()
	{
		
	}
	public void RequestBanner()
	{
		
	}
}
