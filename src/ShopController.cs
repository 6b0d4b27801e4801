/*
 * Single-instance shop entry point. TurnOffAdvertisement starts the no-ads product purchase only
 * while StaticData.availableAd is true.
 */
using UnityEngine;

public class ShopController : MonoBehaviour 
{
	private static ShopController _instance;

	void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
		}
		else
		{
			Destroy(this.gameObject);
		}

	}

	public static ShopController GetInstance()
	{
		return _instance;
	}

	public void TurnOffAdvertisement()
	{
		if(StaticData.availableAd)
			Dordevel.Purchasing.Purchaser.GetInsance().BuyProductID(_define.noAdsId);
	}
}
