/*
 * Picks which of three stingary pose objects is visible in response to Character mood calls; sad
 * only runs the base behaviour. PlayShock shows the shocked pose for shockAnimationDelay seconds,
 * blocks other poses during that time, then falls back to angry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StingaryCharacter : Character
{
    public GameObject stingaryHappy;
    public GameObject stingaryShocked;
    public GameObject stingaryAngry;

    public static float happyAnimationDelay = 0.5f;
    public static float shockAnimationDelay = 0.5f;

    public override void OnEnable()
    {
        base.OnEnable();

        // Resets the shared lock on every enable, because a deactivated object's pending return
        // coroutine never finishes.
        canPlayAnimation = true;
    }

    public override void PlayAngry()
    {
        base.PlayAngry();
        if (canPlayAnimation && !gameEnded)
        {
            stingaryHappy.SetActive(false);
            stingaryShocked.SetActive(false);
            stingaryAngry.SetActive(true);
        }
    }

    public override void PlayHappy()
    {
        base.PlayHappy();
        if (canPlayAnimation && !gameEnded)
        {
            stingaryHappy.SetActive(true);
            stingaryAngry.SetActive(false);
            stingaryShocked.SetActive(false);
        }
    }

    public override void PlayShock()
    {
        base.PlayShock();
        // A second shock during the delay is ignored, so only one return coroutine runs at a time.
        if (canPlayAnimation && !gameEnded)
        {
            canPlayAnimation = false;

            stingaryHappy.SetActive(false);
            stingaryAngry.SetActive(false);
            stingaryShocked.SetActive(true);

            StartCoroutine(returnToBaseAnimation(shockAnimationDelay));
        }
    }

    IEnumerator returnToBaseAnimation(float delay)
    {
        // Example: with the default 0.5 s delay and timeScale 1, angry reappears half a second
        // after the shock.
        yield return new WaitForSeconds(delay);
        canPlayAnimation = true;

        PlayAngry();
    }

    public override void PlaySad()
    {
        base.PlaySad();
    }
}
