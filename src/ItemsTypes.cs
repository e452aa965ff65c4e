/// <summary>
/// Piece kinds: none, vertical or horizontal striped, package, bomb and ingredient.
/// </summary>
public enum ItemsTypes
{
    NONE,
    VERTICAL_STRIPPED,
    HORIZONTAL_STRIPPED,
    PACKAGE,
    BOMB,
    INGREDIENT
}
