/*
 * Shows the money amount passed by Economy.OnMoneyChanged, subscribing only while the component is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsCounter : MonoBehaviour
{
	public Text coinsText;
	private void OnEnable()
	{
		Economy.OnMoneyChanged += RefreshCoins;
	}
	private void OnDisable()
	{
		Economy.OnMoneyChanged -= RefreshCoins;
	}
	private void RefreshCoins(int amount)
	{
		coinsText.text = amount.ToString();
	}
}
