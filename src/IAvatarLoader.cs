/// <summary>
/// Single-method contract for showing a picture.
/// </summary>
public interface IAvatarLoader
{
    void ShowPicture();
}
