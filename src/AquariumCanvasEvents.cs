/*
 * Bridges UI buttons and AquariumCanvas. Its public instance methods forward to the assigned ac,
 * and its static Open and Close methods raise static shop and donation events that other code can
 * subscribe to. It also runs the sell-item confirmation, which pays the player and removes the
 * currently selected item.
 */
using ItemsHolderNamespace;
using UnityEngine;

public class AquariumCanvasEvents : MonoBehaviour
{
	public static AquariumCanvasEvents instance;
	public AquariumCanvas ac;
	public static System.Action OnOpenShop;
	public static System.Action OnOpenDonation;
	public static System.Action OnCloseShop;
	public static System.Action OnCloseDonation;
	private void Awake()
	{
		instance = this;
	}
	public static void OpenShopEvent()
	{
		// Each raiser checks for null first, so calling it with no subscribers does nothing.
		if (OnOpenShop != null)
		{
			OnOpenShop();
		}
	}
	public static void OpenDonationEvent()
	{
		if (OnOpenDonation != null)
		{
			OnOpenDonation();
		}
	}
	public static void CloseShopEvent()
	{
		if (OnCloseShop != null)
		{
			OnCloseShop();
		}
	}
	public static void CloseDonationEvent()
	{
		if (OnCloseDonation != null)
		{
			OnCloseDonation();
		}
	}
	public void SetMatchLevelText(int level)
	{
		ac.SetMatchLevelText(level);
	}
	public void SellItem()
	{
		// The offered price is half the item's price by integer division, for example 25 gives 12;
		// the same halved amount is added to money on confirm.
		UINotificationManager.instance.Create(NotificationType.two_buttons, "Do you want to sell this item for " + ItemsHolder.instance.existingItems[DragManager.instance.currentItem.shopUID].price / 2 + "$ ?", new NotificationButtonSettings
		{
			buttonType = NotificationButtonType.blue,
			buttonText = "OK",
			onClick = delegate
			{
				Economy.instance.money += ItemsHolder.instance.existingItems[DragManager.instance.currentItem.shopUID].price / 2;
				// Items whose shopUID is below 12 are also removed from FishManager before the
				// generic item removal.
				if (DragManager.instance.currentItem.shopUID < 12)
				{
					FishManager.instance.RemoveFish(DragManager.instance.currentItem.transform);
				}
				DragManager.instance.RemoveItem(DragManager.instance.currentItem.gameObject);
				// Clears the selection after removal so DragManager no longer refers to the
				// removed item.
				DragManager.instance.SelectTransform(null);
				UINotificationManager.instance.HideNotification();
				ac.HideItemDialog();
			}
		}, new NotificationButtonSettings
		{
			buttonType = NotificationButtonType.red,
			buttonText = "CANCEL",
			onClick = delegate
			{
				UINotificationManager.instance.HideNotification();
				ac.HideItemDialog();
			}
		});
	}
	public void ToggleSettingsMenu()
	{
		ac.ToggleSettingsMenu();
	}
	public void OpenShopMenu()
	{
		ac.OpenShopRect();
	}
	public void OpenDonationMenu()
	{
		ac.OpenDonationRect();
	}
	public void CloseShopMenu()
	{
		ac.CloseShopRect();
	}
	public void CloseDonationMenu()
	{
		ac.CloseDonationRect();
	}
	public void HeartsButton()
	{
		ac.HeartsButton();
	}
	public void SetLivesText(string text)
	{
		ac.SetLivesText(text);
	}
	public void SetLeftTimeText(string text)
	{
		ac.SetLeftTimeText(text);
	}
	public void ToggleMusic()
	{
		ac.ToggleMusic();
	}
	public void BuyProuctByID(int id)
	{
		ac.BuyProuctByID(id);
	}
	public void CloseApplication()
	{
		Application.Quit();
	}
}
