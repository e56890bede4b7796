/*
 * Drives the equipment strengthening and monster-enchant screen. At startup it builds one
 * base-item slot, five material slots and one monster-material slot. SetStrengthItem,
 * SetMaterialItem and SetMaterialMonster take in the player's choices, recompute the preview
 * experience add_exp and the cost request_jw, and then call RefreshData to redraw labels, sliders
 * and start-button pulses. ExecStrength charges gold, launches one flying effect per material and
 * schedules TaskManager callbacks that animate experience through _UpdateExpValue, apply limit
 * raises, remove spent materials and reset the screen. ExecMonsterEnchant writes or clears the
 * base item's enchant_id and then refreshes after a fixed delay; IsStartMonsterEnchant runs the
 * confirmations before it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Single shared instance through CommonLib.Singleton; the slot fields stay null until Awake below
/// has built them.
/// </summary>
public class Layout_Select : CommonLib.Singleton<Layout_Select>
{
	//===================================================
	// 変数
	//===================================================
	/// <summary>
	/// 初期位置：基礎アイテム
	/// </summary>
	[SerializeField]
	private Vector3 pos_base_item_unit = new Vector3(-359.0f, 60.0f, 0.0f);
	/// <summary>
	/// 初期位置：強化アイテム
	/// </summary>
	[SerializeField]
	private Vector3 pos_strength_item_unit = new Vector3(-375.0f, -55.0f, 0.0f);
	/// <summary>
	/// Only the y value of this position is used; Awake places the monster-material slot at x 0 and
	/// z 0.
	/// </summary>
	[SerializeField]
	private Vector3 pos_monster_enchant_unit = new Vector3(0.0f, -192.0f, 0.0f);
	/// <summary>
	/// 基礎アイテムのスケール
	/// </summary>
	[SerializeField]
	private Vector3 size_base_item_unit = new Vector3(1.175f, 1.175f, 0.0f);
	/// <summary>
	/// 強化素材アイテムの個数
	/// </summary>
	[SerializeField]
	private const int STRENGTH_MATERIAL_NUM = 5;
	/// <summary>
	/// Fixed JW cost of one enchant or release. ExecMonsterEnchant deducts it, and
	/// IsStartMonsterEnchant and RefreshData compare gold against it.
	/// </summary>
	[SerializeField]
	private const int MONSTER_ENCHANT_JW = 5000;
	/// <summary>
	/// 強化素材アイテムのX間隔
	/// </summary>
	[SerializeField]
	private const float STRENGTH_OFFSET_X = 187.0f;
	/// <summary>
	/// 素材アイテムの必要JW倍率
	/// </summary>
	private const int MATERIAL_JW_UNIT = 60;

	/// <summary>
	/// Multiplier in SetMaterialItem's JW formula, and also the x and y target of the base slot's
	/// pulse tween in Awake.
	/// </summary>
	private const float MATERIAL_LEVEL_MAG = 1.1f;
	/// <summary>
	/// 現在の取得経験値
	/// </summary>
	public int ADD_EXP = 50000;

	/// <summary>
	/// End point of each material effect's curve during strengthening; Effect_Strength_Material.Set
	/// receives it along with the material slot's own position as the start.
	/// </summary>
	[SerializeField]
	private Vector3 bez_target_pos = new Vector3(-355.0f, 447.0f, 0.0f); // EDITABLE
	/// <summary>
	/// End point for the single monster-material effect in ExecMonsterEnchant.
	/// </summary>
	[SerializeField]
	private Vector3 bez_target_pos_m = new Vector3(-355.0f, 305.0f, 0.0f); // EDITABLE

	/// <summary>
	/// ルート分岐
	/// </summary>
	public enum Root
	{
		Strength,
		Monster_Enchant,
	}

	/// <summary>
	/// Parent under which Awake instantiates the base-item row. strength_frame and enchant_frame
	/// parent both the material rows and their flying effects, so a slot's localPosition is a valid
	/// effect start.
	/// </summary>
	public GameObject root_base_item;
	public GameObject root_strength;
	/// <summary>
	/// モンスターを装着するアイテム
	/// </summary>
	public GameObject root_monster_enchant;
	/// <summary>
	/// 強化素材アイテムのルート名
	/// </summary>
	public GameObject strength_frame;
	/// <summary>
	/// 強化素材アイテムのルート名
	/// </summary>
	public GameObject enchant_frame;
	/// <summary>
	/// アイテムのモンスターアイコン
	/// </summary>
	public GameObject root_icon_monster;
	/// <summary>
	/// ステータスUICC
	/// </summary>
	public UILabel[] array_label_up = null;
	/// <summary>
	/// Stat labels show GetLevelCalcValue times ten; RefreshData writes them and ResetData sets
	/// them to "-".
	/// </summary>
	public UILabel label_atk;
	public UILabel label_def;
	public UILabel label_mat;
	public UILabel label_mdf;
	public UILabel label_spd;
	/// <summary>
	/// Shows the base item's add_limit over the fixed maximum of 5.
	/// </summary>
	public UILabel label_cost;
	public UILabel label_level;
	public UILabel label_next_exp;
	/// <summary>
	/// Fraction of the current level's experience already held; slider_exp_add shows the same
	/// fraction with add_exp included.
	/// </summary>
	public UISlider slider_exp_current;
	public UISlider slider_exp_add;
	/// <summary>
	/// 得られるEXP値
	/// </summary>
	public UILabel label_add_exp;
	/// <summary>
	/// Shows request_jw, tinted with an NGUI inline color tag when gold is not greater than the
	/// cost.
	/// </summary>
	public UILabel label_request_jw;
	/// <summary>
	/// Active only while add_exp is positive; label_level_after then shows the level the item would
	/// reach.
	/// </summary>
	public GameObject root_after;
	public UILabel label_level_after;
    public UILabel label_monster_enchant_name;
	public UILabel label_request_jw_monster;
    /// <summary>
    /// Pulsing scale tweens on the two start buttons. Every code path that stops one also snaps its
    /// scale back to one.
    /// </summary>
    public TweenScale tw_scale_strength_start_button;
	public TweenScale tw_scale_enchant_start_button;
	/// <summary>
	/// 現在のアトス値
	/// </summary>
	private int current_param_atk;
	/// <summary>
	/// 現在のディフェンス値
	/// </summary>
	private int current_param_def;
	/// <summary>
	/// 現在のマジック値
	/// </summary>
	private int current_param_mat;
	/// <summary>
	/// 現在のマジックディフェンス値
	/// </summary>
	private int current_param_mdf;
	/// <summary>
	/// 現在のスピード値
	/// </summary>
	private int current_param_spd;
	/// <summary>
	/// レベルアップしたかどうか
	/// </summary>
	private bool is_level_up;
	/// <summary>
	/// 予定増加経験値
	/// </summary>
	private int add_exp = 0;
	/// <summary>
	/// 必要JW
	/// </summary>
	private int request_jw = 0;
	/// <summary>
	/// 現在の経験値
	/// </summary>
	private int current_exp = 0;
	/// <summary>
	/// Slot for the item being strengthened or enchanted. An empty CurrentGuid means no base item,
	/// and RefreshData and the debug methods return early in that case.
	/// </summary>
	private Inventory_Item_Row item_base;
	/// <summary>
	/// 基準装備アイテム
	/// </summary>
	private ItemUnit item_icon_monster;
	/// <summary>
	/// 強化素材リスト
	/// </summary>
	private List<Inventory_Item_Row> list_item_material;
	/// <summary>
	/// モンスターミックス駒素材
	/// </summary>
	private Inventory_Item_Row item_monster_material;
	/// <summary>
	/// 基準アイテムのTween
	/// </summary>
	private TweenScale tw_scale_base_item;

	//===================================================
	// 関数
	//===================================================
	/// <summary>
	/// 現在選択中の装備IDかどうか
	/// </summary>
	/// 
	/// <param name="_guid">Guid.</param>
	public bool IsSettingBaseGuid(string _guid)
	{
		// string.Compare returns 0 for equal text, and also when both strings are null.
		if(string.Compare(item_base.CurrentGuid, _guid) == 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 素材のGUIDをすべて取得します
	/// </summary>
	/// 
	/// <returns>The setting material guids.</returns>
	public List<string> GetSettingMaterialGuids()
	{
		List<string> list_guid = new List<string>();
		foreach(Inventory_Item_Row i in list_item_material)
		{
			// Empty slots are skipped, so the list holds at most five guids, in slot order.
			if(!string.IsNullOrEmpty(i.CurrentGuid))
			{
				list_guid.Add(i.CurrentGuid);
			}
		}

		return list_guid;
	}

	/// <summary>
	/// 強化素材にセットされているかどうか
	/// </summary>
	/// 
	/// <returns><c>true</c>, if setting material guid was ised, <c>false</c> otherwise.</returns>
	/// <param name="_guid">Guid.</param>
	public bool IsSettingMaterialGuid(string _guid)
	{
		// Unlike GetSettingMaterialGuids, this does not skip empty slots when comparing.
		foreach(Inventory_Item_Row i in list_item_material)
		{
			if(string.Compare(i.CurrentGuid, _guid) == 0)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// 強化素材にセットされているかどうか
	/// </summary>
	/// 
	/// <returns><c>true</c>, if setting material guid was ised, <c>false</c> otherwise.</returns>
	/// <param name="_guid">Guid.</param>
	public bool IsSettingMonsterMaterialGuid(string _guid)
	{
		// Compares only the single monster-material slot.
		if(string.Compare(item_monster_material.CurrentGuid, _guid) == 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 強化を実行します
	/// </summary>
	public void ExecStrength()
	{
		// Range with int bounds excludes 10, so 0 comes up one time in ten. A great success scales
		// the preview experience by 1.5; for example, 300 becomes 450.
		bool is_big_success = (UnityEngine.Random.Range(0, 10) == 0);
		if(is_big_success)
		{
			add_exp = (int)((float)add_exp * 1.5f);
		}

		// The back key stays refused until the final scheduled callback sets it back to true.
		InputManager.IsBackKeyAccept = false;

        AudioManager.Instance.PlaySe(AudioManager.SE.Status);

        // Stops the pulse with the button left at normal size.
        tw_scale_strength_start_button.gameObject.transform.SetLocalScaleToOne();
		tw_scale_strength_start_button.enabled = false;

		// data is captured here and read by every delayed callback below.
		Item._Data data = ItemManager.GetItemData(item_base.CurrentGuid);
		// Touch stays blocked until the final callback, or, when a limit raise is shown, until the
		// second message is destroyed.
		ScreenManager.TouchBlock(true);
		// Gold is charged immediately, before any animation plays.
		SaveDataManager.Gold -= request_jw;

		// Publishes the run to ItemManager: the base guid, the material guids filled in by the
		// loop, the possibly boosted experience and, after the loop, the limit-raise count.
		ItemManager.Instance.is_exec = true;
		ItemManager.Instance.base_item = item_base.CurrentGuid;
		ItemManager.Instance.list_material_item.Clear();
		ItemManager.Instance.add_exp = add_exp;

		// mstrl_cnt numbers the filled slots and sets each effect's delay and all later timings.
		// add_limit counts limit raises.
		int mstrl_cnt = 0;
		int add_limit = 0;
		// Set inside the 1.5 s callback and read by the final callback, which runs one second
		// later.
		bool is_add_limit = false;

		for(int i = 0; i < list_item_material.Count; i++)
		{
			if(!string.IsNullOrEmpty(list_item_material[i].CurrentGuid))
			{
				Item._Data mstrl_data = ItemManager.GetItemData(list_item_material[i].CurrentGuid);
				// Incrementing before computing the delay gives the first effect 0.75 s, the
				// second 1.0 s and the third 1.25 s.
				mstrl_cnt++;

				// 同じアイテムを使ったら
				if(data.ItemData.id == mstrl_data.ItemData.id)
				{
					// A material with the same item id as the base raises the limit by one. A
					// material that also has the ADD_LIMIT type adds a second point.
					add_limit += 1;
				}

				// 強化上限アイテムを使ったら
				if(mstrl_data.ItemData.type == ExcelData_Item.Type.ADD_LIMIT)
				{
					Debug.Log("上限強化アイテム");
					add_limit += 1;
				}

				// Only filled slots are recorded; the final callback removes these guids from
				// inventory.
				ItemManager.Instance.list_material_item.Add(list_item_material[i].CurrentGuid);


				// The effect lives under the same frame as the material rows, so the slot's
				// localPosition works as its start point.
				GameObject obj_strength = NGUITools.AddChild(strength_frame, (GameObject)Resources.Load("Effect/Effect_Strength_Material"));
				Effect_Strength_Material strength_script = obj_strength.GetComponent<Effect_Strength_Material>();
				obj_strength.transform.SetLocalPosition(list_item_material[i].transform.localPosition);
				strength_script.Set(mstrl_data.ItemData.element,
                                    item_base,
                                    0.5f + (float)mstrl_cnt * 0.25f,
                                    list_item_material[i].transform.localPosition,
                                    Vector3.zero,
                                    bez_target_pos,
                                    Effect_Strength_Material.Type.Equip
                );

				// Empties the slot at once so its icon disappears while the effect flies.
				list_item_material[i].SetData(string.Empty);
			}
		}
		ItemManager.Instance.add_limit = add_limit;

		// Every timing grows by 0.25 s per material. With three materials, the last-material sound
		// plays at 1.25 s (matching the last effect's delay), the message at 1.75 s, the
		// experience tween at 2.25 s and the cleanup at 3.25 s.
		TaskManager.WaitAfterExec(0.5f + ((float)mstrl_cnt * 0.25f), new System.Action(() =>
		{
                AudioManager.Instance.PlaySe(AudioManager.SE.Compo_Last);
		}));

		// Captured by the later callbacks so the limit message can push this message upward.
		GameObject obj_message = null;

		TaskManager.WaitAfterExec(1.0f + ((float)mstrl_cnt * 0.25f), new System.Action(() =>
		{
			obj_message = EffectManager.Add_UI(EffectManager.Type.Strength_Message, Vector3.zero);
			obj_message.GetComponent<Effect_StrengthMessage>().label_message.text =  (!is_big_success)? StringTable.STRENGTH_SUCCESS : StringTable.STRENGTH_BIG_SUCCESS;
		}));
		
		TaskManager.WaitAfterExec(1.5f + ((float)mstrl_cnt * 0.25f), new System.Action(() =>
		{
			// 現在のステータスを保存
			current_param_atk = data.GetLevelCalcValue(Item.CalcState.ATK) * 10;
			// Snapshot of the stats before any experience is added; RefreshData subtracts these
			// values to show the +N rises.
			current_param_def = data.GetLevelCalcValue(Item.CalcState.DEF) * 10;
			current_param_mat = data.GetLevelCalcValue(Item.CalcState.MAT) * 10;
			current_param_mdf = data.GetLevelCalcValue(Item.CalcState.MDF) * 10;
			current_param_spd = data.GetLevelCalcValue(Item.CalcState.SPD) * 10;
			
			is_level_up = false;
			// Baseline that each tween update is measured against.
			current_exp = (int)data.exp;
			
			// iTween calls _UpdateExpValue by name with a float between the old and new totals,
			// easing out over 0.5 s.
			iTween.ValueTo(gameObject,iTween.Hash("from", current_exp, 
			                                      "to", current_exp + add_exp, 
			                                      "time", 0.5f,
			                                      "onupdate", "_UpdateExpValue",
			                                      "easetype" , iTween.EaseType.easeOutQuad
			                                      ));
			
			// A limit raise applies only while the stored limit is below 5. The final callback
			// repeats the same test, so the message and the stored change agree.
			if(add_limit > 0 && data.add_limit < 5)
			{
				TweenPosition twp = TweenPosition.Begin(obj_message, 0.2f, new Vector3(0, 110, 0));
				twp.ignoreTimeScale = false;

				is_add_limit = true;
				GameObject obj_message_2 = EffectManager.Add_UI(EffectManager.Type.Strength_Message, Vector3.zero);
				Effect_StrengthMessage strength_comp = obj_message_2.GetComponent<Effect_StrengthMessage>();
				strength_comp.label_message.text =  StringTable.STRENGTH_ADD_LIMIT;
				// With a second message shown, releasing touch is tied to that message's
				// destruction instead of the final callback.
				strength_comp.act_destroy = new System.Action(()=>
				                                              {
							ScreenManager.TouchBlock(false);
				});
			}
		}));

		// 終了
		TaskManager.WaitAfterExec(2.5f + ((float)mstrl_cnt * 0.25f), new System.Action(() =>
		{	
			ItemManager.Instance.is_exec = false;

			// ドナドナ
			for(int i = 0; i < ItemManager.Instance.list_material_item.Count; i++)
			{
				// Spent materials leave the inventory only now, after their effects have finished.
				if(!string.IsNullOrEmpty(ItemManager.Instance.list_material_item[i]))
				{
					ItemManager.Sub(ItemManager.Instance.list_material_item[i]);
				}
			}

			if(add_limit > 0 && data.add_limit < 5)
			{
				// add_limit can exceed the remaining room (a limit of 4 plus 2 gives 6), so the
				// sum passes through CheckValueLimit with the bounds 5 and 0.
				data.add_limit += add_limit;
				data.add_limit = SystemCalc.CheckValueLimit(data.add_limit, 5, 0);
			}

			// Preview state is cleared before RefreshData, so the screen redraws with no pending
			// experience or cost.
			InputManager.IsBackKeyAccept = true;
			add_exp = 0;
			is_level_up = false;
			request_jw = 0;
			
			// データの再取得と更新
			RefreshData();
			
			foreach(Inventory_Item_Row i in list_item_material)
			{
				i.SetData(string.Empty);
			}
			label_add_exp.text = "-";
			label_request_jw.text = "-";
			ItemManager.ResetSelect();
			Window_Item.RefreshInventory(Window_Item.CurrentType);

			AchievementManager.AddAchievementData(AchievementManager.Type.Strength, 1);

			if(!is_add_limit)
			{
				ScreenManager.TouchBlock(false);
			}

			Window_Item.Instance.ResetFocus();

			// Fades out the +N labels that _UpdateExpValue made visible on level-up.
			for(int i = 0; i < array_label_up.Length; i++)
			{
				TweenAlpha tw_a = TweenAlpha.Begin(array_label_up[i].gameObject, 0.25f, 0.0f);
				tw_a.ignoreTimeScale = false;
			}

			PlayerManager.CalcEquipStatus(false);
		}));
	}

	/// <summary>
	/// Raises the base item's limit by one without consuming materials or gold, clamped the same
	/// way as in ExecStrength.
	/// </summary>
	public void DebugLimitUp()
	{
		if(!string.IsNullOrEmpty(item_base.CurrentGuid))
		{
			int add_limit = 1;

			Item._Data data = ItemManager.GetItemData(item_base.CurrentGuid);
			ItemManager.Instance.is_exec = true;
			ItemManager.Instance.base_item = item_base.CurrentGuid;
			ItemManager.Instance.list_material_item.Clear();
			ItemManager.Instance.add_limit = 1;
			data.add_limit += add_limit;
			data.add_limit = SystemCalc.CheckValueLimit(data.add_limit, 5, 0);
			
			// データの再取得と更新
			RefreshData();
			
			label_add_exp.text = "-";
			label_request_jw.text = "-";
			ItemManager.ResetSelect();
			Window_Item.RefreshInventory(Window_Item.CurrentType);
			PlayerManager.CalcEquipStatus(false);
		}
	}

	/// <summary>
	/// 増加経験値を加算して再計算させる
	/// </summary>
	private void _UpdateExpValue(float _value)
	{
		// Acts only once the tween has advanced by at least one whole point; the fractional part
		// waits until the integer value rises.
		if(current_exp < (int)_value)
		{
			Item._Data data = ItemManager.GetItemData(item_base.CurrentGuid);

			// Adds only the step since the last update. For example, with current_exp 1000 and a
			// value of 1120.4, it adds 120, add_exp drops from 300 to 180 and current_exp becomes
			// 1120, so add_exp shrinks toward zero as the tween ends.
			long level_diff = data.AddExp((int)_value - current_exp);

			Debug.Log("add_exp:" + ((int)_value - current_exp));
			add_exp -= (int)_value - current_exp;
			ItemManager.Instance.add_exp = add_exp;

			// The +N labels are shown once, on the first level gain. is_level_up also makes
			// RefreshData fill in their text.
			if(level_diff > 0 && !is_level_up)
			{
				for(int i = 0; i < array_label_up.Length; i++)
				{
					array_label_up[i].alpha = 1.0f;
					array_label_up[i].enabled = true;
				}
				is_level_up = true;
			}
			// Moves the baseline before the redraw. The redraw passes false, so the cost labels
			// stay unchanged during the animation.
			current_exp = (int)_value;

			// 再計算
			RefreshData(false);
		}
	}

	/// <summary>
	/// Reads both the base slot and the monster-material slot without checking them, so
	/// IsStartMonsterEnchant's checks are expected to have passed.
	/// </summary>
	public void ExecMonsterEnchant()
	{
		InputManager.IsBackKeyAccept = false;
        AudioManager.Instance.PlaySe(AudioManager.SE.Status);

        tw_scale_enchant_start_button.gameObject.transform.SetLocalScaleToOne();
		tw_scale_enchant_start_button.enabled = false;
		
		Item._Data data = ItemManager.GetItemData(item_base.CurrentGuid);

		// 解除素材の場合　解除に変更する
		if(item_monster_material.CurrentItemData.type == ExcelData_Item.Type.SPHERE_RELEASE)
		{
			// A release material returns the enchanted item to inventory by its id and sets
			// enchant_id to -1, the no-enchant marker read elsewhere in this class.
			ItemManager.Add(data.enchant_id);
			data.enchant_id = -1;
			ItemManager.Sub(item_monster_material.CurrentGuid);
		}
		else
		{
			// Otherwise the material's item id replaces enchant_id directly.
			data.enchant_id = item_monster_material.CurrentItemData.id;
			ItemManager.Sub(item_monster_material.CurrentGuid);
		}
		// Charged at once, using the same constant that was checked before starting.
		SaveDataManager.Gold -= MONSTER_ENCHANT_JW;

		ScreenManager.TouchBlock(true);

		// A single effect with a fixed 0.75 s delay, flying toward bez_target_pos_m.
		GameObject obj_strength = NGUITools.AddChild(enchant_frame, (GameObject)Resources.Load("Effect/Effect_Strength_Material"));
		Effect_Strength_Material strength_script = obj_strength.GetComponent<Effect_Strength_Material>();
		obj_strength.transform.SetLocalPosition(item_monster_material.transform.localPosition);
		strength_script.Set(item_monster_material.CurrentItemData.element,
		                    item_base,
                    	    0.75f,
                    	    item_monster_material.transform.localPosition,
                    	    Vector3.zero,
                    	    bez_target_pos_m,
                    	    Effect_Strength_Material.Type.MonsterSphere
        );
		item_monster_material.SetData(string.Empty);

		// Fixed 2.5 s wait, after which the screen is redrawn and input is released.
		TaskManager.WaitAfterExec(2.5f, new System.Action(() =>
		{	

			// データの再取得と更新
			RefreshData();
			InputManager.IsBackKeyAccept = true;
			AudioManager.Instance.PlaySe(AudioManager.SE.Spup);
			ScreenManager.TouchBlock(false);
			
			label_request_jw_monster.text = "-";
			ItemManager.ResetSelect();
			Window_Item.RefreshInventory(Window_Item.CurrentType);

			PlayerManager.CalcEquipStatus(false);
		}));
	}

	/// <summary>
	/// すべての素材をリセットします
	/// </summary>
	public void ResetData()
	{
		// Empties every slot and label and turns the base slot's pulse back on while no base is
		// set.
		item_base.SetData(string.Empty);	
		tw_scale_base_item.enabled = true;	// アイテム点滅

		ItemManager.ResetSelect();
		item_icon_monster.SetData(string.Empty);
		item_monster_material.SetData(string.Empty);

		// 強化用アイテムの初期化
		Window_Item.Instance.ResetFocus();

		/// <summary>
		/// 予定増加経験値
		/// </summary>
		add_exp = 0;

		/// <summary>
		/// 必要JW
		/// </summary>
		request_jw = 0;

		// 強化素材リストの更新
		foreach(Inventory_Item_Row i in list_item_material)
		{
			i.SetData(string.Empty);
		}

		label_atk.text = "-";
		label_def.text = "-";
		label_mat.text = "-";
		label_mdf.text = "-";
		label_spd.text = "-";
		label_cost.text = "-";
		label_level.text = "Lv -/-";

		// ステータス底上げ表示
		for(int i = 0; i < array_label_up.Length; i++)
		{
			array_label_up[i].enabled = false;
		}

		// 経験値
		slider_exp_current.value = 0.0f;
		slider_exp_add.value = 0.0f;
		label_next_exp.text = "-";
		label_add_exp.text = "-";
		label_request_jw.text = "-";
		label_request_jw_monster.text = "-";
		label_monster_enchant_name.text = "-";

		// ステータスフレーム
		tw_scale_strength_start_button.enabled = false;
		tw_scale_enchant_start_button.enabled = false;
		
		root_after.SetActive(false);
	}

	/// <summary>
	/// 経験値データを再計算して再描画します
	/// </summary>
	public void RefreshData(bool _is_gold_update = true)
	{
		// Does nothing without a base item, so the labels keep whatever ResetData last wrote.
		if(string.IsNullOrEmpty(item_base.CurrentGuid))
		{
			return;
		}

		// ステータスに変化を加える
		item_base.SetData(item_base.CurrentGuid);

		Item._Data data = ItemManager.GetItemData(item_base.CurrentGuid);

		// Stats are displayed at ten times GetLevelCalcValue, the same scale as the snapshots
		// taken in ExecStrength.
		label_atk.text = (data.GetLevelCalcValue(Item.CalcState.ATK) * 10).ToString();
		label_def.text = (data.GetLevelCalcValue(Item.CalcState.DEF) * 10).ToString();
		label_mat.text = (data.GetLevelCalcValue(Item.CalcState.MAT) * 10).ToString();
		label_mdf.text = (data.GetLevelCalcValue(Item.CalcState.MDF) * 10).ToString();
		label_spd.text = (data.GetLevelCalcValue(Item.CalcState.SPD) * 10).ToString();
		label_cost.text = data.add_limit.ToString() + "/" + 5;

		// Rise labels are filled only while is_level_up is true. Index i is cast to
		// Item.CalcState, so the array order must match the ATK, DEF, MAT, MDF and SPD cases; a
		// stat that did not rise gets empty text.
		for(int i = 0; i < array_label_up.Length; i++)
		{
			if(is_level_up)
			{
				array_label_up[i].text = string.Empty;
				switch((Item.CalcState)i)
				{
					case Item.CalcState.ATK:
					{
						if(data.GetLevelCalcValue(Item.CalcState.ATK) * 10 - current_param_atk > 0)
						{
							array_label_up[i].text = "+" + (data.GetLevelCalcValue(Item.CalcState.ATK) * 10 - current_param_atk).ToString(); 
						}
					}
					break;
					case Item.CalcState.DEF:
					{
						if(data.GetLevelCalcValue(Item.CalcState.DEF) * 10 - current_param_def > 0)
						{
							array_label_up[i].text = "+" + (data.GetLevelCalcValue(Item.CalcState.DEF) * 10 - current_param_def).ToString(); 
						}
					}
					break;
					case Item.CalcState.MAT:
					{
						if(data.GetLevelCalcValue(Item.CalcState.MAT) * 10 - current_param_mat > 0)
						{
							array_label_up[i].text = "+" + (data.GetLevelCalcValue(Item.CalcState.MAT) * 10 - current_param_mat).ToString(); 
						}
					}
					break;
					case Item.CalcState.MDF:
					{
						if(data.GetLevelCalcValue(Item.CalcState.MDF) * 10 - current_param_mdf > 0)
						{
							array_label_up[i].text = "+" + (data.GetLevelCalcValue(Item.CalcState.MDF) * 10 - current_param_mdf).ToString(); 
						}
					}
					break;
					case Item.CalcState.SPD:
					{
						if(data.GetLevelCalcValue(Item.CalcState.SPD) * 10 - current_param_spd > 0)
						{
							array_label_up[i].text = "+" + (data.GetLevelCalcValue(Item.CalcState.SPD) * 10 - current_param_spd).ToString(); 
						}
					}
					break;
				}
			}
		}

		// Once the limit has been raised, the level cap is colored with an NGUI inline color tag.
		if(data.add_limit > 0)
		{
			label_level.text = string.Format("LV {0, 3}/[F0BD35FF]{1, 3}[-]", data.level, data.GetLevelCap(true));
		}
		else
		{
			label_level.text = string.Format("LV {0, 3}/{1, 3}", data.level, data.GetLevelCap(true));
		}
		slider_exp_current.value = data.CalcCurrentExpRate();
		slider_exp_add.value = data.CalcAddExpRate(add_exp);

		root_after.SetActive((add_exp > 0));
		// GetAddExpPrev gives the level the item would reach after gaining add_exp.
		label_level_after.text = string.Format("LV {0, 3}/{1, 3}", data.GetAddExpPrev(add_exp), data.GetLevelCap(true));
		label_next_exp.text = data.GetNextRemainingExp().ToString();

		// 強化用アイテム
		int mstrl_cnt = 0;
		// Counts the filled material slots to decide which start button may pulse.
		for(int i = 0; i < list_item_material.Count; i++)
		{
			if(!string.IsNullOrEmpty(list_item_material[i].CurrentGuid))
			{
				mstrl_cnt++;
			}
		}

		// 初期化
		tw_scale_strength_start_button.gameObject.transform.SetLocalScaleToOne();
		// Both buttons stop pulsing first, so only the checks below can turn one back on.
		tw_scale_strength_start_button.enabled = false;

		// 初期化
		tw_scale_enchant_start_button.gameObject.transform.SetLocalScaleToOne();
		tw_scale_enchant_start_button.enabled = false;

		// Skipped by _UpdateExpValue's redraws, which pass false.
		if(_is_gold_update)
		{
			// Gold must be strictly greater than request_jw for the plain label and the pulse.
			if(SaveDataManager.Gold > request_jw)
			{
				label_request_jw.text =  request_jw.ToString();
				// With any strength material set, only the strength button can pulse; the enchant
				// button is considered only when no strength material is set.
				if(mstrl_cnt > 0)
				{
					tw_scale_strength_start_button.enabled = !string.IsNullOrEmpty(item_base.CurrentGuid);
				}
                else
				{
					if(!string.IsNullOrEmpty(item_monster_material.CurrentGuid))
					{
						tw_scale_enchant_start_button.enabled = !string.IsNullOrEmpty(item_base.CurrentGuid);
					}
				}
			}
			else
			{
				label_request_jw.text = "[FF4732FF]" + request_jw.ToString() + "[-]";
			}

			// The enchant cost label updates only while a monster material is set; otherwise it
			// keeps its last text.
			if(!string.IsNullOrEmpty(item_monster_material.CurrentGuid))
			{
				if(SaveDataManager.Gold > MONSTER_ENCHANT_JW)
				{
					label_request_jw_monster.text =  MONSTER_ENCHANT_JW.ToString();
				}
				else
				{
					label_request_jw_monster.text = "[FF4732FF]" + MONSTER_ENCHANT_JW.ToString() + "[-]";
				}
			}
		}

		// -1 means no enchant. Otherwise the enchanted item's icon and name come from the item
		// database by id.
		if(data.enchant_id != -1)
		{
			ExcelData_Item.ItemData item = DatabaseManager.Item.GetItemDataAtId(data.enchant_id);
			item_icon_monster.SetData(item);
			label_monster_enchant_name.text = item.name;
		}
		else
		{
			item_icon_monster.SetData(string.Empty);
			label_monster_enchant_name.text = "-";
		}
	}

	/// <summary>
	/// 敬称アイテムを設定します
	/// </summary>
	/// 
	/// <param name="_guid">Guid.</param>
	public void SetStrengthItem(string _guid)
	{
		// Stops the base pulse and restores the slot's scale, then reloads the materials so
		// experience and cost use the new base's element, level and rarity.
		item_base.SetData(_guid);
		tw_scale_base_item.enabled = false;
		item_base.gameObject.transform.SetLocalScaleToOne();

		SetMaterialItem();
		RefreshData();

		Scene_Home.Instance.SetBackButton(true, Layout_Item.Instance.Open);
	}

	/// <summary>
	/// 素材アイテムを選択します
	/// </summary>
	public void SetMaterialItem()
	{
		// Fills the slots in Window_Item's focus order; slots past the focused count are emptied.
		List<string> list_guid = Window_Item.Instance.GetFocusItemGuid();
		Debug.Log("cnt:" + list_guid.Count);
		
		// 経験値の計算
		add_exp = 0;
		request_jw = 0;
		for(int i = 0; i < STRENGTH_MATERIAL_NUM; i++)
		{
			if(i < list_guid.Count)
			{
				list_item_material[i].SetData(list_guid[i]);
				Item._Data item = ItemManager.GetItemData(list_item_material[i].CurrentGuid);
				// Each material's experience depends on the base item's element, or on NORMAL when
				// no base is set.
				add_exp += item.GetMaterialExp(string.IsNullOrEmpty(item_base.CurrentGuid)? ExcelData_Item.Element.NORMAL : item_base.CurrentItemData.element);
			}
			else
			{
				list_item_material[i].SetData(string.Empty);
			}

		}
		label_add_exp.text = add_exp.ToString();

		// 必要JWの計算
		ExcelData_Item.Rarity rarity = ItemManager.GetItemData(item_base.CurrentGuid).ItemData.rarity;
		// JW is the base level times 1.1 times 60 times the number of focused guids, then scaled
		// by the base's rarity. For example, level 10 with three materials gives 1980, and a RARE
		// base raises that to 2376.
		request_jw = (int)((float)ItemManager.GetItemData(item_base.CurrentGuid).level * MATERIAL_LEVEL_MAG * MATERIAL_JW_UNIT * list_guid.Count);
		float num_area = 1.0f;
		// Rarities not listed keep the factor 1.0.
		switch(rarity)
		{
			case ExcelData_Item.Rarity.NORMAL:
				num_area = 1.0f;
				break;
			case ExcelData_Item.Rarity.RARE:
				num_area = 1.2f;
				break;
			case ExcelData_Item.Rarity.HIGH_RARE:
				num_area = 1.5f;
				break;
			case ExcelData_Item.Rarity.SUPER_RARE:
				num_area = 2.0f;
				break;
		}
		request_jw = (int)((float)num_area * (float)request_jw);

		label_request_jw.text =  request_jw.ToString();
		Debug.Log("jw-:" + request_jw);

		RefreshData();

		Scene_Home.Instance.SetBackButton(true, Layout_Item.Instance.Open);
	}

	/// <summary>
	/// モンスターがミックスする素材
	/// </summary>
	public void SetMaterialMonster(string _guid)
	{
		item_monster_material.SetData(_guid);
		RefreshData();
		Scene_Home.Instance.SetBackButton(true, Layout_Item.Instance.Open);
	}

	/// <summary>
	/// 指定ランク以上の素材が含まれているかどうか判定する
	/// </summary>
	/// 
	/// <returns><c>true</c>, if material high rare upper was ised, <c>false</c> otherwise.</returns>
	public bool IsMaterialHighRareUpper()
	{
		// Relies on enum order: HIGH_RARE and every Rarity value after it return true.
		for(int i = 0; i < list_item_material.Count; i++)
		{
			if(!string.IsNullOrEmpty(list_item_material[i].CurrentGuid))
			{
				ExcelData_Item.Rarity rarity = ItemManager.GetItemData(list_item_material[i].CurrentGuid).ItemData.rarity;
				if(rarity >= ExcelData_Item.Rarity.HIGH_RARE)
				{
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// ベースアイテムがMAXレベルかどうかを判定する
	/// </summary>
	/// <returns><c>true</c>, if base item max level was ised, <c>false</c> otherwise.</returns>
	public bool IsBaseItemMaxLevel()
	{
		if(!string.IsNullOrEmpty(item_base.CurrentGuid))
		{
			return ItemManager.GetItemData(item_base.CurrentGuid).IsMaxLevel;
		}
		return false;
	}

	/// <summary>
	/// 強化を開始できるかどうか
	/// </summary>
	/// <returns><c>true</c>, if start strength was ised, <c>false</c> otherwise.</returns>
	public bool IsStartStrength()
	{
		// どちらもセットされていているかどうか
		if(string.IsNullOrEmpty(item_base.CurrentGuid))
		{
			// The checks run in order (base set, at least one material, enough gold), and each
			// failure opens a one-button dialog and returns false.
			DialogManager.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, StringTable.STRENGTH_START_CATION, new System.Action(() =>
			{
			}));
			return false;
		}

		int mat_num = 0;
		for(int i = 0; i < list_item_material.Count; i++)
		{
			if(!string.IsNullOrEmpty(list_item_material[i].CurrentGuid))
			{
				mat_num++;
			}
		}

		// どちらもセットされていているかどうか
		if(mat_num <= 0)
		{
			DialogManager.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, StringTable.STRENGTH_START_CATION, new System.Action(() =>
			{
			}));
			return false;
		}

		// Gold equal to the cost passes here; only a cost greater than gold fails.
		if(request_jw > SaveDataManager.Gold)
		{
			DialogManager.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, StringTable.SHORTAGE_JW, new System.Action(() =>
			{
			}));
			return false;
		}

		return true;
	}

	/// <summary>
	/// モンスターを付与可能かどうか判定します
	/// </summary>
	public void IsStartMonsterEnchant(System.Action _act)
	{
		// Returns nothing; _act runs only after every check passes and the player accepts each
		// confirmation shown.
		if(string.IsNullOrEmpty(item_base.CurrentGuid) ||
			string.IsNullOrEmpty(item_monster_material.CurrentGuid))
		{
			DialogManager.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, StringTable.STRENGTH_START_CATION, new System.Action(() =>
			{
			}));
			return;
		}

		Item._Data data = ItemManager.GetItemData(item_base.CurrentGuid);

		if(MONSTER_ENCHANT_JW > SaveDataManager.Gold)
		{
			DialogManager.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, StringTable.SHORTAGE_JW, new System.Action(() =>
			{
			}));
			return;
		}

		// 解除素材なのに解除するスロットに付与されていないボーナスは解除できない
		if(ItemManager.GetItemData(item_monster_material.CurrentGuid).ItemData.type == ExcelData_Item.Type.SPHERE_RELEASE && ItemManager.GetItemData(item_base.CurrentGuid).enchant_id == -1)
		{
			DialogManager.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, StringTable.MONSTER_SEPARATION_CATION, new System.Action(() =>
			{
			}));
			return;
		}

		// The skill-range check uses the first skill id of the monster material.
		ExcelData_Skill.SkillData skill_data = DatabaseManager.Skill.GetDataAtId(ItemManager.GetItemData(item_monster_material.CurrentGuid).ItemData.array_skill_id[0]);

		// 既に付与されている場合は上書きの確認
		// もしくは解除素材ではない
		if(data.enchant_id != -1 && ItemManager.GetItemData(item_monster_material.CurrentGuid).ItemData.type != ExcelData_Item.Type.SPHERE_RELEASE)
		{
			// Overwriting an existing enchant asks first, and accepting then runs the same
			// skill-range check as below. A release material skips this confirmation even when an
			// enchant exists.
			DialogManager.Instance.OpenCommonMessage(DialogCommonMessage.Type.Confirm, StringTable.MONSTER_ENCHANT_CATION, new System.Action(() =>
			{

			}),
			new System.Action(() =>
			{
				if(skill_data.IsSkillRangeOut(ItemManager.GetItemData(item_base.CurrentGuid).ItemData.category))
				{
					DialogManager.Instance.OpenCommonMessage(DialogCommonMessage.Type.Confirm, StringTable.MONSTER_ENCHANT_SKILL_OUT.Replace("<skillrange>", skill_data.EquipLimitString), new System.Action(() =>
					{
					}),
					new System.Action(() =>
					{
						_act();
					}),
					new System.Action(() =>
					{
					}));
				}
				else
				{
					_act();
				}
			}),
			new System.Action(() =>
			{
			}));
			return;
		}

		// 解除素材ではなくて、スキル範囲外の場合は警告がでる
		if(skill_data.IsSkillRangeOut(ItemManager.GetItemData(item_base.CurrentGuid).ItemData.category))
		{
			DialogManager.Instance.OpenCommonMessage(DialogCommonMessage.Type.Confirm, StringTable.MONSTER_ENCHANT_SKILL_OUT.Replace("<skillrange>", skill_data.EquipLimitString), new System.Action(() =>
			{
			}),
			new System.Action(() =>
			{
				_act();
			}),
			new System.Action(() =>
			{
			}));
		}
		else
		{
			_act();
		}
	}

	/// <summary>
	/// 現在選択中アイテムの選択解除
	/// </summary>
	public void CancelSelect()
	{
		// Gathers the guids of every filled material slot plus the monster material and hands them
		// to Window_Item to drop their focus.
		List<string> list_guid = new List<string>();
		for(int i = 0; i < list_item_material.Count; i++)
		{
			if(!string.IsNullOrEmpty(list_item_material[i].CurrentGuid))
			{
				list_guid.Add(list_item_material[i].CurrentGuid);
			}
		}

		if(!string.IsNullOrEmpty(item_monster_material.CurrentGuid))
		{
			list_guid.Add(item_monster_material.CurrentGuid);
		}

		if(list_guid.Count >= 0)
		{
			Window_Item.Instance.CancelFocusAtList(list_guid);
		}
	}
	#region Debug系

	/// <summary>
	/// Adds the inspector-editable ADD_EXP, 50000 by default, straight to the base item without
	/// materials or gold.
	/// </summary>
	public void DebugAddExp()
	{
		if(!string.IsNullOrEmpty(item_base.CurrentGuid))
		{
			Item._Data data = ItemManager.GetItemData(item_base.CurrentGuid);
			data.AddExp(ADD_EXP);
			RefreshData();
		}
	}

	public void DebugAddLevel()
	{
		if(!string.IsNullOrEmpty(item_base.CurrentGuid))
		{
			Item._Data data = ItemManager.GetItemData(item_base.CurrentGuid);
			// Adds exactly the experience still needed for the next level.
			data.AddExp(data.GetNextRemainingExp());
			RefreshData();
		}
	}

	public void DebugSubLevel()
	{
		if(!string.IsNullOrEmpty(item_base.CurrentGuid))
		{
			Item._Data data = ItemManager.GetItemData(item_base.CurrentGuid);
			data.ResetExp();
			RefreshData();
		}
	}
	#endregion

	/// <summary>
	/// 初期化
	/// </summary>
	private void Awake()
	{
		base.Awake();

		// Rise labels stay hidden until a level-up in _UpdateExpValue shows them.
		for(int i = 0; i < array_label_up.Length; i++)
		{
			array_label_up[i].enabled = false;
		}

		GameObject obj_buff = PrefabManager.CreateInstance(root_base_item, PrefabManager.LIST_INVENTORY_ROW);
		obj_buff.transform.SetLocalPosition(pos_base_item_unit);
		obj_buff.transform.SetLocalScale(size_base_item_unit);
		item_base = obj_buff.GetComponent<Inventory_Item_Row>();
		item_base.DoInit();
		item_base.SetData(string.Empty);
		item_base.is_strength = true;

		// The base slot's pulse ping-pongs toward 1.1 in x and y over 0.5 s. It is created
		// disabled; SetStrengthItem and ResetData toggle it.
		tw_scale_base_item = TweenScale.Begin(item_base.gameObject, 0.5f, new Vector3(MATERIAL_LEVEL_MAG, MATERIAL_LEVEL_MAG, 0.0f));
		tw_scale_base_item.ignoreTimeScale = false;
		tw_scale_base_item.method = UITweener.Method.EaseOut; 
		tw_scale_base_item.style = UITweener.Style.PingPong; 
		tw_scale_base_item.enabled = false;

		GameObject obj_monster = PrefabManager.CreateInstance(root_icon_monster, PrefabManager.LIST_ITEM_UNIT);
		obj_monster.transform.SetLocalPosition(Vector3.zero);
		item_icon_monster = obj_monster.GetComponent<ItemUnit>();
		item_icon_monster.SetData(string.Empty);

		// 強化素材
		list_item_material = new List<Inventory_Item_Row>();
		for(int i = 0; i < STRENGTH_MATERIAL_NUM; i++)
		{
			// Slot i sits at x = -375 + 187 × i with the default fields, giving -375, -188, -1,
			// 186 and 373.
			GameObject obj_buff_strength = PrefabManager.CreateInstance(strength_frame, PrefabManager.LIST_INVENTORY_ROW);
			obj_buff_strength.transform.SetLocalPosition(
				pos_strength_item_unit.x + STRENGTH_OFFSET_X * i,
				pos_strength_item_unit.y,
				pos_strength_item_unit.z
			);
			Inventory_Item_Row script_buff_strength = obj_buff_strength.GetComponent<Inventory_Item_Row>();
			script_buff_strength.DoInit();
			script_buff_strength.SetData(string.Empty);
			script_buff_strength.is_material = true;
			
			list_item_material.Add(script_buff_strength);
		}


		// Monster-material row, centered horizontally under enchant_frame.
		GameObject obj_buff_monster = PrefabManager.CreateInstance(enchant_frame, PrefabManager.LIST_INVENTORY_ROW);
		obj_buff_monster.transform.SetLocalPosition(new Vector3(
			0.0f,
			pos_monster_enchant_unit.y,
			0.0f
		));
		item_monster_material = obj_buff_monster.GetComponent<Inventory_Item_Row>();
		item_monster_material.DoInit();
		item_monster_material.SetData(string.Empty);
		item_monster_material.is_monster_material = true;
	}
}
