/*
 * Stores nickname master data in named sheets and looks rows up by raw name, position, achievement
 * type or id. Each NicknameData keeps its raw name privately and exposes it two ways. OrignName
 * returns it as stored, and Name wraps it in a StringTable template chosen by is_rare.
 * GetNicknameRareCheck accepts either form and returns the wrapped one.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ExcelData_Nickname
{
	/// <summary>
	/// 達成タイプ
	/// </summary>
	public enum AchieveType
	{
		// v2.17以前
		LOGIN = 0,			//ログイン
		/// <summary>
		/// Values count on from LOGIN = 0, so BREAK_ORE is 14, BETA_PLAY 15 and EVENT_3_5 31. Up to
		/// BREAK_ORE they match ExcelData_Mission.AchieveType, which instead has STRENGTH at 15.
		/// </summary>
		DAMAGE,				//ダメージ
		RETRY,				//リトライ
		LEVEL,				//解放状態
		DUNGEON_CLEAR,		//ダンジョンクリア（全ダンジョン中のパーセンテージ）
		QUEST_CLEAR,		//サポートクエスト完了
		ENEMY_DEFEAT,		//敵を倒す数
		FRIEND_NUM,			//友達登録数
		COLOSSEUM_TOTAL_NUM,	//コロシアムへの累計参加数
		MONSTER_SHPERE_TOTAL_NUM,	//スフィアガチャの累計回数
		DAILY_CLEAR,				//1日1回クリア
		NICKNAME_NUM,				//二つ名所持数
		COLOSSEUM_WIN_NUM,			//コロシアム勝利数
		MUNIMUNI_NUM,				//NEW作品ムニムニ数
		BREAK_ORE,					//NEW鉱石破壊数

		// 2.17-2.18イベント用
		BETA_PLAY,			//βテスター
		BETA_CLEAR,			//クリア

		EVENT_1_1,	// 過去の出来事（作者キャラがちびキャラになっている頃に発生

		EVENT_1_2,	// 伺か

		EVENT_1_3,	// 声優

		EVENT_1_4,	// 用語

		EVENT_1_5,	// 肌の色

		EVENT_2_1,	// 事前登録数達成

		EVENT_2_2,	// 新要素

		EVENT_2_3,	// SNS連動

		EVENT_2_4,	// 感謝

		EVENT_2_5,	// 迫る危機

		EVENT_3_1,	// 果たすべき役割

		EVENT_3_2,	// ラスボス

		EVENT_3_3,	// モブキャラ

		EVENT_3_4,	// 作者

		EVENT_3_5,	// SNSきっかけ
	}

	/// <summary>
	///称号解放方法
	/// </summary>
	public enum ReleaseType
	{
		NORMAL = 0,	//通常入手
		REWARD,		//イベント報酬
	}

	/// <summary>
	/// 行の並びを定義する
	/// </summary>
	public enum RowDefine
	{
		ID = 0,
		NAME,
		TEXT,
		ACHIEVE_TYPE,	//達成タイプ
		ACHIEVE_NUM,	//達成条件
		IS_RARE,
		RELEASE_TYPE,
	}

	#region プロパティ
	//シートリスト配列
	public List<NicknameList> cell_list;
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public ExcelData_Nickname()
	{
		cell_list = new List<NicknameList>();
	}

	/// <summary>
	/// カウント数を返す
	/// </summary>
	public int SheetCnt { get{return cell_list.Count;} }

	/// <summary>
	/// シートを追加する
	/// </summary>
	public void AddCell(string _list_name, List<NicknameData> _list_nickname_data)
	{
		cell_list.Add(new NicknameList(_list_name, _list_nickname_data));
	}

	/// <summary>
	/// シート内のデータ数を返す
	/// </summary>
	public int GetDataCnt(int _sheet_idx)
	{
		// An out-of-range sheet index throws.
		NicknameList list = cell_list[_sheet_idx];
		return list.list_nickname_data.Count;
	}
	#endregion

	#region NicknameListクラス
	[System.Serializable]
	public class NicknameList
	{
		public string list_name;
		public List<NicknameData> list_nickname_data;

		public NicknameList(string _list_name, List<NicknameData> _data)
		{
			this.list_name = _list_name;
			this.list_nickname_data = _data;
		}
	}
	#endregion

	#region NicknameDataクラス
	[System.Serializable]
	public class NicknameData
	{
		public int id = 0;

		string name = null;
		public string Name{
			// Puts the raw name in place of the "<nickname>" token, using
			// DIALOG_NICKNAME_NORMAL_COLOR when is_rare is false and DIALOG_NICKNAME_RARE_COLOR
			// when true. The setter stores the raw name, so Name does not return the value that
			// was set.
			get{return is_rare == false ? StringTable.DIALOG_NICKNAME_NORMAL_COLOR.Replace("<nickname>", name) : StringTable.DIALOG_NICKNAME_RARE_COLOR.Replace("<nickname>", name);}
			set{ name = value; }
		}
		public string OrignName { get { return name; } }
		public string text = null;
		public AchieveType achieve_type = AchieveType.LOGIN;
		public int achieve_num = 0;
		public bool is_rare = false;	//レアかどうか（表示色の指定に必要）
		public ReleaseType release_type = ReleaseType.NORMAL;
	}
	#endregion

	/// <summary>
	/// 名前が該当するクラスを返す
	/// </summary>
	public NicknameData GetDataAtOrignName(string _name)
	{
		for(int i = 0; i < cell_list.Count; ++i)
		{
			NicknameList list = cell_list[i];
			for(int j = 0; j < list.list_nickname_data.Count; ++j)
			{
				// Only the raw name is compared, through SystemCalc.CheckMatch; the first match in
				// sheet order wins, and null means none.
				if(SystemCalc.CheckMatch(list.list_nickname_data[j].OrignName, _name))
				{
					return list.list_nickname_data[j];
				}
			}
		}
		return null;
	}

	/// <summary>
	/// 指定の番目のクラスを返す
	/// </summary>
	public NicknameData GetDataAtIdx(int _idx)
	{
		// _idx is a position inside a sheet, not across sheets, and the first sheet with more than
		// _idx rows answers. With sheets of 3 and 5 rows, _idx 1 gives the first sheet's second
		// row and _idx 4 gives the second sheet's fifth row; a negative _idx gives null.
		for(int i = 0; i < cell_list.Count; ++i)
		{
			NicknameList list = cell_list[i];
			for(int j = 0; j < list.list_nickname_data.Count; ++j)
			{
				if(j == _idx) { return list.list_nickname_data[j]; }
			}
		}
		return null;
	}

	/// <summary>
	/// 達成タイプが該当するクラスを返す
	/// </summary>
	public NicknameData GetDataAtAchiveType(AchieveType _type)
	{
		for(int i = 0; i < cell_list.Count; ++i)
		{
			NicknameList list = cell_list[i];
			for(int j = 0; j < list.list_nickname_data.Count; ++j)
			{
				// Only the first row with that achievement type is returned, even when several
				// rows share it.
				if(list.list_nickname_data[j].achieve_type == _type) return list.list_nickname_data[j];
			}
		}

		return null;
	}

	/// <summary>
	/// Idが該当するクラスを返す
	/// </summary>
	public NicknameData GetDataAtId(int _id)
	{
		for(int i = 0; i < cell_list.Count; ++i)
		{
			NicknameList list = cell_list[i];
			for(int j = 0; j < list.list_nickname_data.Count; ++j)
			{
				if(list.list_nickname_data[j].id == _id) return list.list_nickname_data[j];
			}
		}

		// Missing ids fall back to the first row of the first sheet rather than null; with no
		// sheets or an empty first sheet this line throws.
		return cell_list[0].list_nickname_data[0];
	}

	/// <summary>
	/// 二つ名名称が、レアデータのものであるかどうかのチェック処理
	/// </summary>
	public string GetNicknameRareCheck(string _nickname)
	{
		for(int i = 0; i < cell_list.Count; ++i)
		{
			NicknameList list = cell_list[i];
			for(int j = 0; j < list.list_nickname_data.Count; ++j)
			{
				// Matches against either the raw name or the coloured Name.
				if(list.list_nickname_data[j].OrignName == _nickname || list.list_nickname_data[j].Name == _nickname)
				{
					// The decorated Name of the matched row is returned, so passing an already
					// decorated string gives the same string back.
					return list.list_nickname_data[j].Name;
				}
			}
		}

		// An empty string means that neither the raw nor the decorated form matched any row.
		return string.Empty;
	}
}
