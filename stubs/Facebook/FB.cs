// Stand-in for the Facebook SDK for Unity (Facebook.Unity): FB, AccessToken, IResult and its result interfaces, HttpMethod, FacebookDelegate<T>; a sign-in stand-in where nobody is ever logged in.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public enum HttpMethod { GET, POST, DELETE }

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IGraphResult : IResult
    {
        Texture2D Texture { get; }
    }

    public interface IAppRequestResult : IResult
    {
        string RequestID { get; }
    }

    public interface IAppLinkResult : IResult
    {
        string Url { get; }
        string TargetUrl { get; }
    }

    /// <summary>The signed-in user's token; there is none, so CurrentAccessToken stays null.</summary>
    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; private set; }

        public string UserId { get; private set; }
        public IEnumerable<string> Permissions { get; private set; }
    }

    /// <summary>One answer type for every call: either cancelled (log-ins) or an error (everything that needs a signed-in user).</summary>
    internal class StandInResult : ILoginResult, IGraphResult, IAppRequestResult, IAppLinkResult
    {
        private StandInResult(string error, bool cancelled)
        {
            Error = error;
            Cancelled = cancelled;
            var dict = new Dictionary<string, object>();
            if (cancelled) dict["cancelled"] = true;
            if (error != null) dict["error"] = new Dictionary<string, object> { { "message", error } };
            ResultDictionary = dict;
            RawResult = Facebook.MiniJSON.Json.Serialize(dict);
        }

        internal static StandInResult CancelledResult() { return new StandInResult(null, true); }

        internal static StandInResult ErrorResult(string error) { return new StandInResult(error, false); }

        public string Error { get; private set; }
        public IDictionary<string, object> ResultDictionary { get; private set; }
        public string RawResult { get; private set; }
        public bool Cancelled { get; private set; }
        public AccessToken AccessToken { get { return null; } }
        public Texture2D Texture { get { return null; } }
        public string RequestID { get { return null; } }
        public string Url { get { return null; } }
        public string TargetUrl { get { return null; } }
    }

    /// <summary>
    /// Nobody is signed in: a log-in answers cancelled (the user closed the dialog), calls that
    /// need a user answer an error, events are logged. Callbacks run at once.
    /// </summary>
    public static class FB
    {
        private const string NotLoggedIn = "Not logged in: no Facebook user is signed in";

        /// <summary>
        /// Always false in this stub, whereas in the SDK it turns true once FB.Init has finished.
        /// </summary>
        public static bool IsInitialized { get { return false; } }
        public static bool IsLoggedIn { get { return false; } }
        /// <summary>
        /// Always empty here, whereas the SDK gives the app id set in the project's Facebook
        /// settings.
        /// </summary>
        public static string AppId { get { return string.Empty; } }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            Debug.Log("[Facebook] LogInWithReadPermissions(" + Join(permissions) + "): cancelled");
            // No log-in dialog is shown: the callback runs at once with a cancelled result,
            // whereas the SDK opens the dialog and answers later.
            if (callback != null) callback(StandInResult.CancelledResult());
        }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            Debug.Log("[Facebook] LogInWithPublishPermissions(" + Join(permissions) + "): cancelled");
            if (callback != null) callback(StandInResult.CancelledResult());
        }

        public static void LogOut()
        {
            Debug.Log("[Facebook] LogOut");
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            Debug.Log("[Facebook] API " + method + " " + query + ": " + NotLoggedIn);
            // No request is sent: the callback runs at once with the not-logged-in error, whereas
            // the SDK answers when the Graph API replies.
            if (callback != null) callback(StandInResult.ErrorResult(NotLoggedIn));
        }

        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null,
            IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "",
            FacebookDelegate<IAppRequestResult> callback = null)
        {
            Debug.Log("[Facebook] AppRequest \"" + message + "\": " + NotLoggedIn);
            if (callback != null) callback(StandInResult.ErrorResult(NotLoggedIn));
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            Debug.Log("[Facebook] LogAppEvent " + logEvent + " " + valueToSum + " " + Facebook.MiniJSON.Json.Serialize(parameters));
        }

        public static void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null)
        {
            Debug.Log("[Facebook] LogPurchase " + logPurchase + " " + currency + " " + Facebook.MiniJSON.Json.Serialize(parameters));
        }

        private static string Join(IEnumerable<string> items)
        {
            return items == null ? string.Empty : string.Join(",", items);
        }
    }
}
