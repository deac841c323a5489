/*
 * Shows one purchasable package: SetUp swaps the buy and bought containers and sets the price
 * text, and a touch raises onPurchase with this view's id.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class IAPPackageView : MonoBehaviour
{
	public event Action<string> onPurchase = delegate {};

	public string id;
	public Text priceText;
	public GameObject buyContainer;
	public GameObject boughtContainer;

	public void SetUp(IAPPackageData data)
	{
		buyContainer.SetActive(!data.purchased);
		boughtContainer.SetActive(data.purchased);
		priceText.text = data.price;
	}


	public void OnTouch()
	{
		onPurchase(id);
	}
}
