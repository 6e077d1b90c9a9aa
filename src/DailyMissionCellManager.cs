/*
 * Draws one daily mission row from a UserData.DailyMissionData: the character's icon, the target
 * count with its TOTAL or BEST label, and either a progress gauge or the complete marks.
 */
using UnityEngine;

public class DailyMissionCellManager : MonoBehaviour {

    public UISprite iconSprite;
    public GameObject completeText;
    public GameObject completeBar;
    public UISprite conditionSprite;
    public UILabel conditionLabel;
    public UISprite gaugeBar;
    public UILabel gaugeLabel;
    
    // Use this for initialization
	void Start () {
        
	}

    public void initDailyMission(UserData.DailyMissionData dailyMissionData)
    {
        // Resets the complete marks first so that a reused cell keeps no state from an earlier
        // mission.
        completeText.SetActive(false);
        completeBar.SetActive(false);
        gaugeLabel.enabled = true;

        GameData.DAILY_MISSION_TYPE type = dailyMissionData.type;
        int count = dailyMissionData.count;
        int maxCount = dailyMissionData.maxCount;

        iconSprite.spriteName = Singleton<GameData>.Instance.CharacterPath[dailyMissionData.charID].aniName.iconName;

        if (count >= maxCount)
        {
            completeText.SetActive(true);
            completeBar.SetActive(true);
            gaugeLabel.enabled = false;
        }

        else
        {
            // The float casts avoid integer division: 3 of 10 gives a fill of 0.3 and the text
            // "3/10". A maxCount of 0 with a non-negative count goes to the complete branch, so
            // this line never divides by zero.
            gaugeBar.fillAmount = (float)count / (float)maxCount;
            string countStr = count.ToString() + "/" + maxCount.ToString();
            gaugeLabel.text = countStr;
        }
        
        conditionLabel.text = maxCount.ToString();
        
        // Any other type leaves conditionSprite as it was.
        if (type == GameData.DAILY_MISSION_TYPE.TOTAL)
            conditionSprite.spriteName = "ui_mission_text_total";

        else if (type == GameData.DAILY_MISSION_TYPE.BEST)
            conditionSprite.spriteName = "ui_mission_text_best";
    }
}
