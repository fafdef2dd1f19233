using System;
using UnityEngine;

namespace GaltaZa
{
    /// <summary>
    /// Small helpers shared by the views, and the game's clock.
    /// </summary>
    public static class MOEUtility
    {
        /// <summary>
        /// Stretches a rect to fill its parent exactly.
        /// </summary>
        public static void ResetRectTransOffset(RectTransform trans)
        {
            trans.offsetMax = Vector2.zero;
            trans.offsetMin = Vector2.zero;
        }

        /// <summary>
        /// Puts a main view just under the attribute bar among its siblings, so the bar stays drawn
        /// on top. Nothing moves when the view has no attribute bar beside it.
        /// </summary>
        public static void ResetSibThanAtrribute(Transform trans)
        {
            Transform parent = trans.parent;
            if (parent == null)
            {
                return;
            }
            Transform attribute = parent.Find(ViewType.View_Attribute.ToString());
            if (attribute == null || attribute == trans)
            {
                return;
            }
            int attributeIndex = attribute.GetSiblingIndex();
            // Taking the view out first shifts the bar down by one when the view sat below it.
            int index = trans.GetSiblingIndex() < attributeIndex ? attributeIndex - 1 : attributeIndex;
            trans.SetSiblingIndex(index);
        }

        /// <summary>
        /// The game's clock: the local time of day.
        /// </summary>
        public static class Time
        {
            private const string HOUR_TAG = "#h#";
            private const string MINUTE_TAG = "#m#";
            private const string SECOND_TAG = "#s#";

            public static DateTime NowTime
            {
                get { return DateTime.Now; }
            }

            /// <summary>
            /// Milliseconds since the Unix epoch, as text; a prefix for generated IDs.
            /// </summary>
            public static string TimeStamp
            {
                get { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString(); }
            }

            /// <summary>
            /// Whole seconds from one time to another (to − from), negative when to is earlier.
            /// </summary>
            public static int GetTimeDifferSeconds(DateTime from, DateTime to)
            {
                return (int)(to - from).TotalSeconds;
            }

            /// <summary>
            /// Writes a number of seconds into a format: "#h#", "#m#" and "#s#" become the hours,
            /// minutes and seconds followed by their letter, and the leading units that are zero are
            /// left out. "剩余时间： #h##m##s#" with 90 gives "剩余时间： 1m30s", with 3605 gives
            /// "剩余时间： 1h0m5s". The largest unit in the format takes the whole rest, and a
            /// negative count reads as 0.
            /// </summary>
            public static string GetTimeDifferFormat(int seconds, string format)
            {
                if (seconds < 0)
                {
                    seconds = 0;
                }
                int hours = 0;
                if (format.Contains(HOUR_TAG))
                {
                    hours = seconds / 3600;
                    seconds -= hours * 3600;
                }
                int minutes = 0;
                if (format.Contains(MINUTE_TAG))
                {
                    minutes = seconds / 60;
                    seconds -= minutes * 60;
                }
                string hourText = hours > 0 ? hours + "h" : string.Empty;
                string minuteText = hours > 0 || minutes > 0 ? minutes + "m" : string.Empty;
                string secondText = seconds + "s";
                return format.Replace(HOUR_TAG, hourText).Replace(MINUTE_TAG, minuteText).Replace(SECOND_TAG, secondText);
            }

            /// <summary>
            /// Reads a time written by DateTime.ToString() in the same culture. Unreadable text is
            /// logged and gives default(DateTime).
            /// </summary>
            public static DateTime GetDateTime(string time)
            {
                DateTime dateTime;
                if (!DateTime.TryParse(time, out dateTime))
                {
                    Debug.LogError(time + " is not a time.");
                    return default(DateTime);
                }
                return dateTime;
            }

            public static DateTime TimeAfterNow(int seconds)
            {
                return NowTime.AddSeconds(seconds);
            }
        }
    }
}
