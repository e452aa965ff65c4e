/// <summary>
/// The match-3 level to play, set before the "game" scene loads.
/// </summary>
public class Game
{
    public static int currentLevel;
}
