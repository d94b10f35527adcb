/// <summary>
/// ショップと広告の設定
/// </summary>
public static class DiamondShop
{
	// 無料プレイ
	public static bool FreeStage = true;
	/// <summary>
	/// These two entries match the StageFree and StrokeFree items in BuyDiamondButton.itemList: a
	/// price of 10 and 1800 seconds.
	/// </summary>
	public static int FreeStagePrice = 10;
	public static bool FreeStagePriceTypeDiamond = true;
	/// <summary>
	/// 1800 seconds is 30 minutes.
	/// </summary>
	public static int FreeStageTime = 1800;	//秒
	public static bool FreeStroke = true;
	public static int FreeStrokePrice = 10;
	public static bool FreeStrokePriceTypeDiamond = true;
	public static int FreeStrokeTime = 1800;	//秒

	// 動画広告
	public static bool UnityAdsActive = true;
	public static int UnityAdsHeartMaxNum = 5;	//ライフ1つまでに見る回数
	public static int UnityAdsDailyDispNum = 10;	//1日に見れる回数
	/// <summary>
	/// The three ad network shares add up to 100 (30 + 30 + 40).
	/// </summary>
	public static int AdColonyParcent = 30;
	public static int AppLovinParcent = 30;
	public static int UnityAdsParcent = 40;

	// タイトルの広告を出す星のあるステージ数
	public static int AdDispStage = 5;
}
