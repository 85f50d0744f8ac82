// Stand-in for the GameAnalytics SDK, an analytics service: each event is kept and printed, not sent.
using System.Collections.Generic;
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Undefined, Start, Complete, Fail }

    public static class GameAnalytics
    {
        public static readonly List<string> events = new List<string>();

        static void Record(string line)
        {
            events.Add(line);
            Debug.Log("analytics: " + line);
        }

        public static void NewDesignEvent(string eventName) { Record("design " + eventName); }

        public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02, string progression03)
        {
            Record("progression " + status + " " + progression01 + ":" + progression02 + ":" + progression03);
        }

        public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02, string progression03, int score)
        {
            Record("progression " + status + " " + progression01 + ":" + progression02 + ":" + progression03 + " score " + score);
        }

        public static void NewBusinessEvent(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature)
        {
            Record("business " + amount + " " + currency + " " + itemType + ":" + itemId + " cart " + cartType);
        }
    }
}
