/*
 * Drives the aquarium scene's main UI. It registers itself as the static instance, starts economy,
 * music and ads in Start, and shows or hides the item dialog when DragManager fires its select
 * events. UI buttons mostly reach it through AquariumCanvasEvents, which forwards to these
 * internal methods. Opening or closing the shop and donation panels plays their animators and
 * raises the matching static events. A three-step tutorial moves a pointer between three cursor
 * objects, gated by tutorialLaunched and a PlayerPrefs flag read in Start.
 */
using System.Collections;
using ItemsHolderNamespace;
using UnityEngine;
using UnityEngine.UI;

public class AquariumCanvas : MonoBehaviour
{
	public static AquariumCanvas instance;
	public AquariumCanvasEvents canvasEvents;
	public RectType currentRect;
	public GameObject controllsGroup;
	public GameObject statsGroup;
	public GameObject itemDialog;
	public Animator settingsButtonAnim;
	public Animator donationRect;
	public Animator shopRect;
	public Text matchLevelText;
	public Text livesText;
	public Text leftTimeText;
	public Image musicButton;
	public Button feedButon;
	/// <summary>
	/// Starts true because Start begins music playback, so the first ToggleMusic call stops it.
	/// </summary>
	private bool musicToggled = true;
	private bool settingsToggled;
	public GameObject curosor1;
	public GameObject curosor2;
	public GameObject curosor3;
	private bool tutorialCompleted;
	/// <summary>
	/// Stays -1 until a tutorial step runs; TutorialOne, TutorialTwo and TutorialThree set it to 0,
	/// 1 and 2.
	/// </summary>
	public int currentTutorialState = -1;
	private bool tutorialLaunched = true;
	private void Awake()
	{
		// Set in Awake so other objects' Start methods can already reach the canvas through
		// instance.
		instance = this;
		AudioListener.volume = 1f;
	}
	private void OnEnable()
	{
		// Paired with the removal in OnDisable, so a disabled canvas gets no select callbacks and
		// re-enabling does not add the handlers twice.
		DragManager.OnSelect += ShowItemDialog;
		DragManager.OnUnselect += HideItemDialog;
	}
	private void OnDisable()
	{
		DragManager.OnSelect -= ShowItemDialog;
		DragManager.OnUnselect -= HideItemDialog;
	}
	private void Start()
	{
		// Economy and ads are initialised here before the banner is requested three seconds later
		// through the delay coroutine.
		Economy.instance.Initialize();
		BackgroundMusic.instance.StartPlay();
		AdsManager.instance.Intitalize();
		StartCoroutine(command(delegate
		{
			AdsManager.instance.ShowBanner();
		}, 3f));
		IntitializeTutorial();
	}
	/// <summary>
	/// Runs action once after delay seconds of scaled game time.
	/// </summary>
	private IEnumerator command(System.Action action, float delay)
	{
		yield return new WaitForSeconds(delay);
		action();
	}
	internal void ShowItemDialog()
	{
		itemDialog.SetActive(true);
	}
	internal void HideItemDialog()
	{
		itemDialog.SetActive(false);
	}
	internal void SetMatchLevelText(int level)
	{
		matchLevelText.text = level.ToString();
	}
	public void OpenURL(string url)
	{
		Application.OpenURL(url);
	}
	/// <summary>
	/// At or above maxLives only an info dialog appears; otherwise the player may watch a rewarded
	/// video, whose success callback adds one life and whose failure callback shows an error
	/// dialog.
	/// </summary>
	internal void HeartsButton()
	{
		if (MatchGameController.lives >= MatchGameController.maxLives)
		{
			UINotificationManager.instance.Create(NotificationType.one_button, "You have maximum (" + MatchGameController.maxLives + ") amount of lifes.", new NotificationButtonSettings
			{
				buttonText = "OK",
				buttonType = NotificationButtonType.blue,
				onClick = delegate
				{
					UINotificationManager.instance.HideNotification();
				}
			});
		}
		else
		{
			UINotificationManager.instance.Create(NotificationType.two_buttons, "Do you want to get +1 life for watching ad?", new NotificationButtonSettings
			{
				buttonText = "No",
				buttonType = NotificationButtonType.blue,
				onClick = delegate
				{
					UINotificationManager.instance.HideNotification();
				}
			}, new NotificationButtonSettings
			{
				buttonText = "Yes",
				buttonType = NotificationButtonType.red,
				onClick = delegate
				{
					UINotificationManager.instance.HideNotification();
					// The first delegate handles success and receives an int amount that is not
					// used here; the second delegate handles failure.
					AdsManager.instance.ShowRewardedVideoWithCallback(delegate(int amount)
					{
						MatchGameController.lives++;
						UINotificationManager.instance.Create(NotificationType.one_button, "You earned +1 life for watching ad!", new NotificationButtonSettings
						{
							buttonText = "OK",
							buttonType = NotificationButtonType.red,
							onClick = delegate
							{
								UINotificationManager.instance.HideNotification();
							}
						});
					}, delegate
					{
						UINotificationManager.instance.Create(NotificationType.one_button, "An error arised while watching ad. Try one more time.", new NotificationButtonSettings
						{
							buttonText = "OK",
							buttonType = NotificationButtonType.red,
							onClick = delegate
							{
								UINotificationManager.instance.HideNotification();
							}
						});
					}, 1);
				}
			});
		}
	}
	internal void SetLivesText(string text)
	{
		if (livesText == null)
		{
			return;
		}
		// An empty string hides the label entirely instead of showing blank text.
		if (text == string.Empty)
		{
			livesText.gameObject.SetActive(false);
		}
		else
		{
			livesText.gameObject.SetActive(true);
			livesText.text = text;
		}
	}
	internal void ToggleSettingsMenu()
	{
		// Consecutive calls alternate between the "Open" and "Close" animations.
		settingsToggled = !settingsToggled;
		if (settingsToggled)
		{
			settingsButtonAnim.Play("Open");
		}
		else
		{
			settingsButtonAnim.Play("Close");
		}
	}
	internal void OpenShopRect()
	{
		// Opens only when currentRect is none, and also moves the tutorial to its second step if
		// the tutorial is running.
		if (currentRect == RectType.none)
		{
			shopRect.gameObject.SetActive(true);
			shopRect.Play("show");
			AquariumCanvasEvents.OpenShopEvent();
			TutorialTwo();
		}
	}
	internal void OpenDonationRect()
	{
		if (currentRect == RectType.none)
		{
			donationRect.gameObject.SetActive(true);
			donationRect.Play("show");
			AquariumCanvasEvents.OpenDonationEvent();
		}
	}
	internal void CloseDonationRect()
	{
		// Closing does not check currentRect; it only plays "hide" and raises the close event.
		donationRect.Play("hide");
		AquariumCanvasEvents.CloseDonationEvent();
	}
	internal void CloseShopRect()
	{
		shopRect.Play("hide");
		AquariumCanvasEvents.CloseShopEvent();
	}
	internal void SetLeftTimeText(string text)
	{
		if (text == string.Empty)
		{
			leftTimeText.gameObject.SetActive(false);
		}
		else
		{
			leftTimeText.gameObject.SetActive(true);
			leftTimeText.text = text;
		}
	}
	internal void ToggleMusic()
	{
		musicToggled = !musicToggled;
		if (musicToggled)
		{
			musicButton.color = new Vector4(1f, 1f, 1f, 1f);
			BackgroundMusic.instance.StartPlay();
		}
		else
		{
			// The button stays visible when music is off but drops to half alpha as a muted
			// indicator.
			musicButton.color = new Vector4(1f, 1f, 1f, 0.5f);
			BackgroundMusic.instance.StopPlay();
		}
	}
	public void BuyProuctByID(int id)
	{
		IAPManager.instance.BuyProductByID(id);
	}
	public void ShowControlls(bool show)
	{
		controllsGroup.SetActive(show);
		statsGroup.SetActive(show);
	}
	public void ShowFeedButton(bool show)
	{
		feedButon.gameObject.SetActive(show);
	}
	public void IntitializeTutorial()
	{
		// A missing key defaults to 0, so the tutorial runs unless tutorial_aquarium is 1; when it
		// is 1, all cursors are hidden and later step calls do nothing.
		tutorialCompleted = PlayerPrefs.GetInt("tutorial_aquarium", 0) == 1;
		if (!tutorialCompleted)
		{
			tutorialLaunched = true;
			TutorialOne();
		}
		else
		{
			tutorialLaunched = false;
			TutorialCompleted();
		}
	}
	public void TutorialCompleted()
	{
		curosor1.SetActive(false);
		curosor2.SetActive(false);
		curosor3.SetActive(false);
	}
	public void TutorialOne()
	{
		// Each step shows exactly one of the three cursors and hides the other two, and does
		// nothing unless tutorialLaunched is true.
		if (tutorialLaunched)
		{
			curosor1.SetActive(true);
			curosor2.SetActive(false);
			curosor3.SetActive(false);
			currentTutorialState = 0;
		}
	}
	public void TutorialTwo()
	{
		if (tutorialLaunched)
		{
			curosor2.SetActive(true);
			curosor1.SetActive(false);
			curosor3.SetActive(false);
			currentTutorialState = 1;
		}
	}
	public void TutorialThree()
	{
		if (tutorialLaunched)
		{
			curosor3.SetActive(true);
			curosor2.SetActive(false);
			curosor1.SetActive(false);
			currentTutorialState = 2;
		}
	}
	public void FinishTutorial()
	{
		// Only saves completion; cursors and tutorialLaunched are left as they are, so the flag
		// takes effect at the next IntitializeTutorial.
		PlayerPrefs.SetInt("tutorial_aquarium", 1);
		PlayerPrefs.Save();
	}
}
