using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using Facebook;
using Facebook.Unity;
using AudienceNetwork;
using admob;

/// <summary>
/// Sets up a banner and an interstitial, each trying Audience Network and falling back to AdMob,
/// and optionally starts the Facebook SDK.
/// </summary>
public class Banner : MonoBehaviour
{

	private AudienceNetwork.AdView adView;
	private AudienceNetwork.InterstitialAd interstitialAd;
	private bool isLoaded;
	public bool showInterstitialOnLoad = false;
	public bool dontDestroyOnReset;
	
	/// <summary>
	/// Static, so it survives scene reloads; once set, later instances skip creating another
	/// banner.
	/// </summary>
	private static bool doneOnce = false;
	
	
	string admobBannerID = "YOUR_ADMOB_BANNER_ID";
	string admobIntersID = "YOUR_ADMOB_INTERSTITIAL_ID";

		
	string facebookBannerID = "YOUR_FACEBOOK_BANNER_PLACEMENT_ID";
	string facebookIntersID = "YOUR_FACEBOOK_INTERSTITIAL_PLACEMENT_ID";
	
	// Include facebook event logger
	public bool useFacebookEventLogger;

	private void Awake() {
		
		
		//Initial configuration
		if (!doneOnce) {
			
			// Chain for Banner ads
			RequestBannerChain ();
		}
		//Initial configuration
		RequestInterstitialChain ();
		
		// doneOnce is set only when this instance keeps its banner on reset, otherwise each scene
		// load requests a fresh banner.
		if (dontDestroyOnReset) {
			doneOnce = true;
		}
		
		// Include facebook event logger
		if (useFacebookEventLogger){
			if (!FB.IsInitialized) {
				FB.Init(this.InitCallback, this.OnHideUnity);
			} else {
				Debug.Log("FB initialized, proceeding to activate the app...");
				FB.ActivateApp();
				FB.LogAppEvent("fb_mobile_activate_app", 1f);
			}
		}
	}

	private void RequestBannerChain() {
		
		//---------- Request/Create the adView and configure responses -------
		admob.Admob.Instance().initAdmob(admobBannerID,admobIntersID);
		
		adView = new AudienceNetwork.AdView(facebookBannerID, AudienceNetwork.AdSize.BANNER_HEIGHT_50);
		
		adView.Register(this.gameObject);
		
		adView.AdViewDidLoad = delegate() {
			Debug.Log("Ad view loaded.");
			// Places the 50-unit banner at the bottom by offsetting from the screen height.
			adView.Show(AudienceNetwork.Utility.AdUtility.height()-50);
		};
		
		adView.AdViewDidFailWithError = (string error) => {
			
			Debug.Log("Ad view failed to load with error: " + error);
			
			Debug.Log("Proceding to load admob...");
			
			// The AdMob banner is named so OnDestroy can remove it by the same name.
			admob.Admob.Instance().showBannerRelative(admob.AdSize.SmartBanner,admob.AdPosition.BOTTOM_CENTER,0,"defaultBanner");
			
		};
		
		adView.AdViewWillLogImpression = delegate() {
			Debug.Log("Ad view logged impression.");
		};
		
		adView.AdViewDidClick = delegate() {
			Debug.Log("Ad view clicked.");
		};
		
		//Load the banner
		adView.LoadAd();
		
		
		
		
		if (FB.IsInitialized) {
			Debug.Log("FB initialized, proceeding to activate the app...");
			FB.ActivateApp();
			FB.LogAppEvent("fb_mobile_activate_app", 1f);
		} else {
			// Init is called here as well as in Awake, so with the logger on the SDK may receive
			// two init requests in one Awake.
			FB.Init(this.InitCallback, this.OnHideUnity);
		}
	
	}
	
	/// <summary>
	/// With dontDestroyOnReset the banners are left in place for the next scene.
	/// </summary>
	private void OnDestroy() {
		
		if (!dontDestroyOnReset) {
			if (adView) {
				adView.Dispose();
			}
			admob.Admob.Instance().removeBanner("defaultBanner");
		}
		admob.Admob.Instance().interstitialEventHandler -= onInterstitialEvent;
		
		Debug.Log("AdViewTest was destroyed!");
	}
	

