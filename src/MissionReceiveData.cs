/*
 * Serializable record of mission ids, kept as three lists so they can be saved. Normal and daily
 * cleared ids are added without duplicates. The daily selection is rebuilt by ResetDailyMisson
 * from random rows of the mission database.
 */
using System;
using System.Collections.Generic;
[System.Serializable]
public class MissionReceiveData 
{

	public List<int> list_normal_id;

	public List<int> list_daily_id;

	public List<int> list_daily_mission;

	public MissionReceiveData()
	{
		list_normal_id = new List<int>();
		list_daily_id = new List<int>();
		list_daily_mission = new List<int>();
	}

	public void AddNormalMission( int _id )
	{
		if(list_normal_id.Contains( _id ))
		{
			return;
		}

		list_normal_id.Add( _id );
	}

	public void SubNormalMission( int _id )
	{
		if(list_normal_id.Contains( _id ))
		{
			list_normal_id.Remove( _id );
		}
	}

	/// <summary>
	/// Clears only the normal ids; daily lists are cleared by ResetDailyMisson.
	/// </summary>
	public void Reset()
	{
		list_normal_id.Clear();
	}

	public bool IsNormalMissionClear( int _id )
	{
		return list_normal_id.Contains( _id );
	}

	/// <summary>
	/// デイリーミッションを達成した
	/// </summary>
	/// <param name="_id"></param>
	public void AddDailyMission( int _id )
	{
		if (list_daily_id.Contains( _id ))
		{
			return;
		}

		list_daily_id.Add( _id );

		// Runs only after a new id is stored, so repeating a clear does not count twice toward the
		// achievement.
		AchievementManager.AddAchievementData( AchievementManager.Type.DailyClear , 1 );
	}

	public void SubDailyMission( int _id )
	{
		if (list_daily_id.Contains( _id ))
		{
			list_daily_id.Remove( _id );
		}
	}

	/// <summary>
	/// その日のデイリーミッションを達成していたか
	/// </summary>
	/// <param name="_id"></param>
	/// <returns></returns>
	public bool IsDailyMissionClear( int _id )
	{
		return list_daily_id.Contains( _id );
	}

	/// <summary>
	/// Fills list_daily_mission with exactly three ids in fixed order: one from the Daily_Orb
	/// sheet, then two different ones from Daily_Etc.
	/// </summary>
	public void ResetDailyMisson()
	{
		list_daily_id.Clear();
		list_daily_mission.Clear();
		ExcelData_Mission misson = DatabaseManager.Misson;

		int orb_id = misson.GetRandomData( ExcelData_Mission.SheetDefine.Daily_Orb ).id;
		list_daily_mission.Add( orb_id );

		int etc_id = misson.GetRandomData( ExcelData_Mission.SheetDefine.Daily_Etc ).id;
		list_daily_mission.Add( etc_id );

		int etc_id2 = misson.GetRandomData( ExcelData_Mission.SheetDefine.Daily_Etc ).id;
		// Redraws until the second Daily_Etc pick differs from the first, so the same mission is
		// not offered twice in one day.
		while( etc_id == etc_id2 )
		{
			etc_id2 = misson.GetRandomData( ExcelData_Mission.SheetDefine.Daily_Etc ).id;
		}
		list_daily_mission.Add( etc_id2 );
	}

}
