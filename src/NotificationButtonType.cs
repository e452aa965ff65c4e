/// <summary>
/// Values of NotificationButtonSettings.buttonType: 0 gets the blue sprite, anything else the red.
/// </summary>
public static class NotificationButtonType
{
    public const int blue = 0;
    public const int Default = 0;
    public const int positive = 0;
    public const int red = 1;
    public const int Highlighted = 1;
}
