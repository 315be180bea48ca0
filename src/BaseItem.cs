/*
 * Describes a purchasable item with an id, name, currency and price, and keeps its locked state in
 * PlayerPrefs under the key id + "_" + itemName instead of in a field.
 */
using UnityEngine;

public class BaseItem : MonoBehaviour
{
    public enum CurrencyType
    {
        Default,
        XP,
        Coins,
        Gems
    }

    public string id;

    public string itemName;

    public BaseItem.CurrencyType currencyType;

    public float price;

    public BaseItem()
    {

    }

    public BaseItem(string id, string itemName, BaseItem.CurrencyType currencyType, float price, bool isLocked)
    {
        this.id = id;
        this.itemName = itemName;
        this.currencyType = currencyType;
        this.price = price;
        this.isLocked = isLocked;
    }

    public bool isLocked
    {
        get
        {
            // A missing key reads as "True", so items start locked; any stored string other than
            // exactly "True" counts as unlocked.
            return PlayerPrefs.GetString(id + "_" + itemName, "True").CompareTo("True") == 0 ? true : false;

        }
        set
        {
            bool prefVal = PlayerPrefs.GetString(id + "_" + itemName, "True").CompareTo("True") == 0 ? true : false;
            // Writing true only happens while the item is still locked. Once "False" is stored,
            // assigning true changes nothing, so an unlock survives later constructions.
            if (value == true && prefVal == true)
            {
                PlayerPrefs.SetString(id + "_" + itemName, "True");
            }
            else if (value == false)
            {
                PlayerPrefs.SetString(id + "_" + itemName, "False");
            }
        }
    }
}
