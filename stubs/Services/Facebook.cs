// Stand-in for the Facebook SDK (Facebook.Unity). There is no Facebook app or login on this
// machine: every request calls back at once with a result that carries that error. App events
// are kept where a test can read them, and logged as a line.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
    }

    class Result : IResult
    {
        public string Error { get; set; }
        public string RawResult { get; set; }
    }

    public static class FB
    {
        public static string AppId { get; set; }
        public static List<(string logEvent, float? valueToSum, Dictionary<string, object> parameters)> AppEvents { get; } =
            new List<(string, float?, Dictionary<string, object>)>();

        static void Refuse(string request, Action<IResult> callback)
        {
            callback(new Result { Error = request + ": no Facebook app or login on this machine", RawResult = "" });
        }

        public static void LogAppEvent(string logEvent, float? valueToSum, Dictionary<string, object> parameters)
        {
            AppEvents.Add((logEvent, valueToSum, parameters));
            Debug.Log("FB app event " + logEvent);
        }

        public static void GetAppLink(Action<IResult> callback) { Refuse("GetAppLink", callback); }

        public static class Mobile
        {
            public static void RefreshCurrentAccessToken(Action<IResult> callback) { Refuse("RefreshCurrentAccessToken", callback); }
            public static void FetchDeferredAppLinkData(Action<IResult> callback) { Refuse("FetchDeferredAppLinkData", callback); }
        }
    }

    public static class Constants
    {
        public static bool IsMobile { get { return Application.isMobilePlatform; } }
    }
}
