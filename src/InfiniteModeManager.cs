/*
 * Manages the boost toggles shown before a run: add gauge, double pet exp, elevator and high
 * elevator. Turning a boost on adds its item to GameData.useGameItemList and lights its button,
 * and turning it off removes both. The WithSave variants also record the on/off state in UserData.
 * The touch handlers compare the price with the gem or coin balance and open the matching shop
 * when it falls short; nothing is deducted in this class. updateInfiniteMode resets every boost
 * and decides which elevator panels are offered.
 */
using UnityEngine;

public class InfiniteModeManager : MonoBehaviour
{
    public UILabel gemCountLabel;

    public GameObject dashPanel;
    public GameObject dashButtonOn;
    public UILabel dashLabel;
    public GameObject dashButtonLock;

    public GameObject dashHighPanel;
    public GameObject dashHighButtonOn;
    public UILabel dashHighLabel;
    public GameObject dashHighButtonLock;

    public GameObject addGaugeButtonOn;
    public UILabel addGaugeLabel;

    public GameObject petExpButtonOn;
    public UILabel petExpLabel;

    /// <summary>
    /// While true, the matching elevator handler returns at once without toggling.
    /// </summary>
    bool _isLockDashButton = false;
    bool _isLockDashHighButton = false;

    void Start()
    {

    }

    public void updateInfiniteMode()
    {
        // The list is emptied each time the screen opens, so boosts start off until turned on
        // again, and their buttons and gauge show them off.
        Singleton<GameData>.Instance.useGameItemList.Clear();
        // The plain off helpers are used here, so the reset leaves the saved on/off states in
        // UserData untouched.
        _offAddGaugeItem();
        _offDoublePetExpItem();
        _offElevatorItem();
        _offElevatorHighItem();

        dashPanel.SetActive(false);
        dashHighPanel.SetActive(false);

        // Elevator panels appear only in normal mode and off the bonus map. With a best score at
        // or above the elevator condition, the elevator panel sits centred at x 0. At or above the
        // high condition, it moves to x -15 and the high panel appears at x 15. Each check stands
        // alone, so a score that meets only the high condition still moves the hidden elevator
        // panel.
        if ((Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.NORMAL) && Singleton<GameData>.Instance.SelectMap != GameData.MAP_ID.MAP_BONUS)
        {
            if (Singleton<UserData>.Instance.BestScore >= Singleton<GameData>.Instance.ELEVATOR_MIN_CONDITION)
            {
                dashLabel.text = Singleton<GameData>.Instance.gameItemInfoDic[GameData.GAME_ITEM.ELEVATOR].price.ToString();
                dashPanel.transform.localPosition = new Vector3(0, 5, 0);
                dashPanel.SetActive(true);
            }

            if (Singleton<UserData>.Instance.BestScore >= Singleton<GameData>.Instance.ELEVATOR_HIGH_MIN_CONDITION)
            {
                dashPanel.transform.localPosition = new Vector3(-15, 5, 0);
                dashHighLabel.text = Singleton<GameData>.Instance.gameItemInfoDic[GameData.GAME_ITEM.ELEVATOR_HIGH].price.ToString();
                dashHighPanel.SetActive(true);
                dashHighPanel.transform.localPosition = new Vector3(15, 5, 0);
            }
        }
    }

    void _onAddGaugeItemWithSave()
    {        
        _onAddGaugeItem();
        Singleton<UserData>.Instance.updateOnOff(GameData.ONOFF_ID.ADD_GAUGE, true);
    }

    /// <summary>
    /// The Contains check keeps the item from being listed twice when the boost is turned on again.
    /// Both gauge bars are filled to 1.0, and the second one is shown.
    /// </summary>
    void _onAddGaugeItem()
    {
        this.addGaugeButtonOn.SetActive(true);

        if (!Singleton<GameData>.Instance.useGameItemList.Contains(GameData.GAME_ITEM.ADD_GAUGE))
        {
            Singleton<GameData>.Instance.useGameItemList.Add(GameData.GAME_ITEM.ADD_GAUGE);
        }

        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().GuageBar.fillAmount = 1.0f;
        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().GuageBar2.fillAmount = 1.0f;
        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().GuageBar2.enabled = true;
    }

