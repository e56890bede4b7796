/*! @file StringTable.cs
    @brief 固定文字系テーブル
    @date 2014/09/02
*/

//! @brief 固定文字テーブル
public static class StringTable
{
	// ===========================================================================
	// FIXED STRING (システム固定文字)
	// ===========================================================================

	public static string PARAM_LEVEL = "レベル";
	/// <summary>
	/// Holds the same text as LAYOUT_QUEST_NO_FRIED and LAYOUT_QUEST_DUNGEON_TERMS_NONE, but each
	/// is a separate field, so reassigning one at runtime leaves the other two unchanged.
	/// </summary>
	public static string PARAM_NONE = "なし";
	/// <summary>
	/// The exit confirmation is split over two lines by the embedded \n, so the dialog that shows
	/// it must allow at least two lines of text.
	/// </summary>
	public static string TASK_END_CATION = "アプリを終了します\nよろしいですか？";

	/// <summary>
	/// Store page text for sharing; the Android and iOS entries are chosen by platform elsewhere,
	/// so both must be kept in step when the store listing changes.
	/// </summary>
	public static string SHARE_URL_ANDROID = "https://play.google.com/store/apps/details?id=jp.co.dravito.lormerio.clusterbattleofficial";
	public static string SHARE_URL_IOS = "https://itunes.apple.com/jp/app/clusterbattleofficial/id1122385899?l=ja&ls=1&mt=8";

	/// <summary>
	/// Unlike the Android share entry above, this one uses the market: URI scheme, which opens the
	/// store app directly; the iOS market entry is the same web address as the iOS share entry.
	/// </summary>
	public static string MARKET_URL_ANDROID = "market://details?id=jp.co.dravito.lormerio.clusterbattleofficial";
	public static string MARKET_URL_IOS = "https://itunes.apple.com/jp/app/clusterbattleofficial/id1122385899?l=ja&ls=1&mt=8";

	/// <summary>
	/// Bracketed tags such as [F0BD35FF] open a markup span that [-] closes; every span in these
	/// strings is closed, and an unclosed tag would carry its styling into the rest of the text.
	/// </summary>
	public static string REVIEW_PLEASE_TEXT = "[F0BD35FF]クラスターバトルをプレイしていただきありがとうございます！[-]\n\nアプリを楽しんでいただけましたら\n評価にて[F0BD35FF]★5[-]を付けてもらえると\n光栄です！";

	/// <summary>
	/// &lt;nickname&gt; is a literal placeholder; this class has no methods, so the caller must
	/// replace it before display or the angle-bracket token will appear on screen.
	/// </summary>
	public static string EVENT_REWARD_DIALOG = "イベントの報酬として\n\n<nickname>\nを獲得しました！\nその他の報酬は[F0BD35FF]軍団支部[-]のプレゼント\nから受け取ることができます";
	/// <summary>
	/// Ends with \n, so when several of these are concatenated each title lands on its own line.
	/// </summary>
	public static string EVENT_REWARD_NICKNAME = "称号「<nickname>」\n";
	public static string EVENT_REWARD_TIME = "イベント報酬";
	/// <summary>
	/// Captions are numbered 1 to 3; the first has the same text as EVENT_REWARD_TIME, and the
	/// second and third name the two event types.
	/// </summary>
	public static string EVENT_REWARD_CAPTION_1 = "イベント報酬";
	public static string EVENT_REWARD_CAPTION_2 = "ドラゴンダンジョンイベント報酬";
	public static string EVENT_REWARD_CAPTION_3 = "魔城攻略イベント報酬";

	// シーンキャプション
	public static string SCENE_CAPTION_HOME = "ホームタウン";
	public static string SCENE_CAPTION_QUEST = "クエスト";
	public static string SCENE_CAPTION_ITEM = "所持品";
	public static string SCENE_CAPTION_SHOP = "ショップ";
	public static string SCENE_CAPTION_ETC = "その他";
	/// <summary>
	/// Built by a static field initializer, so it copies the five caption values as they stand at
	/// type initialization; reassigning SCENE_CAPTION_HOME afterwards does not change index 0.
	/// Order is home 0, quest 1, item 2, shop 3, other 4, and reordering shifts which caption each
	/// index yields.
	/// </summary>
	public static string[] SCENE_CAPTIONS = new string[] {
		SCENE_CAPTION_HOME, 
		SCENE_CAPTION_QUEST, 
		SCENE_CAPTION_ITEM, 
		SCENE_CAPTION_SHOP,
		SCENE_CAPTION_ETC };



	// ===========================================================================
	// BETA STRING (β版で使用)
	// ===========================================================================

	/* β版ブロック */
	public static string BETA_BLOCK_FUNC = "β版では利用できません\n正式版をお待ちください";

	/// <summary>
	/// The reward amounts appear as literals here and again in REWARD_BETA_PLAY_MESSAGE and
	/// REWARD_BETA_CLEAR_MESSAGE (900 and 2000), so changing a reward means editing both places.
	/// </summary>
	public static string BETA_NORMAL_REWARD = "β版プレイ称号\n900オーブ";
	public static string BETA_CLEAR_REWARD = "β版プレイ称号\nβ版クリア称号\n2000オーブ";
	public static string BETA_LAST_AREA_CLEAR = "クリアおめでとうございます！\nベータ版でのノーマルダンジョンは\nここまでとなります\n\n正式版での特典が追加されましたので\n「その他」画面からご確認ください";
	/// <summary>
	/// Carries one &lt;nickname&gt; slot for the single play title listed in BETA_NORMAL_REWARD.
	/// </summary>
	public static string REWARD_BETA_PLAY_MESSAGE = "β版をプレイいただき\nありがとうございます！\n\n[F0BD35FF]称号「<nickname>」[-]\n[F0BD35FF]900オーブ[-]を獲得しました";
	/// <summary>
	/// Uses &lt;nickname1&gt; and &lt;nickname2&gt; because BETA_CLEAR_REWARD lists two titles; a
	/// caller that only replaces &lt;nickname&gt; would leave both tokens visible.
	/// </summary>
	public static string REWARD_BETA_CLEAR_MESSAGE = "β版をクリアいただき\nありがとうございます！\n\n[F0BD35FF]称号「<nickname1>」[-]\n[F0BD35FF]称号「<nickname2>」[-]\n[F0BD35FF]2000オーブ[-]を獲得しました";
	/// <summary>
	/// Fixed message with no placeholders; the 1000 amount is text only and is not read as a number
	/// anywhere in this class.
	/// </summary>
	public static string REWARD_RESERVATION_MESSAGE = "事前予約いただき\nありがとうございます！\n\n[F0BD35FF]1000オーブ[-]を獲得しました";
	public static string REWARD_COLLABO_DROP_ERASER = "消しゴム落としコラボ特典として\n\n[F0BD35FF]500オーブ[-]\n[F0BD35FF]コロシアムチケット 2枚[-]\n\nを獲得しました";

