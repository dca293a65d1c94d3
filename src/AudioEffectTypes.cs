/// <summary>
/// Lists five audio effect kinds, Win through Click.
/// </summary>
public enum AudioEffectTypes
{
    Win,
    SetBom,
    Burn,
    Gift,
    Click
}
