public static partial class Scenes
{
    static void GamePlay1() { }
}
