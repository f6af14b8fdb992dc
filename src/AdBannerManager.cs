/*
 * Keeps an ad on/off flag in PlayerPrefs under RECORD_NAME, where 1 means ads are off; 1 is also
 * the value read when nothing is stored. The static checks WillDisplayAD and IsAdDisabled re-read
 * the stored value on each call, so a change saved by DisableAd or EnableAd is seen at once. Start
 * registers the instance returned by GetInstance, caches the flag, fetches the current Android
 * activity through UnityPlayer and then runs the interstitial setup. ShowInterstitialAD returns
 * when ads are off; otherwise it steps through the interstitial types from interstitialNextType
 * and switches on the chosen type.
 */
using UnityEngine;

/// <summary>
/// 广告条控件
/// </summary>
public class AdBannerManager : MonoBehaviour {
	
	private const string RECORD_NAME_ADMOB="AdFlag";
	private const string MY_AD_LOG="MyAdLog";
	
	private const string RECORD_NAME="AdDisabled";
	/// <summary>
	/// EnableAd stores 0; WillDisplayAD and IsAdDisabled treat only the value 1 as off, so any
	/// other stored number counts as ads allowed.
	/// </summary>
	private const int DEFAULT_DISABLE_AD_FLAG=1;	//初始的默认值，表示广告条不显示
	
	public const int DEFINE_BANNER_HEIGHT=85;					//广告条缺省高度,单位像素
	private int adAdmobFlag=0;

	/// <summary>
	/// Null until Start runs, so GetInstance returns null before then.
	/// </summary>
	private static AdBannerManager _instance;
	
	private int adDisabled;

	private AndroidJavaObject activity =null;
	private string admobBannerId="ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
	private string admobInterstitialId="ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";
	
	private const int INTERSTITIAL_TYPE_BAIDU=1;
	private const int INTERSTITIAL_TYPE_RESERVE_1=2;	//预留
	private const int INTERSTITIAL_TYPE_RESERVE_2=3;	//预留
	private const int INTERSTITIAL_TYPE_MAX=4; //最大插屏广告类别

	private int interstitialNextType=INTERSTITIAL_TYPE_BAIDU;	//次数轮询类别
	private bool baiduInterstitialLoaded = false;
	
	public bool _interstitialShowingFlag = false;		//标识是否插屏显示：默认没显示
	
	private void Start () {
		
		_instance=this;

		//读取广告  
		adDisabled=PlayerPrefs.GetInt(RECORD_NAME, DEFAULT_DISABLE_AD_FLAG);
		Debug.Log("  AdBannerManager  Start enter  adDisabled="+adDisabled);

		//得到activity
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		activity = jc.GetStatic<AndroidJavaObject>("currentActivity") ;

		Debug.Log("  AdBannerManager  Start  next 1 ");

		if(WillDisplayAD()){
			Debug.Log("  AdBannerManager  call showBanner");
		}
		
		//初始化插屏广告
		InterstitialADInit();
		
		Debug.Log("Start enter *****  leave");
		return;
	}
	
	void onInterstitialEvent(string eventName, string msg){
	}

	void onBannerEvent(string eventName, string msg){
	}

	void onVideoEvent(string eventName, string msg){
	}
	
	/// <summary>
	///广告条是否显示.
	///1、广告标志
	///2、刘海区域广告区域是否小于设定的广告条尺寸.
	/// </summary>
	public static bool WillDisplayAD(){
		//读取广告标识
		int tempFlag = PlayerPrefs.GetInt(RECORD_NAME, DEFAULT_DISABLE_AD_FLAG);
		if(tempFlag==1)
			return false;
		//计算刘海屏区域
		float safeHeight = (Screen.height*640f/Screen.width-960)/2f;
		if(safeHeight >= DEFINE_BANNER_HEIGHT){
			return true;
		}
		return false;
	}
	
	public static AdBannerManager GetInstance(){
		return _instance;
	}
	
	/// <summary>
	/// 得到广告标志
	/// </summary>
	/// <returns></returns>
	public static bool IsAdDisabled(){
		int adFlag=0;
		adFlag=PlayerPrefs.GetInt(RECORD_NAME, DEFAULT_DISABLE_AD_FLAG);
		//读取广告
		if(adFlag==1){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// 禁用广告条 admob 不使用
	/// </summary>
	public void DisableAd(){
		adDisabled=1;
		PlayerPrefs.SetInt(RECORD_NAME, adDisabled);
		// Save writes the flag to disk so the choice survives a restart.
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// 允许广告条 admob 不使用
	/// </summary>
	public void EnableAd(){
		adDisabled=0;
		PlayerPrefs.SetInt(RECORD_NAME, adDisabled);
		PlayerPrefs.Save();
	}
	
	
	
	/// <summary>
	/// 初始化插屏广告
	/// </summary>
	private void InterstitialADInit()
	{
		Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@  InterstitialAD  enter");
		if( !IsAdDisabled() ){
		}
	}
	
	public bool IsInterstitialShowing(){
		return _interstitialShowingFlag;
	}
	
	/// <summary>
	/// 显示插屏广告
	/// </summary>
	public void ShowInterstitialAD(){
		if( IsAdDisabled() ){
			return;
		}
		

		Debug.Log(MY_AD_LOG+"MMMMMMMMMMM  baidu cache = "+baiduInterstitialLoaded);
		//----------------------------------
		int curType = interstitialNextType;
		int showType = 0;
		
		//以下依次轮询3个广告类型
		for(int index=0;index<3;index++){
			if(curType == INTERSTITIAL_TYPE_BAIDU){
			}
			else if(curType == INTERSTITIAL_TYPE_RESERVE_1){
			}
			else if(curType == INTERSTITIAL_TYPE_RESERVE_2){
			}
			
			curType++;
			// INTERSTITIAL_TYPE_MAX is one past the last type, so 3 + 1 = 4 wraps back to
			// INTERSTITIAL_TYPE_BAIDU.
			if(curType >= INTERSTITIAL_TYPE_MAX){	//最大类型限制
				curType = INTERSTITIAL_TYPE_BAIDU;
			}
		}
		
		//按以下优先级显示各插屏广告
		switch(showType){
		case 0:
			Debug.Log(MY_AD_LOG+"  _+_+_+_+_+_+_+_+  start cache all ADS");
			break;
		case INTERSTITIAL_TYPE_BAIDU:	//百度广告显示
			break;
		case INTERSTITIAL_TYPE_RESERVE_1:	//预留的即时广告显示
			break;
		case INTERSTITIAL_TYPE_RESERVE_2:	//预留的即时广告
			break;
		}
	}
	
	/// <summary>
	/// 通知百度插屏加载完成
	/// </summary>
	public void NotifyBaiduInterstitialLoaded(string s){
		baiduInterstitialLoaded = true;
	}
}
