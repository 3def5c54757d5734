using UnityEngine;
using GoogleMobileAds.Api;

public class ReklamScript : MonoBehaviour
{

	private InterstitialAd interstitial;

	void Start()
	{
		if(PlayerPrefs.GetInt("adblock")==0)
			{
		#if UNITY_ANDROID
		string appId = "YOUR_ADMOB_APP_ID";
		#elif UNITY_IPHONE
		string appId = "YOUR_ADMOB_IOS_APP_ID"; //uygulamanın ID'si
		#else
		string appId = "unexpected_platform";
		#endif
			MobileAds.Initialize(appId);
			interstitial = new InterstitialAd("YOUR_INTERSTITIAL_AD_UNIT_ID");
			AdRequest request = new AdRequest.Builder().Build();
			if(PlayerPrefs.GetInt("adblock")==0)
				{
					interstitial.LoadAd(request);	
			    }
			else
			{
				Destroy(this);
			}	
		  }
		   
	}

	// Update is called once per frame
	void Update()
	{
		
			if (PlayerPrefs.GetInt ("block") == 1 && interstitial != null && interstitial.IsLoaded ())
			{
				interstitial.Show();	
				interstitial = new InterstitialAd("YOUR_INTERSTITIAL_AD_UNIT_ID");
			    AdRequest request = new AdRequest.Builder().Build();
			    interstitial.LoadAd(request);
			    PlayerPrefs.SetInt ("block", 0);
			}
	}


	public void geçişiyükle()
	{
		#if UNITY_ANDROID
		string appId = "YOUR_ADMOB_APP_ID";
		#elif UNITY_IPHONE
		string appId = "YOUR_ADMOB_IOS_APP_ID"; //uygulamanın ID'si
		#else
		string appId = "unexpected_platform";
		#endif
		MobileAds.Initialize(appId);
		interstitial = new InterstitialAd("YOUR_INTERSTITIAL_AD_UNIT_ID");
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
	}
	public void showadsssss()
	{
	 	PlayerPrefs.SetInt("block",1); 
		
	}
	public void showads()
	{	
	
		if (interstitial != null && interstitial.IsLoaded())
		{
			interstitial.Show();	
			interstitial = new InterstitialAd("YOUR_INTERSTITIAL_AD_UNIT_ID");
			AdRequest request = new AdRequest.Builder().Build();
			interstitial.LoadAd(request);
			PlayerPrefs.SetInt ("block", 0);
			
		}
	}
}