    void _offAddGaugeItemWithSave()
    {        
        _offAddGaugeItem();
        Singleton<UserData>.Instance.updateOnOff(GameData.ONOFF_ID.ADD_GAUGE, false);
    }

    /// <summary>
    /// Turning off drops the main bar back to a fill of 0.5 and hides the second bar. List.Remove
    /// does nothing when the item is absent.
    /// </summary>
    void _offAddGaugeItem()
    {
        this.addGaugeButtonOn.SetActive(false);
        Singleton<GameData>.Instance.useGameItemList.Remove(GameData.GAME_ITEM.ADD_GAUGE);

        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().GuageBar.fillAmount = 0.5f;
        Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().GuageBar2.enabled = false;
    }

    /// <summary>
    /// Toggles by list membership. A listed item is turned off with no balance check; otherwise it
    /// is turned on only when its gem price is at most the gem balance.
    /// </summary>
    public void onAddGaugeButtonTouch()
    {
        if (Singleton<GameData>.Instance.useGameItemList.Contains(GameData.GAME_ITEM.ADD_GAUGE))
        {
            _offAddGaugeItemWithSave();
        }
        else
        {
            if (Singleton<GameData>.Instance.gameItemInfoDic[GameData.GAME_ITEM.ADD_GAUGE].price <= Singleton<UserData>.Instance.gemCount)
            {
                _onAddGaugeItemWithSave();
            }
            else
            {
                _showGemShop();
            }
        }
    }

    /// <summary>
    /// Like add gauge, but the pet exp boost only sets its button and list entry, with no gauge
    /// change.
    /// </summary>
    void _onDoublePetExpItemWithSave()
    {
        _onDoublePetExpItem();
        Singleton<UserData>.Instance.updateOnOff(GameData.ONOFF_ID.PET_EXP, true);
    }

    void _onDoublePetExpItem()
    {
        this.petExpButtonOn.SetActive(true);

        if (!Singleton<GameData>.Instance.useGameItemList.Contains(GameData.GAME_ITEM.PET_EXP))
        {
            Singleton<GameData>.Instance.useGameItemList.Add(GameData.GAME_ITEM.PET_EXP);
        }
    }

    void _offDoublePetExpItemWithSave()
    {        
        _offDoublePetExpItem();
        Singleton<UserData>.Instance.updateOnOff(GameData.ONOFF_ID.PET_EXP, false);
    }

    void _offDoublePetExpItem()
    {
        this.petExpButtonOn.SetActive(false);
        Singleton<GameData>.Instance.useGameItemList.Remove(GameData.GAME_ITEM.PET_EXP);
    }

    /// <summary>
    /// Same toggle pattern as the add gauge button, using the pet exp item's price.
    /// </summary>
    public void onDoublePetExpButtonTouch()
    {
        if (Singleton<GameData>.Instance.useGameItemList.Contains(GameData.GAME_ITEM.PET_EXP))
        {
            _offDoublePetExpItemWithSave();
        }
        else
        {
            if (Singleton<GameData>.Instance.gameItemInfoDic[GameData.GAME_ITEM.PET_EXP].price <= Singleton<UserData>.Instance.gemCount)
            {
                _onDoublePetExpItemWithSave();
            }
            else
            {
                _showGemShop();
            }
        }
    }

    void _onElevatorItem()
    {
        dashButtonOn.SetActive(true);

        if (!Singleton<GameData>.Instance.useGameItemList.Contains(GameData.GAME_ITEM.ELEVATOR))
        {
            Singleton<GameData>.Instance.useGameItemList.Add(GameData.GAME_ITEM.ELEVATOR);
        }
    }

    void _onElevatorItemWithSave()
    {
        _onElevatorItem();
        Singleton<UserData>.Instance.updateOnOff(GameData.ONOFF_ID.ELEVATOR, true);
    }

