/*
 * Sets up one offerwall cell of the gem shop, and on a tap opens the offerwall at the same index
 * in GameData's list.
 */
using UnityEngine;

public class GemShopCellManager : MonoBehaviour
{
    public GameData.OFFERWALL_TYPE _offerWallType;
    public UISprite cellBg;

    int _cellIndex;

    void Start()
    {

    }

    public void updateGemCell(int cellIndex, GameData.OFFERWALL_TYPE offerWallType)
    {
        _cellIndex = cellIndex;
        _offerWallType = offerWallType;
        // Sprite names are 1-based: cell index 0 shows ui_gemshop_free1.
        cellBg.spriteName = "ui_gemshop_free" + (cellIndex + 1).ToString();
    }

    public void onSelectButton()
    {
        Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().showAndroidOfferwall(Singleton<GameData>.Instance.offerwallList[_cellIndex]);
    }
}
