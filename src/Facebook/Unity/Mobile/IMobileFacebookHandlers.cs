/*
 * Pairs two handler interfaces for mobile-only operations: the callback handler takes raw message
 * strings, while the result handler receives the same three events already wrapped in a
 * ResultContainer.
 */
namespace Facebook.Unity.Mobile {
    internal interface IMobileFacebookCallbackHandler : IFacebookCallbackHandler {
        void OnAppInviteComplete(string message);
        void OnFetchDeferredAppLinkComplete(string message);
        void OnRefreshCurrentAccessTokenComplete(string message);
    }

    internal interface IMobileFacebookResultHandler : IFacebookResultHandler {
        void OnAppInviteComplete(ResultContainer resultContainer);
        void OnFetchDeferredAppLinkComplete(ResultContainer resultContainer);
        void OnRefreshCurrentAccessTokenComplete(ResultContainer resultContainer);
    }
}
