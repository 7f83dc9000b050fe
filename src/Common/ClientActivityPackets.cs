/*
 * Keeps a process-wide, in-memory activity log along with the current state, and shapes them into
 * response objects for callers. Log updates the current state and appends an item with an
 * increasing Id, all under one lock. GetSnapshot copies the current state plus every retained item
 * newer than a given Id, so a caller can poll incrementally by passing the last Id it saw. Clear
 * empties the list but leaves CurrentState and the counter untouched, so Ids issued after a Clear
 * keep rising.
 */
using System;
using System.Collections.Generic;

namespace DualQrScreen.Common
{
    public class ClientActivityItem
    {
        public long Id { get; set; }
        public string Timestamp { get; set; }
        public string ActivityType { get; set; }
        public string Details { get; set; }
        public string CurrentState { get; set; }
    }

    public class ClientActivityResponse
    {
        public string Status { get; set; } = "OK";
        public string CurrentState { get; set; }
        public string Details { get; set; }
        public string Timestamp { get; set; }
        public List<ClientActivityItem> Activities { get; set; } = new List<ClientActivityItem>();
    }

    public class ApiResponseModel
    {
        public bool status { get; set; }
        public string message { get; set; }
    }

    public static class ClientActivityManager
    {
        private static readonly List<ClientActivityItem> _activities = new List<ClientActivityItem>();
        private static readonly object _lock = new object();
        private static long _counter = 0;

        public static string CurrentState { get; private set; } = "Waiting";
        public static string CurrentDetails { get; private set; } = "";
        public static string LastUpdated { get; private set; } = "";

        public static void Log(string activityType, string details, string currentState)
        {
            lock (_lock)
            {
                CurrentState = currentState ?? "";
                CurrentDetails = details ?? "";
                // Only the time of day is stored, so entries from different days can share a
                // timestamp; Id is the reliable ordering key.
                LastUpdated = DateTime.Now.ToString("HH:mm:ss");

                _counter++;
                _activities.Add(new ClientActivityItem
                {
                    Id = _counter,
                    Timestamp = LastUpdated,
                    ActivityType = activityType ?? "",
                    Details = details ?? "",
                    CurrentState = currentState ?? ""
                });

                // The list is capped at the newest 100 entries: the 101st Log drops Id 1, so a
                // poller that falls more than 100 entries behind never receives the dropped ones.
                while (_activities.Count > 100)
                    _activities.RemoveAt(0);
            }
        }

        /// <summary>
        /// Ids start at 1, so the default afterId of 0 returns every retained item. The list is
        /// new, but it holds the same item objects as the log.
        /// </summary>
        public static ClientActivityResponse GetSnapshot(long afterId = 0)
        {
            lock (_lock)
            {
                var resp = new ClientActivityResponse
                {
                    Status = "OK",
                    CurrentState = CurrentState,
                    Details = CurrentDetails,
                    Timestamp = LastUpdated,
                    Activities = new List<ClientActivityItem>()
                };

                foreach (var item in _activities)
                    if (item.Id > afterId)
                        resp.Activities.Add(item);

                return resp;
            }
        }

        public static void Clear()
        {
            lock (_lock)
            {
                _activities.Clear();
                CurrentDetails = "";
                // LastUpdated is refreshed even though no item is added, so a poller still sees a
                // new Timestamp after a Clear.
                LastUpdated = DateTime.Now.ToString("HH:mm:ss");
            }
        }
    }
}
