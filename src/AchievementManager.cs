/*
 * Keeps two sets of play counters, an all-time set in data and a per-day set in daily, and works
 * out from the all-time set which nickname rows the player has earned. Callers go through static
 * wrappers that forward to the singleton instance, and each update writes to both sets. DoInit
 * must run first: it creates the nickname list and either restores both sets from
 * SaveDataManager's strings or starts them fresh. DataString and DailyString turn the sets back
 * into strings. The earned-nickname list is rebuilt only when CalcNickname runs, so
 * IsNicknameAchieve reports the result of the last rebuild.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CommonLib;

public class AchievementManager : Singleton<AchievementManager>
{
	/// <summary>
	/// Selects which counter _AddAchievementData updates and _GetAchievementData reads; every
	/// member has a case in both switches.
	/// </summary>
	public enum Type
	{
		EnemyDefeat = 0,			// 敵を倒した数

		PlayDates,					// ログイン日数
		MaximumDamage,				// 最大ダメージ
		Retry,						// やり直した数
		QuestClear,					// クエストクリア数
		FriendNum,					// 最大フレンド数
		ColosseumWin,				// コロシアム勝利数
		ColosseumLose,				// コロシアム敗北数
		MonsterShpere,				// モンスター捕獲数
		DailyClear,					// デイリークエストクリア数
		Munimuni,					// 無敵発動回数
		BreakOre,					// 資源発掘数
		Strength,					// 元気あげる数
		Greeting,					// 挨拶数
		Cheer,						// エール数
	}

#region 変数

	// カウンター上限値
	private readonly int COUNTER_STOP = 99999999;

	// 実績値を検索する格納クラス
	private AchievementData					data;

	// 実績値を検索する格納クラス
	private AchievementData					daily;
	
	// プレイヤーに紐づく実績に対して-ニックネーム取得可否判定するクラス
	private List<int>						list_nickname;

	// 機密ニックネーム取得条件が格納されたクラス
	private ExcelData_Nickname				excel_nickname;

	// 機密ニックネーム取得条件名格納用
	private ExcelData_Nickname.NicknameData	nickname_data;
#endregion

#region 静的メソッド　
	/// <summary>
	/// 実績値への加算
	/// </summary>
	public static void AddAchievementData( Type _type, int _num )
	{
		// Forwards to the instance, which updates the all-time copy and the daily copy of the
		// chosen counter.
		instance._AddAchievementData( _type, _num );
	}
	/// <summary>
	/// 実績値の取得
	/// </summary>
	public static int GetAchievementData( Type _type )
	{
		// Reads from the all-time set only; daily values are reached through DailyData instead.
		return instance._GetAchievementData( _type );
	}
	/// <summary>
	///	称号取得判定
	/// </summary>
	public static void CalcNickname()
	{
		// Rebuilds the earned list in place; GetNicknameCnt also calls this before counting.
		instance._CalcNickname();
	}
#endregion

#region プロパティ情報
	public static string DataString
	{
		get
		{
			// Serializes the all-time set with the same FileConv type that DoInit uses to read it
			// back from SaveDataManager.AchievementDataString.
			return FileConv.ToString<AchievementData>( instance.data );
		}
	}
	public static string DailyString
	{
		get
		{
			// Counterpart for the daily set, matching SaveDataManager.AchieveDailyDataString in
			// DoInit.
			return FileConv.ToString<AchievementData>( instance.daily );
		}
	}

	/// <summary>
	/// 全実績データ
	/// </summary>
	public static AchievementData TotalData
	{
		get
		{
			return instance.data;
		}
	}

	/// <summary>
	/// 今日の実績データ
	/// </summary>
	public static AchievementData DailyData
	{
		get
		{
			return instance.daily;
		}
	}

	/// <summary>
	/// ニックネーム取得数
	/// 毎回重い処理です
	/// </summary>
	public static Int32 GetNicknameCnt()
	{
		// Rebuilds the whole list before counting, so each call walks every nickname row;
		// IsNicknameAchieve does no rebuild and relies on this or CalcNickname having run.
		CalcNickname();
		return instance.list_nickname.Count;
	}

	/// <summary>
	/// 実績判定から該当ニックネームが取得しているか
	/// </summary>
	public static bool IsNicknameAchieve( Int32 _id )
	{
		// The ids held here are row positions added by _CalcNickname, not values read from the
		// rows.
		if ( instance.list_nickname.Contains(_id) ) { return true; }
		return false;
	}

	#endregion

	//--------------------------------------------------------------------------------
	// 日替わり用実績リセット
	public void ResetDaily()
	{
		// Only daily is passed to Init; the all-time totals in data are left as they were.
		daily.Init();
	}

	//--------------------------------------------------------------------------------
	// プレイヤーに紐づく実績情報-機密ニックネーム取得できるかをチェックする
	public void _CalcNickname()
	{
		// Clearing first means no id from an earlier pass stays behind, and each row position is
		// added at most once per pass.
		list_nickname.Clear();
		// Fetched again on every pass; excel_nickname and nickname_data serve only as working
		// fields for this loop.
		excel_nickname = DatabaseManager.NickName;
		// Loops over positions 0 to GetDataCnt(0) - 1 and stores the position i as the earned key.
		for (int i = 0; i < excel_nickname.GetDataCnt(0); i++)
		{
			nickname_data = excel_nickname.GetDataAtId(i);

			// Event and beta rows depend on a confirmation stored in save data under the row's
			// OrignName. The other rows compare a counter against the row's achieve_num and count
			// as earned once the counter reaches it. A row whose type has no case here is never
			// added.
			switch ( nickname_data.achieve_type )
			{
				case ExcelData_Nickname.AchieveType.EVENT_1_1:
				case ExcelData_Nickname.AchieveType.EVENT_1_2:
				case ExcelData_Nickname.AchieveType.EVENT_1_3:
				case ExcelData_Nickname.AchieveType.EVENT_1_4:
				case ExcelData_Nickname.AchieveType.EVENT_1_5:
					// Any result of zero or more counts as confirmed; only a negative result
					// leaves the row unearned.
					if ( SaveDataManager.Instance.GetNicknameConfirmed( nickname_data.OrignName ) >= 0 )
					{
						list_nickname.Add(i);
					}
					break;

				case ExcelData_Nickname.AchieveType.EVENT_2_1:
				case ExcelData_Nickname.AchieveType.EVENT_2_2:
				case ExcelData_Nickname.AchieveType.EVENT_2_3:
				case ExcelData_Nickname.AchieveType.EVENT_2_4:
				case ExcelData_Nickname.AchieveType.EVENT_2_5:
					if ( SaveDataManager.Instance.GetNicknameConfirmed( nickname_data.OrignName ) >= 0 )
					{
						list_nickname.Add(i);
					}
					break;

				case ExcelData_Nickname.AchieveType.EVENT_3_1:
				case ExcelData_Nickname.AchieveType.EVENT_3_2:
				case ExcelData_Nickname.AchieveType.EVENT_3_3:
				case ExcelData_Nickname.AchieveType.EVENT_3_4:
				case ExcelData_Nickname.AchieveType.EVENT_3_5:
					if ( SaveDataManager.Instance.GetNicknameConfirmed( nickname_data.OrignName ) >= 0 )
					{
						list_nickname.Add(i);
					}
					break;

				// Example: with achieve_num 10000, a maximum_damage of 10000 earns the row and
				// 9999 does not.
				case ExcelData_Nickname.AchieveType.DAMAGE:
					if( data.maximum_damage >= nickname_data.achieve_num )
					{
						list_nickname.Add(i);
					}
					break;

				// Level comes from PlayerManager's base status rather than from the achievement
				// counters.
				case ExcelData_Nickname.AchieveType.LEVEL:
					if( PlayerManager.BaseStatus.level >= nickname_data.achieve_num )
					{
						list_nickname.Add(i);
					}
					break;

				case ExcelData_Nickname.AchieveType.RETRY:
					if( data.retry >= nickname_data.achieve_num )
					{
						list_nickname.Add(i);
					}
					break;

				case ExcelData_Nickname.AchieveType.MONSTER_SHPERE_TOTAL_NUM:
					if( data.monster_sphere >= nickname_data.achieve_num )
					{
						list_nickname.Add(i);
					}
					break;

				case ExcelData_Nickname.AchieveType.COLOSSEUM_WIN_NUM:
					if( data.colosseum_win >= nickname_data.achieve_num )
					{
						list_nickname.Add(i);
					}
					break;

				case ExcelData_Nickname.AchieveType.BREAK_ORE:
					if( data.break_ore >= nickname_data.achieve_num )
					{
						list_nickname.Add(i);
					}
					break;

				case ExcelData_Nickname.AchieveType.FRIEND_NUM:
					if( data.friend_num >= nickname_data.achieve_num )
					{
						list_nickname.Add(i);
					}
					break;

				case ExcelData_Nickname.AchieveType.LOGIN:
					if( data.play_dates >= nickname_data.achieve_num )
					{
						list_nickname.Add(i);
					}
					break;

				case ExcelData_Nickname.AchieveType.ENEMY_DEFEAT:
					if( data.enemy_defeat >= nickname_data.achieve_num )
					{
						list_nickname.Add(i);
					}
					break;

				case ExcelData_Nickname.AchieveType.QUEST_CLEAR:
					if( data.quest_clear >= nickname_data.achieve_num )
					{
						list_nickname.Add(i);
					}
					break;

				case ExcelData_Nickname.AchieveType.BETA_PLAY:
					if( SaveDataManager.Instance.GetNicknameConfirmed( nickname_data.OrignName ) >= 0 )
					{
						list_nickname.Add(i);
					}
					break;

				case ExcelData_Nickname.AchieveType.BETA_CLEAR:
					if( SaveDataManager.Instance.GetNicknameConfirmed( nickname_data.OrignName ) >= 0 )
					{
						list_nickname.Add(i);
					}
					break;

			}
		}
	}

	/// <summary>
	/// 実績値への加算
	/// </summary>
	private void _AddAchievementData( Type _type, int _num )
	{
		// Summed counters add _num and pass the result to SystemCalc.CheckValueLimit with
		// COUNTER_STOP and 0, first for data and then for daily. The two sets are updated
		// separately, so they drift apart after ResetDaily.
		switch ( _type )
		{
			case Type.EnemyDefeat:		//	敵を倒した数
				// Example: with a total of 40, a daily value of 5 and a _num of 3, the total
				// becomes 43 and the daily value becomes 8.
				data.enemy_defeat   += _num;
				data.enemy_defeat   = SystemCalc.CheckValueLimit( data.enemy_defeat  , COUNTER_STOP, 0 );
				daily.enemy_defeat	+= _num;
				daily.enemy_defeat	= SystemCalc.CheckValueLimit( daily.enemy_defeat , COUNTER_STOP, 0 );
				break;

			case Type.PlayDates:		//	ログイン日数
				data.play_dates	+= _num;
				data.play_dates	= SystemCalc.CheckValueLimit( data.play_dates, COUNTER_STOP, 0 );
				daily.play_dates	+= _num;
				daily.play_dates	= SystemCalc.CheckValueLimit( daily.play_dates, COUNTER_STOP, 0 );
				break;

			case Type.MaximumDamage:	//	最大ダメージ
				// Keeps the largest value seen instead of summing. With a stored 500, a _num of
				// 300 leaves 500, while 800 replaces it.
				if ( _num > data.maximum_damage )
				{
					data.maximum_damage	= _num;
				}
				data.maximum_damage	= SystemCalc.CheckValueLimit( data.maximum_damage, COUNTER_STOP, 0 );
				// The daily high is tracked on its own, so it can sit below the all-time high.
				if ( _num > daily.maximum_damage )
				{
					daily.maximum_damage	= _num;
				}
				daily.maximum_damage	= SystemCalc.CheckValueLimit( daily.maximum_damage, COUNTER_STOP, 0 );
				break;

			case Type.Retry:			//	やり直した数
				data.retry			+= _num;
				data.retry			= SystemCalc.CheckValueLimit( data.retry, COUNTER_STOP, 0 );
				daily.retry			+= _num;
				daily.retry			= SystemCalc.CheckValueLimit( daily.retry, COUNTER_STOP, 0 );
				break;

			case Type.QuestClear:		//	クエストクリア数
				data.quest_clear	+= _num;
				data.quest_clear	= SystemCalc.CheckValueLimit( data.quest_clear, COUNTER_STOP, 0 );
				daily.quest_clear	+= _num;
				daily.quest_clear	= SystemCalc.CheckValueLimit( daily.quest_clear, COUNTER_STOP, 0 );
				break;

			case Type.FriendNum:		//	最大フレンド数
				// Same high-water rule as MaximumDamage, so passing a smaller friend count never
				// lowers the stored maximum.
				if ( _num > data.friend_num )
				{
					data.friend_num	= _num;
				}
				data.friend_num	= SystemCalc.CheckValueLimit( data.friend_num, COUNTER_STOP, 0 );
				if ( _num > daily.friend_num )
				{
					daily.friend_num	= _num;
				}
				daily.friend_num	= SystemCalc.CheckValueLimit( daily.friend_num, COUNTER_STOP, 0 );
				break;

			case Type.ColosseumWin:		//	勝利数
				data.colosseum_win		+= _num;
				data.colosseum_win		= SystemCalc.CheckValueLimit( data.colosseum_win, COUNTER_STOP, 0 );
				daily.colosseum_win		+= _num;
				daily.colosseum_win		= SystemCalc.CheckValueLimit( daily.colosseum_win, COUNTER_STOP, 0 );
				break;

			case Type.ColosseumLose:		//	敗北数
				data.colosseum_lose		+= _num;
				data.colosseum_lose		= SystemCalc.CheckValueLimit( data.colosseum_lose, COUNTER_STOP, 0 );
				daily.colosseum_lose		+= _num;
				daily.colosseum_lose		= SystemCalc.CheckValueLimit( daily.colosseum_lose, COUNTER_STOP, 0 );
				break;

			case Type.MonsterShpere:		//	モンスター捕獲数
				data.monster_sphere		+= _num;
				data.monster_sphere		= SystemCalc.CheckValueLimit( data.monster_sphere, COUNTER_STOP, 0 );
				daily.monster_sphere		+= _num;
				daily.monster_sphere		= SystemCalc.CheckValueLimit( daily.monster_sphere, COUNTER_STOP, 0 );
				break;

			case Type.DailyClear:		//	デイリークエスト
				data.daily_clear		+= _num;
				data.daily_clear		= SystemCalc.CheckValueLimit( data.daily_clear, COUNTER_STOP, 0 );
				daily.daily_clear		+= _num;
				daily.daily_clear		= SystemCalc.CheckValueLimit( daily.daily_clear, COUNTER_STOP, 0 );
				break;

			case Type.Munimuni:		//	無敵発動回数
				data.munimuni		+= _num;
				data.munimuni		= SystemCalc.CheckValueLimit( data.munimuni, COUNTER_STOP, 0 );
				daily.munimuni		+= _num;
				daily.munimuni		= SystemCalc.CheckValueLimit( daily.munimuni, COUNTER_STOP, 0 );
				break;

			case Type.BreakOre:		//	資源発掘数
				data.break_ore		+= _num;
				data.break_ore		= SystemCalc.CheckValueLimit( data.break_ore, COUNTER_STOP, 0 );
				daily.break_ore		+= _num;
				daily.break_ore		= SystemCalc.CheckValueLimit( daily.break_ore, COUNTER_STOP, 0 );
				break;

			case Type.Strength:		//	元気あげる数
				data.strength		+= _num;
				data.strength		= SystemCalc.CheckValueLimit( data.strength, COUNTER_STOP, 0 );
				daily.strength		+= _num;
				daily.strength		= SystemCalc.CheckValueLimit( daily.strength, COUNTER_STOP, 0 );
				break;

			case Type.Greeting:		//	挨拶数
				data.greeting		+= _num;
				data.greeting		= SystemCalc.CheckValueLimit( data.greeting, COUNTER_STOP, 0 );
				daily.greeting		+= _num;
				daily.greeting		= SystemCalc.CheckValueLimit( daily.greeting, COUNTER_STOP, 0 );
				break;

			case Type.Cheer:		//	エール数
				data.cheer		+= _num;
				data.cheer		= SystemCalc.CheckValueLimit( data.cheer, COUNTER_STOP, 0 );
				daily.cheer		+= _num;
				daily.cheer		= SystemCalc.CheckValueLimit( daily.cheer, COUNTER_STOP, 0 );
				break;
		}
	}

	/// <summary>
	/// 実績値の取得
	/// </summary>
	private int _GetAchievementData( Type _type )
	{
		// Every case returns a value from data; daily values are never returned here.
		switch ( _type )
		{
			case Type.EnemyDefeat:		//	敵を倒した数
				return data.enemy_defeat;

			case Type.PlayDates:		//	ログイン日数
				return data.play_dates;

			case Type.MaximumDamage:	//	最大ダメージ
				return data.maximum_damage;

			case Type.Retry:			//	やり直した数
				return data.retry;

			case Type.QuestClear:		//	クエストクリア数
				return data.quest_clear;

			case Type.FriendNum:		//	最大フレンド数
				return data.friend_num;

			case Type.ColosseumWin:		//	勝利数
				return data.colosseum_win;

			case Type.ColosseumLose:		//	敗北数
				return data.colosseum_lose;

			case Type.MonsterShpere:		//	モンスター捕獲数
				return data.monster_sphere;

			case Type.DailyClear:		//	デイリークエスト
				return data.daily_clear;

			case Type.Munimuni:			//	無敵発動回数
				return data.munimuni;

			case Type.BreakOre:			//	資源発掘数
				return data.break_ore;

			case Type.Strength:		//	元気あげる数
				return data.strength;

			case Type.Greeting:		//	挨拶数
				return data.greeting;

			case Type.Cheer:		//	エール数
				return data.cheer;
		}

		// Reached only for an int cast to Type that matches no member.
		return 0;
	}

	//-----------------------------------------------------------
	// セーブデータの取得
	public override void DoInit ()
	{
		// Created here, so the nickname methods need DoInit to have run before them.
		list_nickname = new List<int>();
		// When save data exists, both sets are restored from its strings; otherwise both start as
		// new objects.
		if ( SaveDataManager.IsAchievementData )
		{
			data	= FileConv.ToObject<AchievementData>( SaveDataManager.AchievementDataString );
			daily   = FileConv.ToObject<AchievementData>( SaveDataManager.AchieveDailyDataString );
			Debug.Log("load..");
		}
		else
		{
			data  = new AchievementData();
			daily = new AchievementData();
		}
	}
}
