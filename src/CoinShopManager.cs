/*
 * Runs a shop screen that trades gems for three fixed coin bundles. Awake copies the private
 * constants into the row labels. Picking a row stores its ID. If the player has at least that
 * row's price in gems, the confirmation panel opens; if not, the gem counter flashes and touch is
 * blocked for half a second. Answering Yes reads the stored ID, spends the gems, adds the coins,
 * refreshes the shared displays and logs an analytics event. Both Yes and No then close the panel
 * through onBuyCoinConfirmationNo.
 */
using UnityEngine;
using System.Collections;

public class CoinShopManager : MonoBehaviour {

    public UILabel itemCoin1;
    public UILabel itemCoin2;
    public UILabel itemCoin3;

    public UILabel itemBonus1;
    public UILabel itemBonus2;
    public UILabel itemBonus3;

    public UILabel itemPrice1;
    public UILabel itemPrice2;
    public UILabel itemPrice3;

    public UILabel gemLabel;
    public GameObject gemBgOn;

    public GameObject coinConfirmationPanel;

    public bool isShowConfirmationPanel = false;

    private readonly int ITEM_COIN_1 = 1500;
    private readonly int ITEM_COIN_2 = 3700;
    private readonly int ITEM_COIN_3 = 9900;

    private readonly int ITEM_COIN_BONUS_1 = 0;
    private readonly int ITEM_COIN_BONUS_2 = 10;
    private readonly int ITEM_COIN_BONUS_3 = 20;

    private readonly int ITEM_COIN_PRICE_1 = 90;
    private readonly int ITEM_COIN_PRICE_2 = 200;
    private readonly int ITEM_COIN_PRICE_3 = 500;

    /// <summary>
    /// Each onSelectItem handler writes this before its gem check, and only
    /// onBuyCoinConfirmationYes reads it. The panel should therefore be opened only through a
    /// select handler.
    /// </summary>
    private GameData.ITEM_ID _selectedItemID;
    private AudioSource _audio;

	// Use this for initialization
	public void Awake () {
        // Buy sounds play through GameMgr's audio source, so GameData's GameMgr must already exist
        // when this object wakes.
        _audio = Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().audio;
        itemCoin1.text = ITEM_COIN_1.ToString();
        itemCoin2.text = ITEM_COIN_2.ToString();
        itemCoin3.text = ITEM_COIN_3.ToString();

        itemBonus1.text = ITEM_COIN_BONUS_1.ToString() + "%";
        itemBonus2.text = ITEM_COIN_BONUS_2.ToString() + "%";
        itemBonus3.text = ITEM_COIN_BONUS_3.ToString() + "%";

        itemPrice1.text = ITEM_COIN_PRICE_1.ToString();
        itemPrice2.text = ITEM_COIN_PRICE_2.ToString();
        itemPrice3.text = ITEM_COIN_PRICE_3.ToString();
	}

    /// <summary>
    /// Adds Time.deltaTime after each fixed-update wait. Once nowTime reaches fTime, it resets the
    /// label to white, stops its TweenColor, hides gemOn and re-enables touch on the object named
    /// "Camera". With fTime 0.5 the flash lasts about half a second.
    /// </summary>
    private IEnumerator NeedGemAction(float fTime, UILabel gemLabel, GameObject gemOn)
    {
        float nowTime = 0;

        while (true)
        {
            if (nowTime >= fTime)
            {
                gemLabel.color = Color.white;

                gemLabel.GetComponent<TweenColor>().enabled = false;
                gemOn.SetActive(false);

                GameObject.Find("Camera").GetComponent<UICamera>().useTouch = true;

                break;
            }

            else
            {
                nowTime += Time.deltaTime;
                yield return new WaitForFixedUpdate();
            }
        }
    }

    /// <summary>
    /// Touch is turned off after StartCoroutine. That order holds because the coroutine's first
    /// pass yields while nowTime (0) is below 0.5, so its re-enable always runs later. Callers pass
    /// gemBgOn as gemOn.
    /// </summary>
    private void _runNeedGemAction(UILabel gemLabel, GameObject gemOn)
    {
        gemBgOn.SetActive(true);
        gemLabel.GetComponent<TweenColor>().enabled = true;

        StartCoroutine(NeedGemAction(0.5f, gemLabel, gemOn));

        GameObject.Find("Camera").GetComponent<UICamera>().useTouch = false;
    }

