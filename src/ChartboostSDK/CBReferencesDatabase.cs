/*
 * Enumerations for status bar behavior, click error kinds and level types.
 */
namespace ChartboostSDK
{
    public enum CBStatusBarBehavior
    {
        Ignore,
        RespectButtons,
        Respect
    }

    public enum CBClickError
    {
        UriInvalid,
        UriUnrecognized,
        AgeGateFailure,
        Internal
    }

    public enum CBLevelType
    {
        /// <summary>
        /// Level types start at 1, so default(CBLevelType), which is 0, matches no member.
        /// </summary>
        HIGHEST_LEVEL_REACHED= 1,
        CURRENT_AREA= 2,
        CHARACTER_LEVEL= 3,
        OTHER_SEQUENTIAL= 4,
        OTHER_NONSEQUENTIAL= 5
    }

}
