/*
 * Works out which skills the player's and the friend's equipped items grant, and turns them into
 * battle, walking and drop modifiers. Each query rebuilds its list from current equipment with
 * CheckSkillDataList or CheckSkillDataListFriend, then scans it. A skill's kind is its id divided
 * by 100, via GetSkilltype, and each query matches on that kind before switching on the exact id.
 * Some queries return a multiplier or bonus, while others directly call PlayerManager,
 * EnemyManager or the skill log. The enemy's random roll is read from EnemyManager.Ran_Percent and
 * refreshed with SetRandomVal after it is used.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using CommonLib;

public class SkillManager :CommonLib.Singleton<SkillManager>
{
	#region	SkillData
	/// <summary>
	/// Pairs a skill row with the equipped item that granted it, so log and debug output can name
	/// the item and equip type.
	/// </summary>
	public class SkillData{
		public ExcelData_Skill.SkillData	skillData;
		public Item._Data equipItemData;
	}
	/// <summary>
	/// Rebuilt from scratch by CheckSkillDataList on almost every query, so it only reflects
	/// equipment as of the most recent call; the friend lists below follow the same pattern.
	/// </summary>
	List<SkillData> skillDataList = new List<SkillData>();
	/// <summary>
	/// Same entries as skillDataList with repeated skills dropped, filled only by
	/// CheckNoDuplicationSkillDataList for the skill display.
	/// </summary>
	List<SkillData> skillDataNoDuplicationList = new List<SkillData>();

	List<SkillData> skillDataListFriend = new List<SkillData>();
	List<SkillData> skillDataFriendNoDuplicationList = new List<SkillData>();
	#endregion


	/// <summary>
	/// Stat bonuses and penalties from growth skills, recomputed by CalcSkillStatus.
	/// </summary>
	private Status_Base skill_status_offset;
	/// <summary>
	/// Each read reruns CalcSkillStatus, which also rebuilds skillDataList, so the value always
	/// matches current equipment but costs a full rescan.
	/// </summary>
	public Status_Base Skill_Status_Offset { get	{ CalcSkillStatus ();return skill_status_offset; }}
	/// <summary>
	/// Debuff offsets for a single debuff skill; ClearSkillOffsetStatus replaces it before each
	/// AddEnemyDebuffSkill run.
	/// </summary>
	private Status_Base enemy_skill_status_offset;

	//============================================================================================================================
	//スキル取得
	//============================================================================================================================
	public void CheckSkillDataList()
	{
		// A new list is built instead of clearing the old one.
		skillDataList = new List<SkillData>();

		foreach (string itemHash in PlayerManager.ArrayEquip)
		{
			// Empty hashes mark unused equipment slots and are skipped.
			if (itemHash.Length == 0)
			{
				continue;
			}
			Item._Data itemData = null;
			itemData = ItemManager.GetItemData(itemHash);

			// The current weapon is looked up for each item so Weapon-range skills can be checked
			// against its equip type.
			Item._Data weapon_dic = ItemManager.GetItemData(PlayerManager.CurrentWeaponGuid);
			ExcelData_Item.ItemData weapon_data = DatabaseManager.Item.GetItemDataAtId(weapon_dic.item_id);

			int skillCount = 0;
			foreach (int skillId in itemData.ItemData.array_skill_id)
			{
				// Once one skill has been taken, the rest are skipped while the item's level is
				// below half its cap. skillCount stays at 1 in that case, so every later skill is
				// skipped too. With a cap of 40, level 19 keeps only the first skill and level 20
				// keeps all of them.
				if (skillCount == 1 && itemData.level < itemData.GetLevelCap() / 2) { continue; }
				skillCount++;
				SkillData newData = new SkillData();
				newData.equipItemData = itemData;
				newData.skillData = DatabaseManager.Skill.GetDataAtId(skillId);

				//スキル効果が存在しないのならcontinue
				if (newData.skillData.id == 0) { continue; }

				// All-range skills always apply. A Weapon-range skill needs this item's equip type
				// to match the current weapon. Any other range, Weapon included, must also equal
				// the item's category cast to SkillUseRange.
				if(newData.skillData.range != ExcelData_Skill.SkillUseRange.All){
					//武器アイテムなのに武器属性じゃなかったらcontinue
					if(newData.skillData.range == ExcelData_Skill.SkillUseRange.Weapon && (weapon_dic.equip_type != newData.equipItemData.equip_type)){continue;}
					//防具アイテムなのに防具属性じゃなかったらcontinue
					if(newData.skillData.range != (ExcelData_Skill.SkillUseRange)itemData.ItemData.category){continue;}

				}

				skillDataList.Add(newData);
			}

            // An enchant id of -1 means no enchant. Otherwise only the enchant item's first skill
            // is added, and it is checked against the same range rules without the id-0 check.
            if (itemData.enchant_id != -1)
            {
                ExcelData_Item.ItemData enchant_item = DatabaseManager.Item.GetItemDataAtId(itemData.enchant_id);
                int ench_skillId = enchant_item.array_skill_id[0];

                SkillData enchData = new SkillData();
                enchData.equipItemData = itemData;
                enchData.skillData = DatabaseManager.Skill.GetDataAtId(ench_skillId);


                if (enchData.skillData.range != ExcelData_Skill.SkillUseRange.All)
                {
                    //武器アイテムなのに武器属性じゃなかったらcontinue
                    if (enchData.skillData.range == ExcelData_Skill.SkillUseRange.Weapon && (weapon_dic.equip_type != enchData.equipItemData.equip_type)) { continue; }
                    //防具アイテムなのに防具属性じゃなかったらcontinue
                    if (enchData.skillData.range != (ExcelData_Skill.SkillUseRange)itemData.ItemData.category) {
                        Debug.Log("名前" + enchData.skillData.name + "範囲" + enchData.skillData.range + "  装備" + itemData.ItemData.category);
                        continue; }

                }

                skillDataList.Add(enchData);
            }
        }

		// Sorted ascending by skill id, so scans below see lower tiers before higher ones.
		skillDataList.Sort(SkillIdCompare);
	}

	/// <summary>
	/// skillDataListから、スキルが被っているものを除いてリストを作る。
	/// </summary>
	void CheckNoDuplicationSkillDataList()
	{
		// Rebuilds skillDataList first, so the de-duplicated list is always built from current
		// equipment.
		CheckSkillDataList();
		skillDataNoDuplicationList.Clear();

		//リストの中に入っているスキルが被っているのか判定する。
		foreach(var skillData in skillDataList){
			bool checkIsDuplication = false;
			for(int i = 0; i < skillDataNoDuplicationList.Count; i++){
				// Two entries count as the same skill when their skillData compare equal with ==.
				if(skillDataNoDuplicationList[i].skillData == skillData.skillData){
					checkIsDuplication = true;
					break;
				}
			}

			//被っていないのなら追加
			if(!checkIsDuplication){
				skillDataNoDuplicationList.Add(skillData);
			}
		}

		// The source list is already sorted, so this keeps the ascending id order.
		skillDataNoDuplicationList.Sort(SkillIdCompare);
	}

	/// <summary>
	/// Mirrors CheckSkillDataList for the friend's three weapon slots, skipping the id-0 check. The
	/// weapon that Weapon-range skills must match is the friend weapon the main game UI reports as
	/// current.
	/// </summary>
	void CheckSkillDataListFriend()
	{
		skillDataListFriend = new List<SkillData>();

        // With no friend, the list stays empty, so every friend query then finds no skills.
        if (PlayerManager.FriendData == null) { return; }

        int idx = Singleton<UiMainGame>.instance.GetFriendCurrentWeaponIdx();
        var weapon_dic = PlayerManager.FriendData.GetFriendItemData(idx);

		for(int i = 0;i < 3;i++)
		{
			string itemHash = PlayerManager.FriendData.ArrayWeaponData[i];

			Item._Data itemData = PlayerManager.FriendData.GetFriendItemData(i);

			int skillCount = 0;
			foreach (int skillId in itemData.ItemData.array_skill_id)
			{
				// Same level gate as the player's list: below half the level cap, only the first
				// skill of the item counts.
				if( skillCount == 1 && itemData.level < itemData.GetLevelCap() / 2 ){ continue; }
				skillCount++;
				SkillData newData = new SkillData();
				newData.equipItemData = itemData;
				newData.skillData = DatabaseManager.Skill.GetDataAtId(skillId);

				if( newData.skillData.range != ExcelData_Skill.SkillUseRange.All){
					//武器アイテムなのに武器属性じゃなかったらcontinue
					if(newData.skillData.range == ExcelData_Skill.SkillUseRange.Weapon && weapon_dic.equip_type != newData.equipItemData.equip_type){continue;}
					//防具アイテムなのに防具属性じゃなかったらcontinue
					if(newData.skillData.range != (ExcelData_Skill.SkillUseRange)itemData.ItemData.category){continue;}
				}

				skillDataListFriend.Add(newData);
			}

			if(itemData.enchant_id != -1){
				ExcelData_Item.ItemData enchant_item = DatabaseManager.Item.GetItemDataAtId(itemData.enchant_id);
				int ench_skillId = enchant_item.array_skill_id[0];

				SkillData enchData = new SkillData();
				enchData.equipItemData = itemData;
				enchData.skillData = DatabaseManager.Skill.GetDataAtId(ench_skillId);

				if(enchData.skillData.range != ExcelData_Skill.SkillUseRange.All){
					//武器アイテムなのに武器属性じゃなかったらcontinue
					if(enchData.skillData.range == ExcelData_Skill.SkillUseRange.Weapon && weapon_dic.equip_type != enchData.equipItemData.equip_type){continue;}
					//防具アイテムなのに防具属性じゃなかったらcontinue
					if(enchData.skillData.range != (ExcelData_Skill.SkillUseRange)itemData.ItemData.category){continue;}
				}

				skillDataListFriend.Add(enchData);
			}
		}

		skillDataListFriend.Sort(SkillIdCompare);
	}
	void CheckNoDuplicationSkillDataListFriend()
	{
		// Rebuilds the friend list before de-duplicating, in the same way as
		// CheckNoDuplicationSkillDataList.
		CheckSkillDataListFriend();
		skillDataFriendNoDuplicationList.Clear();

		//リストの中に入っているスキルが被っているのか判定する。
		foreach(var skillData in skillDataListFriend){
			bool checkIsDuplication = false;
			for(int i = 0; i < skillDataFriendNoDuplicationList.Count; i++){
				if(skillDataFriendNoDuplicationList[i].skillData == skillData.skillData){
					checkIsDuplication = true;
					break;
				}
			}

			//被っていないのなら追加
			if(!checkIsDuplication){
				skillDataFriendNoDuplicationList.Add(skillData);
			}
		}

		skillDataFriendNoDuplicationList.Sort(SkillIdCompare);
	}


	/// <summary>
	/// Orders entries by ascending skill id; the result is negative, zero or positive as List.Sort
	/// expects.
	/// </summary>
	private int SkillIdCompare(SkillData a, SkillData b)
	{
		return a.skillData.id - b.skillData.id;
	}

	/// <summary>
	/// Logs every skill whose display timing matches, one after another. By default each skill
	/// appears once; pass isDuplication true to show repeats from several items.
	/// </summary>
	public void SkillDisplay(ExcelData_Skill.LogDisplayTiming _timing,bool isDuplication = false)
	{
		float SkillDelayTime = 0.25f; 
		CheckNoDuplicationSkillDataList();

		int displayCnt = 0;
		// The de-duplicated list is rebuilt just above, and the full list is rebuilt inside it, so
		// both are current here.
		foreach(SkillData data in (isDuplication)? skillDataList : skillDataNoDuplicationList)
		{
			if(_timing != data.skillData.timing){ continue; }

			// A per-iteration copy is taken so each delayed callback logs its own entry.
			SkillData _data = data;

			// Matching skills are staggered 0.25 s apart: the first at 0 s, the second at 0.25 s,
			// the third at 0.5 s. Skipped timings do not add to the delay.
			TaskManager.WaitAfterExec(SkillDelayTime * displayCnt,()=>{
				AddSkillLog(_data);
			});

			displayCnt++;
		}
	}
	/// <summary>
	/// Friend counterpart of SkillDisplay; entries are logged with the friend flag set.
	/// </summary>
	public void SkillDisplayFriend(ExcelData_Skill.LogDisplayTiming _timing,bool isDuplication = false)
	{
		float SkillDelayTime = 0.25f; 
		CheckNoDuplicationSkillDataListFriend();

		int displayCnt = 0;
		foreach(SkillData data in (isDuplication)? skillDataListFriend : skillDataFriendNoDuplicationList)
		{
			if(_timing != data.skillData.timing){ continue; }

			SkillData _data = data;

			TaskManager.WaitAfterExec(SkillDelayTime * displayCnt,()=>{
				AddSkillLog(_data,true);
			});

			displayCnt++;
		}
	}

	//===	for_DEBUG	================================================
	public void DebugAllSkill()
	{
		CheckSkillDataList();
		string add_str = "【自分のスキル】";
		foreach(SkillData data in skillDataList)
		{
			add_str += "【装備タイプ】" + data.equipItemData.equip_type + " : ";
			add_str += data.skillData.text;
			add_str += "\n";
		}
		Debug.Log(add_str);

		CheckSkillDataListFriend();
		add_str = "【フレンドスキル】";
		add_str += "\n";
		foreach(SkillData data in skillDataListFriend)
		{
			add_str += "【装備タイプ】" + data.equipItemData.equip_type + " : ";
			add_str += data.skillData.text;
			add_str += "\n";
		}
		Debug.Log(add_str);
	}
	//===	for_DEBUG	================================================
	void AddSkillLog(SkillData _skill,bool _isFriendSkill = false){
		Window_SkillLog.Add(_skill.skillData.name,_isFriendSkill);
	}


	//歩数ごとに発生するスキル群
	public void SkillWalk()
	{
		float RECOVERY_PER = 0.01f;
		CheckSkillDataList();
		foreach(SkillData data in skillDataList)
		{
			//歩数ごとに発動するスキルだったら
			if(GetSkilltype(data.skillData.id) != SkillType.WalkAction){ continue; }

			ExcelData_Skill.SkillData skill = data.skillData;
			Skill skillId = (Skill)skill.id;
			switch(skillId){
				case Skill.Auto_Recovery_HP:
					// CeilToInt means even a small max still recovers at least 1: HP 250 gives
					// 2.5, which rounds up to 3.
					int recovery_Hp = (int)Mathf.CeilToInt(PlayerManager.EquipStatus.hp * RECOVERY_PER);
					Singleton<PlayerManager>.instance.SetRecovery(recovery_Hp,0);
					break;
				case Skill.Auto_Recovery_MP:
					int recovery_Mp = (int)Mathf.CeilToInt(PlayerManager.EquipStatus.mp * RECOVERY_PER);
					Singleton<PlayerManager>.instance.SetRecovery(0,recovery_Mp);
					break;
			}
		}
	}

	/// <summary>
	/// スキルから敵のデバフを追加する
	/// </summary>
	/// <param name="_skillid">_skillid.</param>
	public void AddEnemyDebuffSkill(int _skillid = 0)
	{
		// Starts from zero offsets so only this skill's debuff is counted below. Offsets already
		// written to EnemyManager by earlier calls stay unless this skill touches the same stat.
		ClearSkillOffsetStatus ();

		// Tiers 1, 2 and 3 lower the enemy stat by 10%, 20% and 30% of its base, truncated. For
		// example, Debuff_Attack_2 on atk 155 gives 155 × 0.2 = 31, so the offset is -31.
		float debuff_Power_low = 0.1f;
		float debuff_Power_mid = 0.2f;
		float debuff_Power_high = 0.3f;

		// Turn count written to the enemy's debuff counter for each stat this skill changes.
		int bonus_turn = 5;

		string stat = string.Empty;
		Skill skillId = (Skill)_skillid;
		switch(skillId){
			case Skill.Debuff_Attack_1:
				stat = "攻撃力";
				enemy_skill_status_offset.atk -= (int)(EnemyManager.Data.atk * debuff_Power_low);
				break;
			case Skill.Debuff_Attack_2:
				stat = "攻撃力";
				enemy_skill_status_offset.atk -= (int)(EnemyManager.Data.atk * debuff_Power_mid);
				break;
			case Skill.Debuff_Attack_3:
				stat = "攻撃力";
				enemy_skill_status_offset.atk -= (int)(EnemyManager.Data.atk * debuff_Power_high);
				break;
			
			case Skill.Debuff_Defence_1:
				stat = "防御力";
				enemy_skill_status_offset.def -= (int)(EnemyManager.Data.def * debuff_Power_low);
				break;
			case Skill.Debuff_Defence_2:
				stat = "防御力";
				enemy_skill_status_offset.def -= (int)(EnemyManager.Data.def * debuff_Power_mid);
				break;
			case Skill.Debuff_Defence_3:
				stat = "防御力";
				enemy_skill_status_offset.def -= (int)(EnemyManager.Data.def * debuff_Power_high);
				break;
			
			case Skill.Debuff_MagicAttack_1:
				stat = "魔法攻撃力";
				enemy_skill_status_offset.mat -= (int)(EnemyManager.Data.mat * debuff_Power_low);
				break;
			case Skill.Debuff_MagicAttack_2:
				stat = "魔法攻撃力";
				enemy_skill_status_offset.mat -= (int)(EnemyManager.Data.mat * debuff_Power_mid);
				break;
			case Skill.Debuff_MagicAttack_3:
				stat = "魔法攻撃力";
				enemy_skill_status_offset.mat -= (int)(EnemyManager.Data.mat * debuff_Power_high);
				break;
			
			case Skill.Debuff_MagicDefence_1:
				stat = "魔法防御力";
				enemy_skill_status_offset.mdf -= (int)(EnemyManager.Data.mdf * debuff_Power_low);
				break;
			case Skill.Debuff_MagicDefence_2:
				stat = "魔法防御力";
				enemy_skill_status_offset.mdf -= (int)(EnemyManager.Data.mdf * debuff_Power_mid);
				break;

			case Skill.Debuff_MagicDefence_3:
				stat = "魔法防御力";
				enemy_skill_status_offset.mdf -= (int)(EnemyManager.Data.mdf * debuff_Power_high);
				break;
			
			case Skill.Debuff_Speed_1:
				stat = "敏捷";
				enemy_skill_status_offset.spd -= (int)(EnemyManager.Data.spd * debuff_Power_low);
				break;
			case Skill.Debuff_Speed_2:
				stat = "敏捷";
				enemy_skill_status_offset.spd -= (int)(EnemyManager.Data.spd * debuff_Power_mid);
				break;
			case Skill.Debuff_Speed_3:
				stat = "敏捷";
				enemy_skill_status_offset.spd -= (int)(EnemyManager.Data.spd * debuff_Power_high);
				break;
		}

		// The log line is added on every call, including ids that match no case.
		Window_Log.Add( EnemyManager.Data.name + StringTable.BATTLE_DEBUFF_DOWN_KARI.Replace("<status>",stat) );

		// Only non-zero offsets are applied. Each stat uses a fixed debuff_cnt slot: 0 atk, 1 def,
		// 2 mat, 3 mdf, 4 spd. A debuff that truncates to 0, as on a very low stat, sets neither
		// the offset nor the turn count.
		if(enemy_skill_status_offset.atk != 0)
		{
			EnemyManager.Data.offset_atk = enemy_skill_status_offset.atk;
			Singleton<EnemyManager>.instance.debuff_cnt[0] = bonus_turn;
		}
		if(enemy_skill_status_offset.def != 0)
		{
			EnemyManager.Data.offset_def = enemy_skill_status_offset.def;
			Singleton<EnemyManager>.instance.debuff_cnt[1] = bonus_turn;
		}
		if(enemy_skill_status_offset.mat != 0)
		{
			EnemyManager.Data.offset_mat = enemy_skill_status_offset.mat;
			Singleton<EnemyManager>.instance.debuff_cnt[2] = bonus_turn;
		}
		if(enemy_skill_status_offset.mdf != 0)
		{
			EnemyManager.Data.offset_mdf = enemy_skill_status_offset.mdf;
			Singleton<EnemyManager>.instance.debuff_cnt[3] = bonus_turn;
		}
		if(enemy_skill_status_offset.spd != 0)
		{
			EnemyManager.Data.offset_spd = enemy_skill_status_offset.spd;
			Singleton<EnemyManager>.instance.debuff_cnt[4] = bonus_turn;
		}
	}

	public void ClearSkillOffsetStatus()
	{
		// Must run before AddEnemyDebuffSkill uses the offsets; that method calls it first itself.
		enemy_skill_status_offset = new Status_Base ();
	}

	/// <summary>
	/// Sums growth-skill effects (kinds 10 to 17, ids 1000 to 1799) into skill_status_offset, as a
	/// percentage of the player's base status.
	/// </summary>
	public void CalcSkillStatus()
	{
		// Index 0 to 2 is the tier from the id's last digit. Gains are 5%, 10% or 20%, and losses
		// are 2.5%, 5% or 10%.
		float[] grow_value = new float[3]{ 0.05f, 0.1f, 0.2f };// 上昇量
		float[] minus_value = new float[3]{ 0.025f, 0.05f, 0.1f };// 減少量

		skill_status_offset = new Status_Base();

		CheckSkillDataList();
		foreach(SkillData data in skillDataList)
		{
			//成長スキルだったら
			if(GetSkilltype(data.skillData.id) != SkillType.GrowStatus_1 && 
				GetSkilltype(data.skillData.id) != SkillType.GrowStatus_2 &&
				GetSkilltype(data.skillData.id) != SkillType.GrowStatus_3 &&
				GetSkilltype(data.skillData.id) != SkillType.GrowStatus_4 &&
				GetSkilltype(data.skillData.id) != SkillType.GrowStatus_5 &&
				GetSkilltype(data.skillData.id) != SkillType.GrowStatus_6 &&
				GetSkilltype(data.skillData.id) != SkillType.GrowStatus_7 &&
				GetSkilltype(data.skillData.id) != SkillType.GrowStatus_8 
			){continue;}
			// The id is read digit by digit. Ones digit minus 1 is the tier index, so it must be 1
			// to 3. Tens digit minus 1 is the stat to lower. Hundreds digit minus 1 is the stat to
			// raise.
			int keta = data.skillData.id;
			int growMagnification = (keta % 10)-1;
			keta = keta / 10;
			// For id 1132: tier index 1, lowered stat is the Status_Base.Type with value 2, raised
			// stat is the one with value 0. The loss is 5% of base and the gain is 10%.
			Status_Base.Type minusType = (Status_Base.Type)((keta % 10)-1);
			keta = keta / 10;

			//減少分
			switch(minusType)
			{
				case Status_Base.Type.None: break;
				// Each loss is truncated toward zero, so a base HP of 30 with the 2.5% tier loses
				// nothing.
				case Status_Base.Type.Hp: skill_status_offset.hp -= (int)(PlayerManager.BaseStatus.hp * minus_value[growMagnification]); break;
				case Status_Base.Type.Mp: skill_status_offset.mp -= (int)(PlayerManager.BaseStatus.mp * minus_value[growMagnification]); break;
				case Status_Base.Type.Atk: skill_status_offset.atk -= (int)(PlayerManager.BaseStatus.atk * minus_value[growMagnification]);  break;
				case Status_Base.Type.Def: skill_status_offset.def -= (int)(PlayerManager.BaseStatus.def * minus_value[growMagnification]);  break;
				case Status_Base.Type.Mat: skill_status_offset.mat -= (int)(PlayerManager.BaseStatus.mat * minus_value[growMagnification]);  break;
				case Status_Base.Type.Mdf: skill_status_offset.mdf -= (int)(PlayerManager.BaseStatus.mdf * minus_value[growMagnification]);  break;
				case Status_Base.Type.Spd: skill_status_offset.spd -= (int)(PlayerManager.BaseStatus.spd * minus_value[growMagnification]);  break;
			}

			// By now keta holds the leading digits; its ones digit gives the raised stat.
			Status_Base.Type nextType = (Status_Base.Type)((keta % 10)-1);
			keta = keta / 10;

			switch(nextType)
			{
				case Status_Base.Type.Hp: skill_status_offset.hp += (int)(PlayerManager.BaseStatus.hp * grow_value[growMagnification]); break;
				case Status_Base.Type.Mp: skill_status_offset.mp += (int)(PlayerManager.BaseStatus.mp * grow_value[growMagnification]); break;					
				case Status_Base.Type.Atk: skill_status_offset.atk += (int)(PlayerManager.BaseStatus.atk * grow_value[growMagnification]); break;
				case Status_Base.Type.Def: skill_status_offset.def += (int)(PlayerManager.BaseStatus.def * grow_value[growMagnification]);  break;
				case Status_Base.Type.Mat: skill_status_offset.mat += (int)(PlayerManager.BaseStatus.mat * grow_value[growMagnification]);  break;
				case Status_Base.Type.Mdf: skill_status_offset.mdf += (int)(PlayerManager.BaseStatus.mdf * grow_value[growMagnification]); break;
				case Status_Base.Type.Spd: skill_status_offset.spd += (int)(PlayerManager.BaseStatus.spd * grow_value[growMagnification]);  break;
			}

			// keta and nextType are not used after the switch above.
			keta -= 100;
			nextType = (Status_Base.Type)(Mathf.FloorToInt(keta/10)-1);
		}
	}

	/// <summary>
	/// ステータス補正パーセンテージのアップ
	/// ％ある程度　アップするスキル
	/// </summary>
	public float ComplacentPercentUp(bool _isFriend = false)
	{
		// Returns an additive fraction: tier 1, 2 or 3 adds 1%, 3% or 5%. Pinch variants add
		// double that when current HP is at or below a quarter of equipped max.
		float addval = 0;
		float debuff_Value = 0.25f;
		float[] grow_value = new float[3]{ 0.01f, 0.03f, 0.05f };// 上昇量

		if(_isFriend){
			CheckSkillDataListFriend();
		}
		else{
			CheckSkillDataList();
		}

		// Builds from the friend list when _isFriend is set and from the player list otherwise;
		// each list is rebuilt just before.
		foreach(SkillData data in (_isFriend)? skillDataListFriend : skillDataList)
		{
			if(GetSkilltype(data.skillData.id) != SkillType.ComplacentUp){continue;}
			{
				Skill skill = (Skill)data.skillData.id;
				switch(skill){
					case Skill.ComplacentPercentUp_1:addval += grow_value[0];break;
					case Skill.ComplacentPercentUp_2:addval += grow_value[1];break;
					case Skill.ComplacentPercentUp_3:addval += grow_value[2];break;
					case Skill.ComplacentPercentUpPinch_1:
						// Example: ComplacentPercentUp_2 plus ComplacentPercentUpPinch_1 at low HP
						// gives 0.03 + 0.01 × 2 = 0.05. With higher HP, only 0.03.
						if((PlayerManager.HpCurrent / PlayerManager.EquipStatus.hp) <= debuff_Value){
							addval += grow_value[0] * 2;
						}
						break;
					case Skill.ComplacentPercentUpPinch_2:
						if((PlayerManager.HpCurrent / PlayerManager.EquipStatus.hp) <= debuff_Value){
							addval += grow_value[1] * 2;
						}
						break;
					case Skill.ComplacentPercentUpPinch_3:
						if((PlayerManager.HpCurrent / PlayerManager.EquipStatus.hp) <= debuff_Value){
							addval += grow_value[2] * 2;
						}
						break;
				}
			}
		}

		return addval;
	}


	//============================================================================================================================
	//============================================================================================================================


	/// <summary>
	/// ガードするかどうか
	/// </summary>
	/// <returns><c>true</c>, if gurd was ised, <c>false</c> otherwise.</returns>
	public bool IsGurd()
	{
		// Guard chance is the highest JustGuard tier held (1%, 3% or 5%); tiers do not add up.
		float rate = 0f;
		float[] probability = new float[3]{ 0.01f, 0.03f, 0.05f };// 上昇量

		CheckSkillDataList();
		SkillData logSkillData = null;

		foreach(SkillData data in skillDataList)
		{
			//シールド効果を持っている
			if(GetSkilltype(data.skillData.id) != SkillType.Shield){continue;}
			{
				//ログを出すためのスキル
				if(logSkillData == null || logSkillData.skillData.id < data.skillData.id){
					logSkillData = data;
				}

				Skill skill = (Skill)data.skillData.id;
				switch(skill){
					case Skill.JustGuard_1:rate = (rate < probability[0])? probability[0] : rate;break;
					case Skill.JustGuard_2:rate = (rate < probability[1])? probability[1] : rate;break;
					case Skill.JustGuard_3:rate = (rate < probability[2])? probability[2] : rate;break;

				}

			}
		}

		bool isTrue = false;
		// Compares the enemy's stored roll with the chance. The roll is refreshed after this, so
		// each call consumes one roll.
		isTrue = (Singleton<EnemyManager>.instance.Ran_Percent < rate)? true : false;

		if( isTrue && logSkillData != null){
			AddSkillLog(logSkillData);
		}
		Singleton<EnemyManager>.instance.SetRandomVal();

		return isTrue;
	}

	/// <summary>
	/// Returns the damage reflected back: the highest ShieldCounter tier held (10%, 20% or 30%)
	/// times _dmg, rounded down. For example, 57 damage at 20% gives 11.4, which becomes 11.
	/// </summary>
	public int CounterDmg(int _dmg)
	{
		float dmg_per = 0f;
		float[] probability = new float[3]{ 0.1f, 0.2f, 0.3f };// 上昇量

		CheckSkillDataList();
		foreach(SkillData data in skillDataList)
		{
			//シールド効果を持っている
			if(GetSkilltype(data.skillData.id) != SkillType.Shield){continue;}
			{
				Skill skill = (Skill)data.skillData.id;
				switch(skill){
				case Skill.ShieldCounter_1:dmg_per = (dmg_per < probability[0])? probability[0] : dmg_per;break;
				case Skill.ShieldCounter_2:dmg_per = (dmg_per < probability[1])? probability[1] : dmg_per;break;
				case Skill.ShieldCounter_3:dmg_per = (dmg_per < probability[2])? probability[2] : dmg_per;break;
				}
			}
		}

		return Mathf.FloorToInt(_dmg * dmg_per);
	}

	/// <summary>
	/// ゴールドが入手できる確率	0:失敗	 1:金貨0枚	 2:金貨10枚		3:金貨50枚	 4:金貨100枚
	/// </summary>
	public int[] GetGoldRate()
	{
		// Result slots 1 to 3 are percentages from arrayBaseper scaled by the gold bonus; slot 0
		// is the remainder. With no gold skill, the method returns all zeros.
		int[] array_goldper = new int[4]{ 0,0,0,0 };
		int[] arrayBaseper = new int[4]{ 60, 20, 15, 5 };

		CheckSkillDataList();

		foreach(SkillData data in skillDataList)
		{
			//ゴールド入手関連の効果を持っている
			if(GetSkilltype(data.skillData.id) != SkillType.AddDropPer){continue;}
			{
				Skill skill = (Skill)data.skillData.id;
				// Tiers give ×1.5, ×1.8 or ×2. Any other id in this kind keeps ×1, so the base
				// percentages are used unchanged.
				float add_bonus = 1f;
				switch(skill){
					case Skill.GetGoldRateUp_1:add_bonus = 1.5f;break;
					case Skill.GetGoldRateUp_2:add_bonus = 1.8f;break;
					case Skill.GetGoldRateUp_3:add_bonus = 2f;break;
				}

				int add_per = 0;
				//配列の最初以外を割合を増加させる。
				for(int i = 1;i < array_goldper.Length;i++)
				{
					// Example with ×1.8: 20→36, 15→27, 5→9, total 72. Slot 0 becomes 28. With
					// several gold skills, each slot keeps its largest value and slot 0 is
					// recomputed.
					int rate = Mathf.FloorToInt(arrayBaseper[i] * add_bonus);
					array_goldper[i] = Mathf.Max(array_goldper[i], rate);
					add_per += array_goldper[i];
				}
					
				// Slot 0 takes what the other slots leave of 100.
				array_goldper[0] = 100 - add_per;
					

			}
		}

		return array_goldper;
	}

	/// <summary>
	/// 取得Exp上昇
	/// </summary>
	public float UpExpRate()
	{
		// Returns 1 plus the sum of every exp skill held: +2%, +5% or +10% per skill. Two
		// GetExpRateUp_2 skills give 1.1.
		float[] rate = new float[3]{ 0.02f, 0.05f, 0.1f };// 上昇量

		CheckSkillDataList();
		float rate_val = 1f;

		foreach(SkillData data in skillDataList)
		{
			//Exp上昇スキルを持っている
			if(GetSkilltype(data.skillData.id) != SkillType.UpGetExpRate){continue;}
			{
				Skill skill = (Skill)data.skillData.id;
				switch(skill){
					case Skill.GetExpRateUp_1:rate_val +=rate[0];break;
					case Skill.GetExpRateUp_2:rate_val +=rate[1];break;
					case Skill.GetExpRateUp_3:rate_val +=rate[2];break;

				}
			}
		}

		return rate_val;
	}

	/// <summary>
	/// ステータス変動系のスキルを処理する
	/// </summary>
	public void SetSkillStatus()
	{
		// Escape percent is reset to 0 before the scan, and nothing in this method sets it again.
		Singleton<PlayerManager>.instance.SetEscapePercent(0f);

		CheckSkillDataList();
		foreach(SkillData data in skillDataList)
		{
			//ステータス変動スキルを持っている
			if(GetSkilltype(data.skillData.id) != SkillType.StatusSkill){continue;}

			Skill skill = (Skill)data.skillData.id;
			// Each tolerance skill registers resistance to one ailment with PlayerManager; repeats
			// just register it again.
			switch(skill){
				case Skill.Tolerance_StatusAilment_Blindness:	Singleton<PlayerManager>.instance.SetStatusAilmentStrength(BattleManager.StatusAilment.Blindness);	break;
				case Skill.Tolerance_StatusAilment_Confusion:	Singleton<PlayerManager>.instance.SetStatusAilmentStrength(BattleManager.StatusAilment.Confusion);	break;
				case Skill.Tolerance_StatusAilment_Paralysis:	Singleton<PlayerManager>.instance.SetStatusAilmentStrength(BattleManager.StatusAilment.Paralysis);	break;
				case Skill.Tolerance_StatusAilment_Poison:		Singleton<PlayerManager>.instance.SetStatusAilmentStrength(BattleManager.StatusAilment.Poison);		break;
				case Skill.Tolerance_StatusAilment_Sleep:		Singleton<PlayerManager>.instance.SetStatusAilmentStrength(BattleManager.StatusAilment.Sleep);		break;
			}

		}
	}
	/// <summary>
	/// デバフスキルが存在するか
	/// </summary>
	public void CheckDebuffSkill()
	{
		// Applies the player's debuff skills to the current enemy one at a time, in ascending id
		// order.
		CheckSkillDataList();
		foreach(SkillData data in skillDataList)
		{
			int skillId = data.skillData.id;
			//デバフスキルを持っている
			if(GetSkilltype(skillId) != SkillType.Debuff){continue;}
			{
				Debug.Log("デバフスキル　" + data.equipItemData.ItemData.name);
				AddEnemyDebuffSkill(skillId);
			}
		}
	}

	//スキルIDからスキルタイプを出力する
	public SkillType GetSkilltype(int _skill_id = 0)
	{
		// Skill kind is the id divided by 100, rounded down: 2402 gives kind 24 and 1132 gives
		// kind 11. Enum values of SkillType follow this mapping.
		int keta = Mathf.FloorToInt(_skill_id/100f);
		return (SkillType)keta;
	}

	/// <summary>
	/// 状態異常付加スキルが存在するか
	/// </summary>
	public BattleManager.StatusAilment GetAddAilment(bool _isFriend = false)
	{
		// Returns None when no ailment skill is held. Otherwise it uses the first one in ascending
		// id order and ignores the rest.
		BattleManager.StatusAilment ailment = BattleManager.StatusAilment.None;
		if(_isFriend){
			CheckSkillDataListFriend();
		}
		else{
			CheckSkillDataList();
		}

		foreach(SkillData data in (_isFriend)? skillDataListFriend : skillDataList)
		{
			int skillId = data.skillData.id;
			//状態付加スキルを持っている
			if(GetSkilltype(skillId) != SkillType.AddStatusAilment){continue;}
			{
                skillId = data.skillData.id % 100;
				// The last two digits n give the flag value 2^(n-1): id 104 gives 8 and id 107
				// gives 64.
				ailment = (BattleManager.StatusAilment)Mathf.Pow(2,skillId - 1);//	２のn-1乗
				break;
			}
		}
		return ailment;
	}

	/// <summary>
	/// Item-based ailments land when _val is below 0.8 against normal enemies and below 0.1 against
	/// bosses.
	/// </summary>
	public bool IsItemAddAilment(float _val)
	{
		Debug.Log("IsItemAddAilment  " + _val);
		float hitRate = 0.8f;
		if(EnemyManager.Data.isBoss){hitRate = 0.1f;}
		return (_val < hitRate)? true : false;
	}
	/// <summary>
	/// Skill-based ailments land when _val is below 0.1, or below 0.02 against a boss (0.1 / 5).
	/// </summary>
	public bool IsAddAilment(float _val)
	{
		Debug.Log("IsAddAilment  " + _val);
		float hitRate = 0.1f;
		if(EnemyManager.Data.isBoss){hitRate /= 5f;}
		return (_val < hitRate)? true : false;
	}

	/// <summary>
	/// 標的の速度の倍率
	/// </summary>
	public float GetTargetCursorSpeed()
	{
		// Each CursorSpeedsDown skill lowers the returned value by 50, so two of them give -100;
		// it starts at 0, not 1.
		float rate = 0f;
		CheckSkillDataList();
		foreach(SkillData data in skillDataList)
		{
			//ターゲットカーソルのスキルを持っている
			if(GetSkilltype(data.skillData.id) != SkillType.TargetCursor){continue;}
			{
				Skill skill = (Skill)data.skillData.id;
				switch(skill){
					case Skill.CursorSpeedsDown:rate -= 50; break;
				}
			}
		}

		return rate;
	}

	/// <summary>
	/// 標的の大きさのスキル
	/// </summary>
	public float GetTargetCursorSize()
	{
		// Each CursorSizeUp skill adds 0.2 to the returned size change, starting from 0.
		float rate = 0f;
		CheckSkillDataList();
		foreach(SkillData data in skillDataList)
		{
			//ターゲットカーソルのスキルを持っている
			if(GetSkilltype(data.skillData.id) != SkillType.TargetCursor){continue;}
			{
				Skill skill = (Skill)data.skillData.id;
				switch(skill){
					case Skill.CursorSizeUp:rate += 0.2f; break;
				}
			}
		}

		return rate;
	}


	/// <summary>
	/// The enemy, item and gold encounter rates each pass their own up and down tiers to
	/// GetStatusRate.
	/// </summary>
	public float GetEnemyEncountRate()
	{
		return GetStatusRate(
			new Skill[3]{	Skill.EncountUpEnemy_1		,Skill.EncountUpEnemy_2		,Skill.EncountUpEnemy_3		},
			new Skill[3]{	Skill.EncountDownEnemy_1	,Skill.EncountDownEnemy_2	,Skill.EncountDownEnemy_3	}
		);
	}
	public float GetItemEncountRate()
	{
		return GetStatusRate(
			new Skill[3]{	Skill.EncountUpItem_1	,Skill.EncountUpItem_2	,Skill.EncountUpItem_3		},
			new Skill[3]{	Skill.EncountDownItem_1	,Skill.EncountDownItem_2	,Skill.EncountDownItem_3	}
		);
	}
	public float GetGoldEncountRate()
	{
		return GetStatusRate(
			new Skill[3]{	Skill.EncountUpGold_1	,Skill.EncountUpGold_2	,Skill.EncountUpGold_3		},
			new Skill[3]{	Skill.EncountDownGold_1	,Skill.EncountDownGold_2	,Skill.EncountDownGold_3	}
		);
	}
	/// <summary>
	/// 対象の型を判定して、エンカウント上昇率を計算する。
	/// </summary>
	private float GetStatusRate(Skill[] _upSkillArray,Skill[] _downSkillArray)
	{
		// Result is 1 plus the strongest up tier held plus the strongest down tier held. Tiers are
		// 0.1, 0.3 and 0.5. Up_3 with Down_1 gives 1 + 0.5 − 0.1 = 1.4, and several skills of one
		// direction do not add up.
		float rate = 1;
		float[] rateArray = new float[3]{ 0.1f, 0.3f, 0.5f };
		CheckSkillDataList();

		//もっとも高い上昇スキルを見つける
		float max = 0;

		//もっとも低い減少スキルを見つける
		float min = 0;

		foreach(SkillData data in skillDataList)
		{
			//エンカウントのスキルを持っている
			if(GetSkilltype(data.skillData.id) != SkillType.EnCount){continue;}
			{
				Skill skill = (Skill)data.skillData.id;

				//上昇スキルか判定。上昇スキルの値がmaxを超えていたらmaxを変更する
				for(int i =0;i < _upSkillArray.Length;i++){
					// Array position decides the tier, so the i-th skill passed in maps to
					// rateArray[i].
					if(skill.Equals(_upSkillArray[i])){max = (max >= rateArray[i])? max : rateArray[i];break;}
				}

				//減少スキルか判定。減少ルスキルの値がminを下回っていたらminを変更する
				for(int i =0;i < _downSkillArray.Length;i++){
					if(skill.Equals(_downSkillArray[i])){min = (min <= -rateArray[i])? min : -rateArray[i];break;}
				}
			}
		}

		return rate + max + min;
		//エンカウント率  ＝　１　＋　上昇率　＋　減少率
	}

	//============================================================================================================================
	//============================================================================================================================

	/// <summary>
	/// 自分のステータスを与えたダメージ量だけ回復させる
	/// </summary>
	public void AbsorptionSkill(int _dmg = 0)
	{
		CheckSkillDataList();

		// The base for recovery is 5% of the damage, truncated, so 90 damage gives 4.
		float default_absorptionRate = 0.05f;//5パーセント回復

		float HP_And_MP_Rate = 1.0f;
		float MP_Rate = 0.5f;

		// HP skills recover the full base and MP skills recover half, truncated. 802 does both, so
		// 90 damage gives 4 HP and 2 MP.
		int recovery_amount = (int)(_dmg * default_absorptionRate);

		foreach(SkillData data in skillDataList)
		{
			int skillId = data.skillData.id;

			//ダメージ吸収スキルだったら
			if(GetSkilltype(skillId) != SkillType.Absorption){continue;}
			{
				//ダメージ吸収スキルID
				// HP吸収		==	800
				// MP吸収		==	801
				// HPMP吸収		==	802
				if(skillId == 800){
					Singleton<PlayerManager>.instance.SetRecovery((int)(recovery_amount*HP_And_MP_Rate) ,0);
				}
				else if(skillId == 801){
					Singleton<PlayerManager>.instance.SetRecovery(0 ,(int)(recovery_amount*MP_Rate));
				}
				else if(skillId == 802){
					Singleton<PlayerManager>.instance.SetRecovery((int)(recovery_amount*HP_And_MP_Rate) ,(int)(recovery_amount*MP_Rate));
				}

				// Only the first absorption skill in id order takes effect.
				break;
			}
		}
	}

	/// <summary>
	/// MP消費量を減らす。0にする
	/// </summary>
	public int UseMpDown(int _current_mp,bool _is_none = true)
	{
		//100％の消費
		float rate = 1.0f;
		// Reduction tiers keep 80%, 50% or 20% of the cost, and the lowest multiplier held wins.
		// Zero-cost skills each roll 5%, 10% or 15% for no cost at all.
		float[] halfRate = new float[3]{ 0.8f, 0.5f, 0.2f };//20％、50％、80％の軽減
		float[] noneRate = new float[3]{ 0.05f, 0.1f, 0.15f };//5％、10％、15％の確率で消費しない

		CheckSkillDataList();
		foreach(SkillData data in skillDataList)
		{
			if(GetSkilltype(data.skillData.id) != SkillType.MpCurrent){continue;}
			{
				Skill skill = (Skill)data.skillData.id;
				switch(skill){
					case Skill.Use_Mp_Down_1:rate = (rate > halfRate[0])? halfRate[0] : rate;break;
					case Skill.Use_Mp_Down_2:rate = (rate > halfRate[1])? halfRate[1] : rate;break;
					case Skill.Use_Mp_Down_3:rate = (rate > halfRate[2])? halfRate[2] : rate;break;

					// A zero from a roll stays zero, because later Down tiers only lower the rate.
					// Passing _is_none false disables these rolls.
					case Skill.Use_MP_None_1:rate = (UnityEngine.Random.value <= noneRate[0] && _is_none)? 0 : rate;break;
					case Skill.Use_MP_None_2:rate = (UnityEngine.Random.value <= noneRate[1] && _is_none)? 0 : rate;break;
					case Skill.Use_MP_None_3:rate = (UnityEngine.Random.value <= noneRate[2] && _is_none)? 0 : rate;break;
				}
			}
		}

		// Rounded down: 25 MP at 50% costs 12.
		return Mathf.FloorToInt(_current_mp * rate);
	}
	/// <summary>
	/// 最大愛貴応攻撃回数増加スキル
	/// </summary>
	public int MaxAttackPlus(int _base_hitcount)
	{
		// Only the highest MaxHitCntPlus tier counts, adding 1, 2 or 3 to the base hit count.
		int attack_plus_max = 0;

		CheckSkillDataList();
		foreach(SkillData data in skillDataList)
		{
			if(GetSkilltype(data.skillData.id) != SkillType.MaxHitCntPlus){continue;}
			{
				Skill skill = (Skill)data.skillData.id;
				switch(skill){
					case Skill.MaxHitCntPlus_1:	attack_plus_max  = (1 <= attack_plus_max)? attack_plus_max : 1;break;
					case Skill.MaxHitCntPlus_2:	attack_plus_max  = (2 <= attack_plus_max)? attack_plus_max : 2;break;
					case Skill.MaxHitCntPlus_3:	attack_plus_max  = (3 <= attack_plus_max)? attack_plus_max : 3;break;
				}
			}
		}
			
		return _base_hitcount + attack_plus_max;
	}

	/// <summary>
	/// 攻撃回数増加スキル。攻撃タイミングに発動する。
	/// </summary>
	public int AttackCountPlus(int hit_count , bool _isFriend = false)
	{
		// Only the highest AttackCntPlus tier in the chosen list counts, adding 1, 2 or 3 hits.
		int attack_plus_cnt = 0;

		if(_isFriend){
			CheckSkillDataListFriend();
		}
		else{
			CheckSkillDataList();
		}

		foreach(SkillData data in (_isFriend)? skillDataListFriend : skillDataList)
		{
			//攻撃回数を増やすスキルだったら
			if(GetSkilltype(data.skillData.id) != SkillType.AttackCntPlus){continue;}
			{
				Skill skill = (Skill)data.skillData.id;
				switch(skill){
				case Skill.AttackCntPlus_1:attack_plus_cnt= (1 <= attack_plus_cnt)? attack_plus_cnt : 1;break;
				case Skill.AttackCntPlus_2:attack_plus_cnt= (2 <= attack_plus_cnt)? attack_plus_cnt : 2;break;
				case Skill.AttackCntPlus_3:attack_plus_cnt= (3 <= attack_plus_cnt)? attack_plus_cnt : 3;break;
				}
			}
		}

		return hit_count + attack_plus_cnt;
	}
	/// <summary>
	/// ダメージを無効にする。
	/// </summary>
	public int NullityDamageGuard(int _dmg)
	{
		// Damage at or below the highest NullityDamage threshold held (10, 15 or 20) becomes 0.
		// With a threshold of 15, a hit of 15 is cancelled and 16 passes unchanged.
		int[] arrayDmg = new int[3]{10,15,20};

		//ログを出すためのスキル
		SkillData logSkillData = null;
		int _maxNullityDmg = 0;

		CheckSkillDataList();
		foreach(SkillData data in skillDataList)
		{
			if(GetSkilltype(data.skillData.id) != SkillType.NullityDamage){continue;}
			{
				//ログを出すためのスキル
				if(logSkillData == null || logSkillData.skillData.id < data.skillData.id){
					logSkillData = data;
				}

				Skill skill = (Skill)data.skillData.id;
				switch(skill){
					case Skill.NullityDamage_1:_maxNullityDmg = (_maxNullityDmg >= arrayDmg[0])? _maxNullityDmg : arrayDmg[0];break;
					case Skill.NullityDamage_2:_maxNullityDmg = (_maxNullityDmg >= arrayDmg[1])? _maxNullityDmg : arrayDmg[1];break;
					case Skill.NullityDamage_3:_maxNullityDmg = (_maxNullityDmg >= arrayDmg[2])? _maxNullityDmg : arrayDmg[2];break;
				}
			}
		}

		if(_maxNullityDmg != 0 && _dmg <= _maxNullityDmg)
		{
			_dmg = 0;
			AddSkillLog(logSkillData);
		}

		return _dmg;
	}
	/// <summary>
	/// ゲージを溜める量が増える
	/// </summary>
	public float SpecialGageUp()
	{
		// Returns 1 plus 0.1, 0.2 or 0.5 per gauge skill held; the tiers stack by addition.
		float[] arrayGage = new float[3]{0.1f,0.2f,0.5f};//10%,20%,50%

		float rate = 1f;

		CheckSkillDataList();
		foreach(SkillData data in skillDataList)
		{
			if(GetSkilltype(data.skillData.id) != SkillType.SpecialGageUp){continue;}
			{
				Skill skill = (Skill)data.skillData.id;
				switch(skill){
				case Skill.SpecialGageUp_1:rate += arrayGage[0];break;
				case Skill.SpecialGageUp_2:rate += arrayGage[1];break;
				case Skill.SpecialGageUp_3:rate += arrayGage[2];break;
				}
			}
		}

		return rate;
	}

	/// <summary>
	/// 必殺技のダメージが増える
	/// </summary>
	public float SpecialAttackDamageUp()
	{
		// Returns 1 plus each tier's rate, so SpecialAttackUp_1 alone gives 2.5 and _1 with _2
		// gives 4.5.
		float[] arrayRate = new float[3]{1.5f,2f,2.5f};

		float rate = 1f;

		CheckSkillDataList();
		foreach(SkillData data in skillDataList)
		{
			if(GetSkilltype(data.skillData.id) != SkillType.SpecialAttackUp){continue;}
			{
				Skill skill = (Skill)data.skillData.id;
				switch(skill){
					case Skill.SpecialAttackUp_1:rate += arrayRate[0];break;
					case Skill.SpecialAttackUp_2:rate += arrayRate[1];break;
					case Skill.SpecialAttackUp_3:rate += arrayRate[2];break;
				}
			}
		}

		return rate;
	}

	//戦闘に勝利したものを回復させる
	public void CureDefeatEnemy()
	{
		// Recovery after a win: each skill adds 5%, 10% or 15% of equipped max HP or MP,
		// truncated. Totals are capped at 100 HP and 50 MP.
		float[] arrayRate = new float[3]{0.05f,0.1f,0.15f};//最大HP、最大MPの5%、10%、15%

		int cure_HP_Max = 100 , cure_MP_Max = 50;//100,50を最大回復量にする

		int _hp_add = 0,_mp_add = 0;

		CheckSkillDataList();
		foreach(SkillData data in skillDataList)
		{
			//戦闘に勝利した時に効果が発動するスキルだったら
			if(GetSkilltype(data.skillData.id) != SkillType.DefeatEnemyCure){continue;}
			{
				// Every matching skill is logged, including repeats.
				AddSkillLog (data);

				Skill skillId = (Skill)data.skillData.id;
				switch(skillId){
					case Skill.DefeatEnemyCureHP_1:_hp_add += (int)(PlayerManager.EquipStatus.hp * arrayRate[0]);break;
					case Skill.DefeatEnemyCureHP_2:_hp_add += (int)(PlayerManager.EquipStatus.hp * arrayRate[1]);break;
					case Skill.DefeatEnemyCureHP_3:_hp_add += (int)(PlayerManager.EquipStatus.hp * arrayRate[2]);break;

					case Skill.DefeatEnemyCureMP_1:_mp_add += (int)(PlayerManager.EquipStatus.mp * arrayRate[0]);break;
					case Skill.DefeatEnemyCureMP_2:_mp_add += (int)(PlayerManager.EquipStatus.mp * arrayRate[1]);break;
					case Skill.DefeatEnemyCureMP_3:_mp_add += (int)(PlayerManager.EquipStatus.mp * arrayRate[2]);break;
				}
			}
		}

		//最大値で切る
		_hp_add = Mathf.Clamp(_hp_add,0,cure_HP_Max);
		_mp_add = Mathf.Clamp(_mp_add,0,cure_MP_Max);

		// Called even when both amounts are 0.
		Singleton<PlayerManager>.instance.SetRecovery(
			_hp_add,
			_mp_add
		);
	}

	/// <summary>
	/// テンションが高いほど与えるダメージが増加
	/// </summary>
	public float AttackTensitionUp(int _attack_cnt, bool _isFriend = false)
	{
		// Without the skill, the multiplier is 1. With it, the multiplier grows linearly from 1
		// toward 2 as the count approaches 10.
		float dmgRate = 1f;//最終倍率
		int max = 10;
		float maxRate = 2f;

		if(_isFriend){
			CheckSkillDataListFriend();
		}
		else{
			CheckSkillDataList();
		}

		foreach(SkillData data in (_isFriend)? skillDataListFriend : skillDataList)
		{
			if(GetSkilltype(data.skillData.id) != SkillType.TensionAttackUp){continue;}
			{
				Skill _skillId = (Skill)data.skillData.id;
				if(_skillId == Skill.TensionAttackUp){

					// The count is held between 1 and 11. Mathf.Lerp clamps its factor to 1, so
					// counts of 10 and 11 both give 2.0, while 4 gives 1.4 and 1 gives 1.1.
					_attack_cnt = Mathf.Clamp(_attack_cnt,1,max + 1);

					//上限から割合を求める
					dmgRate = Mathf.Lerp(1f,maxRate, (float)_attack_cnt / (float)max);

					Debug.Log("テンションアップスキルの倍率  （攻撃力×" + dmgRate.ToString("F2") + ")");
					return dmgRate;
				}
			}
		}

		Debug.Log("テンションアップスキルの倍率  （攻撃力×" + dmgRate.ToString("F2") + ")");
		return dmgRate;
	}
	/// <summary>
	/// テンションが高いほど与えるダメージが増加
	/// </summary>
	public float DamageAttackUp(int _dmg_num)
	{
		// Same shape as AttackTensitionUp but full at 5 instead of 10: 3 gives 1.6, and 5 or more
		// gives 2.0.
		float dmgRate = 1f;//最終倍率
		int max = 5;
		float maxRate = 2f;

		CheckSkillDataList();
		foreach(SkillData data in skillDataList)
		{
			if(GetSkilltype(data.skillData.id) != SkillType.DamageAttackUp){continue;}
			{
				Skill _skillId = (Skill)data.skillData.id;
				if(_skillId == Skill.DamageAttackUp){

					_dmg_num = Mathf.Clamp(_dmg_num,1,max + 1);

					//上限から割合を求める
					dmgRate = Mathf.Lerp(1f,maxRate, (float)_dmg_num / (float)max);

					return dmgRate;
				}
			}
		}

		return dmgRate;
	}

	/// <summary>
	/// MP、HPを消費して、しっかりと攻撃を当てる
	/// </summary>
	public float ConsumptionAttack()
	{
		// Returns a hit multiplier from MP and HP costs, each part starting at 0.5. Each
		// consumption skill adds its cost and its rate of 0.5, 1 or 2 to its part. When a resource
		// cannot be paid, that part falls back to 0.5.
		CheckSkillDataList();

		float mpRate = 0.5f;
		float hpRate = 0.5f;

		//消費する量
		int mpValue = 0;
		int hpValue = 0;

		SkillData mpSkill = null,hpSkill = null;

		int[] mpValueArray = new int[3]{10,30,50};
		int[] hpValueArray = new int[3]{20,50,100};
		float[] dmgRateArray = new float[3]{0.5f,1f,2f};

		foreach(SkillData data in skillDataList)
		{
			if(GetSkilltype(data.skillData.id) != SkillType.Consumption){continue;}
			{
				Skill _skillId = (Skill)data.skillData.id;
				switch(_skillId){
					// Several skills of one resource add their costs and rates together, and the
					// last one in id order is logged.
					case Skill.ConsumptionMpAttack_1:mpValue += mpValueArray[0];	mpRate += dmgRateArray[0];	mpSkill = data;break;
					case Skill.ConsumptionMpAttack_2:mpValue += mpValueArray[1];	mpRate += dmgRateArray[1];	mpSkill = data;break;
					case Skill.ConsumptionMpAttack_3:mpValue += mpValueArray[2];	mpRate += dmgRateArray[2];	mpSkill = data;break;

					case Skill.ConsumptionHpAttack_1:hpValue += hpValueArray[0];	hpRate += dmgRateArray[0];	hpSkill = data;break;
					case Skill.ConsumptionHpAttack_2:hpValue += hpValueArray[1];	hpRate += dmgRateArray[1];	hpSkill = data;break;
					case Skill.ConsumptionHpAttack_3:hpValue += hpValueArray[2];	hpRate += dmgRateArray[2];	hpSkill = data;break;
				}
			}

		}

		//燃費配置の装備スキルを変動させる。
		//燃費配置　無は　0で返る。
		mpValue = UseMpDown(mpValue,true);

		//パーセンテージ　ではなく、値を出す必要がある
		//回復不足を計算
		if(PlayerManager.MpCurrent - mpValue >= 0){
			// With no consumption skill, this still runs with a cost of 0, and the method returns
			// 1.0.
			Singleton<PlayerManager>.instance.SetMpExpend(mpValue);

			if(mpSkill != null)AddSkillLog(mpSkill);
		}
		else{
			mpRate = 0.5f;
		}

		// HP is checked the same way as MP, and its cost is not reduced by any skill.
		if(PlayerManager.HpCurrent - hpValue >= 0){
			Singleton<PlayerManager>.instance.SetHpExtend(hpValue);

			if(hpSkill != null)AddSkillLog(hpSkill);
		}
		else{
			hpRate = 0.5f;
		}

		return mpRate + hpRate;
	}

	/// <summary>
	/// 属性ダメージ上昇スキル
	/// </summary>
	public float ElementDamageUpSkill(bool _isFriend = false)
	{
		// Returns the added fraction, starting at 0 and adding 0.1, 0.3 or 0.6 per element skill
		// held.
		float[] _dmg_per = new float[3]{0.1f , 0.3f , 0.6f};//10%、30%、60%
		float dmgRate = 0;

		if(_isFriend){
			CheckSkillDataListFriend();
		}
		else{
			CheckSkillDataList();
		}

		foreach(SkillData data in (_isFriend)? skillDataListFriend : skillDataList)
		{
			if(GetSkilltype(data.skillData.id) != SkillType.ElementDamageUp){continue;}
			{
				Skill _skillId = (Skill)data.skillData.id;
				switch(_skillId){
				case Skill.ElementDamageUp_1:	dmgRate += _dmg_per[0];break;
				case Skill.ElementDamageUp_2:	dmgRate += _dmg_per[1];break;
				case Skill.ElementDamageUp_3:	dmgRate += _dmg_per[2];break;
				}
			}

		}

		return dmgRate;
	}


	/// <summary>
	/// フレンドのガードでダメージが軽減される
	/// </summary>
	/// <returns>The gurd friend.</returns>
	public float GurdFriend()
	{
        if(PlayerManager.FriendData == null)
        {
            return 1f;
        }

        // The friend guard triggers when the enemy roll is at most 0.1. The lowest damage
        // multiplier held from the friend's skills (0.9, 0.7 or 0.5) then applies.
        float probability = 0.1f;
		float dmgRate = 1f;
		float[] _gurd_Probability = new float[3]{0.9f,0.7f,0.5f};

		CheckSkillDataListFriend();

		SkillData logSkillData = null;

		foreach(SkillData data in skillDataListFriend)
		{
			//フレンドガードスキルの分岐
			if(GetSkilltype(data.skillData.id) != SkillType.FriendGuard){continue;}
			{
				//ログを出すためのスキル
				if(logSkillData == null || logSkillData.skillData.id < data.skillData.id){
					logSkillData = data;
				}

				Skill _skillId = (Skill)data.skillData.id;
				switch(_skillId){
					case Skill.FriendGuard_1:	dmgRate = (dmgRate > _gurd_Probability[0])? _gurd_Probability[0]: dmgRate;break;
					case Skill.FriendGuard_2:	dmgRate = (dmgRate > _gurd_Probability[1])? _gurd_Probability[1]: dmgRate;break;
					case Skill.FriendGuard_3:	dmgRate = (dmgRate > _gurd_Probability[2])? _gurd_Probability[2]: dmgRate;break;
				}
			}
		}

		//効果がなかったら、returnして終わり
		if(dmgRate == 1f){return 1f;}
		//確率が取れなかったら、何もせずに終了
        if (Singleton<EnemyManager>.instance.Ran_Percent > probability)
        {
            return 1f;
        }


        Window_Log.Add(StringTable.BATTLE_FRIEND_GUARD.Replace("<friend>", PlayerManager.FriendData.Name));

		if(logSkillData != null){
			AddSkillLog(logSkillData,true);
		}
		Singleton<EnemyManager>.instance.SetRandomVal();

		//倍率を返す
		return dmgRate;
	}

	/// <summary>
	/// 種族限定でダメージアップが起きる
	/// </summary>
	public float BurstRaceSkill(bool _is_friend = false)
	{
		// Adds 1 to the multiplier for each race skill matching the enemy's race, so one match
		// gives 2.
		float dmg_rate = 1f;//倍率
		float burstRate = 1f; //バーストの倍率

		if(_is_friend){
			CheckSkillDataListFriend();
		}
		else{
			CheckSkillDataList();
		}

		Debug.Log("敵の種族　＝＞ " + EnemyManager.Data.race);

		foreach(SkillData data in (_is_friend)? skillDataListFriend : skillDataList)
		{
			//属性特攻スキル
			if(GetSkilltype(data.skillData.id) != SkillType.BurstRace){continue;}
			{
				//幽霊
				if(EnemyManager.Data.race == ExcelData_Enemy.Race.SPIRIT 	&& data.skillData.id == 3400 ||
					EnemyManager.Data.race == ExcelData_Enemy.Race.DEVIL	&& data.skillData.id == 3401 || 
					EnemyManager.Data.race == ExcelData_Enemy.Race.BIRD		&& data.skillData.id == 3402 || 
					EnemyManager.Data.race == ExcelData_Enemy.Race.PERSON	&& data.skillData.id == 3403 || 
					EnemyManager.Data.race == ExcelData_Enemy.Race.BEAST	&& data.skillData.id == 3404 || 
					EnemyManager.Data.race == ExcelData_Enemy.Race.MACHINE	&& data.skillData.id == 3405 || 
					EnemyManager.Data.race == ExcelData_Enemy.Race.DRAGON	&& data.skillData.id == 3406 || 
					EnemyManager.Data.race == ExcelData_Enemy.Race.FAIRY	&& data.skillData.id == 3407 || 
					EnemyManager.Data.race == ExcelData_Enemy.Race.UNDEAD	&& data.skillData.id == 3408 || 
					EnemyManager.Data.race == ExcelData_Enemy.Race.AQUA		&& data.skillData.id == 3409 || 
					EnemyManager.Data.race == ExcelData_Enemy.Race.PLANT	&& data.skillData.id == 3410 || 
					EnemyManager.Data.race == ExcelData_Enemy.Race.MAGICIAN	&& data.skillData.id == 3411 || 
					EnemyManager.Data.race == ExcelData_Enemy.Race.INSECT	&& data.skillData.id == 3412 || 
					EnemyManager.Data.race == ExcelData_Enemy.Race.ROCK	&& data.skillData.id == 3413)
				{
					Debug.Log("こここここここ");

					AddSkillLog(data,_is_friend);

					//スキルが存在していたらバーストの値を足す
					dmg_rate += burstRate;
				}
			}
		}

		return dmg_rate;
	}

	/// <summary>
	/// 装備による見た目の変更
	/// </summary>
	/// <returns>The apend.</returns>
	/// <param name="_muni_per">Muni per.</param>
	/// <param name="_rin_per">Rin per.</param>
	public Vector2 AddApend(float _muni_per,float _rin_per)
	{
		// Each matching appearance skill adds 0.05 to its component: x for MuniMuni and y for
		// MuniRin.
		float launda_muni = _muni_per;
		float launda_rin = _rin_per;
		float rate = 0.05f;

		CheckSkillDataList();
		foreach(SkillData data in skillDataList)
		{
			//見た目の大きさを変えるスキル
			if(GetSkilltype(data.skillData.id) != SkillType.AddAppearance){continue;}
			{
				Skill _skillId = (Skill)data.skillData.id;
				switch(_skillId){
					case Skill.AddAppearance_MuniMuni:	launda_muni += rate;break;
					case Skill.AddAppearance_MuniRin:	launda_rin += rate;break;
				}
			}
		}

		return new Vector2(launda_muni,launda_rin);
	}

	/// <summary>
	/// スキルによるドロップ率の上昇
	/// 
	/// ドロップ率UP:追加
	/// ドロップ率大UP:追加
	/// ドロップ率極UP:追加
	/// </summary>
	public float MondamaRateAdd()
	{
		// Returns the summed drop-rate bonus: 0.5, 1 or 1.5 per skill held.
		CheckSkillDataList();

		float _addMondamaRate = 0f;
		foreach(SkillData data in skillDataList)
		{
			if(GetSkilltype(data.skillData.id) != SkillType.AddMondamaRate){continue;}
			{
				Skill _skillId = (Skill)data.skillData.id;
				switch(_skillId){
					case Skill.AddMondamaRate_1:_addMondamaRate += 0.5f;break;
					case Skill.AddMondamaRate_2:_addMondamaRate += 1f;break;
					case Skill.AddMondamaRate_3:_addMondamaRate += 1.5f;break;
				}
			}
		}

		Debug.Log("ドロップ率の上昇値" + _addMondamaRate);
		return _addMondamaRate;
	}


	/// <summary>
	/// HPがMAXの時に、攻撃力が上昇する
	/// </summary>
	/// <returns>ダメージ倍率</returns>
	public float MaximUp()
	{
		SkillData logSkillData = null;

		CheckSkillDataList();
		float rate = 1f;
		// Only at exactly full HP against equipped max; otherwise the result is 1 without
		// scanning.
		if(PlayerManager.HpCurrent != PlayerManager.EquipStatus.hp){return rate;}

		foreach(SkillData data in skillDataList)
		{
			if(GetSkilltype(data.skillData.id) != SkillType.MaximUp){continue;}
			{
				Skill _skillId = (Skill)data.skillData.id;
				switch(_skillId){
					// Any number of these skills still gives 1.5; the highest-id one is logged.
					case Skill.HpMax_AttackUp:
						rate = 1.5f;

						//ログを出すためのスキル
						if(logSkillData == null || logSkillData.skillData.id < data.skillData.id){
							logSkillData = data;
						}
						break;
				}
			}
		}

		if(rate != 1f){
			AddSkillLog(logSkillData);
		}

		return rate;

	}

	/// <summary>
	/// Skill ids whose value divided by 100 gives their SkillType. Growth ids 1000 to 1799 have no
	/// names here, and CalcSkillStatus decodes them digit by digit.
	/// </summary>
	public enum Skill : int
	{
		None = 0,
		Add_StatusAilment_Blindness = 101,
		Add_StatusAilment_Paralysis = 102,
		Add_StatusAilment_Sleep = 103,
		Add_StatusAilment_Confusion = 104,
		Add_StatusAilment_Poison = 107,
		Tolerance_StatusAilment_Blindness = 201,
		Tolerance_StatusAilment_Paralysis = 202,
		Tolerance_StatusAilment_Sleep = 203,
		Tolerance_StatusAilment_Confusion = 204,
		Tolerance_StatusAilment_Poison = 207,
		GetGoldRateUp_1 = 300,
		GetGoldRateUp_2 = 301,
		GetGoldRateUp_3 = 302,
		ComplacentPercentUp_1 = 421,
		ComplacentPercentUp_2 = 422,
		ComplacentPercentUp_3 = 423,
		ComplacentPercentUpPinch_1 = 424,
		ComplacentPercentUpPinch_2 = 425,
		ComplacentPercentUpPinch_3 = 426,
		Auto_Recovery_HP = 500,
		Auto_Recovery_MP = 501,
		Debuff_Attack_1 = 600,
		Debuff_Attack_2 = 601,
		Debuff_Attack_3 = 602,
		Debuff_Defence_1 = 603,
		Debuff_Defence_2 = 604,
		Debuff_Defence_3 = 605,
		Debuff_MagicAttack_1 = 606,
		Debuff_MagicAttack_2 = 607,
		Debuff_MagicAttack_3 = 608,
		Debuff_MagicDefence_1 = 609,
		Debuff_MagicDefence_2 = 610,
		Debuff_MagicDefence_3 = 611,
		Debuff_Speed_1 = 612,
		Debuff_Speed_2 = 613,
		Debuff_Speed_3 = 614,
		CursorSizeUp = 700,
		CursorSpeedsDown = 701,
		Absorption_HP = 800,
		Absorption_MP = 801,
		Absorption_HP_MP = 802,
		EncountUpEnemy_1 = 900,
		EncountUpEnemy_2 = 901,
		EncountUpEnemy_3 = 902,
		EncountDownEnemy_1 = 903,
		EncountDownEnemy_2 = 904,
		EncountDownEnemy_3 = 905,
		EncountUpGold_1 = 906,
		EncountUpGold_2 = 907,
		EncountUpGold_3 = 908,
		EncountDownGold_1 = 909,
		EncountDownGold_2 = 910,
		EncountDownGold_3 = 911,
		EncountUpItem_1 = 912,
		EncountUpItem_2 = 913,
		EncountUpItem_3 = 914,
		EncountDownItem_1 = 915,
		EncountDownItem_2 = 916,
		EncountDownItem_3 = 917,
		/// <summary>
		/// Ids jump from 917 to 2001 here, so the kinds from 20 upward start.
		/// </summary>
		JustGuard_1 = 2001,
		JustGuard_2 = 2002,
		JustGuard_3 = 2003,
		ShieldCounter_1 = 2004,
		ShieldCounter_2 = 2005,
		ShieldCounter_3 = 2006,
		Use_Mp_Down_1 = 2101,
		Use_Mp_Down_2 = 2102,
		Use_Mp_Down_3 = 2103,
		Use_MP_None_1 = 2104,
		Use_MP_None_2 = 2105,
		Use_MP_None_3 = 2106,
		MaxHitCntPlus_1 = 2201,
		MaxHitCntPlus_2 = 2202,
		MaxHitCntPlus_3 = 2203,
		AttackCntPlus_1 = 2301,
		AttackCntPlus_2 = 2302,
		AttackCntPlus_3 = 2303,
		NullityDamage_1 = 2401,
		NullityDamage_2 = 2402,
		NullityDamage_3 = 2403,
		SpecialGageUp_1 = 2501,
		SpecialGageUp_2 = 2502,
		SpecialGageUp_3 = 2503,
		SpecialAttackUp_1 = 2601,
		SpecialAttackUp_2 = 2602,
		SpecialAttackUp_3 = 2603,
		DefeatEnemyCureHP_1 = 2701,
		DefeatEnemyCureHP_2 = 2702,
		DefeatEnemyCureHP_3 = 2703,
		DefeatEnemyCureMP_1 = 2704,
		DefeatEnemyCureMP_2 = 2705,
		DefeatEnemyCureMP_3 = 2706,
		TensionAttackUp = 2801,
		DamageAttackUp = 2901,
		GetExpRateUp_1 = 3001,
		GetExpRateUp_2 = 3002,
		GetExpRateUp_3 = 3003,
		ConsumptionMpAttack_1 = 3100,
		ConsumptionMpAttack_2 = 3101,
		ConsumptionMpAttack_3 = 3102,
		ConsumptionHpAttack_1 = 3103,
		ConsumptionHpAttack_2 = 3104,
		ConsumptionHpAttack_3 = 3105,
		ElementDamageUp_1 = 3200,
		ElementDamageUp_2 = 3201,
		ElementDamageUp_3 = 3202,
		FriendGuard_1 = 3300,
		FriendGuard_2 = 3301,
		FriendGuard_3 = 3302,
		Burst_Spirit = 3400,
		Burst_Devil = 3401,
		Burst_Bird = 3402,
		Burst_Human = 3403,
		Burst_Beast = 3404,
		Burst_Machine = 3405,
		Burst_Dragon = 3406,
		Burst_Fairy = 3407,
		Burst_Undead = 3408,
		Burst_Aqua = 3409,
		Burst_Plant = 3410,
		Burst_Magician = 3411,
		Burst_Insect = 3412,
		Burst_Rock = 3413,
		AddAppearance_MuniMuni = 3500,
		AddAppearance_MuniRin = 3501,
		AddMondamaRate_1 = 3600,
		AddMondamaRate_2 = 3601,
		AddMondamaRate_3 = 3602,
		HpMax_AttackUp = 3700,
	}

	/// <summary>
	/// Skill kinds, each equal to a skill id divided by 100. Kinds 18 and 19 have no entry.
	/// </summary>
	public enum SkillType : int
	{
		None = 0,
		AddStatusAilment = 1,
		StatusSkill = 2,
		AddDropPer = 3,
		ComplacentUp = 4,
		WalkAction = 5,
		Debuff = 6,
		TargetCursor = 7,
		Absorption = 8,
		EnCount = 9,
		/// <summary>
		/// The eight growth kinds cover ids 1000 to 1799.
		/// </summary>
		GrowStatus_1 = 10,
		GrowStatus_2 = 11,
		GrowStatus_3 = 12,
		GrowStatus_4 = 13,
		GrowStatus_5 = 14,
		GrowStatus_6 = 15,
		GrowStatus_7 = 16,
		GrowStatus_8 = 17,
		Shield = 20,
		MpCurrent = 21,
		MaxHitCntPlus = 22,
		AttackCntPlus = 23,
		NullityDamage = 24,
		SpecialGageUp = 25,
		SpecialAttackUp = 26,
		DefeatEnemyCure = 27,
		TensionAttackUp = 28,
		DamageAttackUp = 29,
		UpGetExpRate = 30,
		Consumption = 31,
		ElementDamageUp = 32,
		FriendGuard = 33,
		BurstRace = 34,
		AddAppearance = 35,
		AddMondamaRate = 36,
		MaximUp = 37,
	}
}
