namespace Facebook.Unity
{
    using System;

    /// <summary>
    /// Http method being used on a graph request.
    /// </summary>
    public enum HttpMethod
    {
        GET,
        POST,
        DELETE,
    }

    /// <summary>
    /// Type of action attached to a request.
    /// </summary>
    public enum OGActionType
    {
        /// <summary>
        /// Action attached to a game request.
        /// </summary>
        SEND,
        ASKFOR,
        TURN,
    }

    /// <summary>
    /// Mode used to show the share dialog.
    /// </summary>
    public enum ShareDialogMode
    {
        /// <summary>
        /// AUTOMATIC leaves the choice of dialog to the SDK; the other modes force one.
        /// </summary>
        AUTOMATIC,
        NATIVE,
        WEB,
        FEED,
    }
}
