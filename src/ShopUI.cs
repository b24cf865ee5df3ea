/*
 * On Start, fills the shop's count and price labels from the cash-shop config list, pairing labels
 * and entries by index.
 */
using UnityEngine;
using System.Collections.Generic;

using yX.Invoke;
using yX.Unity;
using jalriNor.Cs;
using yX.UI;

public class ShopUI : AbsUI
{
	public List<UILabel> lbNumList, lbPriceList;

	void Start ()
	{
		List<Excel.CashShop> list = Singleton<ConfigData>.Instance.GetCashShopList();
		// The loop runs to lbNumList.Count, so lbPriceList and the config list must hold at least
		// that many entries.
		for(int i = 0;i<lbNumList.Count;i++)
		{
			lbNumList[i].text = "" + list[i].num;
			lbPriceList[i].text = "$ " + list[i].price;
		}
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
