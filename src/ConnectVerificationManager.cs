/*
 * Shows a waiting message with animated trailing dots. Start builds four copies of one
 * language-picked text with zero to three dots, and Update moves to the next copy whenever more
 * than 0.2 seconds have built up.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConnectVerificationManager : MonoBehaviour {

    public UILabel descLabel;

    private float _nowTime = 0;
    private int _nowIndex = 0;
    private List<string> _descList = new List<string>();

	// Use this for initialization
	void Start () {
        
        string text = string.Empty;
        
        if (Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN)
            text = "결제 완료중 입니다.\n잠시만 기다려 주세요";
        else
            text = "Please wait";
        
        _descList.Add(text);
        _descList.Add(text + ".");
        _descList.Add(text + "..");
        _descList.Add(text + "...");
	}

    // Update is called once per frame
    void Update()
    {
        // The label stays unset until the first 0.2 seconds pass, because Start only fills the
        // list.
        if (_nowTime > 0.2f)
        {
            _updateDescription();
            _nowTime = 0;
        }

        _nowTime += Time.deltaTime;
    }

    private void _updateDescription()
    {
        // The index wraps to 0 after the last entry, so the dots cycle from none to three and
        // back.
        descLabel.text = _descList[_nowIndex];
        _nowIndex += 1;
        if (_nowIndex >= _descList.Count)
            _nowIndex = 0;
    }
}
