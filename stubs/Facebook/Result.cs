// Stand-in for the Facebook SDK's answers to app-link and access-token calls.
namespace Facebook.Unity
{
    /// <summary>The answers a device with nobody signed in and no app link gives.</summary>
    internal class Result : IAppLinkResult, IAccessTokenRefreshResult
    {
        Result(string error, string rawResult)
        {
            Error = error;
            RawResult = rawResult;
        }

        public string Error { get; }
        public string RawResult { get; }

        public static Result NotSignedIn()
        {
            return new Result("No user is signed in", null);
        }

        public static Result NoAppLink()
        {
            return new Result(null, "No app link");
        }
    }
}
