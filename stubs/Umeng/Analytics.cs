// Stand-in for the Umeng analytics SDK: records each event and prints it while logging is on;
// it sends nothing anywhere.
using System.Collections.Generic;
using UnityEngine;

namespace Umeng
{
    public class Analytics
    {
        static bool logEnabled;
        static readonly List<string> events = new List<string>();

        /// <summary>Every event recorded since the last reset, e.g. "FinishLevel 3".</summary>
        public static IReadOnlyList<string> Events { get { return events; } }

        internal static void Reset()
        {
            logEnabled = false;
            events.Clear();
        }

        protected static void Record(string analyticsEvent)
        {
            events.Add(analyticsEvent);
            if (logEnabled) Driver.Print("analytics: " + analyticsEvent);
        }

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            Record("Start " + channelId);
        }

        public static void SetLogEnabled(bool value)
        {
            logEnabled = value;
        }
    }

    public class GA : Analytics
    {
        public enum PaySource { GooglePlay }

        public static void StartLevel(string level) { Record("StartLevel " + level); }
        public static void FinishLevel(string level) { Record("FinishLevel " + level); }
        public static void FailLevel(string level) { Record("FailLevel " + level); }

        public static void Pay(double cash, PaySource source, double coin)
        {
            Record("Pay " + cash + " " + source + " " + coin);
        }
    }
}
