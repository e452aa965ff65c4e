/*
 * Shows the mermaid's mood by switching between a happy and a sad GameObject, while angry and
 * shock only run the base Character behaviour.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MermaidCharacter : Character
{
    public GameObject happyMermaid;
    public GameObject sadMermaid;

    public static float happyAnimationDelay = 0.5f;
    public static float shockAnimationDelay = 0.5f;



    public override void OnEnable()
    {
        base.OnEnable();

        // Allows the pose switches below again each time the object is enabled.
        canPlayAnimation = true;
    }

    public override void PlayAngry()
    {
        base.PlayAngry();
    }

    public override void PlayHappy()
    {
        base.PlayHappy();
        // Skipped while the animation lock is held or after the game has ended. Each switch shows
        // one pose and hides the other.
        if (canPlayAnimation && !gameEnded)
        {
            happyMermaid.SetActive(true);
            sadMermaid.SetActive(false);
        }
    }

    public override void PlayShock()
    {
        base.PlayShock();
    }

    IEnumerator returnToBaseAnimation(float delay)
    {
        yield return new WaitForSeconds(delay);
        canPlayAnimation = true;

        PlayAngry();
    }

    public override void PlaySad()
    {
        base.PlaySad();
        if (canPlayAnimation && !gameEnded)
        {
            sadMermaid.SetActive(true);
            happyMermaid.SetActive(false);
        }
    }
}
