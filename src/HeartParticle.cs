/*
 * Removes this effect after its particle system's main duration. It resets its world rotation to
 * identity every Update and LateUpdate, keeping it upright while its parents rotate.
 */
using System.Collections;
using UnityEngine;

public class HeartParticle : MonoBehaviour
{
    public ParticleSystem particleSys;

    void Start()
    {
        StartCoroutine(waitDeath());
    }

    void Update()
    {
        transform.rotation = Quaternion.Euler(0, 0, 0);
    }

    private void LateUpdate()
    {
        transform.rotation = Quaternion.Euler(0, 0, 0);
    }

    IEnumerator waitDeath()
    {
        yield return new WaitForSeconds(particleSys.main.duration);
        Destroy(gameObject);
    }
}
