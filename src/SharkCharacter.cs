/*
 * Switches the shark between happy, shocked and angry GameObjects by activating one and hiding the
 * other two, and angry is the pose it returns to. A shock holds its pose for shockAnimationDelay
 * seconds while further Play calls are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SharkCharacter : Character
{
    public GameObject sharkHappy;
    public GameObject sharkShocked;
    public GameObject sharkAngry;

    public static float happyAnimationDelay = 0.5f;
    public static float shockAnimationDelay = 0.5f;

    public override void OnEnable()
    {
        base.OnEnable();

        // Clears a lock left behind when deactivating the object stopped a pending shock
        // coroutine.
        canPlayAnimation = true;
    }

    public override void PlayAngry()
    {
        base.PlayAngry();
        if (canPlayAnimation && !gameEnded)
        {
            sharkHappy.SetActive(false);
            sharkShocked.SetActive(false);
            sharkAngry.SetActive(true);
        }
    }

    public override void PlayHappy()
    {
        base.PlayHappy();
        if (canPlayAnimation && !gameEnded)
        {
            sharkHappy.SetActive(true);
            sharkAngry.SetActive(false);
            sharkShocked.SetActive(false);
        }
    }

    public override void PlayShock()
    {
        base.PlayShock();
        if (canPlayAnimation && !gameEnded)
        {
            // Locks out other poses until returnToBaseAnimation finishes.
            canPlayAnimation = false;

            sharkHappy.SetActive(false);
            sharkAngry.SetActive(false);
            sharkShocked.SetActive(true);

            StartCoroutine(returnToBaseAnimation(shockAnimationDelay));
        }
    }

    IEnumerator returnToBaseAnimation(float delay)
    {
        yield return new WaitForSeconds(delay);
        canPlayAnimation = true;

        // Once gameEnded is set, this call changes nothing, so the shocked pose stays visible.
        PlayAngry();
    }

    public override void PlaySad()
    {
        base.PlaySad();
    }
}
