/// <summary>
/// Values follow declaration order from zero; inserting renumbers later members.
/// </summary>
public enum PowerTypes
{
    BombSize,
    Speed,
    Time,
    NumBom
}
