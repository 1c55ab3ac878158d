/*
 * Forwards share setup and share requests from Unity to Java methods on the current Android
 * activity.
 */
using UnityEngine;

public class SocialSdkController
{
	public SocialSdkController ()
	{
	}
	
	/// <summary>
	/// unity调用android 友盟初始化函数.
	/// </summary>
	public static void InitSocial(string umengAppKey,string title,string content, string url, bool useQQ, bool useWeixin, bool useWeibo){
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
		jo.Call("initShare",umengAppKey,title,content,url,useQQ,useWeixin,useWeibo); 
	}
	
	/// <summary>
	/// unity调用android 友盟分享函数
	/// </summary>
	/// <param name='shareContent'>
	/// Share content.
	/// </param>
	public static void OpenShare(string shareContent,string shareTitle){
		
		Debug.Log(shareTitle);
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
		// Because string[] converts to object[], this array becomes Call's argument list, so Java
		// receives content and title as two separate strings.
		jo.Call("openShare",new string[]{shareContent,shareTitle});
	}

	public static void OpenShare(string shareContent){
		// The one-argument form sends an empty title.
		OpenShare(shareContent, string.Empty);
	}
	
}
