/*
 * Holds the player's shared state on the singleton instance and exposes most of it through static
 * accessors. That state covers base, equipment-inclusive and display stats, equipped item guids,
 * current HP and MP, status ailments with turn counters, weapon gauges and weapon seal flags.
 * Equipment changes go through SetEquip or RemoveEquip, which keep array_equip and ItemManager's
 * per-item equip_type in step and then call CalcEquipStatus to rebuild equip_status and
 * disp_status. Battle code drives the rest through AddStatusAilment, SetDamage, the weapon gauge
 * methods and LastAction, whose coroutine applies end-of-turn damage and ailment countdowns before
 * notifying BattleManager. DoInit has to run before any accessor, because it allocates the
 * equipment and gauge arrays and loads status. CalcEquipStatus has to run before anything reads
 * equip_status.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using CommonLib;

public class PlayerManager : CommonLib.Singleton<PlayerManager>
{
	/// <summary>
	/// Seeds exp_require in the three level walks, which multiply it by EXP_SCALE after each step.
	/// Steps are round((exp_require + n*EXP_SLACKEN)/2), so the level thresholds run 300, 600, 988
	/// and so on.
	/// </summary>
	private const float EXP_BASE	= 500;
	private const float EXP_SCALE	= 1.15f;
	/// <summary>
	/// Per-step additive term in the experience formula. The weapon gauge code also uses this same
	/// 100 as a full gauge and as its upper clamp.
	/// </summary>
	private const float EXP_SLACKEN = 100;
	/// <summary>
	/// The level walks iterate LEVEL_CAP-1 times starting from level 1, so a computed level can
	/// never exceed this value.
	/// </summary>
	private const int LEVEL_CAP		= 100;

	/// <summary>
	/// Free status points granted for each level gained in AddExp, so gaining 2 levels grants 10.
	/// </summary>
	private const int UNIT_STATUS_POINT 	= 5;	
	
	/// <summary>
	/// Sizes array_weapon_sp and bounds GetWeaponDataString. It matches the three weapon EquipType
	/// values at indexes 0 to 2.
	/// </summary>
	private const int WEAPON_SLOT_NUM 		= 3;

	public static int PARAM_MIN = 0;

	/// <summary>
	/// Compared against the truncated gauge of the selected slot in IsWeaponSpMax.
	/// </summary>
	public static float WEAPON_SP_MAX 		= 100;
	/// <summary>
	/// Stamina at LEVEL_MIN. CalcCurrentStamina adds one point for each level above it.
	/// </summary>
	public static int STAMINA_MIN       	= 15;
	public static int LEVEL_MIN         	= 1;


	/// <summary>
	/// Upper clamp for the display stats computed at the end of CalcEquipStatus.
	/// </summary>
	public static int PARAM_CONTER_STOP		= 9999;
	/// <summary>
	/// Cap applied through SystemCalc.LimitNum to each stat written by GetStatusDataString.
	/// </summary>
	public static int PARAM_LIMIT			= 3000;


	/// <summary>
	/// Values double as indexes into array_equip. Weapon slots 0 to 2 also line up with
	/// Window_WeaponSet.SelectWeaponIdx, array_weapon_sp and is_wepon_seal, and armor types follow
	/// at 3 to 7. None marks an item that is not equipped.
	/// </summary>
	public enum EquipType : int
	{
		None = -1,

		Weapon_Slot_1 = 0,
		Weapon_Slot_2 = 1,
		Weapon_Slot_3 = 2,
		Shield,
		Helmet,
		Armor,
		Gauntlet,
		Shoes,

		/// <summary>
		/// _Weapon_Max evaluates to 3 and _Max to 8; _Max sizes array_equip in DoInit.
		/// </summary>
		_Weapon_Max = Weapon_Slot_3 + 1,
		_Max		= Shoes + 1,
	};

    //装備データ
    private string[] array_equip = null;

    /*--------------------
        パラメーター（装備や仲間込みではない）
    ---------------------*/
    private Status_Player status = null;
    //装備パラメーター
    private Status_Player equip_status = null;
    //表示用パラメーター（ガクガク）
    private Status_Player disp_status = null;

    //仲間データ
    private FriendData friend_data = null;

    //状態異常タイププレイヤー
    public BattleManager.StatusAilment status_ailment = BattleManager.StatusAilment.None;
    //抗体
    private BattleManager.StatusAilment strength_ailment = BattleManager.StatusAilment.None;
    //現在のHP
    private int hp_current = 0;
    //現在のMP
    private int mp_current = 0;
    //状態異常戦闘ターン数
    public int[] ailment_cnt = new int[BattleManager.GetStatusAilmentIndex(BattleManager.StatusAilment.All)];
    //武器ゲージ
    public float[] array_weapon_sp = null;
    //逃走率補正値
    private float escape_per_offset = 0;
    //名前
    private string name_player = "ほげぴよ";
    //指定武器を選択封印フラグ
    private bool[] is_wepon_seal = new bool[3];
    //チームコード
    private int team_code = -1;

	/*Getter*/
	public static string[] ArrayEquip 					{ get { return instance.array_equip; } }

	/// <summary>
	/// The float gauge is truncated by GetWeaponSp before the comparison, so 99.9 does not count as
	/// full.
	/// </summary>
	public static bool IsWeaponSpMax { get { return instance.GetWeaponSp(Window_WeaponSet.SelectWeaponIdx) >= WEAPON_SP_MAX; } }

	/// <summary>
	/// Status without skills or equipment, as loaded in DoInit and changed by levels and point
	/// allocation.
	/// </summary>
	public static Status_Player BaseStatus 		{ get { return instance.status; } }
	/// <summary>
	/// Null until CalcEquipStatus first runs, since DoInit does not build it.
	/// </summary>
	public static Status_Player EquipStatus 	{ get { return instance.equip_status; } }
	public static Status_Player DispStatus 		{ get { return instance.disp_status; } }

	public static FriendData FriendData
	{
		get{ return instance.friend_data; } 
		set{ instance.friend_data = value; } 
	}

	/*プレイヤーデータをjsonに削除して変換*/
	public static string DataString
	{
		get
		{
			// Serializes only the base status. DoInit reads it back with FileConv.ToObject from
			// SaveDataManager.PlayerDataString.
			return FileConv.ToString( instance.status );
		}
	}

	public static string CurrentWeaponGuid
	{
		get
		{
			// On the title screen, slot 1 is returned without consulting the weapon selection
			// window.
			if( ScreenManager.IsTitleExec ){ return instance.array_equip[ (int)EquipType.Weapon_Slot_1 ]; } 
			return instance.array_equip[ Window_WeaponSet.SelectWeaponIdx ];
		}
	}
	public static string MainWeaonGuid
	{
		get
		{
			return instance.array_equip[ (int)EquipType.Weapon_Slot_1 ];
		}
	}

    /// <summary>
    /// SetDamage and SetHpExtend floor HP at 0, so this is true exactly when HP has reached 0
    /// through them.
    /// </summary>
    public static bool IsDead { get { return instance.hp_current <= 0; } }

	public static string Name
	{
		get    { return instance.name_player; } 
		set    {        instance.name_player = value; }
	}

	public static int TeamCode
	{
		get    { return instance.team_code; } 
		set    {        instance.team_code = value; }
	}

	public static string Nickname{
        get
        {
            // Looked up by the saved nickname id on every read, not cached.
            return DatabaseManager.NickName.GetDataAtId(SaveDataManager.NicknameId).Name;
        }
    }

	public static float EscapePercent	{ get { return instance.escape_per_offset; } }
	public static int HpCurrent			{ get { return instance.hp_current; } }
	public static int MpCurrent			{ get { return instance.mp_current; } }

	/// <summary>
	/// Compares against a quarter of equipment-inclusive max HP. For example, with a max of 400
	/// this becomes true at 99 or below.
	/// </summary>
	public static bool IsDangerHpValue  { get { return instance.hp_current < instance.equip_status.hp * 0.25f; } }



	/*PCS*/
	public static void SetEquip( EquipType _type, string _guid, bool _is_calc = true )
	{
		// When the target slot is occupied, the old item takes the incoming item's former place.
		// For example, with A in slot 1 and B in slot 2, SetEquip(Weapon_Slot_1, B) leaves B in
		// slot 1 and A in slot 2. A non-weapon incoming item that was already equipped elsewhere
		// leaves that slot empty, and the old item is set to None.
		string l_old_guid = instance.array_equip[ (int)_type ];

		Item._Data prev_data = ItemManager.GetItemData( l_old_guid );

		// Relies on every array_equip entry being a non-null string, which DoInit ensures by
		// filling with string.Empty.
		if( l_old_guid.Length > 0 )
		{
			Item._Data next_data = ItemManager.GetItemData( _guid );

			if( next_data.equip_type != EquipType.None )
			{
				if( next_data.equip_type == EquipType.Weapon_Slot_1 || next_data.equip_type == EquipType.Weapon_Slot_2 || next_data.equip_type == EquipType.Weapon_Slot_3 )
				{
					ArrayEquip[(int)next_data.equip_type ] = l_old_guid;
					prev_data.equip_type = next_data.equip_type;
				}
				else
				{
					ArrayEquip[ (int)next_data.equip_type ] = string.Empty;
					next_data.equip_type = EquipType.None;
				}
				
			}
			// Records the old item under whatever slot next_data.equip_type now names, which is
			// either the incoming item's former weapon slot or None.
			ItemManager.SetEquip( l_old_guid, next_data.equip_type );
			ItemManager.SetEquip( _guid, _type );
			ArrayEquip[ (int)_type ] = _guid;
		}
		else
		{
			// For an empty target slot, an incoming item already worn elsewhere is first
			// unequipped in ItemManager and cleared from its old array slot, so it ends up listed
			// only once.
			Item._Data l_item = ItemManager.GetItemData( _guid );
			if( l_item.IsEquip )
			{
				ItemManager.SetEquip( string.Empty, l_item.equip_type );
				instance.array_equip[ (int)l_item.equip_type ] = string.Empty;
			}

            instance.array_equip[ (int)_type ] = _guid;
            ItemManager.SetEquip( _guid, _type );
		}

		// Passing false lets a caller make several equipment changes and recalculate once at the
		// end.
		if( _is_calc ){ CalcEquipStatus(); }
	}

	/// <summary>
	/// An empty slot skips the item update, but stats are recalculated in both cases.
	/// </summary>
	public static void RemoveEquip( EquipType _type )
	{
		string l_guid = instance.array_equip[ (int)_type ];
		if( l_guid.Length > 0 )	
		{
			Item._Data l_item = ItemManager.GetItemData( l_guid );
			l_item.equip_type = EquipType.None;
			instance.array_equip[ (int)_type ] = string.Empty;
		}

		CalcEquipStatus();
	}

	/// <summary>
	/// Walks single-bit flags 1, 2, 4 and so on, one per counter index, stopping before the last
	/// index of ailment_cnt. That array is sized by GetStatusAilmentIndex(All). Curse matches but
	/// writes no line. If no flag matched, a single none message is logged instead.
	/// </summary>
	public void OutLogAilment()
	{
		bool _is_check = false;
		int i;
		for( i = 0; i < ailment_cnt.Length - 1; i++ )
		{
			// The flag is 2 raised to i, so i = 3 checks the ailment whose value is 8.
			BattleManager.StatusAilment l_ailment = (BattleManager.StatusAilment)(int)Mathf.Pow( 2, i );
			if( IsStatusAilment( l_ailment ) )
			{
				_is_check = true;
				switch( l_ailment )
				{
				case BattleManager.StatusAilment.Blindness:	Window_Log.Add( StringTable.BATTLE_OUTLOG_BLINDNESS.Replace( "<player>", Name ), true ); 	break;
				case BattleManager.StatusAilment.Paralysis:	Window_Log.Add( StringTable.BATTLE_OUTLOG_PARALYSIS.Replace( "<player>", Name ), true ); 	break;
				case BattleManager.StatusAilment.Sleep:		Window_Log.Add( StringTable.BATTLE_OUTLOG_SLEEP.Replace( "<player>", Name ), true ); 		break;
				case BattleManager.StatusAilment.Confusion:	Window_Log.Add( StringTable.BATTLE_OUTLOG_CONFUSION.Replace( "<player>", Name ), true ); 	break;
				case BattleManager.StatusAilment.Poison:	Window_Log.Add( StringTable.BATTLE_OUTLOG_POISON.Replace( "<player>", Name ), true ); 		break;
				case BattleManager.StatusAilment.Curse:		break;
				case BattleManager.StatusAilment.Berserk:	Window_Log.Add( StringTable.BATTLE_OUTLOG_BERSERK.Replace( "<player>", Name ), true ); 		break;
				}
			}
		}

		if( !_is_check )
		{
			Window_Log.Add( StringTable.BATTLE_OUTLOG_NONE, true );
		}
	}

	/// <summary>
	/// Adds one for each level above LEVEL_MIN. Level 10 gives 15 + 9 = 24, and level 1 or below
	/// gives 15.
	/// </summary>
	public int CalcCurrentStamina()
	{
		int l_total_stamina = STAMINA_MIN;

		for( int i = 0; i < status.level - LEVEL_MIN; i++ )
		{
			l_total_stamina += 1;
		}

		return l_total_stamina;
	}

	/// <summary>
	/// Moves every allocated point back into the free pool and zeroes each allocation. It calls
	/// neither CalcUpdate nor CalcEquipStatus, so the caller has to recalculate.
	/// </summary>
	public void ResetAllocStatus()
	{
		int l_alloc_val = 0;
		for( int i = 0; i < status.array_status_point_alloc.Length; i++ )
		{
			l_alloc_val += status.array_status_point_alloc[ i ];

			status.array_status_point_alloc[ i ] = 0;
		}

		status.status_point_free += l_alloc_val;
	}

	public void AddAllocStatus()
	{
		status.status_point_free += 1;
	}

	/// <summary>
	/// _num is applied as given, so a negative value moves points from the stat back to the free
	/// pool. CalcUpdate runs first because CalcEquipStatus copies the refreshed base status.
	/// </summary>
	public void AllocStatus( Status_Base.Type _type, int _num )
	{
		status.status_point_free 			-= _num;
		status.array_status_point_alloc[ (int)_type ] += _num;

		status.CalcUpdate();

		CalcEquipStatus();
	}

	//状態異常回復
	public void Cure( BattleManager.StatusAilment _cure_ailment )
	{
		/*AND (1バイト目に1があれば解除する)*/
		status_ailment &= ~_cure_ailment;

		int i;
		// All zeroes every counter. A single flag zeroes only its own counter index, found through
		// GetStatusAilmentIndex.
		if( _cure_ailment == BattleManager.StatusAilment.All )
		{
			/*全回復*/
			for( i = 0; i < ailment_cnt.Length; i++ )
			{
				ailment_cnt[ i ] = 0;
			}
		}
		else
		{
			ailment_cnt[ BattleManager.GetStatusAilmentIndex( _cure_ailment ) ] = 0;
		}

		// Only these five ailments log a cure message, so All, Confusion and Curse clear silently.
		switch( _cure_ailment )
		{
		case BattleManager.StatusAilment.Paralysis: 	Window_Log.Add( name_player + StringTable.BATTLE_CURE_PARALYSIS, false );		break;
		case BattleManager.StatusAilment.Poison: 		Window_Log.Add( name_player + StringTable.BATTLE_CURE_POISON, false );			break;
		case BattleManager.StatusAilment.Sleep: 		Window_Log.Add( name_player + StringTable.BATTLE_CURE_SLEEP, false );			break;
		case BattleManager.StatusAilment.Blindness: 	Window_Log.Add( name_player + StringTable.BATTLE_CURE_BLINDNESS, false );		break;
		case BattleManager.StatusAilment.Berserk: 		Window_Log.Add( name_player + StringTable.BATTLE_CURE_BERSERK, false );			break;
		}
	}

	public void SetFriend( Quest_Friend_Row _row )
	{
		// Replaces any existing friend data with a fresh object filled from the row.
		friend_data = new FriendData();
		friend_data.SetData( _row );
	}

	public void SetStatusAilmentStrength( BattleManager.StatusAilment _strenght_ailment )
	{
		// Resistances accumulate with OR, and nothing in this class removes them.
		strength_ailment |= _strenght_ailment;		
	}

	/*状態異常セット*/
	public void AddStatusAilment( BattleManager.StatusAilment _add_ailment )
	{
		// A resisted ailment only logs a message. Its flag and counter stay unchanged, and
		// ailments not listed in the switch pass silently.
		if( IsStatusAilmentStrength( _add_ailment ) )
		{
			/*抗体がある場合は*/		
			switch( _add_ailment )
			{
			case BattleManager.StatusAilment.Paralysis: 	Window_Log.Add( EnemyManager.Data.name + StringTable.PLAYER_TOLERANT_PARALYSIS, false );	break;
			case BattleManager.StatusAilment.Poison: 		Window_Log.Add( Name + StringTable.PLAYER_TOLERANT_POISON, false );			break;
			case BattleManager.StatusAilment.Sleep: 		Window_Log.Add( Name + StringTable.PLAYER_TOLERANT_SLEEP, false );			break;
			case BattleManager.StatusAilment.Blindness: 	Window_Log.Add( Name + StringTable.PLAYER_TOLERANT_BLINDNESS, false );		break;
			}
		}
		else
		{
			// Re-applying an active ailment resets its counter to the full cure turn count from
			// BattleCalc, restarting the countdown.
			status_ailment |= _add_ailment;
			ailment_cnt[ BattleManager.GetStatusAilmentIndex( _add_ailment ) ] = BattleCalc.GetAilmentCureTurn( BattleManager.GetStatusAilmentIndex( _add_ailment ) );
			
			switch( _add_ailment )
			{
			case BattleManager.StatusAilment.Paralysis: 	Window_Log.Add( Name + StringTable.BATTLE_PLAYER_ADDPARALYSIS, false);		break;
			case BattleManager.StatusAilment.Poison: 		Window_Log.Add( Name + StringTable.BATTLE_PLAYER_ADDPOISON, false);			break;
			case BattleManager.StatusAilment.Sleep: 		Window_Log.Add( Name + StringTable.BATTLE_PLAYER_ADDSLEEP, false);			break;
			case BattleManager.StatusAilment.Blindness: 	Window_Log.Add( Name + StringTable.BATTLE_PLAYER_ADDBLINDNESS, false);		break;
			case BattleManager.StatusAilment.Berserk: 		Window_Log.Add( Name + StringTable.BATTLE_PLAYER_ADDBERSERK, false);		break;
			}
		}
	}

	/*状態異常確認*/
	public bool IsStatusAilment( BattleManager.StatusAilment _get_ailment )
	{
		// True only when every bit of the argument is set, so a combined flag requires all of its
		// ailments.
		return ( status_ailment & _get_ailment ) == _get_ailment;
	}

	/*フィールドダメージ状態かどうか*/
	public bool IsFieldDamage()
	{
		// Always returns false.
		return false;
	}

	/*抗体のチェック*/
	public bool IsStatusAilmentStrength( BattleManager.StatusAilment _strength_ailment )
	{
		// Like IsStatusAilment, a combined flag counts as resisted only when every one of its bits
		// has been added through SetStatusAilmentStrength.
		return ( strength_ailment & _strength_ailment ) == _strength_ailment;
	}

	public int GetWeaponSp( int _weapon_idx )
	{
		// Truncates the float gauge toward zero, so 57.8 reads as 57.
		return (int)array_weapon_sp[ _weapon_idx ];
	}


	/// <summary>
	/// Sets each occupied weapon slot's gauge to the full value of 100, and empty slots keep their
	/// gauge. The loop index covers array_equip 0 to 2, which are the weapon slots.
	/// </summary>
	public void AddWeaponSpMax()
	{
		for( int i = 0; i < array_weapon_sp.Length; i++ )
		{
			if(	 string.IsNullOrEmpty( array_equip[ i ] ) ){	continue; }
			array_weapon_sp[ i ] = (int)(EXP_SLACKEN);
		}
	}

	/// <summary>
	/// Each unsealed slot gains its weapon's add_sp multiplied by _mag and by SkillManager's
	/// special gauge factor, and non-selected slots are halved. With add_sp 10 and both factors at
	/// 1, the selected slot gains 10 and each other slot gains 5. With _is_skill_use set, the
	/// selected slot gains nothing.
	/// </summary>
	public void AddWeaponSp( bool _is_skill_use = false, float _mag = 1 )
	{
		bool is_play_se = true;
		float mag_back = _mag;
		for( int i = 0; i < array_weapon_sp.Length; i++ )
		{
			if( _is_skill_use )
			{
				if( i == Window_WeaponSet.SelectWeaponIdx ){ continue; }
			}

			if(	IsWeponSeal( i ) ){	continue; }

			// Restores the caller's multiplier on each pass so the special factor and halving do
			// not compound across slots.
			_mag = mag_back;

			// 特別枠の場合
			_mag *= SkillManager.Instance.SpecialGageUp();
			if( i != Window_WeaponSet.SelectWeaponIdx)
			{
				_mag *= 0.5f;
			}

			is_play_se = true;
			// The gauge-full sound plays only on the call that moves a slot from below 100 to 100,
			// not when it was already full.
			if( array_weapon_sp[ i ] >= EXP_SLACKEN )
			{
				is_play_se = false;
			}

			Item._Data l_item_data = ItemManager.GetItemData( array_equip[ i ] );
			array_weapon_sp[ i ] += l_item_data.ItemData.add_sp * _mag;

			// Clamps the gauge into 0 to 100 after the addition.
			array_weapon_sp[ i ] = SystemCalc.CheckValueLimit( array_weapon_sp[ i ], EXP_SLACKEN, 0f );

			if( is_play_se )
			{
				if( array_weapon_sp[ i ] >= EXP_SLACKEN )
				{
					AudioManager.Instance.PlaySe( AudioManager.SE.GachaItem );
				}
			}
		}

		//ゲージ計算
		Window_WeaponSet.Instance.RefreshData();
	}

	/// <summary>
	/// Lowers the selected slot, or every slot when isAll is set, by add_sp multiplied by _mag,
	/// clamped to 0 to 100. Seal flags are not consulted here.
	/// </summary>
	public void DownWeponSp( float _mag, bool isAll )
	{
		for( int i = 0; i < array_weapon_sp.Length; i++ )
		{
			if( !isAll )
			{
				if( i != Window_WeaponSet.SelectWeaponIdx){ continue; }
			}

			Item._Data l_item_data = ItemManager.GetItemData( array_equip[ i ] );
			array_weapon_sp[ i ] -= l_item_data.ItemData.add_sp * _mag;

			array_weapon_sp[ i ] = SystemCalc.CheckValueLimit( array_weapon_sp[ i ], EXP_SLACKEN, 0f );
		}
		
		//ゲージ計算
		Window_WeaponSet.Instance.RefreshData();
	}

	/// <summary>
	/// Copies element by element, so the source array must hold at least WEAPON_SLOT_NUM entries.
	/// </summary>
	public void SetWeponSp( float[] _set_array_sp )
	{
		for( int i = 0; i < array_weapon_sp.Length; i++ )
		{
			array_weapon_sp[ i ] = _set_array_sp[ i ];
		}
	}

	/// <summary>
	/// Stores the value as given, without the 0 to max clamping that SetRecovery applies.
	/// </summary>
	public void SetMpCurrent( int _mp_val )
	{
		mp_current = _mp_val;
	}

	/// <summary>
	/// Stores the value as given, with no clamping against equip_status.hp or zero.
	/// </summary>
	public void SetHpCurrent( int _hp_val )
	{
		hp_current = _hp_val;
	}

	public void SetEscapePercent( float _per )
	{
		escape_per_offset = _per;
	}

	/// <summary>
	/// Empties only the gauge of the weapon currently selected in Window_WeaponSet.
	/// </summary>
	public void ResetCurrentWeaponSp()
	{
		array_weapon_sp[ Window_WeaponSet.SelectWeaponIdx ] = 0;
	}

	/// <summary>
	/// Sums the five combat stats of the base status, the skill offsets, and every equipped item's
	/// level-scaled values. Unlike CalcEquipStatus, all three weapon slots count and enchant stats
	/// are left out.
	/// </summary>
	public int GetTotalPower()
	{
		int l_total_num = 0;

		l_total_num			+= status.atk;
		l_total_num			+= status.def;
		l_total_num			+= status.mat;
		l_total_num			+= status.mdf;
		l_total_num			+= status.spd;

		Status_Base l_skill_status = SkillManager.Instance.Skill_Status_Offset;
		l_total_num += l_skill_status.atk;
		l_total_num += l_skill_status.def;
		l_total_num += l_skill_status.mat;
		l_total_num += l_skill_status.mdf;
		l_total_num += l_skill_status.spd;

		foreach( string _guid in PlayerManager.instance.array_equip )
		{
			if( _guid.Length > 0 )
			{
				Item._Data l_item_data = ItemManager.GetItemData( _guid );

				ExcelData_Item.ItemData l_base_data = DatabaseManager.Item.GetItemDataAtId( l_item_data.item_id );
				l_total_num += l_item_data.GetLevelCalcValue( Item.CalcState.ATK );
				l_total_num += l_item_data.GetLevelCalcValue( Item.CalcState.DEF );
				l_total_num += l_item_data.GetLevelCalcValue( Item.CalcState.MAT );
				l_total_num += l_item_data.GetLevelCalcValue( Item.CalcState.MDF );
				l_total_num += l_item_data.GetLevelCalcValue( Item.CalcState.SPD );
			}
		}

		return l_total_num;
	}

	/// <summary>
	/// Produces item_id/level/enchant_id/add_limit followed by a colon for each filled weapon slot
	/// in slot order. Two weapons give a string like 12/5/-1/0:34/1/3/2:, and no weapons give an
	/// empty string.
	/// </summary>
	public string GetWeaponDataString()
	{
		string ret = string.Empty;

		for( int i = 0; i < WEAPON_SLOT_NUM; i++ )
		{
			string guid = array_equip[ i ];
			if( !string.IsNullOrEmpty( guid ) )
			{
				Item._Data item = ItemManager.GetItemData( guid );
				ret += string.Empty + item.item_id + "/" + item.level + "/" + item.enchant_id + "/" + item.add_limit + ":";
			}
		}

		return ret;
	}

	public string GetStatusDataString()
	{
		string ret = string.Empty;

		// Rebuilds equip_status and disp_status in the slot-1-only mode, and they stay that way
		// until the next CalcEquipStatus call. The string itself is built from BaseStatus.
		CalcEquipStatus( true );

		ret = SystemCalc.LimitNum( BaseStatus.atk, PARAM_LIMIT ) + "/" + SystemCalc.LimitNum( BaseStatus.def, PARAM_LIMIT ) + "/" + SystemCalc.LimitNum( BaseStatus.mat, PARAM_LIMIT ) + "/" + SystemCalc.LimitNum( BaseStatus.mdf, PARAM_LIMIT ) + "/" + SystemCalc.LimitNum( BaseStatus.spd, PARAM_LIMIT );
		return ret;
	}


	/// <summary>
	/// Returns the number of levels gained, which is 0 when none. For example, 550 exp plus 50
	/// reaches the 600 threshold, so a level 2 player becomes level 3 and gains 5 free points.
	/// </summary>
	public int AddExp( int _exp )
	{
		status.exp += _exp;

		int l_new_level = CalcCurrentLevel( status.exp );
		int l_add_level = l_new_level - status.level;

		if( l_add_level > 0 )
		{
			status.level = l_new_level;
			status.status_point_free += UNIT_STATUS_POINT * l_add_level;

			// The heal amount is reported to NiftyNetwork before SaveDataManager is updated
			// because it is the difference from the old stamina. Stamina above the new maximum is
			// left as it is.
			if( SaveDataManager.Stamina <= CalcCurrentStamina() ){ NiftyNetwork.Instance.StaminaHealed( CalcCurrentStamina() - SaveDataManager.Stamina, true ); }

			if( SaveDataManager.Stamina <= CalcCurrentStamina() )
			{
				SaveDataManager.Stamina = CalcCurrentStamina();
			}

			// Colosseum stamina is refilled to 3 on any level up, with the refilled amount
			// reported first.
			NiftyNetwork.Instance.ColosseumHealed( 3 - SaveDataManager.ColosseumStamina, true );
			SaveDataManager.ColosseumStamina = 3;

			status.CalcUpdate();

			CalcEquipStatus();
		}

		return l_add_level;
	}

	/*必要経験値計算*/
	private int CalcCurrentLevel( int _exp )
	{
		int l_level			= 1;			//次のレベル
		float exp_require	= EXP_BASE;		//次レベルにいくための必要経験値
		float exp_total		= 300f;			//今までの経験値の合計
		float store_require = EXP_BASE;
		
		for( int i = 0; i < LEVEL_CAP - 1; i++)
		{
			if( status.exp >= exp_total )		//現在の経験値が レベルアップに必要な経験値を上回ったか判定
			{
				l_level++;						//レベルアップ
			}
			else{ break; }

			// Steps for i = 0, 1 and 2 are round(600/2) = 300, round(775/2) = 388 and
			// round(861.25/2) = 431, with exp_require growing by 15% each time.
			store_require	= Mathf.Round( ( exp_require + ( i + 1 ) * EXP_SLACKEN ) / 2 );			
			exp_total		+= store_require;
			exp_require		*= EXP_SCALE;
		}

		// At the cap, exp is pinned to the running total reached after the final step, so further
		// gains are cut back to it on every call.
		if( l_level >= LEVEL_CAP )
		{
			status.exp = (int)exp_total;
		}

		return l_level;
	}

	/// <summary>
	/// Subtracts each level's step until the remainder is below the next step, then returns the
	/// fraction. For 750 exp, 750 - 300 - 300 = 150, and the next step is 388, so the result is
	/// about 0.387.
	/// </summary>
	public float CalcCurrentExpRate()
	{
		float exp			= status.exp;
		float exp_require	= EXP_BASE;		//次レベルにいくための必要経験値
		float exp_total		= 300f;			//今までの経験値の合計

		for( int i = 0; i < LEVEL_CAP - 1; i++)
		{
			if( exp < exp_total )		//現在の経験値が レベルアップに必要な経験値を上回ったか判定
			{
				break;
			}

			exp -= exp_total;
			exp_total	= Mathf.Round( ( exp_require + ( i + 1 ) * EXP_SLACKEN ) / 2 );	
			exp_require *= EXP_SCALE;
		}

		return exp / exp_total;
	}

	/// <summary>
	/// Uses the same walk as CalcCurrentExpRate but returns the step minus the remainder. For 750
	/// exp that is 388 - 150 = 238, which equals 988 - 750. It returns 0 at the level cap.
	/// </summary>
	public float GetNeedExp()
	{
		if( status.level >= LEVEL_CAP )
		{
			return 0f;
		}

		float exp			= status.exp;
		float exp_require	= EXP_BASE;		//次レベルにいくための必要経験値
		float exp_total		= 300f;			//今までの経験値の合計

		for( int i = 0; i < LEVEL_CAP - 1; i++)
		{
			if( exp < exp_total )		//現在の経験値が レベルアップに必要な経験値を上回ったか判定
			{
				break;
			}

			exp	-= exp_total;
			exp_total	= Mathf.Round( ( exp_require + ( i + 1 ) * EXP_SLACKEN ) / 2 );	
			exp_require *= EXP_SCALE;
		}

		return exp_total - exp;
	}


	/*HP,MP回復処理*/
	public void SetRecovery( int _add_hp, int _add_mp )
	{
        // Only positive amounts apply. Each restored value is clamped to 0 through the
        // equipment-inclusive maximum, and each plays the heal sound and spawns a number and a
        // spread effect at fixed UI positions.
        if( _add_hp > 0 )
        {
            hp_current += _add_hp;

            if( hp_current > equip_status.hp )
            {
                hp_current = equip_status.hp;
            }

            if( hp_current < 0 )
            {
                hp_current = 0;
            }

            //HPの回復は追加効果で回復エフェクト出すで
            Vector3 _effect_pos = new Vector3( -95, -255, 0 );
            Vector3 _spread_pos = new Vector3( -270, -326, 0 );

            AudioManager.Instance.PlaySe( AudioManager.SE.Heal );

            GameObject _effect = EffectManager.Add_UI( EffectManager.Type.Damage_Font, _effect_pos );
            Effect_DamageFont _damage_font = _effect.GetComponent<Effect_DamageFont>();
            _damage_font.Set( _add_hp.ToString(), false, Effect_DamageFont.SpriteType.Recovery );

            

            GameObject _spread_obj = EffectManager.Add_UI( EffectManager.Type.Player_Recovery_HP, _spread_pos );
        }

        if( _add_mp > 0 )
        {
            mp_current += _add_mp;

            if( mp_current > equip_status.mp )
            {
                mp_current = equip_status.mp;
            }

            if( mp_current < 0 )
            {
                mp_current = 0;
            }

            //MPの回復は追加効果で回復エフェクト出すで
            Vector3 _effect_pos_mp = new Vector3( 415, -255, 0 );
            Vector3 _spread_pos_mp = new Vector3( 270, -326, 0 );




            AudioManager.Instance.PlaySe( AudioManager.SE.Heal );

            GameObject _effect_mp = EffectManager.Add_UI( EffectManager.Type.Damage_Font, _effect_pos_mp );
            Effect_DamageFont _damage_font_mp = _effect_mp.GetComponent<Effect_DamageFont>();
            _damage_font_mp.Set( _add_mp.ToString(), false, Effect_DamageFont.SpriteType.Recovery );

            
            GameObject _spread_obj_mp = EffectManager.Add_UI( EffectManager.Type.Player_Recovery_MP, _spread_pos_mp );
        }
        // The danger display is refreshed even when neither amount was positive.
        UiMainGame.Instance.SetDangerDisp();
	}

	public void RetryRecovery()
	{
		Cure( BattleManager.StatusAilment.All );


		// Weapon seals survive a retry only in the fixed-weapon and fixed-equipment area types
		// listed here, and are lifted in every other area.
		if( MainGameManager.AreaData.type == ExcelData_DungeonArea.Type.FIX_WEPON_AX ||
            MainGameManager.AreaData.type == ExcelData_DungeonArea.Type.FIX_WEPON_DAGGER ||
            MainGameManager.AreaData.type == ExcelData_DungeonArea.Type.FIX_WEPON_LARGESWORD ||
            MainGameManager.AreaData.type == ExcelData_DungeonArea.Type.FIX_WEPON_MAGIC ||
            MainGameManager.AreaData.type == ExcelData_DungeonArea.Type.FIX_WEPON_SPEAR ||
            MainGameManager.AreaData.type == ExcelData_DungeonArea.Type.FIX_WEPON_SWORD || 
            MainGameManager.AreaData.type == ExcelData_DungeonArea.Type.FIX_WEAPON_FIRE || 
            MainGameManager.AreaData.type == ExcelData_DungeonArea.Type.FIX_WEAPON_WATER ||
            MainGameManager.AreaData.type == ExcelData_DungeonArea.Type.FIX_WEAPON_WIND || 
            MainGameManager.AreaData.type == ExcelData_DungeonArea.Type.FIX_WEAPON_DARK ||
            MainGameManager.AreaData.type == ExcelData_DungeonArea.Type.FIX_WEAPON_LIGHT ||
            MainGameManager.AreaData.type == ExcelData_DungeonArea.Type.FIX_EQUIP_NORMAL ||
            MainGameManager.AreaData.type == ExcelData_DungeonArea.Type.FIX_EQUIP_RARE )
        {
        }
        else
        {
            PlayerManager.instance.CancellationWeponSeal();
        }
               
		
		// Shows the recovery effects. The direct assignments afterwards leave HP and MP at the
		// maximum even when a maximum of 0 made SetRecovery skip them.
		SetRecovery( equip_status.hp, equip_status.mp );
		hp_current			= equip_status.hp;
		mp_current 			= equip_status.mp;
	}

	/// <summary>
	/// Fully restores HP and MP and clears every ailment without any effects. It also empties every
	/// weapon gauge.
	/// </summary>
	public void AllRecovery()
	{
		hp_current 			= equip_status.hp;
		mp_current 			= equip_status.mp;
		Cure( BattleManager.StatusAilment.All );
		for( int i = 0; i < array_weapon_sp.Length; i++ )
		{
			array_weapon_sp[ i ] = 0f;
		}
		UiMainGame.Instance.SetDangerDisp();
	}
	
	/// <summary>
	/// Requires CalcEquipStatus to have run, because it reads equip_status.
	/// </summary>
	public void SetStartStatusSet()
	{
		SetHpCurrent( equip_status.hp );
		SetMpCurrent( equip_status.mp );
	}

	/// <summary>
	/// Subtracts the cost and floors the result at 0, with no sound or effect.
	/// </summary>
	public void SetMpExpend( int _val )
	{
		mp_current -= _val;
		if( mp_current < 0 )
		{
			mp_current = 0;
		}
	}

	/// <summary>
	/// A zero value returns before any effect. Otherwise HP is floored at 0 and only the damage
	/// number is shown, with no log, sound or shake.
	/// </summary>
	public void SetHpExtend( int _val )
	{
		if( _val == 0 ){ return; }
		hp_current -= _val;
		if( hp_current < 0 )
		{
			hp_current = 0;
		}

		Vector3 _effect_pos = new Vector3( -95, -255, 0 );
		GameObject _effect = EffectManager.Add_UI( EffectManager.Type.Damage_Font, _effect_pos );
		Effect_DamageFont _damage_font = _effect.GetComponent<Effect_DamageFont>();
		_damage_font.Set( _val.ToString(), false, Effect_DamageFont.SpriteType.Player );
	}

	/*ダメージセット*/
	public void SetDamage( int _dmg )
	{
		// An active guard skill cancels the hit completely, leaving HP untouched and logging the
		// guard message.
		if( SkillManager.Instance.IsGurd() )
		{
			Window_Log.Add( name_player + StringTable.BATTLE_JUST_GUARD, false );
			return;
		}

		// The friend guard multiplier is applied with truncation, so 100 damage at 0.7 becomes 70,
		// before NullityDamageGuard may reduce it further.
		_dmg = (int)( _dmg * SkillManager.Instance.GurdFriend() );

        _dmg = SkillManager.Instance.NullityDamageGuard( _dmg );

		AudioManager.Instance.PlaySe( AudioManager.SE.AttackHitEnemy );

        hp_current -= _dmg;

        if( hp_current < 0 )
        {
			hp_current = 0;
        }

        // Zero damage after the guards logs the nullify message, but the shake and the 0 damage
        // number still appear.
        if( _dmg == 0 )
        {
            Window_Log.Add( name_player + StringTable.BATTLE_NULLITY_GUARD, false );
        }
        else
        {
            Window_Log.Add( _dmg.ToString() + StringTable.BATTLE_PLAYER_DAMAGE, false );
        }

		//ダメージを受けたので画面をシェイクさせる
		UiMainGame.Instance.ShakeUi();

		Vector3 _effect_pos = new Vector3( -95, -255, 0 );
		GameObject _effect = EffectManager.Add_UI( EffectManager.Type.Damage_Font, _effect_pos );
		Effect_DamageFont _damage_font = _effect.GetComponent<Effect_DamageFont>();
		_damage_font.Set( _dmg.ToString(), false, Effect_DamageFont.SpriteType.Player );

		UiMainGame.Instance.SetDangerDisp();
	}

	//最終行動
	public void LastAction()
	{
		// Returns immediately. BattleManager learns the turn has finished only when the coroutine
		// calls ActionPlayerLastActionEnd.
		StartCoroutine( _LastAction() );
	}

	private IEnumerator _LastAction()
	{
		/*毒ダメージチェック*/
		if( IsStatusAilment( BattleManager.StatusAilment.Poison ) )
		{
			// Poison damage is computed from equipment-inclusive max HP and goes through
			// SetDamage, so guard skills can still block it.
			int poison_dmg = BattleCalc.PoisonDamageCalc( equip_status.hp );
			Window_Log.Add( name_player + StringTable.BATTLE_PLAYER_POISON + poison_dmg.ToString( "0" ) + StringTable.BATTLE_PLAYER_DAMAGE, false );
			yield return new WaitForSeconds( 0.2f );
			SetDamage( poison_dmg );
		}

		// Field damage applies only on a boss damage field step while the dungeon event is active.
		if( MainGameManager.Instance.dungeon_map.eventList[ MainGameManager.Instance.step_num ] == DungeonMap.EventType.BOSS_DMG_FIELD &&
			NiftyNetwork.Instance.CheckEvent( NiftyNetwork.EVENT_KIND.DUNGEON ) )
		{
			// Each equipped non-consumable item with the EVENT_2 special lowers the factor by 0.2.
			// Two such items give 0.6, so the damage is computed from 60% of the enemy's HP.
			float reduction = 1f;
			/*フィールドダメージチェック*/
			foreach( string _guid in PlayerManager.instance.array_equip )
			{
				if( _guid.Length <= 0 ) { continue; }

				Item._Data _item_data = ItemManager.GetItemData( _guid );

				ExcelData_Item.ItemData _base_data = DatabaseManager.Item.GetItemDataAtId( _item_data.item_id );

				if( _base_data.category == ExcelData_Item.Category.NONE || _base_data.category == ExcelData_Item.Category.CONSUME ) { continue; }

				if( _base_data.special_type == ExcelData_Item.Special.EVENT_2 )
				{
					reduction -= 0.2f;
				}
			}

			if( reduction < 1f )
			{
				Debug.Log( "軽減値" + ( reduction * 100 ).ToString("000")+ "%" );
			}
			
			int fieldDmg = BattleCalc.FieldBossDamageCalc( (int)( EnemyManager.Data.hp * reduction ) );
			// The field damage message is logged only for a DARK boss effect with positive damage,
			// but the damage itself applies in every case.
			if( MainGameManager.AreaData.bossEffectType == ExcelData_DungeonArea.EffectType.DARK && fieldDmg > 0 )
			{
				Window_Log.Add( name_player + StringTable.BATTLE_PLAYER_FIELD_FIRE_DMG, false );
			}
			yield return new WaitForSeconds( 0.2f );
			if( reduction < 1f )
			{
				Window_Log.Add( StringTable.BATTLE_EQUIPMENT_SPECIAL, false );
				yield return new WaitForSeconds( 0.2f );
			}
			SetDamage( fieldDmg );
		}

		/*状態異常回復チェック*/
		for( int i = 0; i < ailment_cnt.Length - 1; i++ )
		{
			// Each active ailment's counter drops by one per turn, and reaching 0 cures it, which
			// may log a message. This pass checks the same flag range as OutLogAilment.
			BattleManager.StatusAilment l_ailment = (BattleManager.StatusAilment)(int)Mathf.Pow( 2, i );
			if( IsStatusAilment( l_ailment ) )
			{
				ailment_cnt[ BattleManager.GetStatusAilmentIndex( l_ailment ) ] --;
				if( ailment_cnt[ BattleManager.GetStatusAilmentIndex( l_ailment ) ] <= 0 )
				{
					Cure( l_ailment );
				}
			}
		}

		// Sent last, after every wait, so the battle resumes only when poison, field damage and
		// countdowns are done.
		BattleManager.Instance.ActionPlayerLastActionEnd();

		yield break;
	}


	public void FriendDataDelete()
	{
		friend_data = null;
	}

	private static bool IsWeaponType( EquipType _type )
	{
		return _type == EquipType.Weapon_Slot_1 || _type == EquipType.Weapon_Slot_2 || _type == EquipType.Weapon_Slot_3;
	}

	/// <summary>
	/// Treats the item's stat values as percentages of the base stats, truncated. An atk value of
	/// 10 on a base atk of 250 yields 25.
	/// </summary>
	public static Status_Base GetMondamaUpStatus( int _mondama_id )
	{
		ExcelData_Item.ItemData l_base_data = DatabaseManager.Item.GetItemDataAtId( _mondama_id );
		Status_Base l_ret_status = new Status_Base();

		l_ret_status.atk += (int)( l_base_data.atk * BaseStatus.atk / 100f );
		l_ret_status.def += (int)( l_base_data.def * BaseStatus.def / 100f );
		l_ret_status.mat += (int)( l_base_data.mat * BaseStatus.mat / 100f );
		l_ret_status.mdf += (int)( l_base_data.mdf * BaseStatus.mdf / 100f );
		l_ret_status.spd += (int)( l_base_data.spd * BaseStatus.spd / 100f );

		return l_ret_status;
	}

	public static void CalcEquipStatus( bool _is_out_data = false )
	{
        // Rebuilds both derived statuses from scratch on each call, starting from a copy of the
        // base status plus skill offsets, including HP and MP.
        instance.equip_status = new Status_Player( BaseStatus );
		Status_Base l_accrssory_status = new Status_Base();

        Status_Base l_skill_status = SkillManager.Instance.Skill_Status_Offset;
        instance.equip_status.hp    += l_skill_status.hp;
        instance.equip_status.mp    += l_skill_status.mp;
        instance.equip_status.atk   += l_skill_status.atk;
        instance.equip_status.def   += l_skill_status.def;
        instance.equip_status.mat   += l_skill_status.mat;
        instance.equip_status.mdf   += l_skill_status.mdf;
        instance.equip_status.spd   += l_skill_status.spd;

        // disp_status is copied before any item is added, so it holds base plus skill values when
        // the final adjustment runs.
        instance.disp_status = new Status_Player( instance.equip_status );

		foreach( string _guid in instance.array_equip )
		{
			if( _guid.Length <= 0 ){ continue; }

			Item._Data l_item_data = ItemManager.GetItemData( _guid );

			bool l_is_check = false;
			// In the mode used by GetStatusDataString, only the slot 1 weapon counts. Otherwise
			// only the weapon in the selected slot counts, and every non-weapon item counts in
			// both modes.
			if( _is_out_data )
			{
				if( IsWeaponType( l_item_data.equip_type ) )
				{
					if( l_item_data.equip_type == EquipType.Weapon_Slot_1 ){ l_is_check = true; }
				}
				else
				{
					l_is_check = true;
				}
			}
			else
			{
				if
				( 
					(l_item_data.equip_type == EquipType.Weapon_Slot_1 || l_item_data.equip_type == EquipType.Weapon_Slot_2 || l_item_data.equip_type == EquipType.Weapon_Slot_3) 
					&&
					l_item_data.equip_type == (EquipType)Window_WeaponSet.SelectWeaponIdx
					||
					(l_item_data.equip_type != EquipType.Weapon_Slot_1 && l_item_data.equip_type != EquipType.Weapon_Slot_2 && l_item_data.equip_type != EquipType.Weapon_Slot_3)
				)
				{
					l_is_check = true;
				}
			}

			// Enchant stats are collected from every equipped item, including weapons that were
			// not counted above.
			if( l_item_data.enchant_id != -1 )
			{
				//アクセサリーは加算方式
				ExcelData_Item.ItemData l_accessory_acc_data = DatabaseManager.Item.GetItemDataAtId( l_item_data.enchant_id );

				l_accrssory_status.atk += l_accessory_acc_data.atk;
				l_accrssory_status.def += l_accessory_acc_data.def;
				l_accrssory_status.mat += l_accessory_acc_data.mat;
				l_accrssory_status.mdf += l_accessory_acc_data.mdf;
				l_accrssory_status.spd += l_accessory_acc_data.spd;
			}

			if( l_is_check )
			{
				instance.equip_status.atk	+= l_item_data.GetLevelCalcValue( Item.CalcState.ATK );
				instance.equip_status.def	+= l_item_data.GetLevelCalcValue( Item.CalcState.DEF );
				instance.equip_status.mat	+= l_item_data.GetLevelCalcValue( Item.CalcState.MAT );
				instance.equip_status.mdf	+= l_item_data.GetLevelCalcValue( Item.CalcState.MDF );
				instance.equip_status.spd	+= l_item_data.GetLevelCalcValue( Item.CalcState.SPD );
			}
		}

		instance.equip_status.atk 	+= l_accrssory_status.atk;
		instance.equip_status.def	+= l_accrssory_status.def;
		instance.equip_status.mat	+= l_accrssory_status.mat;
		instance.equip_status.mdf	+= l_accrssory_status.mdf;
		instance.equip_status.spd	+= l_accrssory_status.spd;


        // Display stats move ten times the equipment difference from base and are clamped to 0
        // through 9999. Base atk 200 and equipped atk 230 give a display value of 500.
        instance.disp_status.atk = SystemCalc.CheckValueLimit( instance.disp_status.atk + ( instance.equip_status.atk - instance.disp_status.atk ) * 10, PARAM_CONTER_STOP, PARAM_MIN );
        instance.disp_status.def = SystemCalc.CheckValueLimit( instance.disp_status.def + ( instance.equip_status.def - instance.disp_status.def ) * 10, PARAM_CONTER_STOP, PARAM_MIN );
        instance.disp_status.mat = SystemCalc.CheckValueLimit( instance.disp_status.mat + ( instance.equip_status.mat - instance.disp_status.mat ) * 10, PARAM_CONTER_STOP, PARAM_MIN );
        instance.disp_status.mdf = SystemCalc.CheckValueLimit( instance.disp_status.mdf + ( instance.equip_status.mdf - instance.disp_status.mdf ) * 10, PARAM_CONTER_STOP, PARAM_MIN );
        instance.disp_status.spd = SystemCalc.CheckValueLimit( instance.disp_status.spd + ( instance.equip_status.spd - instance.disp_status.spd ) * 10, PARAM_CONTER_STOP, PARAM_MIN );
	}

	/// <summary>
	/// Empty.
	/// </summary>
	public void SetSuspensionParam()
	{
	}

	/// <summary>
	/// Seals every weapon slot except the selected one and recolors each slot's button from its
	/// seal flag.
	/// </summary>
	public void WeponSeal()
	{
		for( int i = 0; i < is_wepon_seal.Length; i++ )
		{
			is_wepon_seal[ i ] = ( i != Window_WeaponSet.SelectWeaponIdx );  
			Window_WeaponSet.Instance.SetButtonCol( is_wepon_seal[ i ], i );
		}
		Window_WeaponSet.Instance.RefreshWeaponSlot();
	}

	/// <summary>
	/// Seals each slot whose weapon's database type differs from the given type.
	/// </summary>
	public void WeponSeal( ExcelData_Item.Type type )
	{
		for( int i = 0; i < is_wepon_seal.Length; i++ )
		{
			Item._Data l_data = ItemManager.GetItemData( ArrayEquip[ i ] );
			is_wepon_seal[ i ] = !( DatabaseManager.Item.GetItemDataAtId( l_data.item_id ).type == type );
			Window_WeaponSet.Instance.SetButtonCol( is_wepon_seal[ i ], i );
		}
		Window_WeaponSet.Instance.RefreshWeaponSlot();
	}

	/// <summary>
	/// Seals each slot whose weapon's element differs from the given element.
	/// </summary>
	public void WeponSeal( ExcelData_Item.Element element )
	{
		for( int i = 0; i < is_wepon_seal.Length; i++ )
		{
			Item._Data l_data = ItemManager.GetItemData( ArrayEquip[ i ] );
			is_wepon_seal[ i ] = !( DatabaseManager.Item.GetItemDataAtId( l_data.item_id ).element == element );
			Window_WeaponSet.Instance.SetButtonCol( is_wepon_seal[ i ], i );
		}
		Window_WeaponSet.Instance.RefreshWeaponSlot();
	}
	/// <summary>
	/// Seals each slot whose weapon rarity value is greater than the given rarity.
	/// </summary>
	public void WeponSeal( ExcelData_Item.Rarity rarity )
	{
		for( int i = 0; i < is_wepon_seal.Length; i++ )
		{
			Item._Data l_data = ItemManager.GetItemData( ArrayEquip[ i ] );
			is_wepon_seal[ i ] = ( (int)DatabaseManager.Item.GetItemDataAtId( l_data.item_id ).rarity > (int)rarity );
			Window_WeaponSet.Instance.SetButtonCol( !is_wepon_seal[ i ], i );
		}
		Window_WeaponSet.Instance.RefreshWeaponSlot();
	}

	public bool IsWeponSeal( int _index )
	{
		return is_wepon_seal[ _index ];
	}


	/// <summary>
	/// True if any single slot is sealed.
	/// </summary>
	public bool IsWeponSeal()
	{
		for( int i = 0; i < is_wepon_seal.Length; i++ )
		{
			if( is_wepon_seal[ i ] ){ return true; }
		}

		return false;
	}

	/// <summary>
	/// Clears every seal and restores the buttons through the single-argument SetButtonCol
	/// overload.
	/// </summary>
	public void CancellationWeponSeal()
	{
		for( int i = 0; i < is_wepon_seal.Length; i++ )
		{
			is_wepon_seal[ i ] = false;
		}

		Window_WeaponSet.Instance.SetButtonCol( true );
	}


	/// <summary>
	/// Allocates the arrays before loading, so slots with no saved item stay as empty strings and
	/// gauges start at 0.
	/// </summary>
	public override void DoInit()
	{
		//装備データにボタン割り当て
		array_equip = new string[ (int)EquipType._Max ];
		for( int i = 0; i < array_equip.Length; i++ )
		{
			array_equip[ i ] = string.Empty;
		}

		array_weapon_sp = new float [ WEAPON_SLOT_NUM ];
		for( int i = 0; i < array_weapon_sp.Length; i++ )
		{
			array_weapon_sp[ i ] = 0;
		}


		//リスト化されているデータを登録
		if( SaveDataManager.IsPlayerData )
		{
			status			= FileConv.ToObject<Status_Player>( SaveDataManager.PlayerDataString );
			name_player		= SaveDataManager.UserName;
			team_code		= SaveDataManager.TeamCode;

			//装備データ登録
			List<Item._Data> l_item_data = ItemManager.GetAllItemData();
			foreach( Item._Data _data in l_item_data )
			{
				if( _data.IsEquip )
				{
					// Each equipped item is placed at the index of its own equip_type. If two
					// items share a type, the one later in the list wins.
					array_equip[ (int)( _data.equip_type ) ] = _data.guid;
				}
			}
		}
		else
		{
			// Without saved player data, the player starts from a new default Status_Player.
			status				= new Status_Player();
		}

		//フレンド
		FriendDataDelete();

		//パラメーター再計算
		status.CalcUpdate();

		// HP and MP start from the base status, because equip_status is not built here.
		hp_current			= status.hp;
		mp_current 			= status.mp;
	}

}
