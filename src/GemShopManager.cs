/*
 * Runs the gem shop screen, which has three paid gem packs and up to three free-gem offerwall
 * buttons. Start picks the localized price labels and the Korean or English layout once, and
 * Update keeps the scroll bar's position in step with its value. Each updateGemShop call refreshes
 * the balance and rebuilds the offerwall list from those GameData has available, showing one
 * button per entry. It also stores an optional callback, which onSelectCloseButton invokes when
 * the shop closes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GemShopManager : MonoBehaviour
{
    public UILabel itemPrice1;
    public UILabel itemPrice2;
    public UILabel itemPrice3;

    public UILabel itemGemCountLabel1;
    public UILabel itemGemBonusLabel1;
    public UILabel itemGemCountLabel2;
    public UILabel itemGemBonusLabel2;
    public UILabel itemGemCountLabel3;
    public UILabel itemGemBonusLabel3;

    public GameObject gemShopBg;
    public GameObject gemShopBgEn;
    public GameObject scrollBar;

    public GameObject gemCellPrefab;
    public GameObject gemGrid;
    public GameObject scrollView;

    public GameObject freeGem1;
    public GameObject freeGem2;
    public GameObject freeGem3;

    public UILabel gemLabel;

    public bool isShowConnectPanel;
    public GameObject connectPanel;
    public GameObject gemShopPanelEn;

    /// <summary>
    /// Close callback from updateGemShop. It is null when the shop is opened through the overload
    /// without one.
    /// </summary>
    Action _onCloseGemShop;

    string itemPrice1_USD = "$1.99";
    string itemPrice2_USD = "$1.99";
    string itemPrice3_USD = "$1.99";
    string itemPrice1_KRW = "W2,200";
    string itemPrice2_KRW = "W5,500";
    string itemPrice3_KRW = "W11,000";

    List<GameObject> _cellList = new List<GameObject>();

    /// <summary>
    /// Offerwalls shown in this shop, in display order. showOfferwall1 to showOfferwall3 index it
    /// directly.
    /// </summary>
    List<GameData.OFFERWALL_TYPE> _offerwallList = new List<GameData.OFFERWALL_TYPE>();

    void Start()
    {
        // Korean uses the KRW prices and the scrolling layout. Every other language uses the USD
        // prices and the English panel, with the scroll view and bar hidden.
        if (Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN)
        {
            itemPrice1.text = itemPrice1_KRW;
            itemPrice2.text = itemPrice2_KRW;
            itemPrice3.text = itemPrice3_KRW;

            gemShopPanelEn.SetActive(false);
            scrollView.SetActive(true);
            scrollBar.SetActive(true);
            gemShopBg.SetActive(true);
            gemShopBgEn.SetActive(false);
        }
        else
        {
            itemPrice1.text = itemPrice1_USD;
            itemPrice2.text = itemPrice2_USD;
            itemPrice3.text = itemPrice3_USD;

            gemShopPanelEn.SetActive(true);
            scrollView.SetActive(false);
            scrollBar.SetActive(false);
            gemShopBg.SetActive(false);
            gemShopBgEn.SetActive(true);
        }

        itemGemCountLabel1.text = Singleton<GameData>.Instance.SHOP_GEM_1.ToString();
        itemGemBonusLabel1.text = Singleton<GameData>.Instance.SHOP_GEM_BONUS_1.ToString() + "%";

        itemGemCountLabel2.text = Singleton<GameData>.Instance.SHOP_GEM_2.ToString();
        itemGemBonusLabel2.text = Singleton<GameData>.Instance.SHOP_GEM_BONUS_2.ToString() + "%";

        itemGemCountLabel3.text = Singleton<GameData>.Instance.SHOP_GEM_3.ToString();
        itemGemBonusLabel3.text = Singleton<GameData>.Instance.SHOP_GEM_BONUS_3.ToString() + "%";        
    }

    /// <summary>
    /// Maps the progress value onto a 655-unit track: 0 puts the bar at y 230, 1 at y -425, and 0.5
    /// at 230 - 327.5 = -97.5. The x position stays at 306.
    /// </summary>
    void Update()
    {
        float top = 230f;
        float bottom = -425f;
        float range = top - bottom;
        float value = scrollBar.GetComponent<UIProgressBar>().value;
        scrollBar.transform.localPosition = new Vector3(306f, top - range * value, 0f);
    }

    public void updateGemShop()
    {
        updateGemShop(null);
    }

    public void updateGemShop(Action onCloseGemShop)
    {
        _onCloseGemShop = onCloseGemShop;

        freeGem1.SetActive(false);
        freeGem2.SetActive(false);
        freeGem3.SetActive(false);
        gemLabel.text = Singleton<UserData>.Instance.gemCount.ToString();

        // Starts from all three offerwalls in a fixed order and removes those missing from
        // GameData.offerwallList. The loop runs backward so that removing an entry does not shift
        // the ones still to be checked.
        _offerwallList.Clear();
        _offerwallList.Add(GameData.OFFERWALL_TYPE.TNK);
        _offerwallList.Add(GameData.OFFERWALL_TYPE.TAPJOY);
        _offerwallList.Add(GameData.OFFERWALL_TYPE.VALUEPOTION);

        for (int i = _offerwallList.Count - 1; i >= 0; i--)
        {
            if (!Singleton<GameData>.Instance.offerwallList.Contains(_offerwallList[i]))
            {
                _offerwallList.Remove(_offerwallList[i]);
            }
        }

        // Shows one button per remaining offerwall. For example, if only TAPJOY and VALUEPOTION
        // remain, freeGem1 and freeGem2 show, and showOfferwall1 opens TAPJOY.
        for (int i = 0; i < _offerwallList.Count; i++)
        {
            if (i == 0)
            {
                freeGem1.SetActive(true);
            }
            else if (i == 1)
            {
                freeGem2.SetActive(true);
            }
            else if (i == 2)
            {
                freeGem3.SetActive(true);
            }
        }

        // This flag is cleared again in onSelectCloseButton.
        Singleton<GameData>.Instance.isActiveGemShop = true;
        gemGrid.GetComponent<UIGrid>().Reposition();
        scrollView.GetComponent<UIScrollView>().ResetPosition();
    }

    public void showConnectPanel()
    {
        isShowConnectPanel = true;
        connectPanel.SetActive(true);
    }

    public void hideConnectPanel()
    {
        isShowConnectPanel = false;
        connectPanel.SetActive(false);
    }

    /// <summary>
    /// Each buy handler shows the connect panel first, then hands the matching item ID to the
    /// Android plugin.
    /// </summary>
    public void onSelectBuyGemItem1()
    {
        showConnectPanel();

        AndroidPluginManager.GetInstance().AndroidPluginBuyItem(GameData.ITEM_ID.GEM_01);
    }

    public void onSelectBuyGemItem2()
    {
        showConnectPanel();

        AndroidPluginManager.GetInstance().AndroidPluginBuyItem(GameData.ITEM_ID.GEM_02);
    }

    public void onSelectBuyGemItem3()
    {
        showConnectPanel();

        AndroidPluginManager.GetInstance().AndroidPluginBuyItem(GameData.ITEM_ID.GEM_03);
    }

    /// <summary>
    /// Indexes 0 to 2 match the freeGem buttons made visible in updateGemShop, so each entry exists
    /// only when its button is shown.
    /// </summary>
    public void showOfferwall1()
    {
        Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().showAndroidOfferwall(_offerwallList[0]);
    }

    public void showOfferwall2()
    {
        Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().showAndroidOfferwall(_offerwallList[1]);
    }

    public void showOfferwall3()
    {
        Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().showAndroidOfferwall(_offerwallList[2]);
    }

    public void onSelectVideoButton()
    {
        
    }

    /// <summary>
    /// Runs the stored callback, if any, before clearing the flag and deactivating the shop.
    /// </summary>
    public void onSelectCloseButton()
    {
        if (_onCloseGemShop != null)
        {
            _onCloseGemShop();
        }
        Singleton<GameData>.Instance.isActiveGemShop = false;
        gameObject.SetActive(false);
    }	
}
