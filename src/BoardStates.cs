/// <summary>
/// Board states with fixed values 0 to 5; Playing is 3 and None is 4.
/// </summary>
public enum  BoardStates
{
    Pause = 0,
    Complete = 1,
    Gameover = 2,
    Playing = 3,
    None = 4,
    Shop = 5 
}