	/* ダンジョンクリア報酬 */
	public static string REWARD_DRAGON_DUNGEON_CLEAR = "エリア初回クリア報酬として\n[F0BD35FF]「<reward>」[-]\nを獲得しました！\n\n軍団支部のプレゼントから\n受け取ることができます";


	/* マスターDL追加 */
	public static string TITLE_OLD_VERSION = "新しいバージョンがあります\nアプリを更新して下さい";

	/* クエストTOP */
	public static string LAYOUT_QUEST_CAPTION_DUNGEON = "ダンジョン選択";
	public static string LAYOUT_QUEST_CAPTION_EVENT = "イベントダンジョン選択";
	public static string LAYOUT_QUEST_CAPTION_AREA = "エリア選択";
	public static string LAYOUT_QUEST_CAPTION_FRIEND = "同行者選択";
	public static string LAYOUT_QUEST_CAPTION_CONFIRM = "開始確認";

	/// <summary>
	/// Loading captions come in start/end pairs for quest and colosseum, each split over two lines.
	/// </summary>
	public static string LAYOUT_QUEST_AD_LOADING_START = "クエスト\n読み込み中";
	public static string LAYOUT_QUEST_AD_LOADING_END = "クエスト\n読み込み完了";
	public static string LAYOUT_COLOSSEUM_AD_LOADING_START = "コロシアム\n読み込み中";
	public static string LAYOUT_COLOSSEUM_AD_LOADING_END = "コロシアム\n読み込み完了";

	public static string LAYOUT_QUEST_NO_FRIED = "同行者なし";
	public static string LAYOUT_QUEST_AREA_STAMINA = "消費スタミナ";
	/// <summary>
	/// The two leading ideographic spaces pad the four-character label to six characters, the same
	/// width as LAYOUT_QUEST_AREA_STAMINA, so the two labels line up when stacked.
	/// </summary>
	public static string LAYOUT_QUEST_AREA_FLOOR = "　　フロア数";

	public static string LAYOUT_QUEST_SWITCH_NORMAL = "ノーマル";
	public static string LAYOUT_QUEST_SWITCH_EVENT = "イベント";

	///クエスト編成
	public static string LAYOUT_QUEST_WEEK_CHANGE = "日付が変わりました\nダンジョン情報を再読み込みします";
	public static string LAYOUT_QUEST_ENTRY_FAILURE = "このエリアは現在解放されていません\nダンジョン情報を再読み込みします";
	public static string LAYOUT_QUEST_RESUME = "クエストの中断データがあります\n\n再開しますか？";

	public static string LAYOUT_QUEST_DUNGEON_TERMS_NONE = "なし";
	/// <summary>
	/// Each dungeon-term entry is a short multi-line description using \n as line breaks; they
	/// contain no placeholders.
	/// </summary>
	public static string LAYOUT_QUEST_DUNGEON_TERMS_SEARCH = "一日一回限定\nモンスターの出現なし\n洞窟の最深部まで辿りつこう！";
	public static string LAYOUT_QUEST_DUNGEON_TERMS_FIX_WEPON = "指定武器をひとつ以上装備している\n同行者なし";
	public static string LAYOUT_QUEST_DUNGEON_TERMS_FIX_WEPON_ELEMENT = "指定属性の武器をひとつ以上装備している\n同行者なし";
	public static string LAYOUT_QUEST_DUNGEON_TERMS_FIX_EQUIP = "指定レア度以下の装備\n同行者なし";
	/// <summary>
	/// Unlike its neighbors, this entry ends with a trailing \n, which adds an empty line when it
	/// is displayed or concatenated.
	/// </summary>
	public static string LAYOUT_QUEST_DUNGEON_TERMS_BOSS = "強敵モンスターのみ出現\n";
	public static string LAYOUT_QUEST_DUNGEON_TERMS_WEEK_ORE = "曜日限定\n各属性の鉱石獲得のチャンス！";
	public static string LAYOUT_QUEST_DUNGEON_TERMS_WEEK_GOLD = "曜日限定\n大量ゴールド獲得のチャンス！";
	public static string LAYOUT_QUEST_DUNGEON_TERMS_EXPERIENCE = "時間帯限定\n大量経験値獲得のチャンス！";
	public static string LAYOUT_QUEST_DUNGEON_TERMS_REINBOW_ORE = "時間帯限定\n虹色鉱石獲得のチャンス！";
	public static string LAYOUT_QUEST_DUNGEON_TERMS_ORE = "一日一回限定\n各属性の鉱石獲得のチャンス！";
	public static string LAYOUT_QUEST_DUNGEON_TERMS_EVENT_0 = "イベントダンジョン\n限定武器獲得のチャンス！";
	public static string LAYOUT_QUEST_DUNGEON_TERMS_MONDAMA = "時間帯限定！\n限定モン魂獲得のチャンス！";
	public static string LAYOUT_QUEST_DUNGEON_TERMS_TRAM = "イベントダンジョン\nトロッコに乗ってダンジョンを進め！";

