namespace Facebook.Unity
{
    /// <summary>
    /// Result carrying the id of the callback it answers.
    /// </summary>
    internal interface IInternalResult : IResult
    {
        /// <summary>
        /// Gets the callback ID.
        /// </summary>
        string CallbackId { get; }
    }
}
