/*
 * Gathers fixed values shared across the game: platform store URLs, colosseum gold rewards, serial
 * codes, tutorial numbers, display scales, friend point amounts, event dungeon positions and
 * common item IDs. All but Array_Event_Effect_Id are compile-time constants, inlined wherever they
 * are read.
 */
using UnityEngine;

/// <summary>
/// 共通で使用する固定(変更しない前提)の値などをたっぷり
/// </summary>
public static class CommonDefine
{
    public const string URL_ANDROID = "https://play.google.com/store/apps/details?id=jp.co.dravito.lormerio.clusterbattleofficial";
    public const string URL_IPHONE = "https://itunes.apple.com/jp/app/kurasutabatoru/id1122385899?l=ja&ls=1&mt=8";


    /// <summary>
    /// A loss pays one fifth of a win: 200 gold against 1000.
    /// </summary>
    public const int COLOSSEUM_WIN_GOLD = 1000;          // コロシアム報酬
    public const int COLOSSEUM_LOSE_GOLD = 200;          // コロシアム敗北報酬

    public const string BETA_LAST_DUNGEON = "嵐の塔";     // 体験版ダンジョン最終ダンジョン名



    public static readonly int[] Array_Event_Effect_Id =
    {
        32,
		163,
		170,
		173,
        174,
        177
    };

    public const int REVIEW_DIALOG_DIR = 8;
    public const int GACHA_HR_DIR = 9;

    // シリアルID
    public const string SERIAL_ID_BETA_PLAY = "gLxAG8";
    public const string SERIAL_ID_BETA_CLEAR = "u6KKUE";
    public const string SERIAL_ID_RESERVATION = "WgCU4P";
    public const string SERIAL_ID_COLLABO_DROP_ERASER = "DropEraser";   //コラボ実装時一時的に作成

    // チュートリアル
    public const int TUTORIAL_DUNGEON      = 0;     // ダンジョン
    /// <summary>
    /// With TUTORIAL_DUNGEON these values run 0 to 9 with no gaps or repeats, so each tutorial has
    /// a distinct number and a new one would take 10.
    /// </summary>
    public const int TUTORIAL_HOME         = 1;     // ホーム画面
    public const int TUTORIAL_QUEST        = 2;     // クエストメニュー
    public const int TUTORIAL_ITEM         = 3;     // アイテム画面
    public const int TUTORIAL_SHOP         = 4;     // ショップ画面
    public const int TUTORIAL_GACHA        = 5;     // ガチャ
    public const int TUTORIAL_ETC          = 6;     // その他メニュー
    public const int TUTORIAL_COLOSSEUM    = 7;     // コロシアム
    public const int TUTORIAL_BAR          = 8;     // ホーム画面(BAR)
    public const int TUTORIAL_LEGIONBRANCH = 9;     // 軍団支部へようこそ
    

    // 装備能力を盛って表示する値
    public const int EQUIP_STATUS_FAKE_SCALE = 10;

    // 同行
    public const float TOGETHER_MEMBER_SCALE = 0.8f;
    /// <summary>
    /// A friend companion's scale is 0.9 against 0.8 for a member, so 100 scaled becomes 90 rather
    /// than 80.
    /// </summary>
    public const float TOGETHER_FRIEND_SCALE = 0.9f;

    // フレンドポイント
    public const int GREETING_FP = 10;
    /// <summary>
    /// Accompanying a friend earns three times the friend points of a non-friend, 30 against 10.
    /// </summary>
    public const int TOGETHER_FP_FRIEND = 30;
    public const int TOGETHER_FP_NOT_FRIEND = 10;

    // 「頑張ってください！」フレポ送信
    public const int CHEER_FP = 100;

    // イベントダンジョン
    public const int EVENT_DUNGEON_BOSS_AREA_DIR = 6;
    public const int EVENT_DUNGEON_BOSS_AREA_IDX = 7;
    public const int EVENT_DUNGEON_BOSS_AREA_LIMIT = 30;

    // その他
    public const int EVENT_DUNGEON_TUTORIAL_IDX = 22;

    // よく使うアイテムIDを列挙
    public const int ITEM_ID_HEAL_POTION = 6000;
    /// <summary>
    /// Item IDs fall in blocks: potions at 6000 and 6010, ores from 7000 to 7020 in steps of 5, the
    /// 8000 series from 8000 to 8004 without gaps, and 20000 to 20002 for orbs, gold and friend
    /// points.
    /// </summary>
    public const int ITEM_ID_MAGIC_POTION = 6010;
    public const int ITEM_ID_ORE_N = 7000;
    public const int ITEM_ID_ORE_R = 7005;
    public const int ITEM_ID_ORE_HR = 7010;
    public const int ITEM_ID_ORE_SR = 7015;
    public const int ITEM_ID_ORE_RAINBOW = 7020;
    public const int ITEM_ID_RESET_STATUS = 8000;
    public const int ITEM_ID_COLOSSEUM_TICKET = 8001;
    public const int ITEM_ID_ADD_STATUS = 8002;
    public const int ITEM_ID_RELEASE_SPHERE = 8003;
    public const int ITEM_ID_ADD_LIMIT = 8004;
    public const int ITEM_ID_ORB = 20000;
    public const int ITEM_ID_GOLD = 20001;
    public const int ITEM_ID_FRIEND_POINT = 20002;
    public const int ITEM_ID_TREASURE_TRUE = 50000;
}
