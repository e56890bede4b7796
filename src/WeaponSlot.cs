/*
 * Draws one equipped-weapon slot in an NGUI panel. SetData stores the slot index and item guid,
 * then sets the element backdrop, rarity, weapon art, seal, enchant marker, MP-shortage warning,
 * skill gauge and the super-rare back particle effect from item and player data. UpdateMpShortage
 * and SetElementCompati reuse the stored guid, so they do nothing until SetData has been given a
 * non-empty one. SetSealIcon reads the seal state by the index passed in.
 */
using UnityEngine;
using CommonLib;

public class WeaponSlot : MonoBehaviour
{
	public GameObject prefab_normal_ef;
	public GameObject prefab_event_ef;

	public UISprite sp_back_element;

	public UISprite sp_element_compati;

	public UISprite sp_rarity;

	public UISprite sp_skill_flash;

	public UISlider slider_skill_gauge;

	public UISprite sp_set_icon;

	public UISprite sp_weapon;

	public UISprite sp_blank;

	public UISprite sp_seal;

	public ParticleSystem ps_back_effect;

	public UISprite sp_monster_sphere;

	public UISprite sp_skill_bar;

	public UISprite sp_mp_shortage;

	/// <summary>
	/// Guid from the last SetData call; empty means the slot is shown as blank.
	/// </summary>
	string guid;

	int idx;

