/// <summary>
/// Layouts by button count; the default value is two_buttons, not no_buttons.
/// </summary>
public enum NotificationType
{
    two_buttons,
    three_buttons,
    no_buttons,
    one_button
}