    void _offElevatorItem()
    {
        dashButtonOn.SetActive(false);
        Singleton<GameData>.Instance.useGameItemList.Remove(GameData.GAME_ITEM.ELEVATOR);
    }

    void _offElevatorItemWithSave()
    {
        _offElevatorItem();
        Singleton<UserData>.Instance.updateOnOff(GameData.ONOFF_ID.ELEVATOR, false);
    }

    /// <summary>
    /// Elevator is priced in coins and opens the coin shop when the balance is short. Turning it on
    /// also turns the high elevator off and saves that state, so these handlers never leave both on
    /// together.
    /// </summary>
    public void onElevatorButtonTouch()
    {
        if (_isLockDashButton)
        {
            return;
        }

        if (Singleton<GameData>.Instance.useGameItemList.Contains(GameData.GAME_ITEM.ELEVATOR))
        {
            _offElevatorItemWithSave();
        }
        else
        {
            if (Singleton<GameData>.Instance.gameItemInfoDic[GameData.GAME_ITEM.ELEVATOR].price <= Singleton<UserData>.Instance.coinCount)
            {
                _onElevatorItemWithSave();
                _offElevatorHighItemWithSave();
            }
            else
            {
                _showCoinShop();
            }
        }
    }

    //High Elevator
    void _onElevatorHighItem()
    {
        dashHighButtonOn.SetActive(true);

        if (!Singleton<GameData>.Instance.useGameItemList.Contains(GameData.GAME_ITEM.ELEVATOR_HIGH))
        {
            Singleton<GameData>.Instance.useGameItemList.Add(GameData.GAME_ITEM.ELEVATOR_HIGH);
        }
    }

    void _onElevatorHighItemWithSave()
    {
        _onElevatorHighItem();
        Singleton<UserData>.Instance.updateOnOff(GameData.ONOFF_ID.ELEVATOR_HIGH, true);
    }

    void _offElevatorHighItem()
    {
        dashHighButtonOn.SetActive(false);
        Singleton<GameData>.Instance.useGameItemList.Remove(GameData.GAME_ITEM.ELEVATOR_HIGH);
    }

    void _offElevatorHighItemWithSave()
    {
        _offElevatorHighItem();
        Singleton<UserData>.Instance.updateOnOff(GameData.ONOFF_ID.ELEVATOR_HIGH, false);
    }

    /// <summary>
    /// Mirrors onElevatorButtonTouch, but it is priced in gems and opens the gem shop. Turning it
    /// on switches the normal elevator off and saves that state.
    /// </summary>
    public void onElevatorHighButtonTouch()
    {
        if (_isLockDashHighButton)
        {
            return;
        }

        if (Singleton<GameData>.Instance.useGameItemList.Contains(GameData.GAME_ITEM.ELEVATOR_HIGH))
        {
            _offElevatorHighItemWithSave();
        }
        else
        {
            if (Singleton<GameData>.Instance.gameItemInfoDic[GameData.GAME_ITEM.ELEVATOR_HIGH].price <= Singleton<UserData>.Instance.gemCount)
            {
                _onElevatorHighItemWithSave();
                _offElevatorItemWithSave();
            }
            else
            {
                _showGemShop();
            }
        }
    }

    /// <summary>
    /// Opens the coin shop and calls updateCoinShop to refresh it.
    /// </summary>
    void _showCoinShop()
    {
        Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().CoinShopUI.SetActive(true);
        Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().CoinShopUI.GetComponent<CoinShopManager>().updateCoinShop();
    }

    /// <summary>
    /// Uses the updateGemShop overload without a callback, so closing the shop calls nothing back
    /// in this screen.
    /// </summary>
    void _showGemShop()
    {
        Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().GemShopUI.SetActive(true);
        Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().GemShopUI.GetComponent<GemShopManager>().updateGemShop();        
    }

    public void onShowGemShopPopupTouch()
    {
        _showGemShop();
    }
}
