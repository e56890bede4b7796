/*
 * Drives the main dungeon screen's HUD as a singleton. Each Set...Layout method reconfigures the
 * same shared sprites, colliders and roots for one phase: moving, the tram event, battle, traps,
 * clear or game over. The OnClick handlers turn taps into calls on MainGameManager, BattleManager,
 * the target cursor and the weapon window. SetMenuButtonDisp, SetMenuCol, SetDangerDisp and
 * SetWeaponData are shared helpers whose call order matters, because the skill icon colour is read
 * back from the skill frame colour. Static properties expose parts of the live instance, and
 * DoUpdate forwards per-frame updates to the child layouts.
 */
using UnityEngine;
using System.Collections;
using CommonLib;

// メインゲームUiシングルトン.
public class UiMainGame : Singleton<UiMainGame>
{
	/** メニューボタン種別. */
	public enum MenuType
	{
		/// <summary>
		/// Index 0 is also read directly by DoBack to test whether the menu button's collider is
		/// enabled.
		/// </summary>
		MENU = 0,	// メニュー.
		FRIEND,		// 助っ人.
		ITEM,		// アイテム.
		SKILL,		// スキル.
		CONDITION,	// 状態.

		/// <summary>
		/// Count sentinel: loops run indices 0 to _MAX - 1, and the menu frame, caption and
		/// collider arrays are indexed by these values, so each array needs at least _MAX entries
		/// in this order.
		/// </summary>
		_MAX
	}

	/** エネミー攻撃種別. */
	public enum EnemyAttackType
	{
		/// <summary>
		/// Read by SetEnemyAttackType: ATK shows the sword icon and MAT the stick icon.
		/// </summary>
		ATK = 0,
		MAT
	}

	/// <summary>
	/// Serves both as the largest random offset, in UI units, for each ShakeUi step and as the
	/// distance within which a center tap can repel a trap arrow.
	/// </summary>
	private const float SHAKE_UI_POW = 20f;

	/** プログレスバー. */
	public UISlider slider_floor = null;
	/** エネミーHPプログレスバー. */
	public UISlider slider_enemy_hp = null;
	/** エネミー属性画像. */
	public UISprite sp_enemy_element = null;
	/** エネミー攻撃種別. */
	public UISprite sp_enemy_atk_type = null;
	/** エネミー名.　*/
	public UILabel label_enemy_name = null;
	/** クリア演出レイアウト. */
	public Layout_Clear layout_clear = null;
	/** ゲームオーバー演出レイアウト. */
	public Layout_GameOver layout_gameover = null;
	/** 右上プレイヤーステータスレイアウト. */
	public Layout_BattlePlayerStatus layout_battle_player_status = null;
	/** 取得系演出. */
	public Layout_GetInfo layout_get_info = null;
	/** 助っ人レイアウト. */
	public Layout_BattleFriend layout_battle_friend = null;
	/** 断末魔演出 */
	public Layout_Deathblow layout_deathblow = null;

	/** ダンジョン中：移動ボタン画像. */
	public UISprite sp_act_button_center = null;
	/** ダンジョン中：左移動ボタン画像. */
	public UISprite sp_act_button_left = null;
	/** ダンジョン中：右移動ボタン画像. */
	public UISprite sp_act_button_right = null;
	/** 断末魔スイッチエフェクト. */
	public UISprite sp_deathblow_effect = null;

	/** 戦闘中：攻撃ボタン画像. */
	public UISprite sp_battle_button = null;
	/** 中央ボタンCol. */
	public BoxCollider col_center_button = null;

	/** ダンジョン中：エネミーのルート. */
	public GameObject root_enemy = null;
	/** ダンジョン中：戦闘のルート. */
	public GameObject root_battle = null;

	/** スキルボタン画像. */
	public UISprite sp_skill = null;
	/** 中央ボタンルート. */
	public GameObject root_move_center = null;
	/** 左ボタンルート. */
	public GameObject root_move_left = null;
	/** 右ボタンルート. */
	public GameObject root_move_right = null;
	/** 左ボタンTapOff. */
	public GameObject obj_tap_left = null;
	/** 右ボタンTapOff. */
	public GameObject obj_tap_right = null;
	/** 左移動ボタンCol. */
	public BoxCollider col_move_left = null;
	/** 右移動ボタンCol. */
	public BoxCollider col_move_right = null;

	/** ターゲットカーソル. */
	public TargetCursor target_cursor = null;
	/** 弱点部位. */
	public WeaknessPoint	weak_point		= null;

	/** 助っ人レベル表記. */
	public UILabel label_friend = null;
	/** 助っ人隊員. */
	public UISprite sp_friend_team = null;
	/** アイテムボタン画像. */
	public UISprite sp_item_icon = null;

	/** 危険色変更フレーム. */
	public UISprite[] array_danger_frame			= null;
	/** 各ボタンフレーム. */
	public UISprite[] array_sp_menu_frame			= null;
	/** 各ボタンキャプション. */
	public UISprite[] array_sp_menu_caption			= null;
	/** 各ボタンCol. */
	public BoxCollider[] array_menu_button_col		= null;
	/** WidgetバックLog. */
	public UIWidget widget_back_log					= null;
	/** Ｂボタン無効Col. */
	public BoxCollider col_back_log					= null;
	/** 操作禁止Colliderアレイリスト. */
	public BoxCollider[] array_col_menu				= null;
	/** 敵データ詳細. */
	public EnemyDataInfo enemy_data_info			= null;

