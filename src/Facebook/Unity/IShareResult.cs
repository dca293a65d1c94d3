namespace Facebook.Unity
{
    /// <summary>
    /// Result containing the results of a share call.
    /// </summary>
    public interface IShareResult : IResult
    {
        /// <summary>
        /// Gets the post ID.
        /// </summary>
        string PostId { get; }
    }
}
