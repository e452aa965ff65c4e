/*
 * Shows the octopus's mood by activating one of three GameObjects, with angry as the resting pose.
 * A shock locks out other poses for shockAnimationDelay seconds, then a coroutine releases the
 * lock and returns to angry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OctopusCharacter : Character
{
    public GameObject octopusHappy;
    public GameObject octopusShocked;
    public GameObject octopusAngry;

    public static float happyAnimationDelay = 0.5f;
    public static float shockAnimationDelay = 0.5f;

    public override void OnEnable()
    {
        base.OnEnable();

        // Deactivating the GameObject stops its coroutines, so a lock set by PlayShock would
        // otherwise never be released.
        canPlayAnimation = true;
    }

    public override void PlayAngry()
    {
        base.PlayAngry();
        if (canPlayAnimation && !gameEnded)
        {
            octopusHappy.SetActive(false);
            octopusShocked.SetActive(false);
            octopusAngry.SetActive(true);
        }
    }

    public override void PlayHappy()
    {
        base.PlayHappy();
        if (canPlayAnimation && !gameEnded)
        {
            octopusHappy.SetActive(true);
            octopusAngry.SetActive(false);
            octopusShocked.SetActive(false);
        }
    }

    public override void PlayShock()
    {
        base.PlayShock();
        if (canPlayAnimation && !gameEnded)
        {
            // Set before the coroutine starts, so any Play call during the 0.5 s shock is ignored.
            canPlayAnimation = false;

            octopusHappy.SetActive(false);
            octopusAngry.SetActive(false);
            octopusShocked.SetActive(true);

            StartCoroutine(returnToBaseAnimation(shockAnimationDelay));    
        }
    }

    IEnumerator returnToBaseAnimation(float delay)
    {
        yield return new WaitForSeconds(delay);
        // WaitForSeconds uses scaled time. The lock is released before PlayAngry so that call is
        // not blocked itself.
        canPlayAnimation = true;

        PlayAngry();
    }

    public override void PlaySad()
    {
        base.PlaySad();
    }
}