	/** パーティルート. */
	public GameObject obj_shake_player				= null;

	/** 危険演出フレーム色白. */
	private Color color_frame_def			= Color.white;
	/** 危険演出フレーム色灰. */
	private Color color_frame_disable		= Color.gray;

	/** スキル選択された場合、攻撃ボタンを強調表示します. */
	private bool is_skill_select			= false;
	/** 画面を揺らす. */
	private bool is_shake_ui				= false;
	/** タップOff表示. */
	private bool is_tap_disp				= false;

	/** タップ左イン時X座標. */
	private readonly float TAP_LEFT_IN_X	= -518f;
	/** タップ左アウト時X座標. */
	private readonly float TAP_LEFT_OUT_X	= -765f;
	/** タップ右イン時X座標. */
	private readonly float TAP_RIGHT_IN_X	= 479f;
	/** タップ右アウト時X座標. */
	private readonly float TAP_RIGHT_OUT_X	= 736f;

	/// <summary>
	/// Attack icon sprite name chosen in SetEnemyData from the enemy's stats;
	/// SetDefaultEnemyAttackType restores it after SetEnemyAttackType has swapped the icon.
	/// </summary>
	private string setting_enemy_type = string.Empty;

	// エネミー体力プログレスバー参照付きプロパティ.
	public static UISlider SliderEnemyHp {
		// These static accessors go through the singleton instance, so they work only once that
		// instance exists.
		get { return Singleton<UiMainGame>.instance.slider_enemy_hp; }
	}

	public static GameObject RootEnemy {
		get { return Singleton<UiMainGame>.instance.root_enemy; }
	}

	/** ターゲットパラメータプロパティ. */
	public static Vector3 TargetPos {
		get {
			// Position of the target texture in its parent's local space, not world space.
			return Singleton<UiMainGame>.instance.target_cursor.obj_tex_target.LocalPos ();
		}
	}

	/** ターゲットあたり判定サイズプロパティ. */
	public static Vector2 TargetAreaSize {
		get {
			// Half of the cursor's movement rectangle in each axis: a 200 by 100 rect gives (100,
			// 50).
			Vector2 size = Vector2.zero;
			Rect rect = Singleton<UiMainGame>.instance.target_cursor.RectMove;
			size.x = rect.width / 2f;
			size.y = Singleton<UiMainGame>.instance.target_cursor.RectMove.height / 2f;
			return size;
		}
	}

	// スキル選択気味参照付きプロパティ.
	public static bool IsSkillSelect {
		get { return Singleton<UiMainGame>.instance.is_skill_select; }
		// The setter only changes the flag; unlike SetSkillButton it does not swap the attack
		// sprite, play the sound or toggle the effect.
		set { Singleton<UiMainGame>.instance.is_skill_select = value; }
	}

	/** Tap表示中かどうか. */
	public static bool IsTapDisp {
		get { return Singleton<UiMainGame>.instance.is_tap_disp; }
	}

	/** デフォルトレイアウトです */ 
	public void SetDefaultLayout () {
		// イベントラム戦.
		if (MainGameManager.AreaData.type == ExcelData_DungeonArea.Type.EVENT_4) {
			// The tram event area (EVENT_4) uses its own post-battle layout instead of the default
			// one.
			SetTarmBattleEndLayout ();
			return;
		}

		sp_act_button_center.spriteName = "move";
		sp_act_button_left.spriteName = "arrow";
		sp_act_button_right.spriteName = "arrow";

		sp_battle_button.spriteName = "attack";
		sp_deathblow_effect.enabled = false;

		// Clears any pending skill selection and restores the plain attack sprite.
		SetSkillButton (false);
		Window_WeaponSet.Instance.SetButtonCol (true);

		root_battle.SetActive (false);
		root_move_center.SetActive (false);
		root_move_left.SetActive (false);
		root_move_right.SetActive (false);
		col_move_left.enabled = false;
		col_move_right.enabled = false;

		// Picks the palette from the current HP and ailment state; the loop below then colours
		// each frame from this palette.
		SetDangerDisp ();

		SetMenuCol (false);
		// Enables every menu button; FRIEND stays gray when no friend is set, because
		// SetMenuButtonDisp forces it off.
		for (int i = 0; i <	(int)MenuType._MAX; i++) {
			SetMenuButtonDisp ((MenuType)i, true);
		}

		layout_get_info.Open ();
		// 助っ人パーティを設定.
		layout_battle_friend.Reset ();
		SetWeaponData ();
	}

