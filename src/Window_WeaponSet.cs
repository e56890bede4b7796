/*
 * Runs the main game's weapon bar as a singleton. It tracks which slot is selected, feeds each
 * guid from PlayerManager.ArrayEquip into its WeaponSlot, and routes the bar's buttons to item,
 * escape, menu, condition log and retire actions. Every selection change goes through RefreshData,
 * which redraws all slots and then updates the main game weapon data and recalculates equipment
 * status.
 */
using UnityEngine;
using CommonLib;

public class Window_WeaponSet : Singleton<Window_WeaponSet>
{
	private enum Select
	{
		Weapon_Slot_1 = 0,
		Weapon_Slot_2 = 1,
		Weapon_Slot_3 = 2,
		Weapon_Friend = 3,
	}

	/// <summary>
	/// Reads through the singleton instance, so it works only once that instance exists.
	/// </summary>
	public static int SelectWeaponIdx { get { return instance.select_weapon_idx; } }

	public WeaponSlot[] array_weapon_slot;
	public Layout_Menu layout_menu;
	public BoxCollider[] array_col_button;

	/// <summary>
	/// Index of the focused slot; ResetData and DoInit put it back to 0.
	/// </summary>
	int select_weapon_idx = 0;
	
	/// <summary>
	/// Turns every button collider on or off, so the whole bar accepts or ignores clicks.
	/// </summary>
	public void SetButtonCol(bool _enable)
	{
		foreach (var col in array_col_button)
		{
			col.enabled = _enable;
		}
	}

	public void SetButtonCol(bool _enable, int _idx)
	{
		array_col_button[_idx].enabled = _enable;
	}

	public void RefreshData()
	{
		for (int i = 0; i < array_weapon_slot.Length; ++i)
		{
			// Slot i shows ArrayEquip[i], so ArrayEquip needs at least as many entries as
			// array_weapon_slot.
			array_weapon_slot[i].SetData(i, PlayerManager.ArrayEquip[i], i == select_weapon_idx);
		}
		UiMainGame.Instance.SetWeaponData();
		PlayerManager.CalcEquipStatus(false);
	}

	public void RefreshBattleBefore()
	{
		foreach (var weapon in array_weapon_slot)
		{
			weapon.SetElementCompati(true);
		}
	}

	public void RefreshBattleAfter()
	{
		foreach (var weapon in array_weapon_slot)
		{
			weapon.SetElementCompati(false);
		}
	}
	public void RefreshWeaponSlot()
	{
		// A slot's position in the array is used as its player weapon index.
		int align = 0;
		foreach (var weapon in array_weapon_slot)
		{
			weapon.SetSealIcon(align);
			align++;
		}
	}

	public void ResetData()
	{
		select_weapon_idx = 0;
		RefreshData();
	}

	/// <summary>
	/// A click on a sealed or empty slot is ignored. The sound plays only when the selection
	/// actually changes, but the refresh and SetSkillButton(false) run even when the same slot is
	/// clicked again. The other two slot handlers follow the same steps.
	/// </summary>
	public void OnClick_Weapon_Slot_1()
	{
		if (Singleton<PlayerManager>.instance.IsWeponSeal(0) == true)
		{
			return;
		}

		if (string.IsNullOrEmpty(PlayerManager.ArrayEquip[0]) == false)
		{
			if (select_weapon_idx != 0)
			{
				AudioManager.Instance.PlaySe(AudioManager.SE.WeaponSet);
			}
			select_weapon_idx = 0;
			RefreshData();
			UiMainGame.Instance.SetSkillButton(false);
		}
	}

	public void OnClick_Weapon_Slot_2()
	{
		if (Singleton<PlayerManager>.instance.IsWeponSeal(1) == true)
		{
			return;
		}

		if (string.IsNullOrEmpty(PlayerManager.ArrayEquip[1]) == false)
		{
			if (select_weapon_idx != 1)
			{
				AudioManager.Instance.PlaySe(AudioManager.SE.WeaponSet);
			}
			select_weapon_idx = 1;
			RefreshData();
			UiMainGame.Instance.SetSkillButton(false);
		}
	}

	public void OnClick_Weapon_Slot_3()
	{
		if (Singleton<PlayerManager>.instance.IsWeponSeal(2) == true)
		{
			return;
		}

		if (string.IsNullOrEmpty(PlayerManager.ArrayEquip[2]) == false)
		{
			if (select_weapon_idx != 2)
			{
				AudioManager.Instance.PlaySe(AudioManager.SE.WeaponSet);
			}
			select_weapon_idx = 2;
			RefreshData();
			UiMainGame.Instance.SetSkillButton(false);
		}
	}

	public void OnClickCondition()
	{
		// 行動ログがでていないときだけ処理が動きます
		if (Window_Log.QueueCnt <= 0)
		{
			PlayerManager.Instance.OutLogAilment();
		}
	}
	public void OnClick_Item()
	{
		Window_Equip.Instance.Open();
		Window_Equip.Instance.OnClickTabRootItem();
	}

	public void OnClick_Escape()
	{
		// Escape is passed on only while the game is in battle state.
		if (MainGameManager.IsBattleState == true)
		{
			BattleManager.Instance.ActionPlayerEscape();
		}
	}

	public void OnClick_Menu()
	{
		layout_menu.Open();
		layout_menu.gameObject.SetActive(true);
	}

	public void OnClick_Retire()
	{
		DialogManager.Instance.OpenCommonMessage(DialogCommonMessage.Type.Confirm, StringTable.QUEST_GIVEUP,
		() =>
		{
		},
		() =>
		{
			// Runs from the second dialog callback; the other two are empty. The sequence quits
			// the dungeon, fades to black for 0.3 s, shows load tips and fades back, then waits
			// 0.3 s plus a random 1.5–2.5 s. It then fades again, hides the tips, switches to the
			// home BGM and returns home.
			MainGameManager.Instance.DungeonQuit();
			ScreenManager.FadeIn(0.3f, ScreenManager.FadeColor.Black);
			ScreenManager.WaitFadeAfterExec(() =>
			{
				ScreenManager.SetLoadTips(true);
				ScreenManager.FadeOut(0.3f, ScreenManager.FadeColor.Black);
				TaskManager.WaitAfterExec(0.3f + SystemCalc.GetRandom(1.5f, 2.5f), () =>
				{
					ScreenManager.FadeIn(0.3f, ScreenManager.FadeColor.Black);
					ScreenManager.WaitFadeAfterExec(() =>
					{
						ScreenManager.SetLoadTips(false);
						ScreenManager.FadeOut(0.3f, ScreenManager.FadeColor.Black);
						AudioManager.Instance.StopBgm();
						AudioManager.Instance.PlayBgm(AudioManager.BGM.Home);
						Scene_Home.SetRoot(Scene_Home.Root.Home);
						Scene_Home.Instance.OnClickHome();
					});
				});
			});
		},
		() =>
		{	
		});

	}

	/// <summary>
	/// Hides the menu and selects slot 0 before the first draw.
	/// </summary>
	override public void DoInit()
	{
		layout_menu.gameObject.SetActive(false);
		select_weapon_idx = 0;
		RefreshData();
	}

	/// <summary>
	/// Returns true only when the back press is used to close the open menu on the main game root;
	/// otherwise it returns false.
	/// </summary>
	override public bool DoBack()
	{
		if (Scene_Home.Instance.CurrentRoot == Scene_Home.Root.MainGame)
		{
			if (layout_menu.IsOpen == true)
			{
				layout_menu.OnClick_Close();
				return true;
			}
		}
		return false;
	}
}
