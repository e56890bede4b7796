/*
 * Holds colosseum state that the battle code reads: the current mode, the bonus flag and the count
 * of equipped event weapons. It also holds the battle and setting views. OpenBattle and
 * OpenSetting each show one view, hide the other, and re-read the mode and bonus flag from
 * PlayerPrefs before initializing the shown view. CheckResult hands back the stored result once
 * and then resets it to None.
 */
using CommonLib;
using UnityEngine;

public class ColosseumBase : Singleton<ColosseumBase>
{
	public enum Weapon
	{
		Hand,
		Sword,
		Spear,
		Axe,
		Shield,
		Special,
		Max
	}

	public enum Result
	{
		None,
		Win,
		Lose
	}

	public enum Mode
	{
		NONE,
		COLOSSEUM,
		BOSS
	}

	public static string BOSS_NAME = "ダイアウルフ";

	public ColosseumBase.Result colosseumResult;

	public ColosseumBattle Battle;

	public ColosseumSetting Setting;

	public ColosseumBase.Mode mode;

	public bool bonusTime;

	public int eventWeaponNum;

	private void Awake()
	{
		base.Awake();
	}

	public void Init()
	{
		this.Battle.gameObject.SetActive(false);
		this.Setting.gameObject.SetActive(false);
	}

	public void OpenBattle()
	{
		// These fields are filled before Battle.Init runs, because PlayerData.Init and the attack
		// code read the mode, bonus flag and event weapon count.
		this.eventWeaponNum = this.CheckEventWeapon();
		this.mode = (ColosseumBase.Mode)PlayerPrefs.GetInt(Layout_Colosseum.DEFINE_EVENT_MODE, 0);
		// Any nonzero stored value turns bonus time on.
		if (PlayerPrefs.GetInt(Layout_Colosseum.DEFINE_EVENT_BONUS, 0) == 0)
		{
			this.bonusTime = false;
		}
		else
		{
			this.bonusTime = true;
		}
		this.Battle.gameObject.SetActive(true);
		this.Setting.gameObject.SetActive(false);
		Singleton<ColosseumBase>.instance.Battle.Init();
	}

	public void OpenSetting()
	{
		this.mode = (ColosseumBase.Mode)PlayerPrefs.GetInt(Layout_Colosseum.DEFINE_EVENT_MODE, 0);
		if (PlayerPrefs.GetInt(Layout_Colosseum.DEFINE_EVENT_BONUS, 0) == 0)
		{
			this.bonusTime = false;
		}
		else
		{
			this.bonusTime = true;
		}
		this.Battle.gameObject.SetActive(false);
		this.Setting.gameObject.SetActive(true);
		Singleton<ColosseumBase>.instance.Setting.Init();
	}

	public void DoUpdate()
	{
		this.Setting.DoUpdate();
	}

	public ColosseumBase.Result CheckResult()
	{
		ColosseumBase.Result result = this.colosseumResult;
		this.colosseumResult = ColosseumBase.Result.None;
		return result;
	}

	public bool DoBack()
	{
		return this.Setting.DoBack();
	}

	public int CheckEventWeapon()
	{
		int num = 0;
		string[] arrayEquip = PlayerManager.ArrayEquip;
		for (int i = 0; i < arrayEquip.Length; i++)
		{
			string text = arrayEquip[i];
			// Empty strings are skipped. The count is the number of equipped items whose special
			// type is EVENT_3, and _Attack turns a count of 1, 2 or 3 into a damage multiplier.
			if (text.Length > 0)
			{
				Item._Data itemData = ItemManager.GetItemData(text);
				ExcelData_Item.ItemData itemDataAtId = DatabaseManager.Item.GetItemDataAtId(itemData.item_id);
				if (itemDataAtId.special_type == ExcelData_Item.Special.EVENT_3)
				{
					num++;
				}
			}
		}
		return num;
	}
}
