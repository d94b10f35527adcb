/*
 * Shares a bilingual invite message containing the player's registered serial code through the
 * platform share sheet, then posts the player's diamond, coin and star counts to a history
 * endpoint.
 */
using UnityEngine;

public class InviteShareButton : MonoBehaviour {

    const string AndroidURL = "http://invite.example/s/share";
    const string iOSURL = "";
    const string Line1Jp = "可愛いハムちゃんがいっぱいだよ！";
    const string Line1En = "Cute Hamster's Life!";
    const string Line2Jp = "いっしょにあそぼう！！";
    const string Line2En = "Let's play together!";
    const string Line3Jp = "シリアルコード : ";
    const string Line3En = "Serial code : ";
    const string tag = "#hamsterlife_game";

	void OnClick(){
        // This guard protects every later SaveData access, since without a registered id there is
        // no serial code to share.
        if (SaveData.instance == null || SaveData.instance.data == null || string.IsNullOrEmpty(SaveData.instance.data.resisteredId))
        {
            return;
        }

        string code = SaveData.instance.data.resisteredId;
        string shareText = string.Empty;

        // The language check runs twice so that the greeting and the serial-code line both use the
        // same language.
        if (MainManager.Japanese(true))
            shareText = Line1Jp + "\n\n" + Line2Jp;
        else
            shareText = Line1En + "\n\n" + Line2En;

        if (MainManager.Japanese(true))
            shareText += "\n\n" + Line3Jp + code;
        else
            shareText += "\n\n" + Line3En + code;

        shareText += "\n\nAndroid\n" + AndroidURL;

        if (!string.IsNullOrEmpty(iOSURL))
            shareText += "\n\niOS\n";

        shareText += "\n\n" + tag;

        SocialConnector.Share(shareText, "");

        // The array alternates field names and values, so entries must stay in pairs, and the
        // request is only sent when Start is called below.
        ObveZa.MonoBehaviour.WWW.Json.JsonOperation Json = ObveZa.MonoBehaviour.WWW.Json.JsonManager.Create("http://api.example:8080/HamsterLife2Web/rest/history/insertUserAction",
              new string[]{
                "device_id",Global.deviceId,
                "user_state01", SaveData.instance.data.diamondPoint.ToString(),
                "user_state02", SaveData.instance.data.coinNum.ToString(),
                "user_state03", WorldManager.getStageStarsNum(WorldManager.Mode.Normal).ToString(),
                "action_category", "200",
                "app_ver", "1"
        });

		Json.Start();
    }
}
