/*
 * Wraps the Umeng game analytics Java agent for session and feedback calls from Unity. The Java
 * class handle and the current activity are fetched once, in SingletonHolder's static constructor,
 * the first time Agent or Context is read. InitUmeng sets the channel, initializes the agent and
 * starts level tracking. The lifecycle methods then pass pause, resume and process-kill on to the
 * agent, with the activity as context.
 */
using System;
using UnityEngine;
using UMGameAnalyticsLibForAndroid;

/// <summary>
/// Umeng基本数据统计API封装
/// </summary>
public class UmengController
{
    public UmengController()
    {

    }
    /// <summary>
    /// Stays null until InitUmeng sets it, so the two-argument onResume should follow InitUmeng.
    /// </summary>
    static public string channel = null;
    /// <summary>
    /// 友盟统计与应用反馈初始化
    /// </summary>
    static public void InitUmeng(String appkey)
    {
        channel = "360";
        UMGameAgentInit();
        Agent.CallStatic("startLevel", "Game");
    }
    /// <summary>
    /// Calls ShowFeedback on the activity directly rather than through the agent.
    /// </summary>
    static public void UmengFeedBack()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("ShowFeedback");
    }

    protected static AndroidJavaClass Agent
    {
        get
        {
            return SingletonHolder.instance_mobclick;
        }
    }

    protected static AndroidJavaObject Context
    {
        get
        {
            return SingletonHolder.instance_context;
        }
    }
    /// <summary>
    /// 使用内置的init函数初始化
    /// </summary>
    static public void UMGameAgentInit()
    {
        Agent.CallStatic("init", Context);
    }
    /// <summary>
    /// 使用内置的onResume函数，默认的channelId和appkey
    /// </summary>
    static public void onResume()
    {
        Agent.CallStatic("onResume", Context);
    }
    /// <summary>
    /// 使用内置的onResume函数，自己提供的要求互动统计不一样的值
    /// </summary>
    static public void onResume(string appkey, string channelId)
    {
        Agent.CallStatic("onResume", Context, appkey, channelId);
    }

    static public void onPause()
    {
        Agent.CallStatic("onPause", Context);
    }

    static public void onKillProcess()
    {
        Agent.CallStatic("onKillProcess", Context);
    }

    private static class SingletonHolder
    {
        public static AndroidJavaClass instance_mobclick;
        public static AndroidJavaObject instance_context;
        /// <summary>
        /// Runs once per process on first use, so every agent call shares one class handle and the
        /// one activity reference captured at that moment.
        /// </summary>
        static SingletonHolder()
        {
            instance_mobclick = new AndroidJavaClass("com.umeng.analytics.game.UMGameAgent");

            UMGameAnalyticsTool.Init(instance_mobclick);

            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                instance_context = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }

        }
    }

}
