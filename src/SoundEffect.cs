using UnityEngine;

public enum SoundEffect : int
{
    BEEP,			// beep音
    CANCEL,			// cancel音
    CURSOL,			// cursol移動
    DATAFIX,		// DataFix
    ENTER,			// Enter
    LOADING_B,		// Loading
    /// <summary>
    /// Closes the loading sound begun by LOADING_B.
    /// </summary>
    LOADING_E,
    POWER_OFF,		// ロゴ演出終了(電源OFF風SE)
    POWER_ON,		// ロゴ演出開始(電源ON風SE)
    TARGET_SELECT,	// 対象選択
    TYPE,			// type
    CLOSE,			// タブクローズ
    OPEN,			// タブオープン
    TAPE_FF_B,		// 早送り開始
    TAPE_FF_LOOP,	// 早送り中
    TAPE_FF_E,		// 早送り終了
    TAPE_REW,		// 巻き戻し
    TAPE_PLAY,		// 再生
    TAPE_STOP,		// 停止
    TAPE_SWITCH,	// BGM切り替え
    TAPE_HELI,		// ヘリ音
    MBG_BEGIN_BUILD, // SE_MB_Agl_Built_Start 建設開始
    MBG_GET_ITEM,	 // SE_MB_Agl_Item_Get	  アイテム入手
    MBG_GET_MONEY,	 // SE_MB_Agl_Money_Get  マネー入手
    MBG_POP_MONEY,	 // SE_MB_Agl_Money_Pop  出資完了
    MBG_LOG_ALERT,	 // SE_MB_Agl_Notice_Alert お知らせ
    MBG_END_BUILD,	 // SE_MB_Agl_Built_End  建設終了
    MBG_SOMETHING_HAPPEN,	// SE_MB_Agl_DataFix2  DataFixみたいなネットワークが遮断されたような音
    MBG_MB_DAY,		// SE_MB_Agl_MB_Day 点滅する光の音
    SKELETON_ENTER_1, // SE_MB_Agl_Pc_Text1	ドローン
    SKELETON_ENTER_2, // SE_MB_Agl_Pc_Text2	人工音1
    SKELETON_ENTER_3, // SE_MB_Agl_Pc_Text3	自然音
    /// <summary>
    /// MAX is 32, the number of effects before it; new effects go above it to keep that true.
    /// </summary>
    MAX				  // 最大値
};
