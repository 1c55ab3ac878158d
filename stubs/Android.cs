// Stand-in for the Android side: Unity's Java bridge (AndroidJavaClass, AndroidJavaObject), the
// game's activity and the analytics agent. Every call prints one line naming the class or the
// activity, the method and its arguments in order. The activity's purchases is billing: it answers
// unpaid, sending PayFailed with a reason to the object named EasySDK as its callback would.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;

        public AndroidJavaObject(string className) { this.className = className; }

        public void Call(string methodName, params object[] args)
        {
            Print(methodName, args);
            GameObject sdk = GameObject.Find("EasySDK");
            if (methodName == "purchases" && sdk != null) World.Tell(sdk, "PayFailed", ": unpaid");
        }

        public void Dispose() { }

        public override string ToString() { return className; }

        protected void Print(string methodName, object[] args)
        {
            Console.WriteLine(className + "." + methodName + "(" + string.Join(", ", args.Select(a => a is bool ? a.ToString().ToLower() : a ?? "null")) + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        static readonly AndroidJavaObject activity = new AndroidJavaObject("activity");

        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName) { return fieldName == "currentActivity" ? (T)(object)activity : default(T); }

        public void CallStatic(string methodName, params object[] args) { Print(methodName, args); }
    }
}