    /// <summary>
    /// Shows the current gem count and returns every price label and the gem label to white with
    /// their tweens off. It also hides gemBgOn, which clears any flash still showing.
    /// </summary>
    public void updateCoinShop()
    {
        gemLabel.text = Singleton<UserData>.Instance.gemCount.ToString();
        itemPrice1.GetComponent<UILabel>().color = Color.white;
        itemPrice1.GetComponent<TweenColor>().enabled = false;
        itemPrice2.GetComponent<UILabel>().color = Color.white;
        itemPrice2.GetComponent<TweenColor>().enabled = false;
        itemPrice3.GetComponent<UILabel>().color = Color.white;
        itemPrice3.GetComponent<TweenColor>().enabled = false;
        gemBgOn.SetActive(false);
        gemLabel.GetComponent<UILabel>().color = Color.white;
        gemLabel.GetComponent<TweenColor>().enabled = false;
    }

    //코인샵 종료
    public void onExitCoinShop()
    {
        this.gameObject.SetActive(false);
        Singleton<GameData>.Instance.isActiveCoinShop = false;
    }

    //구름 사서 코인으로 변경
    private void _buyCoin(int price, int addCoin)
    {
        // No balance check happens here; the select handlers gate purchases. For example, 150 gems
        // buying row 1 leaves 60 gems and adds 1500 coins, and each UserData update call follows
        // its own change.
        Singleton<UserData>.Instance.gemCount -= price;
        Singleton<UserData>.Instance.updateGemCount();
        Singleton<UserData>.Instance.coinCount += addCoin;
        Singleton<UserData>.Instance.updateCoinCount();

        Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().updateGem();
        Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().updateCoin();

        if (Singleton<GameData>.Instance.Sound)
            _audio.PlayOneShot(Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().SoundBuy);

        gemLabel.text = Singleton<UserData>.Instance.gemCount.ToString();
    }

    //아이템 1을 선택했을때
    public void onSelectItem1()
    {
        _selectedItemID = GameData.ITEM_ID.GEM_01;

        int gemCount = Singleton<UserData>.Instance.gemCount;

        // A balance equal to the price is enough. With 90 gems row 1 opens the panel, while 89
        // starts the flash.
        if (gemCount >= ITEM_COIN_PRICE_1)
        {
            isShowConfirmationPanel = true;
            coinConfirmationPanel.SetActive(true);
        }

        else
            _runNeedGemAction(gemLabel, gemBgOn);
    }

    //아이템 2을 선택했을때
    public void onSelectItem2()
    {
        _selectedItemID = GameData.ITEM_ID.GEM_02;

        int gemCount = Singleton<UserData>.Instance.gemCount;

        if (gemCount >= ITEM_COIN_PRICE_2)
        {
            isShowConfirmationPanel = true;
            coinConfirmationPanel.SetActive(true);
        }

        else
            _runNeedGemAction(gemLabel, gemBgOn);
    }

    //아이템 3을 선택했을때
    public void onSelectItem3()
    {
        _selectedItemID = GameData.ITEM_ID.GEM_03;

        int gemCount = Singleton<UserData>.Instance.gemCount;

        if (gemCount >= ITEM_COIN_PRICE_3)
        {
            isShowConfirmationPanel = true;
            coinConfirmationPanel.SetActive(true);
        }

        else
            _runNeedGemAction(gemLabel, gemBgOn);
    }

    //아이템 구매팝업에서 예를 눌렀을때
    public void onBuyCoinConfirmationYes()
    {
        // Each branch pairs one row's price and coin constants with its analytics value. If no
        // branch matches, nothing is bought, but the panel still closes.
        if (_selectedItemID == GameData.ITEM_ID.GEM_01)
        {
            _buyCoin(ITEM_COIN_PRICE_1, ITEM_COIN_1);

            AnalyticsEventManager.getInstance().sendAnalyticsUseGem(GameData.ANALYTICS_USE_GEM.coin_1500);
        }

        else if (_selectedItemID == GameData.ITEM_ID.GEM_02)
        {
            _buyCoin(ITEM_COIN_PRICE_2, ITEM_COIN_2);

            AnalyticsEventManager.getInstance().sendAnalyticsUseGem(GameData.ANALYTICS_USE_GEM.coin_3700);
        }

        else if (_selectedItemID == GameData.ITEM_ID.GEM_03)
        {
            _buyCoin(ITEM_COIN_PRICE_3, ITEM_COIN_3);

            AnalyticsEventManager.getInstance().sendAnalyticsUseGem(GameData.ANALYTICS_USE_GEM.coin_9900);
        }

        onBuyCoinConfirmationNo();
    }

    //아이템 구매팝업에서 아니오를 눌렀을때
    public void onBuyCoinConfirmationNo()
    {
        isShowConfirmationPanel = false;

        coinConfirmationPanel.SetActive(false);
    }
}
