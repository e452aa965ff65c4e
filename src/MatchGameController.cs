/*
 * Tracks the player's lives for the match game and regenerates one every lifeGivePeriod, counted
 * from the time stored under lastLifeGet. Every assignment to lives clamps and saves the value.
 * Once the scene's controller exists, it also grants lives for whole elapsed periods and, while
 * lives are below maxLives, runs a countdown coroutine that ticks once per second. When a period
 * ends, the countdown assigns lives to itself, which re-enters the same grant logic. StartGame
 * does not spend a life: it loads the game scene when at least one remains, or offers an ad
 * otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MatchGameController : MonoBehaviour
{
    public static MatchGameController instance;
    /// <summary>
    /// Saved under matchLevelID; StartGame wraps it back to 1 at 100 or above.
    /// </summary>
    public static int currentLevelID = 1;
    public static int maxLives = 5;
    private static int _lives;
    public static System.DateTime lastLivesGet;
    public static System.TimeSpan lifeGivePeriod = new System.TimeSpan(0, 30, 0);

    // Timer to update lefttime label
    public Coroutine leftTimeCoroutine;

    public static int lives
    {
        get
        {
            return _lives;
        }
        set
        {
            // Clamped to the range 0 to maxLives: 7 becomes 5 and -1 becomes 0.
            _lives = Mathf.Clamp(value, 0, maxLives);
            PlayerPrefs.SetInt("lives", _lives);
            PlayerPrefs.Save();

            // Without a live controller only the value is stored; regeneration waits until
            // Initialize assigns lives again.
            if (instance)
            {
                if (_lives >= maxLives)
                {
                    instance.StopUpdateNextLiveTime();

                    AquariumCanvasEvents.instance.SetLivesText(_lives.ToString());
                    AquariumCanvasEvents.instance.SetLeftTimeText(string.Empty);
                }
                else
                {
                    Debug.Log("27. Lives - " + _lives);

                    // A missing key defaults to the current time, which gives zero elapsed time
                    // and no bonus.
                    string loadedLastLifeGetTime = PlayerPrefs.GetString("lastLifeGet", System.DateTime.Now.ToString());
                    lastLivesGet = System.DateTime.Parse(loadedLastLifeGetTime);


                    System.DateTime nowTime = System.DateTime.Now;
                    System.TimeSpan timePassedSinceLastLifeGet = (nowTime - lastLivesGet);
                    // Counts whole periods only, by integer division. Example: with 3 lives and 65
                    // minutes elapsed, 3900 / 1800 = 2, so lives become 5. With 40 minutes
                    // elapsed, 2400 / 1800 = 1, giving 4 lives.
                    int times = (int)(timePassedSinceLastLifeGet.TotalSeconds) / (int)lifeGivePeriod.TotalSeconds;


                    Debug.Log("Now (" + nowTime + ") - (" + lastLivesGet + ") = " + timePassedSinceLastLifeGet);
                    Debug.Log(timePassedSinceLastLifeGet.TotalSeconds + " Give lifes  -  +" + times);

                    // SetLifes writes the field without re-entering this setter.
                    SetLifes(Mathf.Clamp(_lives + times, 0, maxLives));
                    AquariumCanvasEvents.instance.SetLivesText(_lives.ToString());

                    // Moves the stamp forward by the periods used and keeps the remainder. In the
                    // 40-minute case it advances 30 minutes, so 10 minutes already count toward
                    // the next life and the countdown starts at 20:00.
                    lastLivesGet += new System.TimeSpan(lifeGivePeriod.Ticks * times);
                    PlayerPrefs.SetString("lastLifeGet", lastLivesGet.ToString());

                    if (_lives < maxLives)
                    {
                        instance.StartUpdateNextLiveTime();

                        Debug.Log(lastLivesGet.ToString());
                    }

                }
            }
        }
    }

    static void SetLifes(int lifes)
    {
        _lives = lifes;
        PlayerPrefs.SetInt("lives", _lives);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Reads the stored count, defaulting to maxLives, and assigns through the setter so clamping
    /// and regeneration apply. A negative amount spends lives.
    /// </summary>
    static public void AddLifes(int amount)
    {
        int currentLives = PlayerPrefs.GetInt("lives", MatchGameController.maxLives);
        currentLives = currentLives + amount;
        lives = currentLives;
    }

    void Awake()
    {
        instance = this;
    }

	void Start ()
    {
        Initialize();
    }

    void Initialize()
    {
        // Runs in Start, after Awake has set instance, so the setter performs the regeneration
        // step and updates the lives text.
        lives = PlayerPrefs.GetInt("lives", MatchGameController.maxLives);

        currentLevelID = PlayerPrefs.GetInt("matchLevelID", 1);
        AquariumCanvasEvents.instance.SetMatchLevelText(currentLevelID);
    }

    void StartUpdateNextLiveTime()
    {
        // Stopping any running timer first keeps only one countdown alive.
        if (leftTimeCoroutine != null)
        {
            Debug.Log("Coroutine already launched!");
            StopCoroutine(leftTimeCoroutine);
        }

        leftTimeCoroutine = StartCoroutine(updateNextLiveTime());
    }

    void StopUpdateNextLiveTime()
    {
        if (leftTimeCoroutine != null)
        {
            StopCoroutine(leftTimeCoroutine);
        }
    }


    IEnumerator updateNextLiveTime()
    {
        // Loops until a full period has passed since lastLivesGet and refreshes the labels once
        // per real-time second, so the countdown ignores timeScale.
        while (System.DateTime.Now <= (lastLivesGet + lifeGivePeriod))
        {
            System.TimeSpan leftTime = lastLivesGet + lifeGivePeriod - System.DateTime.Now;

            // Keeps only hours, minutes and seconds, so the label reads like 00:19:59 without
            // fractions of a second.
            leftTime = new System.TimeSpan(leftTime.Hours, leftTime.Minutes, leftTime.Seconds);

            AquariumCanvasEvents.instance.SetLivesText(_lives.ToString());
            AquariumCanvasEvents.instance.SetLeftTimeText(leftTime.ToString());

            yield return new WaitForSecondsRealtime(1.0f);
        }

        AquariumCanvasEvents.instance.SetLeftTimeText(string.Empty);

        Debug.Log("ADD LIFE IN TIMER");
        // Reassigning the current value reruns the setter, which grants the life, advances the
        // stamp and restarts this timer if lives are still below maxLives.
        lives = _lives;
    }

    public void StartGame()
    {
        AquariumCanvas.instance.FinishTutorial();

        if (lives > 0)
        {
            if (currentLevelID >= 100)
            {
                currentLevelID = 1;
            }

            BackgroundMusic.instance.StopPlay();

            Game.currentLevel = currentLevelID;

            PlayerPrefs.SetInt("matchLevelID", currentLevelID);
            PlayerPrefs.Save();

            SceneManager.LoadSceneAsync("game");
            AdsManager.instance.HideBanner();
        }
        else
        {
            // With no lives, the Watch button closes the prompt and hands off to the hearts button
            // handler instead of loading the level.
            UINotificationManager.instance.Create(NotificationType.two_buttons, "You don't have enough lives, but you can get one by watching an ad!", new NotificationButtonSettings[]
                                                  {
                new NotificationButtonSettings()
                {
                    buttonText = "Cancel", buttonType = NotificationButtonType.Default, onClick = () =>
                    {
                        UINotificationManager.instance.HideNotification();
                    }
                },
                new NotificationButtonSettings()
                {
                    buttonText = "Watch", buttonType = NotificationButtonType.Highlighted, onClick = () =>
                    {
                        UINotificationManager.instance.HideNotification();
                        AquariumCanvasEvents.instance.HeartsButton();
                    }
                }
            });

        }
    }

}
