// Stand-in for the Umeng game analytics plug-in (UMGameAnalyticsLibForAndroid): Init prints the
// agent class it is handed.
using System;
using UnityEngine;

namespace UMGameAnalyticsLibForAndroid
{
    public static class UMGameAnalyticsTool
    {
        public static void Init(AndroidJavaClass agent) { Console.WriteLine("UMGameAnalyticsTool.Init(" + agent + ")"); }
    }
}