	///イベント関連
	public static string LAYOUT_QUEST_DUNGEON_BOSS_AREA_RELEASE = "イベントダンジョン<dungeon>\n<area>が解放されました！";

	/// 所持品
	public static string LAYOUT_ITEM_CAPTION_SALE = "売却するアイテムを選択してください";
	public static string LAYOUT_ITEM_CAPTION_STRENGTH = "ベース強化アイテムを選択してください";
	public static string LAYOUT_ITEM_CATION_BASE_MAX = "ベース強化アイテムは最大レベルです\n変更を行ってください";
	public static string LAYOUT_ITEM_CAPTION_MATERIAL = "素材アイテムを選択してください";
	public static string LAYOUT_ITEM_CAPTION_MONSTER = "素材モンスターを選択してください";
	public static string LAYOUT_ITEM_MATERIAL_CATION = "HR以上のアイテムが\n素材に含まれています\n\n合成を開始しますか？";
	/// <summary>
	/// Each stat label has one &lt;num&gt; slot after the full-width colon; the five fields differ
	/// only in the stat name.
	/// </summary>
	public static string LAYOUT_ITEM_SHOP_STATUS_ATK = "攻撃：<num>";
	public static string LAYOUT_ITEM_SHOP_STATUS_DEF = "防御：<num>";
	public static string LAYOUT_ITEM_SHOP_STATUS_MAT = "魔攻：<num>";
	public static string LAYOUT_ITEM_SHOP_STATUS_MDF = "魔防：<num>";
	public static string LAYOUT_ITEM_SHOP_STATUS_SPD = "敏捷：<num>";
	public static string LAYOUT_ITEM_SHOP_ADS_DAYS = "残り<day>日";
	/// <summary>
	/// &lt;price&gt; is followed by no currency word here, so the caller must include the unit in
	/// the value it substitutes, unlike DUNGEON_FIELD_JW which appends the gold unit itself.
	/// </summary>
	public static string LAYOUT_ITEM_BUY_CATION = "<item> <num>個を\n<price>で\n購入しますか？";
	
	public static string LAYOUT_EQUIP_CATION_MAIN_WEAPON = "武器が装備されていません\n武器は3つとも装備してください";

	/// ガチャ
	public static string LAYOUT_GACHA_MULTI_CAPTION = "<cnt>連ガチャ";
	public static string LAYOUT_GACHA_NONE_MULTI = "連続ガチャ";
	/// <summary>
	/// Friend and orb gacha confirmations come in single and multi forms; the multi forms add a
	/// &lt;cnt&gt; slot before the draw-count suffix.
	/// </summary>
	public static string LAYOUT_GACHA_FRIEND_SINGLE_CONFIRM = "<num>FPで\nフレンドガチャを引きますか？";
	public static string LAYOUT_GACHA_FRIEND_MULTI_CONFIRM = "<num>FPで\n<cnt>連フレンドガチャを引きますか？";
	public static string LAYOUT_GACHA_ORB_SINGLE_CONFIRM = "<num>オーブで\nオーブガチャを引きますか？";
	public static string LAYOUT_GACHA_ORB_MULTI_CONFIRM = "<num>オーブで\n<cnt>連オーブガチャを引きますか？";

	/// その他
	public static string LAYOUT_ETC_LOAD_TITLE_CONFIRM = "タイトルへ戻ります";

	/// 軍団支部
	public static string LAYOUT_LEGION_BRANCH_ITEM_NUM = " <num>個";
	public static string LAYOUT_LEGION_BRANCH_ITEM_GET = "\nを受け取りました";
	/// <summary>
	/// &lt;current&gt; and &lt;num&gt; form a fraction such as 2/5; nothing here checks that
	/// current does not exceed num.
	/// </summary>
	public static string LAYOUT_LEGION_BRANCH_PERCENT = "[FF4732FF]達成度[-] <current>/<num>";
	public static string LAYOUT_LEGION_BRANCH_COLLECT_CATION = "受け取れるアイテムがありません";
	public static string LAYOUT_LEGION_BRANCH_COLLECT_GOLD = "<cnt>ゴールド";
	public static string LAYOUT_LEGION_BRANCH_COLLECT_ORB = "<cnt>オーブ";



	/// ダンジョン類
	public static string DUNGEON_TRAP = "罠だ！矢が飛んで来る！";
	public static string DUNGEON_TRAP_REPELS = "<player>は上手く矢を弾く事が出来た！";

	/// <summary>
	/// These battle entries hold only the predicate, beginning with a particle, so a subject name
	/// must be prepended, e.g. an enemy name followed by this text.
	/// </summary>
	public static string BATTLE_ENCOUNT_ENEMY = "が現れた！";
	/// <summary>
	/// The damage message is split around the number: this prefix, then the damage value, then
	/// BATTLE_ENEMY_DAMAGE_2.
	/// </summary>
	public static string BATTLE_ENEMY_DAMAGE_1 = "敵に";
	public static string BATTLE_ENEMY_DAMAGE_2 = "ダメージを与えた！";
	public static string BATTLE_ENEMY_DEAD = "を倒した";
	public static string BATTLE_ENEMY_FIRSTATTACK = "の先制！";

	//////////////////////////////////////////
	//☆モンスターのスキル用
	public static string BATTLE_ENEMY_POWER_CHARGE = "<enemy>は力をためている...";
	public static string BATTLE_ENEMY_POWER_RELEASE = "<enemy>はためていた力を解放した！！";
	public static string BATTLE_ENEMY_PHYSICS_COUNTER = "<enemy>は痛みの衝撃で怒っている！！";
	public static string BATTLE_ENEMY_MYSTERY_DANCE = "<enemy>のゲージダウン！";
	public static string BATTLE_ENEMY_SELF_RECOVERY = "<enemy>は全回復した！";
	public static string BATTLE_ENEMY_CONTINUATION = "<enemy>の連続攻撃！";
	public static string BATTLE_ENEMY_WONDERSPELL = "<enemy>は不思議な呪文を唱えた！";
	public static string BATTLE_ENEMY_ABSORPTION_MP = "<enemy>はMPを吸収した！";
	public static string BATTLE_ENEMY_RAGES = "<enemy>は暴れ始めた！";
	public static string BATTLE_ENEMY_SET_SWORD = "<enemy>は剣を構えた！";
	public static string BATTLE_ENEMY_FLAPS = "<enemy>は羽ばたいている…！";
	//↑ここまでモンスターのスキル用
	//////////////////////////////////////////

