/// <summary>
/// Values follow declaration order: XuyenThau is 0, DongBang 1.
/// </summary>
public enum SingleUseTypes
{
    XuyenThau,
    DongBang
}
