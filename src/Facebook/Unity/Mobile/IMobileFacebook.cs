namespace Facebook.Unity.Mobile
{
    using System;

    /// <summary>
    /// Class encapsulating actions common to Windows/Android/iOS.
    /// </summary>
    internal interface IMobileFacebook : IFacebook
    {
        /// <summary>
        /// Mode the share dialog opens in on mobile platforms.
        /// </summary>
        ShareDialogMode ShareDialogMode { get; set; }

        /// <summary>
        /// Invite friends to use an application.
        /// </summary>
        /// <param name="appLinkUrl">The Url for the app.</param>
        /// <param name="previewImageUrl">
        /// The image shown to users when the app is shown.
        /// </param>
        /// <param name="callback">The callback.</param>
        void AppInvite(
            Uri appLinkUrl,
            Uri previewImageUrl,
            FacebookDelegate<IAppInviteResult> callback);

        /// <summary>
        /// Fetches the deep link the app was installed through, delivered to the callback as an
        /// IAppLinkResult.
        /// </summary>
        void FetchDeferredAppLink(
            FacebookDelegate<IAppLinkResult> callback);
    }
}