	public static string BATTLE_PLAYER_ATTACK = "<player>の攻撃！";
	/// <summary>
	/// Has no subject slot or particle, so it reads as a complete sentence without prepending a
	/// name, unlike the suffix entries nearby.
	/// </summary>
	public static string BATTLE_PLAYER_DAMAGE = "ダメージを受けた！";
	public static string BATTLE_JUST_GUARD = "はジャストガードした！";
	public static string BATTLE_PLAYER_ITEM_USE = "<player>は<item>を使った！";
	public static string BATTLE_ITEM_COMES_OFF = "<player>は<item>を外してしまった！";

	public static string BATTLE_NULLITY_GUARD = "はダメージを受けなかった！";
	public static string BATTLE_PLAYER_MISS = "攻撃を外した！";
	public static string BATTLE_COUNTER = "のカウンター！";
	public static string BATTLE_FRIEND_PURSUIT = "の追撃！";
	public static string BATTLE_PRESENT_GIVE = "はプレゼントを置いて去っていった...。";
	/// <summary>
	/// The only entry in this group with a &lt;friend&gt; slot; the others start with a particle
	/// and need the name prepended.
	/// </summary>
	public static string BATTLE_FRIEND_GUARD = "<friend>が攻撃を軽減してくれた！";
	public static string BATTLE_ENEMY_ESCAPE = "は去っていった...。";
	public static string BATTLE_ENEMY_RECOVERY = "に回復してもらった！";
	public static string BATTLE_ENEMY_TURN_WAIT = "<enemy>は様子を見ている...。";

	///////////////////////
	//☆固有魔法の封印
	public static string BATTLE_DOWN_SP_GAGE = "必殺技ゲージが減少した...。";
	public static string BATTLE_WEAPON_SEAL = "武器が封印された...。";
	//↑ここまで固有魔法の封印
	///////////////////////

	public static string BATTLE_ESCAPE_TRY = "戦闘から逃げ出した！";
	/// <summary>
	/// Begins with a conjunction meaning "but", so it is meant to follow BATTLE_ESCAPE_TRY rather
	/// than stand alone.
	/// </summary>
	public static string BATTLE_ESCAPE_FAILURE = "だが逃げ切れなかった！";
	public static string BATTLE_ESCAPE_NOT = "この敵から逃げることはできない！";

	// 状態異常系
	public static string BATTLE_OUTLOG_POISON = "<player>は毒を受けている！";
	public static string BATTLE_OUTLOG_SLEEP = "<player>は眠っている！";
	public static string BATTLE_OUTLOG_PARALYSIS = "<player>は麻痺している！";
	public static string BATTLE_OUTLOG_CONFUSION = "<player>は混乱している！";
	public static string BATTLE_OUTLOG_BLINDNESS = "<player>は目が見えない！";
	public static string BATTLE_OUTLOG_BERSERK = "<player>は暴走している！";
	public static string BATTLE_OUTLOG_NONE = "現在は状態異常を受けていない！";

	/// <summary>
	/// The already-afflicted group covers five states (poison, sleep, paralysis, confusion,
	/// blindness) and has no berserk entry; the add group below has six, the tolerant group five.
	/// </summary>
	public static string BATTLE_ALREADY_POISON = "は既に毒になっている！";
	public static string BATTLE_ALREADY_SLEEP = "は既に眠っている！";
	public static string BATTLE_ALREADY_PARALYSIS = "は既に麻痺している！";
	public static string BATTLE_ALREADY_CONFUSION = "は既に混乱している！";
	public static string BATTLE_ALREADY_BLINDNESS = "は既に目が見えない！";

	public static string BATTLE_PLAYER_ADDPOISON = "は毒になった！";
	public static string BATTLE_PLAYER_ADDSLEEP = "は眠った！";
	public static string BATTLE_PLAYER_ADDPARALYSIS = "は麻痺した！";
	public static string BATTLE_PLAYER_ADDCONFUSION = "は混乱した！";
	public static string BATTLE_PLAYER_ADDBLINDNESS = "は目が見えなくなった！";
	public static string BATTLE_PLAYER_ADDBERSERK = "は暴走状態になった！";
	public static string PLAYER_TOLERANT_POISON = "は毒にかからなかった！";
	public static string PLAYER_TOLERANT_SLEEP = "は眠らなかった！";
	public static string PLAYER_TOLERANT_PARALYSIS = "は麻痺しなかった！";
	public static string PLAYER_TOLERANT_CONFUSION = "は混乱しなかった！";
	public static string PLAYER_TOLERANT_BLINDNESS = "には効果は無かった！";

	/// <summary>
	/// Ends mid-sentence after the poison phrase, so further text such as a damage amount must be
	/// appended to complete it.
	/// </summary>
	public static string BATTLE_PLAYER_POISON = "は毒で";
	public static string BATTLE_PLAYER_FIELD_FIRE_DMG = "は闇の瘴気でダメージを受けている！";
	public static string BATTLE_PLAYER_NOTHIT = "は攻撃を外した！";
	public static string BATTLE_PLAYER_ATTACKME = "はわけも分からず自分を攻撃した！";
	public static string BATTLE_PLAYER_SLEEP_STATE = "は眠っている...。";
	public static string BATTLE_PLAYER_CONFUSION_STATE = "は混乱している...。";
	public static string BATTLE_PLAYER_BERSERK_STATE = "は暴走状態だ！！";
	public static string BATTLE_PLAYER_MP_EMPTY = "MPが足りない！";

	public static string BATTLE_PLAYER_NOTMOVE = "は麻痺で動けない！";

