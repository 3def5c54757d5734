using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.UI;

public class ÖD : MonoBehaviour {
	


	int altin=0;
	// Use this for initialization
	void Start ()
	{
		MobileAds.Initialize("YOUR_ADMOB_APP_ID"); 
		RewardBasedVideoAd rewardBasedVideo = RewardBasedVideoAd.Instance;
		rewardBasedVideo.OnAdRewarded += OyuncuyuOdullendir;

		AdRequest request = new AdRequest.Builder().Build();
		rewardBasedVideo.LoadAd(request, "YOUR_REWARDED_AD_UNIT_ID");
	}
	public void Ödülcek()
	{
	}
	// Update is called once per frame
	void Update ()
	{
	}
	public void YeniReklamAl() 
	{
		MobileAds.Initialize("YOUR_ADMOB_APP_ID"); 
		RewardBasedVideoAd rewardBasedVideo = RewardBasedVideoAd.Instance;

		AdRequest request = new AdRequest.Builder().Build();
		rewardBasedVideo.LoadAd(request, "YOUR_REWARDED_AD_UNIT_ID");
	}
	public void reklamiyukle() 
	{
		#if UNITY_ANDROID
		string appId = "YOUR_ADMOB_APP_ID";
		#elif UNITY_IPHONE
		string appId = "YOUR_ADMOB_IOS_APP_ID"; //uygulamanın ID'si
		#else
		string appId = "unexpected_platform";
		#endif
		MobileAds.Initialize(appId); 
		RewardBasedVideoAd rewardBasedVideo = RewardBasedVideoAd.Instance;
		AdRequest request = new AdRequest.Builder().Build();
		rewardBasedVideo.LoadAd(request, "YOUR_REWARDED_AD_UNIT_ID");
	}

	private void OyuncuyuOdullendir(object sender, Reward odul) 
	{
		print("Ödül türü: " + odul.Type);
		altin +=(int)odul.Amount;
		altin += 1;
	}
	public void reklamiGosters()
	{
		MobileAds.Initialize("YOUR_ADMOB_APP_ID"); 

		RewardBasedVideoAd rewardBasedVideo = RewardBasedVideoAd.Instance;

		AdRequest request = new AdRequest.Builder().Build();
		if (!rewardBasedVideo.IsLoaded())
			rewardBasedVideo.LoadAd(request, "YOUR_REWARDED_AD_UNIT_ID");
		else
			RewardBasedVideoAd.Instance.Show();
	}
}
