/*
 * Starts Android in-app purchases from Unity. The private constructor, reached only through
 * GetInstance, caches the current Android activity. Each Buy method then posts a runnable to that
 * activity's UI thread, and the runnable calls the static Java method PurchaseItem with the
 * activity, an item code and three strings. No purchase result comes back through these methods;
 * the Purchasing flag is only stored here for callers to set and read.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class IAPConnection
{

    /// <summary>
    /// Shared static reference set only by the constructor. Every Buy method reads it, so it is
    /// populated once GetInstance has been called.
    /// </summary>
    static AndroidJavaObject activity;

	private const int IAP_CONNECTION_TIME_OUT = 60; // 60秒超时
	private bool _purchasing;
    /// <summary>
    /// Declarations bound with "__Internal", Unity's way of linking native functions compiled into
    /// the player itself.
    /// </summary>
    [DllImport("__Internal")]
    static extern bool CanPurchase();
    [DllImport("__Internal")]
    static extern void Buy2000C();
    [DllImport("__Internal")]
    static extern void Buy5000C();
    [DllImport("__Internal")]
    static extern void Buy12000C();
    [DllImport("__Internal")]
    static extern void Buy21000C();
    [DllImport("__Internal")]
    static extern void Buy32000C();
    [DllImport("__Internal")]
    static extern void Buy45000C();
    [DllImport("__Internal")]
    static extern void Buy99999C();
    [DllImport("__Internal")]
    static extern void BuyiAD();
    [DllImport("__Internal")]
    static extern void Buy2Minetes();
    [DllImport("__Internal")]
    static extern void Buy5Minutes();
    [DllImport("__Internal")]
    static extern void BuyFullPackage();
    [DllImport("__Internal")]
    static extern void RestorePurchase();
    /// <summary>
    /// Single instance created lazily by GetInstance.
    /// </summary>
    static private IAPConnection _instance;


    /// <summary>
    /// Looks up UnityPlayer.currentActivity through JNI, so the activity must exist by the time the
    /// first GetInstance call runs.
    /// </summary>
    private IAPConnection() {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        activity  = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    /// <summary>
    /// Creates the instance on the first call and returns the same object afterwards. There is no
    /// locking around the null check.
    /// </summary>
    public static IAPConnection GetInstance()
    {
        if(_instance == null)
        {
            _instance = new IAPConnection();
        }
        return _instance;
    }

    public void ReadProductInfo()
    {

    }

    /// <summary>
    /// Returns true without checking any connection.
    /// </summary>
    public bool NetworkActive()
    {
        return true;
    }

    public void Buy2000Corns()
    {
        
        // runOnUiThread makes the Java call run on the Android UI thread rather than Unity's
        // thread. The call returns as soon as the runnable is queued.
        activity.Call("runOnUiThread", new AndroidJavaRunnable(() => {    

          // The using block disposes the Java class reference once the static call returns.
          using (AndroidJavaClass jc = new AndroidJavaClass("com.mq.JQCN.nearme.gamecenter.AdMobUnityActivity"))
          {   

                // Arguments after the activity, in order: item code, a numeric string, and two
                // display strings. Every Buy method follows this layout with its own values.
                jc.CallStatic("PurchaseItem" , activity , "2000C", "200", "2000金币包","2元2000颗金币");   
          }
      }));
            
       
    }
    public void Buy5000Corns()
    {

        activity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.mq.JQCN.nearme.gamecenter.AdMobUnityActivity"))
            {
                jc.CallStatic("PurchaseItem", activity, "5000C", "400", "4400金币包", "4元4400颗金币");

            }
        }));

    }
    public void Buy12000Corns()
    {

        activity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.mq.JQCN.nearme.gamecenter.AdMobUnityActivity"))
            {
                jc.CallStatic("PurchaseItem", activity, "12000C", "600", "7200金币包", "6元7200颗金币");

            }
        }));

    }
    public void Buy21000Corns()
    {

        activity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.mq.JQCN.nearme.gamecenter.AdMobUnityActivity"))
            {
                jc.CallStatic("PurchaseItem", activity, "21000C", "800", "10400金币包", "8元10400颗金币");

            }
        }));

    }
    public void Buy32000Corns()
    {

        activity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.mq.JQCN.nearme.gamecenter.AdMobUnityActivity"))
            {
                jc.CallStatic("PurchaseItem", activity, "32000C", "1000", "15000金币包", "10元15000颗金币");

            }
        }));

    }
    public void Buy45000Corns()
    {

        activity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.mq.JQCN.nearme.gamecenter.AdMobUnityActivity"))
            {
                jc.CallStatic("PurchaseItem", activity, "45000C", "2000", "36666金币包", "20元36000颗金币");

            }
        }));

    }
    public void Buy99999Corns()
    {

        activity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.mq.JQCN.nearme.gamecenter.AdMobUnityActivity"))
            {
                jc.CallStatic("PurchaseItem", activity, "99999C", "3000", "66666金币包", "30元66666颗金币");

            }
        }));


    }
    public void BuyiADRemove()
    {
    }
    /// <summary>
    /// Follows the same UI-thread PurchaseItem path as the coin purchases, with item code "2MIN".
    /// </summary>
    public void Buy2Min()
    {
        activity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.mq.JQCN.nearme.gamecenter.AdMobUnityActivity"))
            {
                jc.CallStatic("PurchaseItem", activity, "2MIN", "1000", "2分钟加时", "10元购买2分钟永久加时");

            }
        }));

    }
    /// <summary>
    /// Same path again, with item code "5MIN".
    /// </summary>
    public void Buy5Min()
    {
        activity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.mq.JQCN.nearme.gamecenter.AdMobUnityActivity"))
            {
                jc.CallStatic("PurchaseItem", activity, "5MIN", "2000", "5分钟加时", "20元购买5分钟永久加时");

            }
        }));
    }
    public void BuyFullPack()
    {
    }


    public void RestorePurchaseEx()
    {
    }

    /// <summary>
    /// Plain flag with no logic. Nothing in this class sets or reads it.
    /// </summary>
    public bool Purchasing
    {
        get { return _purchasing; }
        set { _purchasing = value; }
    }
}