	/// <summary>
	/// The cure group covers paralysis, poison, sleep, blindness and berserk, with no confusion
	/// entry; paralysis uses the particle が while the others use は.
	/// </summary>
	public static string BATTLE_CURE_PARALYSIS = "が麻痺から解放された！";
	public static string BATTLE_CURE_POISON = "は毒が回復した！";
	public static string BATTLE_CURE_SLEEP = "は目を覚ました！";
	public static string BATTLE_CURE_BLINDNESS = "は目が見えるようになった！";
	/// <summary>
	/// Starts with no particle and ends without punctuation, so it reads as a full sentence rather
	/// than a suffix to a name.
	/// </summary>
	public static string BATTLE_CURE_BERSERK = "暴走状態が解除された";

	public static string BATTLE_SKILL_LOG = "スキル【<skill>】を発動";

	//////////////////////////
	//☆ワンモアデバフ回復系スキル用(接頭語は付けない：一体目の「<player>」は混乱対策)
	public static string BATTLE_CURE_DEBUFF = "のステータスが元に戻った！";
	//↑ここまでワンモアデバフ回復系スキル用
	//////////////////////////

	public static string BATTLE_DEBUFF_DOWN_KARI = "の<status>が低下した！";

	public static string BATTLE_EQUIPMENT_SPECIAL = "装備の特殊効果でダメージが軽減された！";

	/// <summary>
	/// These pieces form a sentence when joined in order: particle, stat name, degree, verb; e.g. の
	/// + 攻撃力 + が少し + 下がった gives "の攻撃力が少し下がった", still needing a subject name in front.
	/// </summary>
	public static string BATTLE_DEBUFF_NO = "の";
	public static string BATTLE_ATK_STRING = "攻撃力";
	public static string BATTLE_DEF_STRING = "防御力";
	public static string BATTLE_MAT_STRING = "魔法攻撃力";
	public static string BATTLE_MDF_STRING = "魔法防御力";
	public static string BATTLE_SPD_STRING = "素早さ";
	public static string BATTLE_DEBUFF_LARGE = "が大幅に";
	public static string BATTLE_DEBUFF_NORMAL = "が";
	public static string BATTLE_DEBUFF_LITTLE = "が少し";
	public static string BATTLE_DEBUFF_DOWN = "下がった";

	/// <summary>
	/// The deathblow wait line has only &lt;player&gt;; the action line also needs &lt;name&gt; for
	/// the technique.
	/// </summary>
	public static string BATTLE_DEATHBLOW_WAIT = "<player>の必殺技";
	public static string BATTLE_DEATHBLOW_ACTION = "<player>は<name>を放った！";

	public static string DUNGEON_BOSS_CATION = "ただならない気配を感じる…";
	public static string DUNGEON_DP_RETRY = "は立ち上がった！";
	/// <summary>
	/// Appends the gold unit after &lt;price&gt;, so here the placeholder takes a bare number.
	/// </summary>
	public static string DUNGEON_FIELD_JW = "<price>ゴールドを入手！";
	public static string DUNGEON_FIELD_ITEM = "<item>を入手！";
	public static string DUNGEON_FIELD_MONSTER_SPHERE = "モン魂「<item>」を入手！";

	public static string DUNGEON_EXTRA_BONUS_GOLD = "今回の獲得ゴールドが2倍になりました！";
	public static string DUNGEON_EXTRA_BONUS_EXP = "今回の獲得経験値が2倍になりました！";
	/// <summary>
	/// Trailing ideographic spaces leave room before whatever value is displayed after the label.
	/// </summary>
	public static string STATUS_ALLOC_FREE_POINT = "振り分けポイント　　";

	///TIPS
	public static string TIPS_LOAD_CAPTION = "読み込み中";

	// ===========================================================================
	// DIALOG WORD(ダイアログ)
	// ===========================================================================
	public static string DIALOG_BUY_ITEM_TOTAL = "合計：";
	public static string DIALOG_BUY_ITEM_JW = "ゴールド";
	public static string DIALOG_BUY_ITEM_DP = "オーブ";

	public static string DIALOG_SALE_CATION = "選択した所持品 <select> 個を\n<price> ゴールドで\n売却しますか？";
	/// <summary>
	/// &lt;battle_num&gt; sits inside a markup span; DIALOG_COLOSSEUM_RESULT then needs both
	/// &lt;win&gt; and &lt;lose&gt;.
	/// </summary>
	public static string DIALOG_COLOSSEUM_MESSAGE = "コロシアムで[FF5959FF]<battle_num>人[-]と対戦して";
	public static string DIALOG_COLOSSEUM_RESULT = "<win>勝<lose>敗";
	public static string DIALOG_GREETING_MESSAGE = "他のプレイヤーから\n[FF5959FF]<cnt>件[-]\n挨拶を受けました";
	public static string DIALOG_TOGERTHER_MESSAGE = "他のプレイヤーのクエストに\n[FF5959FF]<cnt>回[-]\n同行しました";
	public static string DIALOG_CHEER_FP = "フレンドポイント [75EC70FF]<fp>[-]";
	public static string DIALOG_CHEER_TICKET = "コロシアムチケット [F0BD35FF]<ticket>枚[-]";

	public static string DIALOG_NICKNAME_CAPTION = "称号：<nickname>";
	/// <summary>
	/// Shown in place of a nickname that is not yet revealed.
	/// </summary>
	public static string DIALOG_NICKNAME_UNKNOWN = "？？？？？？？";
	/// <summary>
	/// Rare and normal nickname entries differ only in the markup color tag wrapped around
	/// &lt;nickname&gt;.
	/// </summary>
	public static string DIALOG_NICKNAME_RARE_COLOR = "[83F732FF]<nickname>[-]";
	public static string DIALOG_NICKNAME_NORMAL_COLOR = "[F0BD35FF]<nickname>[-]";

