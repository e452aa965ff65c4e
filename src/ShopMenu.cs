/*
 * Runs the aquarium shop panel: tab buttons pick which section is shown, and buying goes through a
 * confirmation notification before money is spent. Choosing a tab reorders the tab buttons and
 * sets currentTab, whose setter refreshes the visible sections. A confirmed purchase deducts the
 * item's price from Economy, spawns the item through DragManager or FishManager and selects it,
 * then closes the shop.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Purchasing;
using ItemsHolderNamespace;

public class ShopMenu : MonoBehaviour
{
	public UIItem[] items;
	public GameObject[] sections;

	public Transform[] tabsButtons;
	public Transform[] sectionsHolders;
	public Transform backTabsHolder;
	public Transform frontTabsHolder;
	public Sprite frontTabIcon, backTabIcon;

	private static ShopMenu _instance;
	private TabType _currentTab;

	public static ShopMenu instance {
		get{return _instance;}
		private set{_instance=value;}
	}
	public TabType currentTab {
		get{
			return _currentTab;
		}
		set{ _currentTab=value;RefreshSections(); }
	}

	/// <summary>
	/// Items are gathered before the instance is published, so anything reaching the shop through
	/// instance sees the filled array.
	/// </summary>
	void Awake() {
		Initialize();
		instance = this;
	}

	/// <summary>
	/// Replaces the inspector items with one UIItem per child of every section holder, in holder
	/// order then child order; a child without a UIItem adds a null entry.
	/// </summary>
	void Initialize()
	{
		List<UIItem> items = new List<UIItem>();

		for (int i = 0; i < sectionsHolders.Length; i++)
		{
			for (int j = 0; j < sectionsHolders[i].childCount; j++)
			{
				items.Add(sectionsHolders[i].GetChild(j).GetComponent<UIItem>());
			}
		}

		this.items = items.ToArray();
	}

	/// <summary>
	/// Only the button whose index equals tabID moves to the front holder with the front icon; an
	/// out-of-range ID sends every button to the back yet still selects the fish tab.
	/// </summary>
	public void SwitchShopTab(int tabID)
	{
		for (int i = 0; i < tabsButtons.Length; i++)
		{
			if (i != tabID)
			{
				tabsButtons[i].SetParent(backTabsHolder);
				tabsButtons[i].GetComponent<Image>().sprite = backTabIcon;
			}
			else
			{
				tabsButtons[i].SetParent(frontTabsHolder);
				tabsButtons[i].GetComponent<Image>().sprite = frontTabIcon;
			}
		}

		switch (tabID)
		{
		case 0:
			currentTab = TabType.fish;
			break;
		case 1:
			currentTab = TabType.artefacts;
			break;
		case 2:
			currentTab = TabType.plants;
			break;
		case 3:
			currentTab = TabType.aquariums;
			break;
		default:
			currentTab = TabType.fish;
			break;
		}
	}

	void RefreshSections()
	{
		for (int i = 0; i < sections.Length; i++)
		{
			// Sections are matched to tabs by the enum's integer value, so sections must be
			// ordered like TabType.
			if ((int)_currentTab == i)sections[i].SetActive(true);
			else sections[i].SetActive(false);
		}

		switch (_currentTab)
		{
		case TabType.aquariums:
			break;
		default:
			RefreshSectionItems();
			break;
		}
	}

	void RefreshSectionItems()
	{
	}

	/// <summary>
	/// The tutorial step runs on every confirmed purchase, even when the price check that follows
	/// fails.
	/// </summary>
	void BuyItem(ushort itemUID) {
		AquariumCanvas.instance.TutorialThree ();
		if(Economy.instance.money>=ItemsHolder.instance.existingItems[itemUID].price)
		{
			// UIDs from 12 up are placed objects: below 26 spawn with type 0, for example 20, and
			// from 26 with type 1, for example 30.
			if(itemUID>=12)
			{
				Economy.instance.money-=ItemsHolder.instance.existingItems[itemUID].price;
				DragManager.instance.SpawnNewItem(itemUID<26?0:1,itemUID,Vector3.zero);
				DragManager.instance.SelectTransform(DragManager.instance.lastSpawnedItem);
				AquariumCanvasEvents.instance.CloseShopMenu();
				UINotificationManager.instance.HideNotification();
			}
			else
			{
				// Fish are paid for only if AddFish returns a transform, so a failed spawn costs
				// nothing and leaves the shop open.
				Transform lastSpawnedFish=FishManager.instance.AddFish(itemUID,true);
				if(lastSpawnedFish!=null)
				{
					DragManager.instance.SelectTransform(lastSpawnedFish);
					Economy.instance.money-=ItemsHolder.instance.existingItems[itemUID].price;
					AquariumCanvasEvents.instance.CloseShopMenu();
					UINotificationManager.instance.HideNotification();
				}
			}
		}
	}

	/// <summary>
	/// The price is checked here to pick the dialog and checked again in BuyItem when OK is
	/// pressed.
	/// </summary>
	public void OnClick(int itemID, ushort itemUID)
	{
        if (Economy.instance.money >= ItemsHolder.instance.existingItems[itemUID].price)
        {
            UINotificationManager.instance.Create(NotificationType.two_buttons, "Do you want to buy this item for " + ItemsHolder.instance.existingItems[itemUID].price + "$ ?", new NotificationButtonSettings[] {
                new NotificationButtonSettings{buttonType=NotificationButtonType.blue,buttonText="OK",onClick=()=>{
						BuyItem (itemUID);
					}},
                new NotificationButtonSettings{buttonType=NotificationButtonType.red,buttonText="CANCEL",onClick=()=>{UINotificationManager.instance.HideNotification();}},
            });
        }
		else
		{
			UINotificationManager.instance.Create (NotificationType.one_button,"Not enough money, play more levels to buy new items for your aquarium...",new NotificationButtonSettings[] {
				new NotificationButtonSettings{buttonType=NotificationButtonType.blue,buttonText="OK",onClick=()=>{UINotificationManager.instance.HideNotification();}},
			});
		}
	}

	public void OnClose()
	{
		gameObject.SetActive(false);
	}
}
