/*
 * Static wrappers that look up the current Unity Android activity and call its SSW Java methods
 * for initialization, score reporting and ranking display.
 */
using UnityEngine;


public class SSWPlatform
{
	public SSWPlatform ()
	{

	}

	public static void InitSSW(string appid,string secret)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("SSWInit",appid,secret);
	}

	/// <summary>
	/// The score is sent as a string, so callers must format it first.
	/// </summary>
	public static void ReportScore(string score)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
		jo.Call("SSWUpdateScore",score);
	}

	public static void ShowRank()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
		jo.Call("SSWShowRank");
	}

	/// <summary>
	/// The three ShowRank overloads call the same Java method name with zero, one or two arguments,
	/// and JNI picks the Java overload that matches those argument types.
	/// </summary>
	public static void ShowRank(bool order)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
		jo.Call("SSWShowRank",order);
	}

	public static void ShowRank(bool order,string mode)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
		jo.Call("SSWShowRank",order,mode);
	}
}