	///メール機能関連
	public static string MAIL_SYSTEM_CATION = "---以下は自動記載される情報です---";
	public static string MAIL_SUBJECT_INQUIRY = "クラスターバトル 問い合わせ";
	public static string MAIL_BETA_CATION = "【クラバトβ版に関するご意見・不具合報告など】";
	public static string MAIL_SUBJECT_BETA = "クラスターバトルβ版 意見・感想";

	///強化関連
	public static string STRENGTH_START_CATION = "必要なアイテムを選択してください";

	/// モン魂合成
	public static string MONSTER_ENCHANT_CATION = "すでにモン魂が合成されています\n上書きしてもよろしいですか？\n[FF5959FF]（※現在のモン魂は消滅します）[-]";
	/// <summary>
	/// &lt;skillrange&gt; is inserted mid-sentence inside a markup span, so the substituted text
	/// should be a short phrase.
	/// </summary>
	public static string MONSTER_ENCHANT_SKILL_OUT = "[F0BD35FF]選択したモン魂のスキルは<skillrange>のため、この装備では発動しません[-]\n（ステータスは上昇します）\n\n合成してもよろしいですか？";

	///モン魂分割
	public static string MONSTER_SEPARATION_CATION = "[F0BD35FF]装備にモン魂が合成されていません[-]\n\nモン魂の合成されている装備を\n選んでください";

	public static string STRENGTH_SUCCESS = "成功！";
	public static string STRENGTH_BIG_SUCCESS = "大成功！";
	public static string STRENGTH_ADD_LIMIT = "上限強化！";

	/// IAB
	public static string IAB_PURCHASE_SUCCESS = "<orb>オーブを購入しました";
	public static string IAB_PURCHASE_FAILURE = "オーブの購入に失敗しました";

	/// リソース
	public static string SHORTAGE_JW = "ゴールドが不足しています";
	public static string SHORTAGE_DP = "オーブが不足しています";
	public static string SHORTAGE_FP = "フレンドポイントが不足しています\n\n[F0BD35FF]フレンドポイントはフレンドへの挨拶や\nクエストでの同行、プレイヤーの応援で\n獲得することができます[-]";
	/// <summary>
	/// Same text as CONFIRM_STMINA with an extra first line stating the shortage; both need
	/// &lt;price&gt;.
	/// </summary>
	public static string SHORTAGE_STAMINA = "スタミナが不足しています\n<price> オーブで\nスタミナを全回復しますか？";
	public static string SHORTAGE_MAX_STAMINA = "スタミナが不足しています";
	public static string SHORTAGE_COLOSSEUM_STAMINA = "コロシアムチケットが不足しています";

	/// <summary>
	/// &lt;ticket&gt; takes the count currently held.
	/// </summary>
	public static string CATION_COLOSSEUM_TICKET = "コロシアムチケットが不足しています\n手持ちのコロシアムチケットを\n消費しますか？\n\n[F0BD35FF]現在<ticket>枚所持[-]";
	public static string CATION_COLOSSEUM_VIDEO_AD = "コロシアムチケットが不足しています\n動画視聴を行って回復しますか？";

	///指定武器関連
	public static string SPECIFICATION_NOT_WEPON = "指定武器が装備されていません\n\n指定武器を１つでも装備していないと\nダンジョンに入ることが出来ません\n武器を変更して下さい";
	public static string SPECIFICATION_NOT_WEPON_ELEMENT = "指定属性の武器が装備されていません\n\n指定属性の武器を\n１つでも装備していないと\nダンジョンに入ることが出来ません\n武器を変更して下さい";
	public static string SPECIFICATION_NOT_EPUIP_RARE = "指定レア度より高い装備があります\n\n指定レア度より高い装備では\nダンジョンに入ることが出来ません\n装備を変更して下さい";

	public static string CATION_DEBUG_CLOSE = "通信完了デバッグ\nｵﾜｯﾀﾖ\n＼(^o^)／";
	public static string CATION_COLOSSEUM_MINIGAME = "ミニゲームは一日一回\n遊ぶことができます\n\n日付が変更されるまでお待ちください";
	public static string EQUIP_OPEN_LIMIT_QUEST = "クエスト中は装備を変更できません";

	public static string SHOTAGE_ITEM_EQUIP_SLOT = "装備所持数が上限を超えています\n\n所持数を拡張するか、鍛冶屋で装備の\n売却、強化を行ってください";
	public static string SHOTAGE_ITEM_CONSUME_SLOT = "アイテム所持数が上限を超えています\n\n所持数を拡張するか、\n鍛冶屋でアイテムの\n売却を行ってください";

	//ここから最大スロット時の注意書き
	public static string CATION_FULL_STAMINA = "スタミナは全快状態です";
	public static string CONFIRM_STMINA = "<price> オーブで\nスタミナを全回復しますか？";
	public static string RECOVERY_STAMINA = "スタミナが全回復しました";

	public static string CATION_FULL_ITEM_EQUIP_SLOT = "装備所持数は最大です\nこれ以上の拡張はできません";
	/// <summary>
	/// Needs four values; filling current 100, after 110 and addunit 10 gives "100➡︎110(+10)", and
	/// nothing in the string checks that after equals current plus addunit.
	/// </summary>
	public static string CONFIRM_ITEM_EQUIP_SLOT = "装備所持枠を\n<price> オーブで拡張しますか？\n<current>➡︎<after>(+<addunit>)";
	public static string EXTENSION_ITEM_EQUIP_SLOT = "装備所持枠を拡張しました";

	public static string CATION_FULL_ITEM_CONSUME_SLOT = "アイテム所持数は最大です\nこれ以上の拡張はできません";
	public static string CONFIRM_ITEM_CONSUME_SLOT = "アイテム所持枠を\n<price> オーブで拡張しますか？\n<current>➡︎<after>(+<addunit>)";
	public static string EXTENSION_ITEM_CONSUME_SLOT = "アイテム所持枠を拡張しました";