	/** 移動中のレイアウトです. */
	public void SetMoveLayout (DungeonMap.EventType _type = DungeonMap.EventType.NONE) {
		// イベントラム戦.
		if (MainGameManager.AreaData.type == ExcelData_DungeonArea.Type.EVENT_4) {
			SetTramMoveLayout (_type);
			return;
		}

		// The event type decides which move buttons work. NONE and other types give only the
		// center. MAP_BEND gives the center plus left and right. MAP_T gives left and right, with
		// the center grayed and its collider off while its root stays visible.
		bool is_center = true;
		bool is_left_right = false;

		switch (_type) {
		case DungeonMap.EventType.MAP_BEND:
			is_left_right = true;
			break;
		case DungeonMap.EventType.MAP_T:
			is_center = false;
			is_left_right = true;
			break;
		}

		root_battle.SetActive (false);
		// Fades the floor progress bar in over 0.3 seconds on unscaled time.
		TweenAlpha tween_alpha = TweenAlpha.Begin (slider_floor.gameObject, 0.3f, 1f);
		tween_alpha.ignoreTimeScale = true;
		sp_act_button_center.spriteName = "move";
		sp_act_button_center.color = is_center ? Color.white : Color.gray;
		col_center_button.enabled = is_center;
		Window_WeaponSet.Instance.SetButtonCol (true);
		Window_WeaponSet.Instance.RefreshBattleAfter ();

		root_move_center.SetActive (true);
		root_move_left.SetActive (is_left_right);
		root_move_right.SetActive (is_left_right);
		col_move_left.enabled = is_left_right;
		col_move_right.enabled = is_left_right;
		sp_deathblow_effect.enabled = false;
		SetMenuCol (false);
		// This loop re-enables the SKILL collider, so the explicit disable below must come after
		// it; the skill frame keeps its enabled colour but cannot be tapped while moving.
		for (int i = 0; i < (int)MenuType._MAX; i++) {
			SetMenuButtonDisp ((MenuType)i, true);
		}
		layout_get_info.Open ();
		// 助っ人パーティを消す.
		layout_battle_friend.Close ();
		// スキルボタン停止.
		array_menu_button_col [(int)MenuType.SKILL].enabled = false;
		SetWeaponData ();
	}

	/** 移動中のレイアウトです. */
	public void SetTramMoveLayout (DungeonMap.EventType _type = DungeonMap.EventType.NONE) {
		// Unlike SetMoveLayout, the center starts off here. With NONE it is gray and untappable,
		// with MAP_BEND all three buttons work, and with MAP_T only left and right do.
		bool is_center = false;
		bool is_left_right = false;

		switch (_type) {
		case DungeonMap.EventType.MAP_BEND:
			is_left_right = true;
			is_center = true;
			break;
		case DungeonMap.EventType.MAP_T:
			is_center = false;
			is_left_right = true;
			break;
		}

		root_battle.SetActive (false);
		TweenAlpha tween_alpha = TweenAlpha.Begin (slider_floor.gameObject, 0.3f, 1f);
		tween_alpha.ignoreTimeScale = true;
		sp_act_button_center.spriteName = "move";
		sp_act_button_center.color = is_center ? Color.white : Color.gray;
		col_center_button.enabled = is_center;
		Window_WeaponSet.Instance.SetButtonCol (true);
		Window_WeaponSet.Instance.RefreshBattleAfter ();

		root_move_center.SetActive (true);
		root_move_left.SetActive (is_left_right);
		root_move_right.SetActive (is_left_right);
		col_move_left.enabled = is_left_right;
		col_move_right.enabled = is_left_right;
		sp_deathblow_effect.enabled = false;
		SetMenuCol (false);
		// Items and skills are turned off while moving in the tram event; FRIEND is left as it
		// was.
		SetMenuButtonDisp (MenuType.ITEM, false);
		SetMenuButtonDisp (MenuType.CONDITION, true);
		SetMenuButtonDisp (MenuType.MENU, true);
		SetMenuButtonDisp (MenuType.SKILL, false);
		layout_gameover.gameObject.SetActive (false);
		layout_get_info.Open ();
		// 助っ人パーティを消す.
		layout_battle_friend.Close ();
		// スキルボタン停止.
		array_menu_button_col [(int)MenuType.SKILL].enabled = false;
		SetWeaponData ();
	}

	/** イベントラム戦闘後の移動レイアウトです */ 
	public void SetTarmBattleEndLayout () {
		root_battle.SetActive (false);
		TweenAlpha tween_alpha = TweenAlpha.Begin (slider_floor.gameObject, 0.3f, 1f);
		tween_alpha.ignoreTimeScale = true;
		sp_act_button_center.spriteName = "move";
		// The center is gray with its collider off and both side roots are hidden, so no move
		// button accepts a tap in this state.
		sp_act_button_center.color = Color.gray;
		col_center_button.enabled = false;
		root_move_left.SetActive (false);
		root_move_right.SetActive (false);
		Window_WeaponSet.Instance.SetButtonCol (true);
		Window_WeaponSet.Instance.RefreshBattleAfter ();

		root_move_center.SetActive (true);
		sp_deathblow_effect.enabled = false;
		SetMenuCol (false);
		SetMenuButtonDisp (MenuType.FRIEND, true);
		SetMenuButtonDisp (MenuType.CONDITION, true);
		SetMenuButtonDisp (MenuType.ITEM, false);
		SetMenuButtonDisp (MenuType.MENU, true);
		SetMenuButtonDisp (MenuType.SKILL, true);
		layout_get_info.Open ();
		array_menu_button_col [(int)MenuType.SKILL].enabled = false;
		// 助っ人パーティを消す.
		layout_battle_friend.Close ();
		SetWeaponData ();
	}

	/// <summary>
	/// Forwards the friend layout's CurrentIdx.
	/// </summary>
	public int GetFriendCurrentWeaponIdx () {
		return layout_battle_friend.CurrentIdx;
	}

	/** 落とし穴落下後のレイアウトです */ 
	public void SetDropWaitLayout () {
		root_battle.SetActive (false);
		// The center stays tappable here; the IsDropWait branch of OnClickActionCenter handles the
		// tap.
		sp_act_button_center.color = Color.white;
		sp_act_button_center.spriteName = "move";
		col_center_button.enabled = true;
		root_move_center.SetActive (true);
		sp_deathblow_effect.enabled = false;
		SetMenuButtonDisp (MenuType.SKILL, false);
		SetMenuButtonDisp (MenuType.ITEM, false);
		SetMenuButtonDisp (MenuType.FRIEND, false);
		SetMenuCol (false);
		SetWeaponData ();
	}

