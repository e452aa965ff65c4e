/*
 * Value type pairing a 16-bit item uid with a 2D position.
 */
using UnityEngine;

public struct ItemData
{
    public ushort itemUID;
    public Vector2 position;
}
