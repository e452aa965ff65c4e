using UnityEngine;

/// <summary>
/// Marks a fish or decoration that can be selected, with the shop uid it was bought as.
/// </summary>
public class DragableItem : MonoBehaviour
{
    public ushort shopUID;
}