	public void SetData(int _idx, string _guid, bool _is_focus)
	{
		guid = _guid;
		idx = _idx;
		// Cleared on every call so the warning appears only if the MP check below finds a
		// shortage; an empty slot always ends with it off.
		sp_mp_shortage.enabled = false;

		// Empty slot: show the blank sprite, hide the item visuals and stop the back effect.
		// sp_rarity and sp_element_compati keep whatever they showed before, and the skill gauge
		// at the end still runs.
		if (string.IsNullOrEmpty(_guid) == true)
		{
			sp_back_element.enabled = false;
			sp_set_icon.enabled = _is_focus;
			sp_seal.enabled = false;
			sp_weapon.enabled = false;
			sp_blank.enabled = true;
			sp_skill_flash.enabled = false;
			sp_monster_sphere.enabled = false;
			ps_back_effect.Stop();
            ps_back_effect.gameObject.SetActive(false);
		}
		else
		{
			// 選択中に立ち絵を変更するとScaleZ が0になって見切れるため
			if (_is_focus == true && sp_set_icon.enabled == false)
			{
				// The frame pops in only when it changes from hidden to focused. It starts at zero
				// scale, rotated 90 degrees, and tweens over 0.2 s to upright at 1.44 scale.
				sp_set_icon.transform.SetLocalScaleToZero();
				sp_set_icon.transform.SetLocalRotationZ(90);
				TweenRotation tween_rotation = TweenRotation.Begin(sp_set_icon.gameObject, 0.2f, Quaternion.Euler(0, 0, 0));
				tween_rotation.ignoreTimeScale = false;
				tween_rotation.method = UITweener.Method.EaseInOut;
				TweenScale tween_scale = TweenScale.Begin(sp_set_icon.gameObject, 0.2f, new Vector3(1.44f, 1.44f, 0));
				tween_scale.ignoreTimeScale = false;
				tween_scale.method = UITweener.Method.EaseIn;
			}
			sp_set_icon.enabled = _is_focus;

			ExcelData_Item.ItemData param = ItemManager.GetItemData(_guid).ItemData;
			sp_seal.enabled = PlayerManager.Instance.IsWeponSeal(_idx);

			// Enabled first so that only NORMAL turns it back off; an element outside these cases
			// keeps the previous sprite name.
			sp_back_element.enabled = true;
			switch (param.element)
			{
			case ExcelData_Item.Element.NORMAL:
				sp_back_element.enabled = false;
				break;
			case ExcelData_Item.Element.FIRE:
				sp_back_element.spriteName = "enemy_attribute_fire";
				break;
			case ExcelData_Item.Element.WATER:
				sp_back_element.spriteName = "enemy_attribute_water";
				break;
			case ExcelData_Item.Element.WIND:
				sp_back_element.spriteName = "enemy_attribute_wind";
				break;
			case ExcelData_Item.Element.LIGHT:
				sp_back_element.spriteName = "enemy_attribute_light";
				break;
			case ExcelData_Item.Element.DARK:
				sp_back_element.spriteName = "enemy_attribute_darkness";
				break;				
			}

			// A rarity outside these four cases leaves the previous grade sprite in place.
			switch (param.rarity)
			{
			case ExcelData_Item.Rarity.NORMAL:
				sp_rarity.spriteName = "grade_N";
				break;
			case ExcelData_Item.Rarity.RARE:
				sp_rarity.spriteName = "grade_R";
				break;
			case ExcelData_Item.Rarity.HIGH_RARE:
				sp_rarity.spriteName = "grade_HR";
				break;
			case ExcelData_Item.Rarity.SUPER_RARE:
				sp_rarity.spriteName = "grade_SR";
				break;
			}
			
			sp_weapon.enabled = true;
			sp_blank.enabled = false;
			sp_weapon.atlas = AtlasManager.GetAtlas(param.atlas);
			sp_weapon.spriteName = param.sprite;

			// The raw MP cost goes through UseMpDown before it is compared with current MP. The
			// warning shows only when the cost is strictly greater, so MP exactly equal to the
			// cost does not trigger it.
			if (SkillManager.Instance.UseMpDown(param.expend_mp, false) > PlayerManager.MpCurrent)
			{
				sp_mp_shortage.enabled = true;
			}

			// The marker shows for any enchant_id other than -1.
			sp_monster_sphere.enabled = !(ItemManager.GetItemData(_guid).enchant_id == -1);

			// Only super-rare weapons get the back particle effect; every other weapon stops and
			// hides it.
			if (param.rarity == ExcelData_Item.Rarity.SUPER_RARE)
			{
				bool finded = false;
				// Item ids listed in CommonDefine.Array_Event_Effect_Id use the event prefab; all
				// other super-rare items use the normal one.
				foreach (var event_id in CommonDefine.Array_Event_Effect_Id)
				{
					if (event_id == param.id)
					{
						// The effect object's name records which prefab it came from, so it is
						// replaced only when it is the other kind and repeated calls reuse the
						// instance. The new child is renamed to keep this check working and placed
						// 33 units up at scale (1.01, 1, 0).
						if (SystemCalc.CheckMatch("sp_eff_normal", ps_back_effect.gameObject.name) == true)
						{
							Destroy(ps_back_effect.gameObject);
							ps_back_effect = NGUITools.AddChild(gameObject, prefab_event_ef).GetComponent<ParticleSystem>();
							ps_back_effect.gameObject.name = "sp_eff_event";
							ps_back_effect.transform.SetLocalPositionY(33);
							ps_back_effect.transform.SetLocalScale(new Vector3(1.01f, 1f, 0));
						}
						finded = true;
						break;
					}
				}

				if (finded == false)
				{
					if (SystemCalc.CheckMatch("sp_eff_event", ps_back_effect.gameObject.name) == true)
					{
						Destroy(ps_back_effect.gameObject);
						ps_back_effect = NGUITools.AddChild(gameObject, prefab_normal_ef).GetComponent<ParticleSystem>();
						ps_back_effect.gameObject.name = "sp_eff_normal";
						ps_back_effect.transform.SetLocalPositionY(33);
						ps_back_effect.transform.SetLocalScale(new Vector3(1.01f, 1f, 0));
					}

					// The element tint is applied only on the normal-effect path; the event effect
					// keeps its prefab colours.
					switch (param.element)
					{
					case ExcelData_Item.Element.NORMAL:
						ps_back_effect.startColor = ColorTable.EquipBackEffect_Normal;
						break;
					case ExcelData_Item.Element.FIRE:
						ps_back_effect.startColor = ColorTable.EquipBackEffect_Fire;
						break;
					case ExcelData_Item.Element.WATER:
						ps_back_effect.startColor = ColorTable.EquipBackEffect_Water;
						break;
					case ExcelData_Item.Element.WIND:
						ps_back_effect.startColor = ColorTable.EquipBackEffect_Wind;
						break;
					case ExcelData_Item.Element.LIGHT:
						ps_back_effect.startColor = ColorTable.EquipBackEffect_Light;
						break;
					case ExcelData_Item.Element.DARK:
						ps_back_effect.startColor = ColorTable.EquipBackEffect_Dark;
						break;
					}
				}

				ps_back_effect.gameObject.SetActive(true);
				// Play is skipped if the effect is already running, so a refresh does not restart
				// it.
				if (ps_back_effect.isPlaying == false)
				{
					ps_back_effect.Play();
				}
			}
			else
			{
				ps_back_effect.Stop();
	            ps_back_effect.gameObject.SetActive(false);
			}
		}
		// Weapon SP is on a 0–100 scale. SP 50 gives 0.5 and the plain bar; SP 100 gives 1.0, the
		// max bar and the flash.
		slider_skill_gauge.value = PlayerManager.Instance.GetWeaponSp(_idx) / 100f;
		sp_skill_bar.spriteName = slider_skill_gauge.value < 1f ? "skill_bar" : "skill_max_bar";
		sp_skill_flash.enabled = slider_skill_gauge.value >= 1f;
	}

