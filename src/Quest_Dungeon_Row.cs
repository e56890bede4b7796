/*
 * Fills one dungeon row of the quest list and routes its three buttons. SetData derives the icon,
 * event styling, area type and element from the last area in the list. The clear, new and
 * monster-up badges come from save data and the current rate-up. It also stores the id and area
 * type that the click handlers read later. The help and reward handlers act only for certain area
 * types, and OnClickSelf reports the stored id through act_click.
 */
using System;
using CommonLib;
using UnityEngine;

public class Quest_Dungeon_Row : BaseTask
{
	/// <summary>
	/// 冒険名
	/// </summary>
	public UILabel label_dungeon;
	/// <summary>
	/// 洞窟のように冒険タイプ画像
	/// </summary>
	public UISprite sp_icon;
	/// <summary>
	/// クリア
	/// </summary>
	public UISprite sp_clear;
	/// <summary>
	/// 新規
	/// </summary>
	public UISprite sp_new;
	/// <summary>
	/// モンスター増量
	/// </summary>
	public UISprite sp_monster_up;
	/// <summary>
	/// 行背景
	/// </summary>
	public UISprite sp_back;
	/// <summary>
	/// イベント表示
	/// </summary>
	public UISprite sp_event;
	/// <summary>
	/// 冒険難易度
	/// </summary>
	public UILabel label_star;
	/// <summary>
	/// エレメント
	/// </summary>
	public UISprite sp_element;
	/// <summary>
	/// ヘルプボタン（イベント冒険のみ表示）
	/// </summary>
	public GameObject obj_button_help;
	/// <summary>
	/// 報酬ボタン（イベント冒険のみ表示）
	/// </summary>
	public GameObject obj_button_reward;
	
	public Action<int, Quest_Dungeon_Row> act_click;

	int id;
	/// <summary>
	/// Type of the last area in the list, set by SetData and read by OnClickHelp and
	/// OnClickRemuneration.
	/// </summary>
	ExcelData_DungeonArea.Type area_type;

	/// <summary>
	/// Number of ids per extra difficulty star on non-event rows.
	/// </summary>
	readonly int AREA_UNIT_NUM = 6;

