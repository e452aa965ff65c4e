using UnityEngine;

/// <summary>
/// Base of the characters: each shows the pose asked for while canPlayAnimation holds and the
/// game has not ended.
/// </summary>
public class Character : MonoBehaviour
{
    public bool canPlayAnimation = true;
    public bool gameEnded;

    public virtual void OnEnable()
    {
    }

    public virtual void PlayHappy()
    {
    }

    public virtual void PlayAngry()
    {
    }

    public virtual void PlayShock()
    {
    }

    public virtual void PlaySad()
    {
    }
}
