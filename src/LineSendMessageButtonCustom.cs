/*
 * Extends a LINE send-message button that is hidden unless the game language is Japanese. A click
 * first checks that LINE is installed and shows an error window if it is not. When LineResult
 * runs, the device id and type are reported to a server, and a returned count between 1 and limit
 * grants a reward.
 */
using UnityEngine;

/// <summary>
/// LINEで「ともだち招待」のボタンクリック時に発生
/// </summary>
public class LineSendMessageButtonCustom : Cross.Android.LineSendMessageButton
{

    #region Editor

    [SerializeField]
    int limit;
    [SerializeField]
    int type;
    
    public UILabel buttonLabel;
    public MessageWindow errorWindow;
    public UILabel errorLabel;

    #endregion

    // Use this for initialization
    void Start()
    {
        if (!Application.isPlaying) return;

        if (!MainManager.instance.GetLanguageIsJapanese(false))
            gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (!Application.isPlaying) return;

        // The label is reset every frame so it follows a language change without any other hook.
        buttonLabel.text = MainManager.instance.GetLanguageIsJapanese(false) ? "トーク" : "Talk";
    }

    void OnClick()
    {
        if (!Application.isPlaying) return;

        // LINEがインストールされていない場合の処理
        if (!Cross.Android.LineManager.IsExistApplication)
        {
            errorLabel.text = MainManager.instance.GetLanguageIsJapanese(false) ? "インストールしてないよ！" : "Not installed!";
            errorWindow.openFlag = true;
            return;
        }

        base.OnClick();
    }

    // LINEで友達にゲームを教えるが戻ってきた時の処理
    void LineResult(string result)
    {

        Cross.LineService.SendMessage(Global.deviceId, type, LineSuccess, null, null);

    }

    // 成功後の処理
    void LineSuccess(Cross.JsonOperation jo)
    {
        //送信確認

        if (jo == null) return;
        var json = jo.GetJson<Cross.UtilityJsonObject>();

        if (json == null) return;

        // The count must lie between 1 and limit inclusive; for example, with limit 3, counts 1 to
        // 3 give the reward and 0 or 4 do not.
        if (json.count <= limit && json.count >= 1)
        {
            PresentIncentive();
        }
    }


    void PresentIncentive()
    {

        // Only type 0 grants anything, one chance point that is saved at once; every other type is
        // ignored.
        switch (type)
        {
            case 0:

                SaveData.instance.data.chancePoint++;
                SaveData.instance.Save();
                break;

            default:
                break;
        }
    }

}
