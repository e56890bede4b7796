/*
 * Shows the borrowed friend's weapons during battle. SetData fills the friend row from
 * PlayerManager.FriendData, or leaves it blank when there is none. It then hides the row, takes
 * the row's weapon units and marks the first one as equipped. Tapping the icon toggles the detail
 * row, and while it is shown each weapon gets an up or down marker comparing its element with the
 * current enemy's. The three weapon buttons move current_idx, replay the equip-mark tween and
 * report the choice to FriendData. SetData must run before any handler, because array_item_unit is
 * assigned there.
 */
using UnityEngine;
using CommonLib;

public class Layout_BattleFriend : MonoBehaviour {
	public Quest_Friend_Row friend_row;

	public UISprite[] array_sp_compati;
	public ItemUnit[] array_item_unit;

	public GameObject obj_button_icon;
	public UISprite sp_back;

	private Vector3 pos_in = new Vector3(-420f, 665f, 0f);
	private Vector3 pos_out = new Vector3(-1370f, 665f, 0f);

	/// <summary>
	/// True while the detail row is shown. OnClickIcon flips it and SetData resets it.
	/// </summary>
	private bool is_info_detail = false;

	private int current_idx = 0;
	public int CurrentIdx { get { return current_idx; } }

	public bool IsDisp { get { return friend_row.gameObject.activeSelf; } }

	public void SetData() {
		current_idx = 0;

        if(PlayerManager.FriendData != null) {
            FriendData friend_data = PlayerManager.FriendData;
            friend_row.SetData(friend_data.TeamIdx, friend_data.Level, friend_data.Name, friend_data.Nickname, friend_data.ArrayWeaponData, friend_data.IsFriend, friend_data.UserId);
        }
        else {
            friend_row.SetData();
        }

		friend_row.gameObject.SetActive(false);
		friend_row.SetBattleFriendLayout();

		// Replaces whatever was assigned in the inspector, so the weapon units always match the
		// row just filled.
		array_item_unit = friend_row.array_weapon_item;
		// Passing true marks weapon 0 without playing the equip tween.
		SetWeaponEquip(true);

		is_info_detail = false;
		for (int i = 0; i < array_sp_compati.Length; ++i) {
			SetElementCompati(i, false);
		}
	}

	public void OnClickIcon() {
		is_info_detail = !is_info_detail;

		friend_row.gameObject.SetActive(is_info_detail);

		sp_back.enabled = is_info_detail;

        FriendData friend_data = PlayerManager.FriendData;

        for (int i = 0; i < array_sp_compati.Length; ++i) {
			SetElementCompati(i, is_info_detail);
		}

		if (is_info_detail) {
			// This runs only when the row opens. Closing it leaves the back effects as they are.
			foreach (var item_unit in array_item_unit) {
				item_unit.SetBackEffect(0);
                item_unit.SetBackEffectDepth(12);
			}
		}
	}

