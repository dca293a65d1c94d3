namespace Facebook.Unity
{
    /// <summary>
    /// Result containing the results of a login call.
    /// </summary>
    public interface ILoginResult : IResult
    {
        /// <summary>
        /// Gets the access token.
        /// </summary>
        AccessToken AccessToken { get; }
    }
}
