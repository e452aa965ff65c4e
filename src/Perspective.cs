/// <summary>
/// Depth grows with height, so what stands lower is drawn in front.
/// </summary>
[System.Serializable]
public class Perspective
{
    public float zAtZeroHeight;
    public float zPerUnitHeight = 1f;

    public float GetZFromY(float y)
    {
        return zAtZeroHeight + y * zPerUnitHeight;
    }
}
