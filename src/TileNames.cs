/// <summary>
/// Values are explicit and out of declaration order: Cay is 2, Gach 3.
/// </summary>
public enum TileNames
{
    Nen = 0,
    Da = 1,
    Gach = 3,
    Cay = 2
}