	/// <summary>
	/// Animates only when the seal turns on while the icon is hidden, scaling it from zero to 1.44
	/// over 0.2 s. Unsealing hides it. An icon already shown for a still-sealed weapon is left
	/// alone.
	/// </summary>
	public void SetSealIcon(int _idx)
	{
		bool current_enable = sp_seal.enabled;
		if (PlayerManager.Instance.IsWeponSeal(_idx) == true && current_enable == false)
		{
			sp_seal.enabled = PlayerManager.Instance.IsWeponSeal(_idx);
			sp_seal.transform.SetLocalScaleToZero();
			TweenScale tween_scale = TweenScale.Begin(sp_seal.gameObject, 0.2f, new Vector3(1.44f, 1.44f, 0));
			tween_scale.ignoreTimeScale = false;
			tween_scale.method = UITweener.Method.EaseIn;
		}
		else if(PlayerManager.Instance.IsWeponSeal(_idx) == false)
		{
			sp_seal.enabled = PlayerManager.Instance.IsWeponSeal(_idx);
		}

	}

	/// <summary>
	/// Can only turn the warning on; it stays on until the next SetData clears it.
	/// </summary>
	public void UpdateMpShortage()
	{
		if (string.IsNullOrEmpty(guid)) { return; }
		ExcelData_Item.ItemData param = ItemManager.GetItemData(guid).ItemData;
		if (SkillManager.Instance.UseMpDown(param.expend_mp, false) > PlayerManager.MpCurrent)
		{
			sp_mp_shortage.enabled = true;
		}
	}

	/// <summary>
	/// False simply hides the arrow. True compares the weapon's element with the current enemy's
	/// element and shows "up" or "down", or hides the arrow on a neutral match.
	/// </summary>
	public void SetElementCompati(bool _is_enable)
	{
		if (string.IsNullOrEmpty(guid)) { return; }
		sp_element_compati.enabled = _is_enable;
		if (_is_enable == true)
		{
			// +1 when the weapon's element wins and -1 when it loses: fire beats wind, water beats
			// fire, wind beats water, and light and dark each beat the other with no penalty. For
			// example, a FIRE weapon against a WATER enemy gives -1, so "down" is shown. A NORMAL
			// weapon stays at 0 and the arrow is hidden.
			int compati = 0;
			switch (ItemManager.GetItemData(guid).ItemData.element)
			{
			case ExcelData_Item.Element.FIRE:
				if (EnemyManager.Instance.EnemyData.element == ExcelData_Enemy.Element.WIND)
				{
					++compati;
				}
				if (EnemyManager.Instance.EnemyData.element == ExcelData_Enemy.Element.WATER)
				{
					--compati;
				}
				break;
			case ExcelData_Item.Element.WATER:
				if (EnemyManager.Instance.EnemyData.element == ExcelData_Enemy.Element.FIRE)
				{
					++compati;
				}
				if (EnemyManager.Instance.EnemyData.element == ExcelData_Enemy.Element.WIND)
				{
					--compati;
				}
				break;
			case ExcelData_Item.Element.WIND:
				if (EnemyManager.Instance.EnemyData.element == ExcelData_Enemy.Element.WATER)
				{
					++compati;
				}
				if (EnemyManager.Instance.EnemyData.element == ExcelData_Enemy.Element.FIRE)
				{
					--compati;
				}
				break;
			case ExcelData_Item.Element.DARK:
				if (EnemyManager.Instance.EnemyData.element == ExcelData_Enemy.Element.LIGHT)
				{
					++compati;
				}
				break;
			case ExcelData_Item.Element.LIGHT:
				if (EnemyManager.Instance.EnemyData.element == ExcelData_Enemy.Element.DARK)
				{
					++compati;
				}
				break;
			}
			if (compati > 0)
			{
				sp_element_compati.spriteName = "up";
			}
			if (compati < 0)
			{
				sp_element_compati.spriteName = "down";
			}
			if (compati == 0)
			{
				sp_element_compati.enabled = false;
			}
		}
	}
}
