/// <summary>
/// Game-wide enums for separating direction, square types, level limit, game state, targets,
/// boosts, ingredients, combine shapes, fish separation, tabs and translation.
/// </summary>
public enum FindSeparating
{
    NONE,
    HORIZONTAL,
    VERTICAL
}

public enum SquareTypes
{
    NONE,
    EMPTY,
    BLOCK,
    WIREBLOCK,
    SOLIDBLOCK,
    DOUBLEBLOCK,
    UNDESTROYABLE,
    THRIVING
}

public enum LIMIT
{
    MOVES,
    TIME
}

/// <summary>
/// Values count from Map at 0 in declaration order, so inserting a member renumbers any state
/// stored as an integer.
/// </summary>
public enum GameState
{
    Map,
    PrepareGame,
    Playing,
    Highscore,
    GameOver,
    Pause,
    PreWinAnimations,
    Win,
    WaitForPopup,
    WaitAfterClose,
    BlockedGame,
    Tutorial,
    PreTutorial,
    WaitForPotion,
    PreFailed,
    RegenLevel
}

public enum Target
{
    SCORE,
    COLLECT,
    INGREDIENT,
    BLOCKS
}

/// <summary>
/// None is declared last, so its value is 8 and default(BoostType) is ExtraMoves, not None.
/// </summary>
public enum BoostType
{
    ExtraMoves,
    Packages,
    Stripes,
    ExtraTime,
    Bomb,
    Colorful_bomb,
    Hand,
    Random_color,
    None
}

public enum Ingredients
{
    None,
    Ingredient1,
    Ingredient2
}

public enum CombineType
{
    LShape,
    VShape
}

public enum FishSeparation
{
    random,
    linear
}

public enum TabType
{
    fish,
    artefacts,
    plants,
    aquariums
}

public enum TranslationType
{
    Teleportation,
    Walk
}
