/*
 * Shows the hard mode upgrade level, its ability bonus and the next price, and buys the next level
 * with coins. The stored upgrade count is 0-based, so the displayed level is that count plus one.
 */
using UnityEngine;
using System;

public class HardModeUIManager : MonoBehaviour
{
    public UISprite modeIcon;
    public UILabel levelLabel;
    public UILabel abillityLabel;
    public UILabel priceLabel;
    public GameObject upgradeButton;

	void Start ()
    {
        _updateHardMode();
	}
	
    private void _updateHardMode()
    {
        int hardModeLevel = Singleton<UserData>.Instance.upgradeDictionary[GameData.UPGRADE_TYPE.HARD_MODE] + 1;

        // The ability is rounded to two decimals. A value of 1.25 gives per 25, shown as +25%,
        // with icon index 2 and a fill of 0.25. A value of 2.0 gives per 100, with icon index 2 at
        // full fill.
        float abillity = Singleton<GameData>.Instance.abillityList[hardModeLevel - 1];
        abillity = Convert.ToSingle(String.Format("{0:F2}", abillity));
        int per = (int)Math.Round(abillity * 100 - 100, 0);

        int index = 0;
        float percentage = 1.0f;

        if (abillity % 1 == 0)
        {
            index = (int)(abillity / 1);
        }
        else
        {
            index = (int)(abillity / 1) + 1;
            percentage = abillity % 1;
        }
        string modeIconName = "ui_hardmode_icon" + index.ToString();
        
        modeIcon.spriteName = modeIconName;
        modeIcon.fillAmount = percentage;
        levelLabel.text = "." + hardModeLevel.ToString();
        abillityLabel.text = "+" + per.ToString() + "%";
        
        // At the maximum level the button is hidden. Otherwise the price label shows the same list
        // entry that getUpgradePrice returns, and is left unchanged when that is -1.
        if (hardModeLevel >= Singleton<GameData>.Instance.MAX_HARDMODE_UPGRADE)
        {
            upgradeButton.SetActive(false);
        }
        else
        {
            int price = getUpgradePrice();
            if (price != -1)
            {
                priceLabel.text = Singleton<GameData>.Instance.upgradePriceList[hardModeLevel - 1].ToString();
            }
        }
    }

    /// <summary>
    /// Returns -1 once the stored count reaches the length of the price list, so the index never
    /// runs past its end.
    /// </summary>
    int getUpgradePrice()
    {
        int typeValue = Singleton<UserData>.Instance.upgradeDictionary[GameData.UPGRADE_TYPE.HARD_MODE];

        if (typeValue >= Singleton<GameData>.Instance.upgradePriceList.Length)
        {
            return -1;
        }

        return Singleton<GameData>.Instance.upgradePriceList[typeValue];
    }
   
    public void onSelectUpgradeTouch()
    {
        int price = getUpgradePrice();

        if (price == -1)
        {
            return;
        }

        // Coins are spent and the new level is saved before the view is redrawn and GameMgr
        // reinitializes hard mode. If coins are short, the coin shop opens instead.
        if (price <= Singleton<UserData>.Instance.coinCount)
        {
            Singleton<UserData>.Instance.coinCount -= price;
            Singleton<UserData>.Instance.updateCoinCount();

            if (Singleton<GameData>.Instance.Sound)
            {
                Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().audio.PlayOneShot(Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().SoundBuy);
            }
            Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().updateCoin();
            Singleton<UserData>.Instance.upgradeDictionary[GameData.UPGRADE_TYPE.HARD_MODE]++;
            Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.UPGRADE_COUNT, Singleton<SaveData>.Instance.getDictionaryToString<GameData.UPGRADE_TYPE>(Singleton<UserData>.Instance.upgradeDictionary));
            Singleton<SaveData>.Instance.updateSaveData();

            _updateHardMode();

            Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().initHardMode();
        }
        else
        {
            Singleton<GameData>.Instance.showCoinShop();
        }
    }
}
