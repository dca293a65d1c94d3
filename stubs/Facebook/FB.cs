// Stand-in for the Facebook SDK's FB entry points: no sign-in or sharing, each call prints and answers its callback;
// Init finishes at the end of its frame.
namespace Facebook.Unity
{
    using System;
    using System.Collections.Generic;
    using Facebook.Unity.Mobile;
    using UnityEngine;

    public interface IFacebook
    {
    }

    public interface IFacebookCallbackHandler
    {
    }

    public interface IAppInviteResult : IResult
    {
    }

    public class AccessToken
    {
        internal AccessToken(string userId, IEnumerable<string> permissions)
        {
            UserId = userId;
            Permissions = permissions;
        }

        public static AccessToken CurrentAccessToken { get; internal set; }

        public string UserId { get; }

        public IEnumerable<string> Permissions { get; }
    }

    public static class FB
    {
        static int posts;

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn { get; private set; }

        internal static IMobileFacebook Mobile { get; } = new MobileFacebook();

        // The SDK finishes loading at the end of the frame Init is called in. The overlay never
        // hides the game here, so onHideUnity is not called.
        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            Debug.Log("FB.Init");
            Action<float> loaded = null;
            loaded = dt =>
            {
                Engine.Tick -= loaded;
                IsInitialized = true;
                onInitComplete?.Invoke();
            };
            Engine.Tick += loaded;
        }

        public static void ActivateApp()
        {
            Debug.Log("FB.ActivateApp");
        }

        // No app was opened through a link on this machine, so Url is empty.
        public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback)
        {
            if (!IsInitialized)
            {
                Debug.Log("FB.GetAppLink refused: FB.Init has not finished");
                return;
            }
            Debug.Log("FB.GetAppLink");
            callback?.Invoke(new Result());
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            List<string> granted = new List<string>(permissions);
            Debug.Log("FB.LogInWithReadPermissions " + string.Join(",", granted));
            IsLoggedIn = true;
            AccessToken.CurrentAccessToken = new AccessToken("local-user", granted);
            callback?.Invoke(new Result { AccessToken = AccessToken.CurrentAccessToken });
        }

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
        {
            Debug.Log("FB.ShareLink " + contentURL);
            callback?.Invoke(new Result { PostId = "post-" + ++posts });
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            Debug.Log("FB.API " + method + " " + query);
            callback?.Invoke(new Result());
        }

        class MobileFacebook : IMobileFacebook
        {
            ShareDialogMode mode;

            public ShareDialogMode ShareDialogMode
            {
                get => mode;
                set
                {
                    Debug.Log("FB.Mobile.ShareDialogMode " + value);
                    mode = value;
                }
            }

            public void AppInvite(Uri appLinkUrl, Uri previewImageUrl, FacebookDelegate<IAppInviteResult> callback)
            {
                Debug.Log("FB.Mobile.AppInvite " + appLinkUrl);
                callback?.Invoke(new Result());
            }

            public void FetchDeferredAppLink(FacebookDelegate<IAppLinkResult> callback)
            {
                Debug.Log("FB.Mobile.FetchDeferredAppLink");
                callback?.Invoke(new Result());
            }
        }
    }

    /// <summary>
    /// A successful answer: no error, not cancelled, empty unless a call fills it in.
    /// </summary>
    class Result : IAppLinkResult, ILoginResult, IShareResult, IGraphResult, IAppInviteResult
    {
        public string Error => null;

        public IDictionary<string, object> ResultDictionary { get; } = new Dictionary<string, object>();

        public string RawResult => "";

        public bool Cancelled => false;

        public string Url => "";

        public string TargetUrl => "";

        public string Ref => "";

        public IDictionary<string, object> Extras { get; } = new Dictionary<string, object>();

        public AccessToken AccessToken { get; set; }

        public string PostId { get; set; }

        public IList<object> ResultList { get; } = new List<object>();

        public Texture2D Texture => null;
    }
}
