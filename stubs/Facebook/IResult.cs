// Stand-in for the Facebook.Unity callback result interfaces (IResult, IAppLinkResult, IAccessTokenRefreshResult).
namespace Facebook.Unity
{
    /// <summary>What an SDK call answered: an error, or its raw text.</summary>
    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
    }

    public interface IAppLinkResult : IResult
    {
    }

    public interface IAccessTokenRefreshResult : IResult
    {
    }
}
