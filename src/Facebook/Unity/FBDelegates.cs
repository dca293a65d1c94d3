namespace Facebook.Unity
{
    using System.Collections.Generic;

    /// <summary>
    /// Delegate used for initializing the SDK.
    /// </summary>
    public delegate void InitDelegate();

    /// <summary>
    /// Delegate used for facebook callbacks.
    /// </summary>
    /// <param name="result">Result Type.</param>
    /// <typeparam name="T">Any class implementing IResult.</typeparam>
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    /// <summary>
    /// Delegate used to notify if a hide unity event occurs.
    /// </summary>
    public delegate void HideUnityDelegate(bool isUnityShown);

    /// <summary>
    /// Result containing the results of an app link request.
    /// </summary>
    public interface IAppLinkResult : IResult
    {
        /// <summary>
        /// Gets the url for the incoming deep link.
        /// </summary>
        string Url { get; }

        /// <summary>
        /// Gets the target url the deep link is pointing at.
        /// </summary>
        string TargetUrl { get; }

        /// <summary>
        /// Gets the ref for the incoming deep link.
        /// </summary>
        string Ref { get; }

        /// <summary>
        ///  Gets the extras for the incoming deep link.
        /// </summary>
        IDictionary<string, object> Extras { get; }
    }

    /// <summary>
    /// Result containing the results of an app request.
    /// </summary>
    public interface IAppRequestResult : IResult
    {
        /// <summary>
        /// Gets the request ID.
        /// </summary>
        string RequestID { get; }

        /// <summary>
        /// Gets the list of people the request is sent to.
        /// </summary>
        IEnumerable<string> To { get; }
    }

    /// <summary>
    /// Result containing the results of a graph api request.
    /// </summary>
    public interface IGraphResult : IResult
    {
        /// <summary>
        ///  Gets a list of response; Mutually exclusive with ResultDictionary.
        /// </summary>
        IList<object> ResultList { get; }

        /// <summary>
        /// Gets the Texture2D result; Mutually exclusive with ResultDictionary.
        /// </summary>
        UnityEngine.Texture2D Texture { get; }
    }

    /// <summary>
    /// Result containing the results of a group create dialog call.
    /// </summary>
    public interface IGroupCreateResult : IResult
    {
        /// <summary>
        /// Gets the id for the group create.
        /// </summary>
        string GroupId { get; }
    }
}