	/// <summary>
	/// 冒険データの設定
	/// </summary>
	/// <param name="_data_list"></param>
	public void SetData(int _id,ExcelData_DungeonArea.DungeonAreaList _list ,bool _is_event)
	{
		id = _id;

		// 冒険名
		label_dungeon.text = _list.list_name;
		// The event mark and both buttons are turned off first, so only the DRAGON and TRAM cases
		// turn them on. A model type with no case keeps the previous icon name.
		sp_event.enabled = false;
		obj_button_help.SetActive(false);
		obj_button_reward.SetActive(false);
		switch (_list.list_dungeon_area_data[_list.list_dungeon_area_data.Count-1].model_type) {
		// 洞窟
		case ExcelData_DungeonArea.ModelType.CAVE:
			sp_icon.spriteName = "quest_cave_icon";
			break;
		// 森林
		case ExcelData_DungeonArea.ModelType.FOREST:
			sp_icon.spriteName = "quest_forest_icon";
			break;
		// 神殿
		case ExcelData_DungeonArea.ModelType.TEMPLE:
			sp_icon.spriteName = "quest_temple_icon";
			break;
		// 砂漠
		case ExcelData_DungeonArea.ModelType.DESERT:
			sp_icon.spriteName = "quest_desert_icon";
			break;
		// 遺跡
		case ExcelData_DungeonArea.ModelType.REMAINS:
			sp_icon.spriteName = "quest_ruins_icon";
			break;
		// 塔
		case ExcelData_DungeonArea.ModelType.TOWER:
			sp_icon.spriteName = "quest_tower_icon";
			break;
		// 川
		case ExcelData_DungeonArea.ModelType.RIVER:
			sp_icon.spriteName = "quest_lake_icon";
			break;
		// マンダラ
		case ExcelData_DungeonArea.ModelType.MONDAN:
			sp_icon.spriteName = "quest_ruins_icon";
			break;
		//経験値伝説
		case ExcelData_DungeonArea.ModelType.EXP:
			sp_icon.spriteName = "quest_temple_icon";
			break;
		//ドラゴン
		case ExcelData_DungeonArea.ModelType.DRAGON:
			sp_icon.spriteName = "quest_dragon_icon";
			sp_event.enabled = true;
			sp_back.color = ColorTable.EventDungeonFrameColor;
			obj_button_help.SetActive(true);
			break;
		//リーム
		case ExcelData_DungeonArea.ModelType.TRAM:
			sp_icon.spriteName = "quest_tram_icon";
			sp_event.enabled = true;
			sp_back.color = ColorTable.EventDungeonFrameColor;
			obj_button_help.SetActive(true);
			obj_button_reward.SetActive(true);
			break;
		}
		// Clear means the current area index has reached the area count (e.g. index 5 with 5
		// areas). New means the index is still 0 or below.
		area_type = _list.list_dungeon_area_data [_list.list_dungeon_area_data.Count - 1].type;

		// クリア
		sp_clear.enabled = (Singleton<SaveDataManager>.Instance.GetCurrentAreaIdx(_list.list_name) >= _list.list_dungeon_area_data.Count);
		// 最新
		sp_new.enabled = (Singleton<SaveDataManager>.Instance.GetCurrentAreaIdx(_list.list_name) <= 0);

		//冒険スポットにモンスタアップの行なら
		sp_monster_up.enabled = (Singleton<Layout_Quest>.Instance.monrateUp.IsMondamaRateup() && SystemCalc.CheckMatch(_list.list_name,	Singleton<Layout_Quest>.Instance.monrateUp.GetDungeonName()));
		
		//monster upが設定されている場合、優先度が高い
		if (sp_monster_up.enabled || sp_event.enabled)
		{
			// A monster-up or event row hides the new badge.
			sp_new.enabled = false;
		}
		
		//冒険の難易度を星表示に変更
		label_star.text = string.Empty;
		// Event rows take the star count from the difficulty table for the first area's type.
		// Other rows get 1 star plus one per 6 ids, e.g. id 5 gives 1, id 6 gives 2 and id 13
		// gives 3.
		if (_is_event) {
			for (int i = 0; i < ExcelData_DungeonArea.TypeToDifficulty[(int)_list.list_dungeon_area_data[0].type]; i++) {
				label_star.text += "★";
			}
		} else {
			//初期化
			int star_num = 1;
			//エリアがAREA_UNIT_NUM以上の場合、AREA_UNIT_NUMごとに星を1つ加算する。
			if (_id >= AREA_UNIT_NUM) {
				//最初の1行分+現在いる行の数分の星を描く。
				star_num += _id / AREA_UNIT_NUM;
			}
			for (int i = 0; i < star_num; i++) {
				label_star.text += "★";
			}
		}

		// エレメント(主)
		ExcelData_DungeonArea.DungeonAreaData data = _list.list_dungeon_area_data[_list.list_dungeon_area_data.Count-1];
		// The element icon follows the last enemy of the last area. NORMAL uses the "_dummy"
		// sprite name, and an element with no case keeps the previous sprite.
		int enemy_index = data.list_enemy.Count-1;
		int enemy_id = data.list_enemy[enemy_index].id;
		ExcelData_Enemy.EnemyData enemydata = DatabaseManager.Enemy.GetEnemyDataAtId(enemy_id);
		switch(enemydata.element){
		case ExcelData_Enemy.Element.NORMAL: 
			sp_element.spriteName = "_dummy";
			break;
		case ExcelData_Enemy.Element.FIRE: 
			sp_element.spriteName = "enemy_attribute_fire";
			break;
		case ExcelData_Enemy.Element.WATER: 
			sp_element.spriteName = "enemy_attribute_water";
			break;
		case ExcelData_Enemy.Element.WIND: 
			sp_element.spriteName = "enemy_attribute_wind";
			break;
		case ExcelData_Enemy.Element.LIGHT: 
			sp_element.spriteName = "enemy_attribute_light";
			break;
		case ExcelData_Enemy.Element.DARK: 
			sp_element.spriteName = "enemy_attribute_darkness";
			break;
		}

	}

	//===============================================
	//ボタン関連

	/// <summary>
	/// イベント冒険ヘルプボタン
	/// </summary>
	public void OnClickHelp()
	{
		// Only EVENT_2, EVENT_4 and EVENT_6 open the event help page; other types do nothing.
		switch(area_type) {
		case ExcelData_DungeonArea.Type.EVENT_2:
		case ExcelData_DungeonArea.Type.EVENT_4:
		case ExcelData_DungeonArea.Type.EVENT_6:
			//イベント冒険ヘルプ
			Singleton<DialogManager>.Instance.OpenWebView(
				DialogWebView.Type.DungeonEvent
			);
			break;
		}
	}

	/// <summary>
	/// 冒険タイプ別・報酬ボタン
	/// </summary>
	public void OnClickRemuneration()
    {

        // Only EVENT_4 opens the event quest page; other types do nothing.
        switch (area_type) {
		case ExcelData_DungeonArea.Type.EVENT_4:
            CommonLib.Singleton<DialogManager>.Instance.OpenEventPageQuest();
          
            break;
        }
    }

	/// <summary>
	/// 冒険行ボタン
	/// </summary>
	public void OnClickSelf()
	{
		// Does nothing when no handler has been set.
		if (act_click != null)
		{
			act_click(id, this);
		}
	}
}
