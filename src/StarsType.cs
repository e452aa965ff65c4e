/// <summary>
/// Star display modes: separated or solid; Separated is the default.
/// </summary>
public enum StarsType
{
    Separated,
    Solid
}