	/** トラップ矢待ち後のレイアウトです */ 
	public void SetTrapWaitLayout () {
		root_battle.SetActive (false);
		sp_act_button_center.color = Color.white;
		// The center shows the attack sprite; a tap goes to the IsTrapRepels branch of
		// OnClickActionCenter.
		sp_act_button_center.spriteName = "attack";
		col_center_button.enabled = true;
		root_move_center.SetActive (true);
		sp_deathblow_effect.enabled = false;
		// ひだりみぎれポート消失イベント中.
		root_move_left.SetActive (false);
		root_move_right.SetActive (false);

		SetMenuButtonDisp (MenuType.SKILL, false);
		SetMenuButtonDisp (MenuType.ITEM, false);
		SetMenuButtonDisp (MenuType.FRIEND, false);
		SetMenuCol (false);
		SetWeaponData ();
	}

	/** クリアレイアウトを設定します. */
	public void SetClearLayout (int _exp, int _jewel) {
		layout_clear.SetData (_exp, _jewel);
		layout_clear.gameObject.SetActive (true);
		// Turns the menu-area colliders on while the clear screen is shown.
		SetMenuCol (true);
		SetWeaponData ();
	}

	/** クリアレイアウトを非表示にします. */
	public void HideClearLayout () {
		layout_clear.CloseBonus ();
	}

	/** ゲームオーバーレイアウトを設定します. */
	public void SetGameOverLayout () {
		// Switches the camera to its mono filter before the game-over layout opens.
		MainGameManager.CameraFilterMono = true;
		layout_gameover.gameObject.SetActive (true);
		layout_gameover.Open ();
		SetMenuCol (true);
	}

	/** 各メニューボタンの設定を更新. */
	public void SetMenuButtonDisp (MenuType _type, bool _flg) {
		// 助っ人ボタン.
		if (_type == MenuType.FRIEND) {
			// 助っ人を設定していない時.
			if (PlayerManager.FriendData == null) {
				// Without friend data, the FRIEND button is drawn and wired as disabled whatever
				// the caller asked.
				_flg = false;
			}
		}

		// フレームの色.
		array_sp_menu_frame [(int)_type].color = _flg ? color_frame_def : color_frame_disable;
		// キャプションの色.
		array_sp_menu_caption [(int)_type].color = _flg ? Color.white : Color.gray; 
			// Colliderの更新.
		array_menu_button_col [(int)_type].enabled = _flg;
		// Frame, caption and collider are written first, so in the SKILL case SetWeaponData reads
		// the frame colour just set.
		switch (_type) {
		// ITEM also drives the back-log widget: alpha 1 with its collider on when enabled, and
		// alpha 0.5 with the collider off otherwise. SetMenuCol writes the same alpha, so
		// whichever runs last wins.
		case MenuType.ITEM:
			// アイテムアイコンの色.
			sp_item_icon.color = _flg ? Color.white : Color.gray;
			// アイテムLOGウィジット透明度.
			widget_back_log.alpha = _flg ? 1f : 0.5f;
			// アイテムLOGCollider.
			col_back_log.enabled = _flg;
			break;
		case MenuType.SKILL:
			// スキルの色.
			SetWeaponData ();
			break;
		case MenuType.FRIEND:
			// 助っ人の色.
			label_friend.color = _flg ? Color.white : Color.gray;
			break;
		}
	}

	/** ボタンタッチの設定更新. */
	public void SetMenuCol (bool _flg) {
		// Turns every collider in array_col_menu on or off together. The back log is dimmed to 0.5
		// alpha while they are on and set to 1 when they are off.
		foreach (BoxCollider col in array_col_menu) {
			col.enabled = _flg;
		}
		widget_back_log.alpha = _flg ? 0.5f : 1f;
	}

	/** 戦闘中のレイアウトを設定します. */
	public void SetBattleLayout () {
		sp_battle_button.spriteName = "attack";
		sp_deathblow_effect.enabled = false;

		SetSkillButton (false);
		sp_battle_button.color = Color.white;
		col_center_button.enabled = true;
		Window_WeaponSet.Instance.SetButtonCol (true);
		// Prepares the weapon window for the fight; the movement layouts call RefreshBattleAfter
		// instead.
		Window_WeaponSet.Instance.RefreshBattleBefore ();

		// Hides the floor bar over 0.3 seconds; this tween follows the time scale, unlike the
		// fade-in in the move layouts.
		TweenAlpha tween_alpha = TweenAlpha.Begin (slider_floor.gameObject, 0.3f, 0f);
		tween_alpha.ignoreTimeScale = false;
		layout_clear.gameObject.SetActive (false);
		layout_gameover.gameObject.SetActive (false);

		root_battle.SetActive (true);

		root_move_center.SetActive (false);
		root_move_left.SetActive (false);
		root_move_right.SetActive (false);
		col_move_left.enabled = false;
		col_move_right.enabled = false;

		SetWeaponData ();

		layout_get_info.Close ();

		SetDangerDisp ();
		// Re-enables every menu button for the fight, with FRIEND enabled only if a friend is set.
		for (int i = 0; i <	(int)MenuType._MAX; i++) {
			SetMenuButtonDisp ((MenuType)i, true);
		}
		SetMenuButtonDisp (MenuType.MENU, true);
		SetMenuCol (false);
	}

