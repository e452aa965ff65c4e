/// <summary>
/// Rect kinds: none, shop or donation; none is the default value.
/// </summary>
public enum RectType
{
    none,
    shop,
    donation
}
