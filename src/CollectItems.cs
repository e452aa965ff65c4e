/*
 * Collectible kinds: None is 0, then Item1 to Item6 are 1 to 6.
 */
using UnityEngine;

public enum CollectItems
{
    None,
    Item1,
    Item2,
    Item3,
    Item4,
    Item5,
    Item6
}
