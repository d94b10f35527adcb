using UnityEngine;

namespace Cross
{
	/// <summary>
	/// Every member has an explicit number, so reordering or inserting members leaves the existing
	/// values unchanged.
	/// </summary>
	public enum AdSetting
	{
		/// <summary>
		/// No member is 0, so default(AdSetting) and unassigned fields match none of these names,
		/// not even None.
		/// </summary>
		None = -1,					// なし
		Mediation = 1,				// メディエーション
		InitInterstitical = 2,		// 起動時の広告
		TitleExitDialog = 3,		// タイトル画面終了時の広告
		TitleInterstiticalIcon = 4,	// タイトル画面のインタースティシャルアイコン広告
		ResultIconLeft = 5,			// リザルト画面のアイコン広告（左側のボタン）
		ResultIconCenter = 6,		// リザルト画面のアイコン広告（中央のボタン）
		ResultIconRight = 7,		// リザルト画面のアイコン広告（右側のボタン）
		ResultInterstitical = 8,	// リザルト画面のインタースティシャル広告
		NoLifeIconLeft = 9,			// ライフ不足画面のアイコン広告（左側のボタン）
		NoLifeIconCenter = 10,		// ライフ不足画面のアイコン広告（中央のボタン）
		NoLifeIconRight = 11,		// ライフ不足画面のアイコン広告（右側のボタン）
		NoLifeGameFeatWall = 12,	// ライフ不足画面のゲームフィートウォール広告
		ReferrerInterstitical = 13,	// アフィリエイト起動時の広告
		ReferrerExitDialog = 14,	// アフィリエイト終了時の広告
		ScreenSwitchingInterstitical = 15,	// 画面切り替え時の広告
		CloseEventInterstitical = 16,	// クレジット終了時の広告
		CloseShopInterstitical= 17,		// エサ購入時の広告
		CloseMenuInterstitical = 18,	// メニュー終了時の広告
		CloseFurnitureShopInterstitical = 19,	// 家具購入時の広告
		RewardInterstitial = 20,	// 特典成功時の広告
		ResultFooterIcon = 21,		// リザルト画面のフッター広告（中央上のボタン）
		ReturnVisitInterstitical = 22,	// 再訪者インタースティシャル広告
		TitleCatInterstitialIcon = 23,	// タイトル画面キャット側のインタースティシャルアイコン広告
		CageCatInterstitialIcon = 24,	// ひめさん保護ゲージ非表示時のインタースティシャルアイコン広告
		ResultHeaderIcon = 25,		// リザルト画面のヘッダー広告（中央上のボタン）
		PlaygroundSwitchingInterstitical = 26,	// 遊園地モード切り替え時の広告
	}
}
