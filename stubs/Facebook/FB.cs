// Stand-in for the Facebook SDK's FB entry point: sign-in and link sharing for one local user, whose
// id comes from the environment variable FB_USER_ID. Callbacks run at once and always succeed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity {
    public static class FB {
        private static int shareCount = 0;

        public static bool IsLoggedIn {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        private static string LocalUserId() {
            string id = Environment.GetEnvironmentVariable("FB_USER_ID");
            return string.IsNullOrEmpty(id) ? "10000001" : id;
        }

        /// <summary>
        /// Needs no FB.Init here, whereas the SDK's calls fail before FB.Init completes; the
        /// permissions are only echoed back, never checked.
        /// </summary>
        public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null) {
            string userId = LocalUserId();
            AccessToken.CurrentAccessToken = new AccessToken("token_" + userId, userId);
            Debug.Log("FB: signed in as " + userId);
            Dictionary<string, object> result = new Dictionary<string, object>();
            result["user_id"] = userId;
            result["access_token"] = AccessToken.CurrentAccessToken.TokenString;
            result["granted_permissions"] = permissions == null ? "" : string.Join(",", permissions);
            if (callback != null) callback(new LoginResult(new ResultContainer(result)));
        }

        /// <summary>
        /// Empty here; the SDK's ActivateApp logs an app-activation event to Facebook.
        /// </summary>
        public static void ActivateApp() {
        }

        /// <summary>
        /// Answers posted, with the post id "userid_n", n counting the shares of this run.
        /// </summary>
        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null) {
            string userId = IsLoggedIn ? AccessToken.CurrentAccessToken.UserId : LocalUserId();
            shareCount++;
            string postId = userId + "_" + shareCount;
            Debug.Log("FB: shared " + contentURL + " \"" + contentTitle + "\" as post " + postId);
            Dictionary<string, object> result = new Dictionary<string, object>();
            result["id"] = postId;
            if (callback != null) callback(new ShareResult(new ResultContainer(result)));
        }
    }

    public class AccessToken {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public AccessToken(string tokenString, string userId) {
            TokenString = tokenString;
            UserId = userId;
        }

        public string TokenString { get; private set; }

        public string UserId { get; private set; }
    }
}
