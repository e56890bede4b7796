/*
 * Fills one area row of a quest dungeon list and reports clicks with its area index. SetData reads
 * the area at index _id from the list and decides which badges show. OnClickSelf hands that same
 * index back through act_click.
 */
using System;
using CommonLib;
using UnityEngine;

public class Quest_Area_Row : BaseTask
{
	/// <summary>
	/// エリア名
	/// </summary>
	public UILabel label_area;
	/// <summary>
	/// スタミナ
	/// </summary>
	public UILabel label_stamina;
	/// <summary>
	/// ステージ数
	/// </summary>
	public UILabel label_floor;
	/// <summary>
	/// 新規(背景)
	/// </summary>
	public UISprite sp_new;
	/// <summary>
	/// BOSS装飾
	/// </summary>
	public UISprite sp_boss;
	/// <summary>
	/// クリア
	/// </summary>
	public UISprite sp_clear;
	/// <summary>
	/// 行背景
	/// </summary>
	public UISprite sp_back;
	/// <summary>
	/// モンスタアップ背景
	/// </summary>
	public UISprite sp_monster_up;

	/// <summary>
	/// Set by the owning list; it receives the area index stored by SetData and this row.
	/// </summary>
	public Action<int, Quest_Area_Row> act_click;

	int id;

	/// <summary>
	/// The monster-up badge sits at x -358 on normal rows and moves to x -219 on the boss row.
	/// </summary>
	readonly Vector3 pos_monster_up_def = new Vector3(-358, 75, 0);
	readonly Vector3 pos_monster_up_boss = new Vector3(-219, 75, 0);

	/// <summary>
	/// 冒険データの設定
	/// </summary>
	/// <param name="_data_list"></param>
	public void SetData(
		ExcelData_DungeonArea.DungeonAreaList _data_list,
		int _id,
		bool _is_clear,
		bool _is_event
	)
	{
		id = _id;

		// エリア名
		label_area.text = _data_list.list_dungeon_area_data[id].name;
		// スタミナ
		label_stamina.text = StringTable.LAYOUT_QUEST_AREA_STAMINA + _data_list.list_dungeon_area_data[id].stamina;
		// ステージ数
		label_floor.text = StringTable.LAYOUT_QUEST_AREA_FLOOR + _data_list.list_dungeon_area_data[id].floor;
		// モンスタアップ
		if (Singleton<Layout_Quest>.Instance.monrateUp.IsMondamaRateup() &&
			SystemCalc.CheckMatch(_data_list.list_name,
				Singleton<Layout_Quest>.Instance.monrateUp.GetDungeonName()) &&
			Singleton<Layout_Quest>.Instance.monrateUp.GetAreaId() == _id)
		{
			// エリアあり
			sp_monster_up.enabled = true;
			
		}
		else
		{
			sp_monster_up.enabled = false;
		}

		// The last area in the list is the boss row: with 5 areas, id 4 is the boss and never
		// shows the new badge.
		if (id == _data_list.list_dungeon_area_data.Count - 1)
		{
			// BOSS
			sp_boss.enabled = true;
			sp_new.enabled = false;
			sp_monster_up.transform.SetLocalPosition(pos_monster_up_boss);
		}
		else
		{
			sp_boss.enabled = false;
			// On other rows the new badge marks the area whose index equals the player's current
			// area index for this dungeon.
			sp_new.enabled = (Singleton<SaveDataManager>.Instance.GetCurrentAreaIdx(_data_list.list_name) == _id);//最新
			sp_monster_up.transform.SetLocalPosition(pos_monster_up_def);
		}

		//monster up が1番上に表示される
		if (sp_monster_up.enabled)
		{
			// Monster-up takes priority over new, so the two badges never show together.
			sp_new.enabled = false;
		}

		// クリア
		sp_clear.enabled = _is_clear;
	}

	public void OnClickSelf()
	{
		if (act_click != null)
		{
			act_click(id, this);
		}
	}
}
