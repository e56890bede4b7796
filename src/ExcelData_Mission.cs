/*
 * Stores mission master data as named sheets of MissionData rows, appended in order through
 * AddCell. GetRandomData casts a SheetDefine value to a sheet index, so Normal, Daily_Orb and
 * Daily_Etc reach the intended lists only if sheets were added in that order. GetDataAtId ignores
 * sheet boundaries and searches every sheet by id.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ExcelData_Mission
{
	/// <summary>
	/// 達成タイプ
	/// </summary>
	public enum AchieveType
	{
		/// <summary>
		/// Members take values 0 to 17 in declaration order, so inserting one renumbers every
		/// member after it.
		/// </summary>
		LOGIN = 0,	//ログイン
		DAMAGE,		//プレイヤーのダメージ
		RETRY,		//リトライ
		LEVEL,		//解放状態
		DUNGEON_CLEAR,	//ダンジョンのクリア（全ダンジョン中のパーセンテージ）
		QUEST_CLEAR,		//サポートクエスト完了
		ENEMY_DEFEAT,	//敵を倒す数
		FRIEND_NUM,		//友達登録数
		COLOSSEUM_TOTAL_NUM,	//コロシアムへの累計参加数
		MONSTER_SHPERE_TOTAL_NUM,	//スフィアガチャの累計回数
		DAILY_CLEAR,				//NEW1日1回クリア
		NICKNAME_NUM,				//NEW二つ名所持数
		COLOSSEUM_WIN_NUM,			//NEWコロシアム勝利数
		MUNIMUNI_NUM,				//NEW作品ムニムニ数
		BREAK_ORE,					//NEW鉱石破壊数
		STRENGTH,					//NEW作品強化数
		GREETING,					//NEW挨拶送信数
		CHEER,						//NEW応援送信
	}

	/// <summary>
	/// 行の並びを定義する
	/// </summary>
	public enum RowDefine
	{
		ID = 0,
		TITLE,
		ACHIEVE_TYPE,	//達成タイプ
		ACHIEVE_NUM,	//達成条件
		ITEM_ID,		//御褒美アイテムId
		ITEM_NUM,		//御褒美アイテム数
		REQUIRED_ID,	//条件となるID
	}

	/// <summary>
	/// シートリストで処理分けする種類
	/// </summary>
	public enum SheetDefine
	{
		Normal = 0,
		Daily_Orb = 1,
		Daily_Etc,
	}

	#region プロパティ
	//シートリスト配列
	public List<MissionList> cell_list;
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public ExcelData_Mission()
	{
		cell_list = new List<MissionList>();
	}

	/// <summary>
	/// シートを追加する
	/// </summary>
	public void AddCell(string _list_name, List<MissionData> _list_mission_data)
	{
		cell_list.Add(new MissionList(_list_name, _list_mission_data));
	}
	#endregion

	#region MissionListクラス
	[System.Serializable]
	public class MissionList
	{
		public string list_name;
		public List<MissionData> list_mission_data;

		public MissionList(string _list_name, List<MissionData> _data)
		{
			this.list_name = _list_name;
			this.list_mission_data = _data;
		}
	}
	#endregion

	#region MissionDataクラス
	[System.Serializable]
	public class MissionData
	{
		public int id = 0;
		public string title = null;
		public AchieveType achieve_type = AchieveType.LOGIN;
		public int achieve_num = 0;
		public int item_id;
		public int item_num = 0;
		public int req_id;//０以上が依存関係あるIDとする
	}
	#endregion

	/// <summary>
	/// ランダムでミッションを取得する
	/// </summary>
	public MissionData GetRandomData(SheetDefine _sheet)
	{
		MissionList list = cell_list[(int)_sheet];
		// Unity's integer Random.Range excludes the upper bound, so each row from index 0 to
		// Count-1 is equally likely. For an empty sheet, Random.Range(0, 0) returns 0 and the
		// indexing throws, as it does for a sheet index beyond cell_list.
		return list.list_mission_data[Random.Range(0, list.list_mission_data.Count)];
	}

	/// <summary>
	/// Idでデータ返す
	/// </summary>
	public MissionData GetDataAtId(int _id)
	{
		// Returns the first row with the id across all sheets in order, or null when absent,
		// whereas the Item and Skill id lookups fall back to a first row.
		MissionList list = null;
		for(int i = 0; i < cell_list.Count; ++i){
			list = cell_list[i];
			for(int j = 0; j < list.list_mission_data.Count; ++j){
				if(list.list_mission_data[j].id == _id) return list.list_mission_data[j];
			}
		}

		return null;
	}
}