	/** 武器更新. */
	public void SetWeaponData () {
		// The skill icon is white only when weapon SP is full and the skill frame is not in the
		// current disabled colour; otherwise it is gray. Full SP with a disabled skill button
		// still gives gray.
		if (PlayerManager.IsWeaponSpMax) {
			sp_skill.color = Color.white;
			// Compares against the current palette, so frames must already be recoloured by
			// SetDangerDisp for this test to match.
			if (array_sp_menu_frame [(int)MenuType.SKILL].color == color_frame_disable) {
				sp_skill.color = Color.gray;
			}
		} else {
			sp_skill.color = Color.gray;
		}
	}

	/** プログレスバーを更新. */
	public void SetFloorValue (float _value) {
		// Animates the floor bar from its present value to the target over CAMERA_MOVE_WAIT.
		// iTween calls OnSliderUpdate by name each step, so that method must keep its name.
		iTween.ValueTo(gameObject, iTween.Hash("from", slider_floor.value, "to", _value, "time", MainGameManager.CAMERA_MOVE_WAIT, "onupdate", "OnSliderUpdate"));
	}

	/** プログレスバーを更新. */
	public void SetSliderValue (float _value) {
		// Stops any iTween on this object first, so a running SetFloorValue animation cannot
		// overwrite the value set here.
		iTween.Stop (gameObject);
		slider_floor.value = _value;
	}

	/** エネミーデータを設定します. */
	public void SetEnemyData (int _enemy_lv, ExcelData_Enemy.EnemyData _enemy_data) {
		// NORMAL clears the sprite name; an element without a case keeps the previous enemy's
		// sprite.
		switch (_enemy_data.element) {
		case ExcelData_Enemy.Element.NORMAL:
			sp_enemy_element.spriteName = string.Empty;
			break;
		case ExcelData_Enemy.Element.FIRE:
			sp_enemy_element.spriteName = "enemy_attribute_fire";
			break;
		case ExcelData_Enemy.Element.WATER:
			sp_enemy_element.spriteName = "enemy_attribute_water";
			break;
		case ExcelData_Enemy.Element.WIND:
			sp_enemy_element.spriteName = "enemy_attribute_wind";
			break;
		case ExcelData_Enemy.Element.LIGHT:
			sp_enemy_element.spriteName = "enemy_attribute_light";
			break;
		case ExcelData_Enemy.Element.DARK:
			sp_enemy_element.spriteName = "enemy_attribute_darkness";
			break;
		}
		// For level 12 the label reads "Lv12 " followed by the name.
		label_enemy_name.text = "Lv" + _enemy_lv.ToString () + " " + _enemy_data.name;
		// A new enemy always starts with a full HP bar.
		slider_enemy_hp.value = 1f;
		root_enemy.SetActive (true);

		// Enemies whose mat exceeds atk get the stick icon, others the sword: atk 30 and mat 50
		// gives icon_stick, while equal values give icon_sword.
		sp_enemy_atk_type.spriteName = _enemy_data.atk < _enemy_data.mat ? "icon_stick" : "icon_sword";
		setting_enemy_type = sp_enemy_atk_type.spriteName;
	}

	/** エネミーの攻撃種別を設定. */
	public void SetEnemyAttackType(EnemyAttackType _type) {
		// Only changes the displayed icon; setting_enemy_type keeps the value from SetEnemyData.
		switch (_type) {
		case EnemyAttackType.ATK:
			sp_enemy_atk_type.spriteName = "icon_sword";
			break;
		case EnemyAttackType.MAT:
			sp_enemy_atk_type.spriteName = "icon_stick";
			break;
		}
	}

	/** 攻撃アイコンをデフォルトに戻します. */
	public void SetDefaultEnemyAttackType() {
		sp_enemy_atk_type.spriteName = setting_enemy_type;
	}

	/** ターゲット開始. */
	public void SetTarget () {
		Window_WeaponSet.Instance.SetButtonCol (true);
		sp_battle_button.spriteName = "attack";
		sp_deathblow_effect.enabled = false;

		SetSkillButton (false);
		sp_battle_button.color = Color.white;
		col_center_button.enabled = true;
		// Sets up the cursor with the current enemy's boss flag and id.
		target_cursor.Set (EnemyManager.Data.isBoss, EnemyManager.Data.id);
		// ボスの時、弱点を作成.
		if (EnemyManager.Data.isBoss) {
			// Only bosses get a weakness point, set for the enemy's element on the enemy root
			// object.
			weak_point.SetWeaknessTarget (1, EnemyManager.Data.element, EnemyManager.instance.obj_root_enemy);
		}
		// After recolouring, the four action buttons other than MENU are re-enabled and the menu
		// colliders are turned off.
		SetDangerDisp ();
		SetMenuButtonDisp (MenuType.CONDITION, true);
		SetMenuButtonDisp (MenuType.SKILL, true);
		SetMenuButtonDisp (MenuType.FRIEND, true);
		SetMenuButtonDisp (MenuType.ITEM, true);
		SetMenuCol (false);
	}

	/** ターゲット終了. */
	public void CloseTarget () {
		// Reverse of SetTarget: menu colliders on, the four action buttons grayed and the attack
		// button gray. The center collider is left as it is.
		target_cursor.Close ();
		SetMenuCol (true);
		SetMenuButtonDisp (MenuType.CONDITION, false);
		SetMenuButtonDisp (MenuType.SKILL, false);
		SetMenuButtonDisp (MenuType.FRIEND, false);
		SetMenuButtonDisp (MenuType.ITEM, false);
		sp_battle_button.color = Color.gray;
	}
		