	public void SetAttack() {
		// Starts at 0.8 scale and grows back to 1 over 0.2 seconds with easeOutBack, which
		// overshoots slightly to give a short pop.
		transform.SetLocalScale(new Vector3(0.8f, 0.8f, 0f));
		iTween.ScaleTo(base.gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.2f, "easetype", iTween.EaseType.easeOutBack));
	}

	public void Reset() {
		// current_idx is not cleared here, so the selected weapon is marked again, without a
		// tween.
		SetWeaponEquip(true);
	}

	public void Close() {
		// Hides only the compatibility markers. The row, the background and is_info_detail are
		// left unchanged.
		for (int i = 0; i < array_sp_compati.Length; ++i)
		{
			SetElementCompati(i, false);
		}
	}

	public void Open() {
	}

	public void OnClickWeapon1() {
        // A tap on a disabled icon is ignored. The fixed indices need array_item_unit to have at
        // least three entries.
        if (array_item_unit[0].IsEnableIcon) {
            AudioManager.Instance.PlaySe(AudioManager.SE.WeaponSet, -1);
            current_idx = 0;
            SetWeaponEquip();
        }
	}

	public void OnClickWeapon2() {
        if (array_item_unit[1].IsEnableIcon) {
            AudioManager.Instance.PlaySe(AudioManager.SE.WeaponSet, -1);
            current_idx = 1;
            SetWeaponEquip();
        }
	}

	public void OnClickWeapon3() {
        if (array_item_unit[2].IsEnableIcon) {
            AudioManager.Instance.PlaySe(AudioManager.SE.WeaponSet, -1);
            current_idx = 2;
            SetWeaponEquip();
        }
	}

	private void SetWeaponEquip(bool _is_init = false) {
        // Does nothing without friend data, so a blank row never gets an equip mark.
        if(PlayerManager.FriendData != null) {
            for(int i = 0; i < array_item_unit.Length; i++) {
                bool enable = (i == current_idx);
                array_item_unit[i].SetEquip(enable);

                if(_is_init == false) {
                    // Every unit's mark is reset, not only the selected one: it shrinks to zero,
                    // turns 90 degrees, then tweens back to rotation 0 and scale 1.44 over 0.2
                    // seconds.
                    array_item_unit[i].sp_equip.transform.SetLocalScaleToZero();
                    array_item_unit[i].sp_equip.transform.SetLocalRotationZ(90.0f);
                    var tr = TweenRotation.Begin(array_item_unit[i].sp_equip.gameObject, 0.2f, Quaternion.Euler(0.0f, 0.0f, 0.0f));
                    tr.ignoreTimeScale = false;
                    tr.method = UITweener.Method.EaseInOut;
                    var ts = TweenScale.Begin(array_item_unit[i].sp_equip.gameObject, 0.2f, new Vector3(1.44f, 1.44f, 0f));
                    ts.ignoreTimeScale = false;
                    ts.method = UITweener.Method.EaseIn;
                }

                if(enable) {
                    PlayerManager.FriendData.SetCurrentWeapon(i);
                }
            }
        }
	}

	/// <summary>
	/// _idx indexes both the marker and the friend's item, so each marker lines up with its weapon
	/// slot. ans is +1 when the weapon's element beats the enemy's and -1 when it is beaten. Fire
	/// beats wind, wind beats water and water beats fire; dark and light only gain against each
	/// other. For example, a water weapon against a fire enemy gives 1 and shows "up", while fire
	/// against water gives -1 and shows "down".
	/// </summary>
	public void SetElementCompati(int _idx, bool _is_enable) {
		array_sp_compati[_idx].enabled = _is_enable;

		if (_is_enable) {
			int ans = 0;
            switch(PlayerManager.FriendData.GetFriendItemData(_idx).ItemData.element) {
				case ExcelData_Item.Element.FIRE:
					if (EnemyManager.Instance.EnemyData.element == ExcelData_Enemy.Element.WIND) ans += 1;
					if (EnemyManager.Instance.EnemyData.element == ExcelData_Enemy.Element.WATER) ans -= 1;
					break;
				case ExcelData_Item.Element.WATER:
					if (EnemyManager.Instance.EnemyData.element == ExcelData_Enemy.Element.FIRE) ans += 1;
					if (EnemyManager.Instance.EnemyData.element == ExcelData_Enemy.Element.WIND) ans -= 1;
					break;
				case ExcelData_Item.Element.WIND:
					if (EnemyManager.Instance.EnemyData.element == ExcelData_Enemy.Element.WATER) ans += 1;
					if (EnemyManager.Instance.EnemyData.element == ExcelData_Enemy.Element.FIRE) ans -= 1;
					break;
				case ExcelData_Item.Element.DARK:
					if (EnemyManager.Instance.EnemyData.element == ExcelData_Enemy.Element.LIGHT) ans += 1;
					break;
				case ExcelData_Item.Element.LIGHT:
					if (EnemyManager.Instance.EnemyData.element == ExcelData_Enemy.Element.DARK) ans += 1;
					break;
			}

			if (ans > 0) { array_sp_compati[_idx].spriteName = "up"; }
			if (ans < 0) { array_sp_compati[_idx].spriteName = "down"; }
			// Every other pairing leaves ans at 0, which hides the marker even though it was just
			// enabled.
			if (ans == 0) { array_sp_compati[_idx].enabled = false; }
		}
	}
}
