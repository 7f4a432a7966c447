using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Analytics: each report is one JSON object posted to the report address in cj_public.
    /// </summary>
    public class BI
    {
        public static BI Inst = new BI();

        private static HttpClient http = new HttpClient();
        private static HashSet<int> reportedOnce = new HashSet<int>();

        /// <summary>
        /// Reports the event the first time only, once a run.
        /// </summary>
        public void ReportBiJustOnce(int eventId)
        {
            if (reportedOnce.Add(eventId))
            {
                ReportBi(eventId);
            }
        }

        /// <summary>
        /// Sends one report of the event with its name/value pairs.
        /// </summary>
        public void ReportBi(int eventId, params object[] nameValues)
        {
            JObject report = new JObject();
            report["event"] = eventId;
            report["userId"] = Me.userId;
            for (int i = 0; i + 1 < nameValues.Length; i += 2)
            {
                report[nameValues[i].ToString()] = JToken.FromObject(nameValues[i + 1]);
            }
            string url = Config.BIReportUrl();
            if (string.IsNullOrEmpty(url))
            {
                return;
            }
            http.PostAsync(url, new StringContent(report.ToString(), Encoding.UTF8, "application/json")).ContinueWith(task =>
            {
                if (task.IsFaulted)
                {
                    Debug.LogWarning("BI report " + eventId + " not sent: " + task.Exception.GetBaseException().Message);
                }
            });
        }
    }
}
