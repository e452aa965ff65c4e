/*
 * Shows one modal notification at a time using a fixed set of prebuilt buttons. Create picks the
 * holder for the requested layout, stores each button's onClick delegate in actions, and wires
 * each UI button to a fixed RunFirst, RunSecond or RunThird method that calls the stored delegate
 * by index. HideNotification only plays the Close animation; the window stays active until
 * CloseNotification deactivates it. Each Create replaces the actions list, so the buttons always
 * run the latest notification's delegates.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UINotificationManager : MonoBehaviour
{
	public static UINotificationManager instance;
	public Transform _notificationprefab;
	public Transform _buttonPrefab;
	public GameObject notification;
	public Text notificationText;
	public Transform secondTypeButtonsHolder;
	public Transform thirdTypeButtonsHolder;
	public Transform oneTypeButtonHolder;
	public Button[] secondTypeButtons;
	public Button[] thirdTypeButtons;
	public Button[] oneTypeButtons;
	public Button[] currentButtons;
	public Sprite blueButtonSprite;
	public Sprite redButtonSprite;
	public List<System.Action> actions;
	public Animator notificationAnimator;
	private void Awake()
	{
		instance = this;
	}
	/// <summary>
	/// buttons must hold at least as many settings as the chosen layout has buttons, and any extra
	/// settings are ignored; no_buttons uses an empty array, so the wiring loop runs zero times.
	/// </summary>
	public void Create(NotificationType type, string _notificationText, params NotificationButtonSettings[] buttons)
	{
		notification.SetActive(true);
		notificationAnimator.Play("Open");
		notificationText.text = _notificationText;
		actions = new List<System.Action>();
		switch (type)
		{
		case NotificationType.two_buttons:
			thirdTypeButtonsHolder.gameObject.SetActive(false);
			oneTypeButtonHolder.gameObject.SetActive(false);
			secondTypeButtonsHolder.gameObject.SetActive(true);
			currentButtons = secondTypeButtons;
			break;
		case NotificationType.three_buttons:
			thirdTypeButtonsHolder.gameObject.SetActive(true);
			secondTypeButtonsHolder.gameObject.SetActive(false);
			oneTypeButtonHolder.gameObject.SetActive(false);
			currentButtons = thirdTypeButtons;
			break;
		case NotificationType.no_buttons:
			currentButtons = new Button[0];
			thirdTypeButtonsHolder.gameObject.SetActive(false);
			secondTypeButtonsHolder.gameObject.SetActive(false);
			oneTypeButtonHolder.gameObject.SetActive(false);
			break;
		case NotificationType.one_button:
			oneTypeButtonHolder.gameObject.SetActive(true);
			secondTypeButtonsHolder.gameObject.SetActive(false);
			thirdTypeButtonsHolder.gameObject.SetActive(false);
			currentButtons = oneTypeButtons;
			break;
		}
		for (int i = 0; i < currentButtons.Length; i++)
		{
			actions.Add(buttons[i].onClick);
			// A blue buttonType gets the blue sprite, anything else gets red.
			currentButtons[i].GetComponent<Image>().sprite = ((buttons[i].buttonType != NotificationButtonType.blue) ? redButtonSprite : blueButtonSprite);
			// Listeners are cleared first because every notification reuses the same Button
			// objects.
			currentButtons[i].onClick.RemoveAllListeners();
			// Only indices 0 to 2 get a listener, matching the three Run methods.
			switch (i)
			{
			case 0:
				currentButtons[i].onClick.AddListener(RunFirstAction);
				break;
			case 1:
				currentButtons[i].onClick.AddListener(RunSecondAction);
				break;
			case 2:
				currentButtons[i].onClick.AddListener(RunThirdAction);
				break;
			}
			currentButtons[i].GetComponentInChildren<Text>().text = buttons[i].buttonText;
		}
	}
	public void CloseNotification()
	{
		notification.SetActive(false);
	}
	public void RunThirdAction()
	{
		actions[2]();
	}
	public void RunSecondAction()
	{
		actions[1]();
	}
	public void RunFirstAction()
	{
		actions[0]();
	}
	public void HideNotification()
	{
		notificationAnimator.Play("Close");
	}
	/// <summary>
	/// Pairs a settings object with a Button; the constructor stores only the settings.
	/// </summary>
	public class NotificationButton
	{
		public NotificationButtonSettings settings;
		public Button button;
		public NotificationButton(NotificationButtonSettings _settings)
		{
			settings = _settings;
		}
	}
}