	/** タップOff表示. */
	public void ShowTapDisp (float _pos_x) {
		// An x of zero or more slides the right panel in and a negative x the left one, over 0.2
		// seconds on scaled time; the other panel does not move.
		if (_pos_x >= 0f) {
			TweenPosition tween_pos = TweenPosition.Begin (obj_tap_right, 0.2f, new Vector3 (TAP_RIGHT_IN_X, obj_tap_right.LocalPos ().y, obj_tap_right.LocalPos ().z));
			tween_pos.ignoreTimeScale = false;
		} else {
			TweenPosition tween_pos = TweenPosition.Begin (obj_tap_left, 0.2f, new Vector3 (TAP_LEFT_IN_X, obj_tap_left.LocalPos ().y, obj_tap_left.LocalPos ().z));
			tween_pos.ignoreTimeScale = false;
		}
		is_tap_disp = true;
	}

	/** タップOff非表示. */
	public void HideTapDisp () {
		// Snaps both panels straight to their off-screen positions without a tween.
		obj_tap_left.transform.SetLocalPositionX (TAP_LEFT_OUT_X);
		obj_tap_right.transform.SetLocalPositionX (TAP_RIGHT_OUT_X);
		is_tap_disp = false;
	}

	/** スキルボタンタップ時. */
	public void OnClickSkill () {
		// Toggles only while the selected weapon's SP has reached WEAPON_SP_MAX; otherwise the tap
		// does nothing.
		if (Singleton<PlayerManager>.Instance.GetWeaponSp (Window_WeaponSet.SelectWeaponIdx) >= PlayerManager.WEAPON_SP_MAX) {
			is_skill_select = !is_skill_select;
			SetSkillButton (is_skill_select);
		}
	}

	/** 断末魔レイアウトを表示. */
	public void ShowLayoutDeathblow() {
		layout_deathblow.Show ();
	}

	/** 断末魔レイアウトを非表示. */
	public void CloseLayoutDeathblow() {
		layout_deathblow.Close ();
	}

	/** 移動ボタン（中央）タップ時. */
	public void OnClickActionCenter() {
		// The branches are checked in order, so a trap repel takes priority over drop wait, battle
		// and plain walking.
		if (MainGameManager.IsTrapRepels) {
			Vector2 pos_a = new Vector2 (MainGameManager.MainCamera.transform.position.x, MainGameManager.MainCamera.transform.position.z);
			Vector2 pos_b = new Vector2 (Singleton<MainGameManager>.instance.dungeon_map.trap_obj.transform.position.x, Singleton<MainGameManager>.instance.dungeon_map.trap_obj.transform.position.z);
			// Distance is measured on the x-z plane between camera and trap. A camera at (0, 0)
			// and a trap at (12, 16) gives 20, which is not above the limit, so the arrow is
			// repelled.
			float distance = Vector2.Distance (pos_a, pos_b);
			if (distance > SHAKE_UI_POW) {
				return;
			}

			Singleton<MainGameManager>.instance.RepelsArrow ();
			Singleton<BattleManager>.instance._CreateEffect (true);
		} else if (MainGameManager.IsDropWait) {
			// The item check at the screen center runs 0.2 seconds later. The button is grayed and
			// disabled at once, so it cannot be tapped again in the meantime.
			TaskManager.WaitAfterExec (0.2f, () => {
				Singleton<InputManager>.Instance.CheckItem (new Vector3 (Screen.width / 2, Screen.height / 2, 0));
			});
			sp_act_button_center.color = Color.gray;
			col_center_button.enabled = false;
		} else if (MainGameManager.IsBattleState) {
			// Taps outside the player's turn do nothing.
			if (BattleManager.IsPlayerTurn) {
				sp_battle_button.color = Color.gray;
				col_center_button.enabled = false;
				// A visible deathblow effect means a skill was armed; this tap plays the cancel
				// sound and hides the effect.
				if (sp_deathblow_effect.enabled) {
					AudioManager.Instance.PlaySe (AudioManager.SE.Barrier, -1);	// スキルキャンセル.
					sp_deathblow_effect.enabled = false;
				}

				Window_WeaponSet.Instance.SetButtonCol (false);
				SetMenuButtonDisp (MenuType.ITEM, false);
				SetMenuButtonDisp (MenuType.FRIEND, false);
				// 味方のターン(攻撃対象がいるかいないか).
				if (target_cursor.IsCheckHitArea ()) {
					target_cursor.OnClickTarget();
				} else {
					target_cursor.OnClickBlank ();
				}
				// The menu colliders stay on until SetMenuCol(false) runs again, as in SetTarget
				// and the layouts.
				SetMenuCol (true);
			}
		} else {
			// Plain walking hides the side buttons and grays and disables the center, so another
			// move cannot start until a layout re-enables it.
			UiMainGame.Instance.HideTapDisp ();
			Singleton<SkillManager>.instance.SkillWalk ();
			root_move_left.SetActive (false);
			root_move_right.SetActive (false);
			col_move_left.enabled = false;
			col_move_right.enabled = false;
			sp_act_button_center.spriteName = "move";
			sp_act_button_center.color = Color.gray;
			col_center_button.enabled = false;

			SetMenuCol (true);
			SetMenuButtonDisp (MenuType.MENU, false);

			// イベントラム戦では直進しない.
			if (MainGameManager.AreaData.type == ExcelData_DungeonArea.Type.EVENT_4) {
				// In the tram event the walk skill runs and the UI locks, but no straight move is
				// issued.
				return;
			}
			Singleton<MainGameManager>.Instance.NextStraight ();
		}
	}

