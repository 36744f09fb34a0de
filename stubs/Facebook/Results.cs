// Stand-in for the Facebook SDK's result plumbing: ResultContainer, the callback/result handler
// interfaces the SDK pieces in src/Facebook name, and the login and share results.
using System.Collections.Generic;
using LitJson;

namespace Facebook.Unity {
    /// <summary>
    /// One answer of the SDK: its values, and the same as JSON text.
    /// </summary>
    public class ResultContainer {
        public ResultContainer(IDictionary<string, object> resultDictionary) {
            ResultDictionary = resultDictionary;
            RawResult = JsonMapper.ToJson(resultDictionary);
        }

        public string RawResult { get; private set; }

        public IDictionary<string, object> ResultDictionary { get; private set; }
    }

    /// <summary>
    /// Takes the SDK's answers as raw text.
    /// </summary>
    internal interface IFacebookCallbackHandler {
    }

    /// <summary>
    /// Takes the SDK's answers as ResultContainer values.
    /// </summary>
    internal interface IFacebookResultHandler {
    }

    /// <summary>
    /// Error and Cancelled come from the "error" and "cancelled" values, when present.
    /// </summary>
    internal class ResultBase : IResult {
        internal ResultBase(ResultContainer resultContainer) {
            RawResult = resultContainer.RawResult;
            ResultDictionary = resultContainer.ResultDictionary;
            object value;
            if (ResultDictionary.TryGetValue("error", out value)) Error = value as string;
            Cancelled = ResultDictionary.TryGetValue("cancelled", out value) && value is bool && (bool)value;
        }

        public string Error { get; private set; }

        public IDictionary<string, object> ResultDictionary { get; private set; }

        public string RawResult { get; private set; }

        public bool Cancelled { get; private set; }
    }

    internal class LoginResult : ResultBase, ILoginResult {
        internal LoginResult(ResultContainer resultContainer) : base(resultContainer) {
            AccessToken = AccessToken.CurrentAccessToken;
        }

        public AccessToken AccessToken { get; private set; }
    }

    internal class ShareResult : ResultBase, IShareResult {
        internal ShareResult(ResultContainer resultContainer) : base(resultContainer) {
            object value;
            if (ResultDictionary.TryGetValue("id", out value)) PostId = value as string;
        }

        public string PostId { get; private set; }
    }
}
