/*
 * Plays background music from a prefab loaded from Resources. The prefab is created on the first
 * access of instance and kept across scene loads. Start, stop and mute each play an Animator
 * state. SetVolumeLevel scales the AudioSource volume relative to the volume captured in Awake.
 */
using UnityEngine;

public class BackgroundMusic : MonoBehaviour {
    private static BackgroundMusic _instance;

    private Animator anim;
    private AudioSource audioSource;

    public float startVolumeLevel;

    public static BackgroundMusic instance {
        get {
            if (!_instance) {
                Transform OBJ = Instantiate<Transform>(Resources.Load<Transform>("Sounds/BackgroundMusic"),
                    Vector3.zero, Quaternion.identity);

                _instance = OBJ.GetComponent<BackgroundMusic>();

                DontDestroyOnLoad(_instance.gameObject);
            }

            return _instance;
        }

    }

    private void Awake()
    {
        anim = GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();

        startVolumeLevel = audioSource.volume;
    }


    public void StartPlay() 
    {
        anim.Play("start");
    }

    public void StopPlay()
    {
        anim.Play("stop");
    }

    public void Mute()
    {
        anim.Play("idle");
    }

    public void ToggleSound()
    {

    }

    public void SetVolumeLevel(float percent)
    {
        // percent is a fraction of the captured volume: a start volume of 0.8 and percent 0.5 give
        // 0.4.
        audioSource.volume = startVolumeLevel * percent;
    }
}