	/** 移動ボタン（左）タップ時. */
	public void OnClickActionLeft() {
		root_move_left.SetActive (false);
		root_move_right.SetActive (false);
		col_move_left.enabled = false;
		col_move_right.enabled = false;

		// The move is requested after the side buttons are disabled and before the center is
		// grayed; the menu button is grayed as well.
		Singleton<MainGameManager>.Instance.NextLeft ();
		sp_act_button_center.spriteName = "move";
		sp_act_button_center.color = Color.gray;
		col_center_button.enabled = false;

		SetMenuButtonDisp (MenuType.MENU, false);
	}

	/** 移動ボタン（右）タップ時. */
	public void OnClickActionRight() {
		root_move_left.SetActive (false);
		root_move_right.SetActive (false);
		col_move_left.enabled = false;
		col_move_right.enabled = false;

		// Same sequence as OnClickActionLeft, moving right instead.
		Singleton<MainGameManager>.Instance.NextRight ();
		sp_act_button_center.spriteName = "move";
		sp_act_button_center.color = Color.gray;
		col_center_button.enabled = false;

		SetMenuButtonDisp (MenuType.MENU, false);
	}

	/** 装備変更操作のロック処理. プレイヤ、敵の画像を切り替え */ 
	public void OnClickEquip() {
		// In battle this button switches the enemy image instead of opening the equipment window.
		if (MainGameManager.IsBattleState) {
			EnemyManager.Instance.SetImageChange ();
			return;
		}
		Window_Equip.Instance.Open ();
	}

	public void ResetData () {
		// Empties the floor bar and resets the palette to white and gray, so frames drawn before
		// the next SetDangerDisp use the normal colours.
		slider_floor.value = 0f;
		// 危険色.
		color_frame_def = Color.white;
		color_frame_disable = Color.gray;

		root_enemy.SetActive (false);
		layout_clear.gameObject.SetActive (false);
		layout_gameover.gameObject.SetActive (false);
		HideTapDisp ();
		// CloseTarget also turns the menu colliders on and grays the action buttons, and they stay
		// that way until a layout is applied.
		CloseTarget ();
		Window_WeaponSet.Instance.DoInit ();
		layout_battle_player_status.DoUpdate ();

		// 助っ人パーティを設定.
		if (PlayerManager.FriendData != null) {
			layout_battle_friend.SetData ();
			sp_friend_team.enabled = true;
			// The team sprite name uses the zero-based index plus one: TeamIdx 2 gives
			// "corps_symbol_03_dungeon".
			sp_friend_team.spriteName = "corps_symbol_0" + (PlayerManager.FriendData.TeamIdx + 1).ToString () + "_dungeon";
		} else {
			// SetData runs in both branches; only the team symbol depends on friend data.
			layout_battle_friend.SetData ();
			sp_friend_team.enabled = false;
		}
	}

	// リザルトから戻った時.
	public void ResumeSetFriend () {
		// 助っ人パーティを設定.
		if (PlayerManager.FriendData != null) {
			// Same friend setup as the end of ResetData, without resetting the rest of the HUD.
			layout_battle_friend.SetData ();
			sp_friend_team.enabled = true;
			sp_friend_team.spriteName = "corps_symbol_0" + (PlayerManager.FriendData.TeamIdx + 1).ToString () + "_dungeon";
		} else {
			layout_battle_friend.SetData ();
			sp_friend_team.enabled = false;
		}
	}

	/** スキルボタンの設定更新. */
	public void SetSkillButton (bool _is_skill) {
		// Writes the flag first so IsSkillSelect matches the button as drawn.
		is_skill_select = _is_skill;
		if (is_skill_select) {
			AudioManager.Instance.PlaySe (AudioManager.SE.Barrier, -1);											// ボタンスキルSE.
			sp_battle_button.spriteName = "slash";																	// 攻撃ボタン画像スライス.
			sp_deathblow_effect.enabled = true;																		// 断末魔エフェクト.
		} else {
			sp_battle_button.spriteName = "attack";																	// 攻撃ボタン画像スライス.
			sp_deathblow_effect.enabled = false;																	// 断末魔エフェクト.
		}
	}

	/** 助っ人アイコンを攻撃アイコンにします. */
	public void SetFriendIconAttack() {
		layout_battle_friend.SetAttack ();
	}

	/** 敵データ詳細をリセットします. */ 
	public void ResetEnemyDataInfo() {
		enemy_data_info.Reset ();
	}

	/** 敵切り替えタップ時. */
	public void OnClickMonsterSwitch() {
		EnemyManager.Instance.SetImageChange ();
	}

