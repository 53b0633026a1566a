// Stand-in for the Umeng analytics SDK (Umeng.Analytics, Umeng.GA): records each call in memory and sends nothing anywhere.
using System.Collections.Generic;
using UnityEngine;

namespace Umeng
{
    public class Analytics
    {
        // The stand-in's own record of every call, e.g. "Event(pay_event,pay_tehui)", for tests to read; cleared by Engine.Reset.
        public static readonly List<string> Recorded = new List<string>();

        // The game's own additions to the SDK, passed back to onResume; held, never set here.
        public static object activityA;
        public static string appKeyA;

        static Analytics() { Engine.OnReset += () => Recorded.Clear(); }

        protected static void Record(string call, params object[] args)
        {
            Recorded.Add(call + "(" + string.Join(",", args) + ")");
        }

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) { Record("StartWithAppKeyAndChannelId", appKey, channelId); }
        public static void SetLogEnabled(bool value) { Record("SetLogEnabled", value); }
        public static void Event(string eventId) { Record("Event", eventId); }
        public static void Event(string eventId, string label) { Record("Event", eventId, label); }
        public static void onResume(object activity, string appKey) { Record("onResume", activity, appKey); }
        public static void onPause() { Record("onPause"); }
        public static void onKillProcess() { Record("onKillProcess"); }
    }

    public class GA : Analytics
    {
        public enum PaySource { 移动 }

        public static void Pay(double cash, PaySource source, string item, int amount, double price) { Record("GA.Pay", cash, source, item, amount, price); }
        public static void StartLevel(string level) { Record("GA.StartLevel", level); }
        public static void FinishLevel(string level) { Record("GA.FinishLevel", level); }
        public static void FailLevel(string level) { Record("GA.FailLevel", level); }
    }
}
