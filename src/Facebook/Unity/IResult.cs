namespace Facebook.Unity
{
    using System.Collections.Generic;

    /// <summary>
    /// Base class for all the results.
    /// </summary>
    public interface IResult
    {
        /// <summary>
        /// Gets the error, null if none.
        /// </summary>
        string Error { get; }

        /// <summary>
        /// Gets the dictionary of results.
        /// </summary>
        IDictionary<string, object> ResultDictionary { get; }

        /// <summary>
        /// Gets the raw result, empty string if null.
        /// </summary>
        string RawResult { get; }

        /// <summary>
        /// If the result was cancelled.
        /// </summary>
        bool Cancelled { get; }
    }
}