	public void RequestInterstitialChain()
	{
		interstitialAd = new AudienceNetwork.InterstitialAd(facebookIntersID);
		
		AudienceNetwork.AdSettings.AddTestDevice("YOUR_TEST_DEVICE_HASH");
		
		interstitialAd.Register(this.gameObject);

		// Set delegates to get notified on changes or when the user interacts with the ad.
		interstitialAd.InterstitialAdDidLoad = delegate() {
			Debug.Log("Interstitial ad loaded.");
			this.isLoaded = true;
			if(showInterstitialOnLoad){
				showInterstitialOnLoad = false;
				ShowInterstitialChain();
			}
		};
		
		interstitialAd.InterstitialAdDidFailWithError = (string error) => {
			Debug.Log("Interstitial ad failed to load with error: " + error);
			
			Debug.Log("Trying to load admob...");
			
			// Only subscribes the AdMob handler after a Facebook failure; the AdMob interstitial
			// itself is already requested below. Subscribed once, however often Facebook fails.
			admob.Admob.Instance().interstitialEventHandler -= onInterstitialEvent;
			admob.Admob.Instance().interstitialEventHandler += onInterstitialEvent;
			
			
			
		};
		
		interstitialAd.InterstitialAdWillLogImpression = delegate() {
			Debug.Log("Interstitial ad logged impression.");
		};
		
		interstitialAd.InterstitialAdDidClick = delegate() {
			Debug.Log("Interstitial ad clicked.");
		};

		interstitialAd.InterstitialAdDidClose = delegate() {
			// Reloads after closing so the next show has an ad ready.
			interstitialAd.LoadAd();
		};
		
		
		admob.Admob.Instance().loadInterstitial();
		// Initiate the request to load the ad.
		interstitialAd.LoadAd();
		
		// At this point the load has only been requested; a pending show goes ahead now only if
		// AdMob already has an ad, else the Facebook load shows it.
		if(showInterstitialOnLoad && admob.Admob.Instance().isInterstitialReady()){
			showInterstitialOnLoad = false;
			ShowInterstitialChain();
		}
	}
	
	//Interstitial listener
	void onInterstitialEvent(string eventName,string msg){
		Debug.Log("handler onAdmobEvent---"+ eventName +"   " + msg);
		if(eventName == AdmobEvent.onAdLoaded){
			
		}
		if(eventName == AdmobEvent.onAdClosed){
			// Reloads after closing so AdMob stays ready for the next show.
			admob.Admob.Instance().loadInterstitial();
		}
		
		
	}

	/// <summary>
	/// Prefers AdMob when ready, otherwise shows the Facebook interstitial whether or not isLoaded
	/// is set.
	/// </summary>
	public void ShowInterstitialChain()
	{
		Debug.Log("Trying to load interstitials...");
		if(admob.Admob.Instance().isInterstitialReady()){
			
			Debug.Log("Trying to load admob...");
			admob.Admob.Instance().showInterstitial();
			
		}else{
			Debug.Log("AdmobFailed, trying to load facebook...");
			interstitialAd.Show();
			isLoaded = false;
		}
		
		
	}
	
	
	// Include facebook event logger
	private void InitCallback ()
  	{
		if (FB.IsInitialized) {
			FB.ActivateApp();
			FB.LogAppEvent("fb_mobile_activate_app", 1f);
			// Continue with Facebook SDK
			Debug.Log("SDK initialized :D");
		} else {
			Debug.Log("Failed to Initialize the Facebook SDK");
		}
	}
	
	/// <summary>
	/// Freezes game time while the Facebook UI covers the game and restores it afterwards.
	/// </summary>
	private void OnHideUnity (bool isGameShown)
	{
		if (!isGameShown) {
			// Pause the game - we will need to hide
			Time.timeScale = 0;
		} else {
			// Resume the game - we're getting focus again
			Time.timeScale = 1;
		}
	}

}