	public static string CATION_BUY_NO_ADS = "広告非表示は購入済みです";
	/// <summary>
	/// The 30-day period is literal text and is not tied to any duration value in this class.
	/// </summary>
	public static string CONFIRM_NO_ADS = "広告非表示を\n<price> オーブで購入しますか？\n30日間有効です\n\n[F0BD35FF]（画面下バナーとクエスト読込時の\n広告を非表示にします\n動画広告の視聴は行えます）[-]";
	public static string EXTENSION_NO_ADS = "広告非表示を購入しました";

	// ============================
	//         Dungeon
	// ============================;

	/// 武装スキル名
	public static string WEAPON_SKILL_DEFAULT = "通常攻撃";
	/// <summary>
	/// Weapon skill and monster-soul skill captions each use one &lt;skill&gt; slot.
	/// </summary>
	public static string ITEM_DETAIL_SKILL_NAME = "スキル：<skill>";
	///■モンスターの魂使用変更
	public static string ITEM_DETAIL_SKILL_MONSTER = "モン魂スキル：<skill>";

	public static string ITEM_DETAIL_MONSTER_SPHERE = "モン魂「<item>」";
	///■モンスターの魂使用変更
	public static string ITEM_DETAIL_MONSTER_SPHERE_CAPTION = "モンスターの力が込められた魂\n装備に合成することで効果を発揮する\n\n";
	public static string ITEM_DETAIL_MONSTER_SPHERE_STATUS = "[F0BD35FF]【ステータス効果】[-]\n";
	/// <summary>
	/// Starts with two line breaks so the added-skill line is separated from the status block that
	/// precedes it.
	/// </summary>
	public static string ITEM_DETAIL_MONSTER_SPHERE_SKILL = "\n\n[F0BD35FF]【追加スキル】<skill>[-]\n";

	public static string ITEM_DETAIL_SKILL_STRENGTH_NONE = "強化LV<level>で解放されます";
	public static string ITEM_DETAIL_MONSTER_SPHERE_NONE = "モン魂合成で追加できます";

	/// <summary>
	/// Slot restrictions end with \n so the restriction tag sits on its own line above the
	/// following skill text.
	/// </summary>
	public static string ITEM_DETAIL_SKILL_WEAPON = "【武器専用】\n";
	public static string ITEM_DETAIL_SKILL_SHIELD = "【盾専用】\n";
	public static string ITEM_DETAIL_SKILL_HELMET = "【頭専用】\n";
	public static string ITEM_DETAIL_SKILL_ARMOR = "【胴専用】\n";
	public static string ITEM_DETAIL_SKILL_GAUNTLET = "【腕専用】\n";
	public static string ITEM_DETAIL_SKILL_SHOES = "【足専用】\n";

	public static string ITEM_DETAIL_TYPE_SWORD = "種別【剣】";
	public static string ITEM_DETAIL_TYPE_LARGE_SWORD = "種別【大剣】";
	public static string ITEM_DETAIL_TYPE_SPEAR = "種別【槍】";
	public static string ITEM_DETAIL_TYPE_AX = "種別【斧】";
	public static string ITEM_DETAIL_TYPE_DAGGER = "種別【短剣】";
	public static string ITEM_DETAIL_TYPE_MAGIC = "種別【魔法】";
	public static string ITEM_DETAIL_TYPE_SICKLE = "種別【鎌】";

	public static string ITEM_DETAIL_STATUS_P_RESET = "ステータスポイントの振り分けが\nリセットされました";
	public static string ITEM_DETAIL_STATUS_P_ADD = "ステータスポイントが1増えました";

	public static string DUNGEON_NAME_REPLACE = "_Pattern";

	public static string QUEST_START = "クエスト開始！";
	public static string QUEST_FRIEND_START = "<friend_name>が参戦！";
	/// <summary>
	/// Three lines in one message; only &lt;level&gt; varies.
	/// </summary>
	public static string QUEST_LEVEL_UP = "レベルが <level> にあがりました！\nステータスポイントを獲得しました\nスタミナが全回復しました";
	/// <summary>
	/// The bracketed note inside the markup span warns that items, experience and gold gained in
	/// the quest are discarded.
	/// </summary>
	public static string QUEST_GIVEUP = "クエストを諦めてホーム画面に戻ります\n\n[F0BD35FF]（獲得したアイテム、経験値、ゴールドは破棄されます）[-]";
	/// <summary>
	/// True and false outcomes of the treasure search, paired with QUEST_LOG_TREASURE_GET on
	/// success.
	/// </summary>
	public static string QUEST_LOG_TREASURE_TRUE = "洞窟の最深部に辿りついた！";
	public static string QUEST_LOG_TREASURE_FALSE = "どうやら道を間違ってしまったようだ...";
	public static string QUEST_LOG_TREASURE_GET = "財宝を獲得！";

	public static string STAMINA_TIME_MAX_UPPER = string.Empty;
	public static string STAMINA_TIME_WAIT = "回復まで";

	public static string NEXT_EXP_REMAINING = "次のレベルまで";

	///---------------------------------------------------------------------------
	///登録画面
	public static string REGISTER_EMBLEM_NOT_SELECT = "所属する軍団が選択されていません";
	public static string REGISTER_NAME_NOT_INPUT = "名前が入力されていません";
	public static string REGISTER_NAME_OVERLAP = "入力した名前はすでに使用されています";
	///---------------------------------------------------------------------------
	///ここから登録時のチーム情報
	public static string TITLE_TEAM_RED_HEAD_NAME = "軍団長：アーサー";
	public static string TITLE_TEAM_RED_NAME = "暁の騎士団・フォートレス";
	public static string TITLE_TEAM_RED_INFO = "王国直属の守護騎士団。正義感に厚く、騎士道精神溢れる彼は多くの人に慕われている。";

	public static string TITLE_TEAM_BLUE_HEAD_NAME = "軍団長：シルヴィア";
	public static string TITLE_TEAM_BLUE_NAME = "碧の戦乙女・セイントヴァルキリー";
	public static string TITLE_TEAM_BLUE_INFO = "女性のみで構成された槍騎兵団。確かな実力と高潔な人柄は、非の打ち所がない。";