	/** 危険時のUI表示設定. */
	public void SetDangerDisp () {
		// Any of the five ailments on the player sets is_aliment. Each loop index is cast to the
		// layout's Aliment enum to choose which ailment to query.
		bool is_aliment = false;
		for (int i = 0; i < 5; i++) {
			switch ((Layout_BattlePlayerStatus.Aliment)i) {
			case Layout_BattlePlayerStatus.Aliment.Blindness:
				if (PlayerManager.Instance.IsStatusAilment (BattleManager.StatusAilment.Blindness)) {
					is_aliment = true;
				}
				break;
			case Layout_BattlePlayerStatus.Aliment.Paralysis:
				if (PlayerManager.Instance.IsStatusAilment (BattleManager.StatusAilment.Paralysis)) {
					is_aliment = true;
				}
				break;
			case Layout_BattlePlayerStatus.Aliment.Sleep:
				if (PlayerManager.Instance.IsStatusAilment (BattleManager.StatusAilment.Sleep)) {
					is_aliment = true;
				}
				break;
			case Layout_BattlePlayerStatus.Aliment.Confusion:
				if (PlayerManager.Instance.IsStatusAilment (BattleManager.StatusAilment.Confusion)) {
					is_aliment = true;
				}
				break;
			case Layout_BattlePlayerStatus.Aliment.Poison:
				if (PlayerManager.Instance.IsStatusAilment (BattleManager.StatusAilment.Poison)) {
					is_aliment = true;
				}
				break;
			}
		}

		// HP.
		if (PlayerManager.IsDangerHpValue) {
			color_frame_def = ColorTable.QuestDangerDef;
			color_frame_disable = ColorTable.QuestDangerDisable;
			Window_Log.SetColor (ColorTable.QuestDangerDef);
		} else {
			if (is_aliment) {
				color_frame_def = ColorTable.QuestAlimentDef;
				color_frame_disable = ColorTable.QuestAlimentDisable;
			} else {
				color_frame_def = Color.white;
				color_frame_disable = Color.gray;
			}

			Window_Log.SetColor (Color.white);
		}

		// Danger frames always take the palette's enabled colour.
		foreach (UISprite frame in array_danger_frame) {
			frame.color = color_frame_def;
		}
		// array_menu_button_col must be at least as long as array_sp_menu_frame, since both are
		// read at index i.
		for (int i = 0; i < array_sp_menu_frame.Length; i++) {
			// A frame counts as enabled while its button collider is enabled; every other frame
			// is given the disabled colour of the current palette.
			array_sp_menu_frame [i].color = array_menu_button_col [i].enabled ? color_frame_def : color_frame_disable;
		}
		// Runs last so the skill icon compares against frames already in the new palette.
		SetWeaponData ();
	}

	/*
	 * UIを振動させます.
	*/
	public void ShakeUi() {
		// A shake requested during another does not stack; see the guard in _ShakeUi.
		StartCoroutine (_ShakeUi ());
	}

	/** カウンター用. */
	private int shake_cnt = 0;

	private IEnumerator _ShakeUi() {
		// While a shake runs, a new request only resets the shared counter, so the running loop
		// continues for another five steps.
		if (is_shake_ui) {
			shake_cnt = 0;
			yield break;
		}
		is_shake_ui = true;

		// Saves the start position so it can be restored; every step sets z to 0 regardless of its
		// original value.
		Vector3 pos_def = obj_shake_player.transform.localPosition;

		shake_cnt = 0;
		// Five steps of about 0.015 seconds each. Every step offsets x and y from the saved
		// position by a random amount between -20 and 20, so one shake lasts roughly 0.075 seconds
		// plus frame time.
		while (shake_cnt < 5) {
			obj_shake_player.transform.SetLocalPosition (pos_def.x + Random.Range (-SHAKE_UI_POW, SHAKE_UI_POW), pos_def.y + Random.Range (-SHAKE_UI_POW, SHAKE_UI_POW), 0f);
			yield return new WaitForSeconds (0.015f);
			shake_cnt++;
		}

		// 元の位置に戻す.
		obj_shake_player.transform.localPosition = pos_def;
		is_shake_ui = false;
	}

	/** 毎フレーム更新. */
	public override void DoUpdate () {
		// Forwards the per-frame update to the weapon window and the four child views in this
		// fixed order.
		Window_WeaponSet.Instance.DoUpdate ();
		layout_battle_player_status.DoUpdate ();
		layout_get_info.DoUpdate ();
		layout_clear.DoUpdate ();
		enemy_data_info.DoUpdate();
	}

	/** プログレスバーの値をアニメーション. */
	private void OnSliderUpdate (float _value) {
		// Target of the iTween onupdate callback started by SetFloorValue.
		slider_floor.value = _value;
	}

	/** 生成時更新. */
	private void Awake () {
		// Base setup runs before the child objects are touched.
		base.Awake ();

		// Tap panels start off screen, matching is_tap_disp being false. Enemy, clear, game-over
		// and deathblow views start hidden.
		obj_tap_left.transform.SetLocalPositionX (TAP_LEFT_OUT_X);
		obj_tap_right.transform.SetLocalPositionX (TAP_RIGHT_OUT_X);
		root_enemy.SetActive (false);
		layout_clear.gameObject.SetActive (false);
		layout_gameover.gameObject.SetActive (false);
		layout_deathblow.Close ();
	}

	/*
	 * 端末のBackキーを押下したときの挙動を定義します.
	*/
	public override bool DoBack() {
		// Returns true when the back key is handled here; an open friend layout is handled through
		// its icon click first.
		if (layout_battle_friend.IsDisp) {
			layout_battle_friend.OnClickIcon ();
			return true;
		}
		// Index 0 is MenuType.MENU. When that button is enabled and the menu layout is not already
		// active, the back key opens the menu.
		if (array_menu_button_col [0].enabled) {
			if (!Window_WeaponSet.Instance.layout_menu.gameObject.activeSelf) {
				Window_WeaponSet.Instance.OnClick_Menu ();
				return true;
			}
		}
		// In any other state the key is reported as not handled.
		return false;
	}
}
