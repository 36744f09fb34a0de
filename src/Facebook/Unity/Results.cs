/*
 * Defines the result contracts handed to FacebookDelegate callbacks. Every result exposes an error
 * string, a parsed dictionary, the raw text and a cancellation flag through IResult; each
 * specialised interface adds the fields of one operation, such as an access token for login or
 * refresh, app-link URLs, request recipients, a graph list or texture, a group id, a pay error
 * code or a post id.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity {
    public interface IResult {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    /// <summary>
    /// Adds a callback id on top of IResult, visible only inside the assembly.
    /// </summary>
    internal interface IInternalResult : IResult {
        string CallbackId { get; }
    }

    public interface IAccessTokenRefreshResult : IResult {
        AccessToken AccessToken { get; }
    }

    public interface IAppLinkResult : IResult {
        string Url { get; }
        string TargetUrl { get; }
        string Ref { get; }
        IDictionary<string, object> Extras { get; }
    }

    public interface IAppRequestResult : IResult {
        string RequestID { get; }
        IEnumerable<string> To { get; }
    }

    public interface IGraphResult : IResult {
        IList<object> ResultList { get; }
        Texture2D Texture { get; }
    }

    public interface IGroupCreateResult : IResult {
        string GroupId { get; }
    }

    public interface ILoginResult : IResult {
        AccessToken AccessToken { get; }
    }

    public interface IPayResult : IResult {
        long ErrorCode { get; }
    }

    public interface IShareResult : IResult {
        string PostId { get; }
    }
}