	public static string TITLE_TEAM_GREEN_HEAD_NAME = "軍団長：ネル";
	public static string TITLE_TEAM_GREEN_NAME = "森の加工屋・エレメンタルスミス";
	public static string TITLE_TEAM_GREEN_INFO = "人に慣れたドワーフ族の斧兵団。幼く見えるが怪力で、古代機械の知識にも長けている。";

	public static string TITLE_TEAM_PURPLE_HEAD_NAME = "軍団長：ルミア";
	public static string TITLE_TEAM_PURPLE_NAME = "闇夜の暗殺者・クイーンバタフライ";
	/// <summary>
	/// This info text uses \n to break lines where the other team descriptions use only
	/// punctuation, so it displays as two lines.
	/// </summary>
	public static string TITLE_TEAM_PURPLE_INFO = "忘却の谷に住むダークエルフ族の暗殺部隊\n残忍な性格だが、思慮深い一面もある。";

	public static string TITLE_TEAM_YELLOW_HEAD_NAME = "軍団長：ヴァルゴ";
	public static string TITLE_TEAM_YELLOW_NAME = "太陽の守護者・ビーストファング";
	public static string TITLE_TEAM_YELLOW_INFO = "獣人族からなる剣兵団。温厚で普段は争いを好まないが、敵意を向ける者は容赦しない。";

	public static string TITLE_TEAM_BLACK_HEAD_NAME = "軍団長：ユリウス";
	public static string TITLE_TEAM_BLACK_NAME = "漆黒の魔術師・ナイトメア";
	public static string TITLE_TEAM_BLACK_INFO = "魔術師たちによる魔法分隊。少数精鋭主義の彼らの素性は、謎のベールに包まれている。";

	///ここまで登録時のチーム情報
	///---------------------------------------------------------------------------
	///ここから期間限定イベント関連

	///応援関連
	public static string CHEER_ERROR_MY_USER_ID = "自分自身を応援することはできません";
	public static string CHEER_ERROR_ALREADY = "そのユーザーは既に応援済みです";
	public static string CHEER_ERROR_NOTFOUND = "一致するユーザーが\n見つかりませんでした";
	public static string CHEER_SUCCESS = "<name>を\n応援しました\nフレンドポイントを<price>獲得";
	/// <summary>
	/// The three-per-day limit is stated as text only; this string does not enforce it.
	/// </summary>
	public static string CHEER_MAX_OVER = "応援は1日3回までです";

	///フレンド系
	public static string FRIEND_FULL_MY = "フレンドがいっぱいです\nフレンドを整理するか、\n申請中、承認待ちのユーザーを\n整理してください";
	public static string FRIEND_FULL_OPPONENT = "相手のフレンド数がいっぱいです";
	public static string FRIEND_REQUEST_SEND = "<name>に\nフレンド申請を送りました";
	public static string FRIEND_REQUEST_ACCEPT = "<name>と\nフレンドになりました";
	public static string FRIEND_REQUEST_REFUSE = "<name>の\nフレンド申請を断りました";
	public static string FRIEND_REQUEST_CANCEL = "<name>への\nフレンド申請キャンセルしました";
	public static string FRIEND_CANCEL_CHECK = "<name>と\nフレンドを解除しても\nよろしいですか？";
	public static string FRIEND_CANCEL = "<name>と\nフレンドを解消しました";
	public static string GREET_SUCCESS = "<name>に\n挨拶しました\nフレンドポイントを\n<price>獲得";


	///引き継ぎ関連
	public static string TAKE_OVER_ID_SHORTAGE = "IDは12文字入力してください";
	public static string TAKE_OVER_ID_NOT_MATCH = "一致するIDがありませんでした\nもう一度IDを確認してください";
	public static string TAKE_OVER_OFF = "引き継ぎ設定がOFFになっています";
	public static string TAKE_OVER_SUCCESS = "引き継ぎに成功しました\nスタートからアプリを初めてください";

	///コロシアム
	public static string COLOSSEUM_PIECE_MAX = "これ以上は配置できません";
	public static string COLOSSEUM_EVENT_BETA_INFO = "[F0BD35FF]軍団対抗バトルイベント[-]を\n正式版で開催予定です\n\n正式版をお待ちください";
	public static string COLOSSEUM_FIRST_SET = "対戦する前に右上の\n「配置」ボタンからピースの配置を\n行ってください";
	/// <summary>
	/// The count of five pieces is literal text, like the other limits stated in these messages.
	/// </summary>
	public static string COLOSSEUM_SET_NUM = "ピースを５つ配置して下さい";

	///イベント開始前テキスト
	public static string EVENT_BEFORE = "イベントの開始をお待ちください";

	///ここまで期間限定イベント関連

	//globalに使ったら負け
	///ここまで


	//---------------------------------------------------------------------------
	//クラスだますタイトルのポップアップ
	#region globalに使ったら負け
	public static string[] ARRAY_TITLE_TEAM_HEAD_NAME = { TITLE_TEAM_RED_HEAD_NAME, TITLE_TEAM_BLUE_HEAD_NAME, TITLE_TEAM_GREEN_HEAD_NAME, TITLE_TEAM_PURPLE_HEAD_NAME, TITLE_TEAM_YELLOW_HEAD_NAME, TITLE_TEAM_BLACK_HEAD_NAME };
	public static string[] ARRAY_TITLE_TEAM_NAME = { TITLE_TEAM_RED_NAME, TITLE_TEAM_BLUE_NAME, TITLE_TEAM_GREEN_NAME, TITLE_TEAM_PURPLE_NAME, TITLE_TEAM_YELLOW_NAME, TITLE_TEAM_BLACK_NAME };
	public static string[] ARRAY_TITLE_TEAM_INFO = { TITLE_TEAM_RED_INFO, TITLE_TEAM_BLUE_INFO, TITLE_TEAM_GREEN_INFO, TITLE_TEAM_PURPLE_INFO, TITLE_TEAM_YELLOW_INFO, TITLE_TEAM_BLACK_INFO };
	#endregion globalに使ったら負け
}
