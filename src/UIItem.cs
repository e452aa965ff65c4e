/*
 * A shop entry that forwards clicks to ShopMenu.instance.OnClick with its id and uid, shows a
 * price, and restyles itself whenever itemState is assigned. Locked shows the price with
 * everything opaque. Unlocked hides the price and keeps the images opaque. Used hides the price
 * and fades everything to half alpha.
 */
using ItemsHolderNamespace;
using UnityEngine;
using UnityEngine.UI;

public class UIItem : MonoBehaviour
{
    public int id;
    public int UID;
    /// <summary>
    /// Casts UID to 16 bits, so values above 65535 wrap: 65537 gives 1.
    /// </summary>
    public ushort uid { get { return (ushort)UID; } }

    public Button btn;
    public Image backgroundImage;
    public Image iconImage;
    public Text priceText;

    UIItemState _itemState;
    public UIItemState itemState
    {
        get { return _itemState; }
        set
        {
            _itemState = value;
            // Every assignment reapplies the styling, even when the value is unchanged. Any value
            // outside the three named cases falls back to the locked look.
            switch (_itemState)
            {
                case UIItemState.locked:
                    LockUIItem();
                    break;
                case UIItemState.unlocked:
                    UnlockUIItem();
                    break;
                case UIItemState.used:
                    SetUsedItem();
                    break;
                default:
                    LockUIItem();
                    break;
            }
        }
    }

    /// <summary>
    /// Vector4 converts to Color as r, g, b, a: white at half alpha here, and opaque white below.
    /// </summary>
    public Color unlockedColor = new Vector4(1, 1, 1, 0.5f);
    public Color lockedColor = new Vector4(1, 1, 1, 1);

    public void OnButtonClick()
    {
        ShopMenu.instance.OnClick(id, uid);
    }


    public void SetupUIElement(int price)
    {
        priceText.text = price.ToString();
    }

    void SetUsedItem()
    {
        priceText.gameObject.SetActive(false);
        backgroundImage.color = unlockedColor;
        iconImage.color = unlockedColor;
        priceText.color = unlockedColor;
    }

    void LockUIItem()
    {
        priceText.gameObject.SetActive(true);
        backgroundImage.color = lockedColor;
        iconImage.color = lockedColor;
        priceText.color = lockedColor;
    }

    void UnlockUIItem()
    {
        priceText.gameObject.SetActive(false);
        backgroundImage.color = lockedColor;
        iconImage.color = lockedColor;
        priceText.color = unlockedColor;
    }
}
