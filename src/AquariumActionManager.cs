/*
 * Schedules two recurring aquarium chores, feeding every 12 hours and sponge cleaning every 2
 * days, by keeping each one's last completion time in PlayerPrefs and comparing it with the
 * current time when Start runs. A due feed shows the feed button, and Feed plays a timed animation
 * that puts a heart on each fish before EndFeed pays 100 coins and saves the time. A due sponge
 * hides the controls, blocks dragging and makes the sponge follow the pointer until the erase
 * progress reaches 0.4, when EndSponge restores the controls and saves the time.
 */
using UnityEngine;
using System.Collections;
using System;
public class AquariumActionManager : MonoBehaviour
{
    /// <summary>
    /// Arguments are days, hours, minutes and seconds, so this is 12 hours.
    /// </summary>
    TimeSpan feedRate = new TimeSpan(0, 12, 0, 0);
    /// <summary>
    /// Two days.
    /// </summary>
    TimeSpan spongeRate = new TimeSpan(2, 0, 0, 0);

    public static AquariumActionManager instance;
    public GameObject feedingAnimation;
    public float feedAnimationDuration;
    public DateTime lastFeedTime;
    public DateTime lastSpongeTime;

    public Animator spongeAnimator;
    public EraseProgress eraseProgress;
    public GameObject scratchGroup;
    public Transform sponge;
    /// <summary>
    /// While true, Update moves the sponge to the pointer each frame.
    /// </summary>
    bool cleaningWithSponge;

    public Transform _heart;
    void Awake(){
        instance = this;
    }

    void OnEnable(){
        // Pairing this with the removal in OnDisable means a disabled manager stops ending the
        // sponge.
        eraseProgress.OnProgress += CheckSpongeProgress;
    }

    void OnDisable(){
        eraseProgress.OnProgress -= CheckSpongeProgress;
    }

    // Use this for initialization
    void Start () {
        Initialize();
	}
    
    // Update is called once per frame
    void Update () {
	    if (cleaningWithSponge)
        {
            Vector2 pos =DragManager.instance.GetMousePosition();
            // The sponge keeps its own z, so only its x and y follow the pointer.
            sponge.position = new Vector3(pos.x, pos.y, sponge.position.z);
        }
	}

    void Initialize()
    {
        InitializeFeed();
        InitializeSponge();
    }

    void InitializeSponge()
    {
        string savedTime = PlayerPrefs.GetString("lastSponge", string.Empty);
        if (savedTime == string.Empty)
        {
            // On first run the time is backdated so the sponge becomes due ten minutes from now:
            // now minus 2 days plus 10 minutes, plus the 2-day rate, equals now plus 10 minutes.
            lastSpongeTime = DateTime.Now-spongeRate+new TimeSpan(0,10,0);
            PlayerPrefs.SetString("lastSponge", lastSpongeTime.ToString());
            PlayerPrefs.Save();
        } else
        {
            lastSpongeTime = DateTime.Parse(savedTime);
            // Example: saved Monday 10:00 makes the sponge due from Wednesday 10:00.
            if (DateTime.Now >= lastSpongeTime + spongeRate)
            {
                ActivateSponge();
                Debug.Log(savedTime);
            }
        }
    }

    void InitializeFeed()
    {
        string savedTime = PlayerPrefs.GetString("lastFeed", string.Empty);
        if (savedTime == string.Empty)
        {
            // On first run, feeding counts as done now, yet the button is still shown at once.
            lastFeedTime = DateTime.Now;
            PlayerPrefs.SetString("lastFeed", lastFeedTime.ToString());
            PlayerPrefs.Save();
            ActivateFeed();
        }
        else
        {
            lastFeedTime = DateTime.Parse(savedTime);
            if (DateTime.Now >= lastFeedTime + feedRate)
            {
                ActivateFeed();
            }
        }
    }

    #region Sponge
    void ActivateSponge()
    {
        AquariumCanvas.instance.ShowControlls(false);
        DragManager.instance.dragIsAllowed = false;
        cleaningWithSponge = true;
        sponge.gameObject.SetActive(true);
        scratchGroup.SetActive(true);
    }

    void CheckSpongeProgress(float progress)
    {
        // Cleaning ends once 40 percent is erased.
        if (progress >= 0.4f)
        {
            EndSponge();
        }
    }
    #endregion

    #region Feed
    void ActivateFeed()
    {
        AquariumCanvas.instance.ShowFeedButton(true);
    }
    public void Feed()
    {
        // A tap while the feeding animation plays starts no second feed.
        if (!feedingAnimation.activeSelf)
        {
            StartCoroutine(feedAnimation());
        }
    }

    IEnumerator feedAnimation()
    {
        feedingAnimation.SetActive(true);
        var fishes = FishManager.instance.GetFishesTransforms();
        for (int i = 0; i < fishes.Length; i++)
        {
            // Each heart is parented to its fish so it moves with it, and its scale is then reset
            // to one.
            Transform h = Instantiate(_heart, fishes[i].position, Quaternion.identity);
            h.SetParent(fishes[i]);
            h.localScale=Vector3.one;
        }
        // The feed button stays visible during the animation and is hidden in EndFeed.
        yield return new WaitForSeconds(feedAnimationDuration);
        feedingAnimation.SetActive(false);
        EndFeed();
    }
    #endregion

    #region End Action
    void EndFeed()
    {
        AquariumCanvas.instance.ShowFeedButton(false);
        Economy.instance.money += 100;
        UINotificationManager.instance.Create(NotificationType.one_button, "You earned +100 coins for feeding fishes!",
            new NotificationButtonSettings[]
            {
                new NotificationButtonSettings
                {
                    buttonText="OK",
                    buttonType=NotificationButtonType.positive,
                    onClick=()=>{
                        UINotificationManager.instance.HideNotification();

                    }
                }
            }
            );
        // The time is saved when the animation ends, not at the tap.
        PlayerPrefs.SetString("lastFeed", DateTime.Now.ToString());
        PlayerPrefs.Save();
    }

    void EndSponge()
    {
        AquariumCanvas.instance.ShowControlls(true);
        spongeAnimator.Play("hide");
        cleaningWithSponge=false;
        sponge.gameObject.SetActive(false);
        scratchGroup.SetActive(false);
        // Dragging stays blocked for two seconds after the sponge is hidden.
        StartCoroutine(command(() =>
        {
            DragManager.instance.dragIsAllowed = true;
        },2f));

        PlayerPrefs.SetString("lastSponge", DateTime.Now.ToString());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Runs the action once after the delay, counted in scaled game time.
    /// </summary>
    IEnumerator command(Action action, float delay)
    {
        yield return new WaitForSeconds(delay);
        action();
    }
    #endregion

}
