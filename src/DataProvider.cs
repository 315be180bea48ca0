/*
 * Builds fresh dictionaries of the shop's items and add-ons, keyed by the same string as each
 * entry's id; constructing each BaseItem writes its lock state to PlayerPrefs through the isLocked
 * setter.
 */
using System.Collections.Generic;
using UnityEngine;

public static class DataProvider
{
    public static Dictionary<string, BaseItem> GetBurgerShop_ItemsData()
    {
        // Items 1 to 3 are passed false, so every call stores "False" for them and they are always
        // unlocked. Items 4 to 10 are passed true, which leaves an earlier stored unlock in place;
        // for example, item "4" is saved under "4_burgershop_item".
        Dictionary<string, BaseItem> itemsList = new Dictionary<string, BaseItem>();
        itemsList.Add("1", new BaseItem("1", "burgershop_item", BaseItem.CurrencyType.Default, 0, false));
        itemsList.Add("2", new BaseItem("2", "burgershop_item", BaseItem.CurrencyType.Default, 0, false));
        itemsList.Add("3", new BaseItem("3", "burgershop_item", BaseItem.CurrencyType.Default, 0, false));
        itemsList.Add("4", new BaseItem("4", "burgershop_item", BaseItem.CurrencyType.Default, 0, true));
        itemsList.Add("5", new BaseItem("5", "burgershop_item", BaseItem.CurrencyType.Default, 0, true));
        itemsList.Add("6", new BaseItem("6", "burgershop_item", BaseItem.CurrencyType.Default, 0, true));
        itemsList.Add("7", new BaseItem("7", "burgershop_item", BaseItem.CurrencyType.Default, 0, true));
        itemsList.Add("8", new BaseItem("8", "burgershop_item", BaseItem.CurrencyType.Default, 0, true));
        itemsList.Add("9", new BaseItem("9", "burgershop_item", BaseItem.CurrencyType.Default, 0, true));
        itemsList.Add("10", new BaseItem("10", "burgershop_item", BaseItem.CurrencyType.Default, 0, true));
        return itemsList;
    }

    public static Dictionary<string, BaseItem> GetBurgerShop_AdonsData()
    {
        // Add-on ids repeat the item ids, but the different itemName keeps their PlayerPrefs keys
        // apart, e.g. "1_burgershop_adon" versus "1_burgershop_item". All six start locked unless
        // already unlocked.
        Dictionary<string, BaseItem> adonsList = new Dictionary<string, BaseItem>();
        adonsList.Add("1", new BaseItem("1", "burgershop_adon", BaseItem.CurrencyType.Default, 0, true));
        adonsList.Add("2", new BaseItem("2", "burgershop_adon", BaseItem.CurrencyType.Default, 0, true));
        adonsList.Add("3", new BaseItem("3", "burgershop_adon", BaseItem.CurrencyType.Default, 0, true));
        adonsList.Add("4", new BaseItem("4", "burgershop_adon", BaseItem.CurrencyType.Default, 0, true));
        adonsList.Add("5", new BaseItem("5", "burgershop_adon", BaseItem.CurrencyType.Default, 0, true));
        adonsList.Add("6", new BaseItem("6", "burgershop_adon", BaseItem.CurrencyType.Default, 0, true));
        return adonsList;
    }
}
