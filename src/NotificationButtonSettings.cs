using System;

/// <summary>
/// Per-button text, type number and click action, copied by value as a struct.
/// </summary>
public struct NotificationButtonSettings
{
    public string buttonText;
    public int buttonType;
    public Action onClick;
}
