/*
 * Bridges the game to native SDKs for analytics, social sharing, feedback and payment, using one
 * persistent instance that is kept from the scene or created on demand. Start initializes
 * analytics, reports the session as resumed and sets up sharing from the inspector fields, in that
 * order. Pause, resume and quit events are passed on to the analytics wrapper. Static Call methods
 * let other scripts reach the instance, and public callback methods log results reported back from
 * the platform.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class EasySDK : MonoBehaviour
{
	#region 友盟分享
	[DllImport ("__Internal")]
	public static extern void _umengShare(string shareContent);
	[DllImport ("__Internal")]
	public static extern void _umengFeedBack();
	
	public string umengAppKey = "YOUR_UMENG_APP_KEY";
	public bool shareUseQQ = true;
	public bool shareUseWeixin = true;
	public bool shareUseWeibo = true;
	public string weixinAppId = "YOUR_WEIXIN_APP_ID";
	public string weixinAppSecret = "YOUR_WEIXIN_APP_SECRET";
	public string qqAppId = "YOUR_QQ_APP_ID";
	public string qqAppSecret = "YOUR_QQ_APP_SECRET";
	public string shareTitle = "分享标题";
	private string shareContent = "分享内容";
	public string shareUrl = "http://www.brivitra.example";
	public Texture2D shareimg;
	#endregion
	
	private static EasySDK instance;
	
	[DllImport ("__Internal")]
	public static extern void _initAds(int adsPoint);
	[DllImport ("__Internal") ]
	public static extern void _showAds();
	[DllImport ("__Internal") ]
	public static extern void _hideAds();
	
	#region 魔米支付
	private string mmpayAppId = "YOUR_MMPAY_APP_ID";
	private string mmpayAppSecret = "YOUR_MMPAY_APP_SECRET";
	
	[DllImport ("__Internal")]
	public static extern void _purchases(string productID);
	
	public string sswAppID = "YOUR_SSW_APP_ID";
	private string sswAppSecret=string.Empty;
	#endregion
	
	private string adsMogoKey = "YOUR_ADSMOGO_KEY";
	
	/// <summary>
	/// Returns the scene's EasySDK or creates a new object, whose Awake then registers it as the
	/// surviving instance.
	/// </summary>
	public static EasySDK Instance
	{
		get
		{
			if(instance == null)
			{
				instance = (EasySDK)FindObjectOfType(typeof (EasySDK));
				if(instance == null)
				{
					instance = new GameObject("EasySDK").AddComponent<EasySDK>();
				}
			}
			return instance;
		}
	}
	
	/// <summary>
	/// The first instance is kept across scene loads, and any later copy destroys its own object,
	/// so only one set of SDK lifecycle calls is made.
	/// </summary>
	private void Awake()
	{
		if(instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			if(this != instance)
			{
				Destroy(gameObject);
				return;
			}
		}
	}
	
	/// <summary>
	/// InitUmeng must run before onResume here, because it sets the channel that is passed along
	/// with the app key.
	/// </summary>
	private void Start()
	{
		
		//友盟初始化和统计
		UmengController.InitUmeng(umengAppKey);
		
		//友盟统计在游戏开始时调用
		UmengController.onResume(umengAppKey,UmengController.channel);
		//友盟分享初始化
		SocialSdkController.InitSocial(umengAppKey,shareTitle,shareContent,shareUrl,shareUseQQ,shareUseWeixin,shareUseWeibo);
	}
	
	#region 友盟配置
	private bool isPause=true;
	
	/// <summary>
	/// Reports onPause or onResume from the pause flag Unity passes, and keeps that flag.
	/// </summary>
	private void OnApplicationPause(bool pauseStatus)
	{
		//友盟统计的处理
		if(pauseStatus)
		{
			UmengController.onPause();
		}else{
			UmengController.onResume(umengAppKey, UmengController.channel);
		}
		isPause = pauseStatus;
	}
	
	private void OnApplicationQuit()
	{
		UmengController.onKillProcess();
	}
	#endregion
	
	#region  友盟分享
	private void UmengShare(string shareContent)
	{
		SocialSdkController.OpenShare(shareContent);
	}
	
	private void UmengShare(string shareContent,string shareTitle)
	{
		SocialSdkController.OpenShare(shareContent,shareTitle);
	}
	#endregion
	
	#region  友盟反馈
	private void UmengFeedBack()
	{
		UmengController.UmengFeedBack();
	}
	#endregion

	/// <summary>
	/// Reads the instance field directly rather than the Instance property, so an EasySDK must
	/// already have run Awake, or this throws a null reference.
	/// </summary>
	public static void CallShare(string shareContent)
	{
		instance.UmengShare(shareContent);
	}
	
	public static void CallShare(string shareContent, string shareTitle)
	{
		instance.UmengShare(shareContent,shareTitle);
	}
	
	public static void CallFeedBack()
	{
		instance.UmengFeedBack();
	}

	#region 品友广告
	
	public static void CallInitAds(int adsPoint)
	{
	}
	
	public static void CallShowAds()
	{
	}
	
	public static void CallHideAds()
	{
	}
	#endregion
	

	/// <summary>
	/// Needs no instance: it calls the Java method purchases on the current Unity activity through
	/// Android's JNI bridge.
	/// </summary>
	public static void CallPurchases(string payCode)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
		jo.Call("purchases",payCode); 
	}
	
	#region 手试玩
	public void SSWSdkConfig(string orientationStr) {
	}
	
	#endregion
	
	#region AndroidUnityCallBack
	
	public void ShareCallBackSuccess(){
			Debug.Log("UnityShareCallBackSuccess");
	}
		
	public void ShareCallBackFailed(){
		Debug.Log("UnityShareCallBackFailed");
	}
		
	/// <summary>
	/// PaySuccess and PayFailed append the received string straight after the label with no
	/// separator.
	/// </summary>
	public void PaySuccess(string paycode){
		Debug.Log("PaySuccess"+paycode);
	}
		
	public void PayFailed(string Reason){
		Debug.Log("PayFailed"+Reason);
	}
	#endregion
}
