/*
 * Fills an item detail panel in one of two ways: from a master item id, as a preview with default
 * level-1 values, or from an owned item's guid or data, with its computed stats, enchanted monster
 * bonus and skill unlock state. It also handles the use and favorite buttons. Both SetData
 * overloads first make sure the monster row exists and drop the previous texture, then set rarity
 * and element sprites, then branch on consumable versus equipment to lay out the icon and fill
 * either the info text or the stat and skill panels. The id overload clears guid, which hides the
 * favorite toggle; the guid overload stores it for OnClickUse, which consumes the item by that
 * guid, and for OnClickFavorite, which edits the item_data kept by that call. GetStatusAilment
 * turns a decimal-digit number into ailment flags for ailment items.
 */
using UnityEngine;
using CommonLib;

/// <summary>
/// Widgets are wired in the inspector; the private fields carry the last displayed item between
/// SetData and the click handlers.
/// </summary>
public class Item_Detail : MonoBehaviour
{
	/// <summary>
	/// Each slot of array_skill_id is cast to this enum by its index, so slot 0 is normal, slot 1
	/// is strengthening and slot 2 is the monster skill; an index of 3 or more matches no case and
	/// is ignored.
	/// </summary>
	public enum SkillType
	{
		Normal = 0,	//通常
		Strength = 1,	//強化
		Monster = 2,	//おかわり
	}

	/// <summary>
	/// The label_name.
	/// </summary>
	public UILabel label_name;

	/// <summary>
	/// The root_item.
	/// </summary>
	public GameObject root_item;

	/// <summary>
	/// The root_equip.
	/// </summary>
	public GameObject root_equip;

	/// <summary>
	/// The root_icon.
	/// </summary>
	public GameObject root_icon;

	/// <summary>
	/// The root_icon_image.
	/// </summary>
	public GameObject root_icon_image;

	/// <summary>
	/// The root_icon_name.
	/// </summary>
	public GameObject root_icon_name;

	/// <summary>
	/// The root_button_use.
	/// </summary>
	public GameObject root_button_use;

    /// <summary>
    /// Shown in place of root_button_use whenever the item cannot be used in the current context.
    /// </summary>
    public GameObject root_button_close;

    /// <summary>
    /// The root_favorite.
    /// </summary>
    public GameObject root_favorite;

	/// <summary>
	/// The label_info.
	/// </summary>
	public UILabel label_info;

	/// <summary>
	/// The label_atk.
	/// </summary>
	public UILabel label_atk;
	
	/// <summary>
	/// The label_def.
	/// </summary>
	public UILabel label_def;

	/// <summary>
	/// The label_mat.
	/// </summary>
	public UILabel label_mat;

	/// <summary>
	/// The label_mdf.
	/// </summary>
	public UILabel label_mdf;

	/// <summary>
	/// The label_spd.
	/// </summary>
	public UILabel label_spd;

	/// <summary>
	/// The label_level.
	/// </summary>
	public UILabel label_level;

	/// <summary>
	/// The label_plus_level.
	/// </summary>
	public UILabel label_plus_level;

	/// <summary>
	/// The label_attack_num.
	/// </summary>
	public UILabel label_attack_num;

	/// <summary>
	/// The widget_atk.
	/// </summary>
	public UIWidget widget_atk;
	
	/// <summary>
	/// The widget_def.
	/// </summary>
	public UIWidget widget_def;

	/// <summary>
	/// The widget_mat.
	/// </summary>
	public UIWidget widget_mat;

	/// <summary>
	/// The widget_mdf.
	/// </summary>
	public UIWidget widget_mdf;

	/// <summary>
	/// The widget_spd.
	/// </summary>
	public UIWidget widget_spd;

	/// <summary>
	/// The widget_attack_num.
	/// </summary>
	public UIWidget widget_attack_num;

	/// <summary>
	/// The label_monster_name.
	/// </summary>
	public UILabel label_monster_name;

	/// <summary>
	/// The label_monster_status_up.
	/// </summary>
	public UILabel label_monster_status_up;

	/// <summary>
	/// The label_weapon_type.
	/// </summary>
	public UILabel label_weapon_type;

	/// <summary>
	/// The tex_icon.
	/// </summary>
	public UITexture tex_icon;

	/// <summary>
	/// The sp_element.
	/// </summary>
	public UISprite sp_element;

	/// <summary>
	/// The sp_back_element.
	/// </summary>
	public UISprite sp_back_element;

	/// <summary>
	/// The sp_rarity.
	/// </summary>
	public UISprite sp_rarity;

	/// <summary>
	/// The array_label_skill_name.
	/// </summary>
	public UILabel[] array_label_skill_name;

	/// <summary>
	/// The array_label_skill_text.
	/// </summary>
	public UILabel[] array_label_skill_text;

	/// <summary>
	/// The root_icon_monster.
	/// </summary>
	public GameObject root_icon_monster;

	/// <summary>
	/// The monster_unit.
	/// </summary>
	private Inventory_Item_Row monster_unit;

	/// <summary>
	/// The sp_favorite_heart.
	/// </summary>
	public UISprite sp_favorite_heart;

	/// <summary>
	/// The guid.
	/// </summary>
	private string guid;

	/// <summary>
	/// The item_data.
	/// </summary>
	private Item._Data item_data;

	/// <summary>
	/// The base_data.
	/// </summary>
	private ExcelData_Item.ItemData base_data;

	/// <summary>
	/// The obj_equip_image.
	/// </summary>
	public GameObject obj_equip_image;

	/// <summary>
	/// The POS_EQUIP_LAYOUT.
	/// </summary>
	private readonly Vector3 POS_EQUIP_LAYOUT = new Vector3(-180.0f, 16.0f, 0.0f);
	
	/// <summary>
	/// The POS_ITEM_LAYOUT.
	/// </summary>
	private readonly Vector3 POS_ITEM_LAYOUT = new Vector3(0.0f, -105.0f, 0.0f);

	/// <summary>
	/// The SCALE_ROOT_ICON_EQUIP.
	/// </summary>
	private readonly Vector3 SCALE_ROOT_ICON_EQUIP = new Vector3(1.0f, 1.0f, 0.0f);
	
	/// <summary>
	/// The SCALE_ROOT_ICON_ITEM.
	/// </summary>
	private readonly Vector3 SCALE_ROOT_ICON_ITEM = new Vector3(1.2f, 1.2f, 0.0f);

	/// <summary>
	/// The POS_ROOT_LABEL_EQUIP.
	/// </summary>
	private readonly Vector3 POS_ROOT_LABEL_EQUIP = new Vector3(0.0f, 36.0f, 0.0f);

	/// <summary>
	/// The POS_ROOT_LABEL_ITEM.
	/// </summary>
	private readonly Vector3 POS_ROOT_LABEL_ITEM = new Vector3(0.0f, 43.0f, 0.0f);

	/// <summary>
	/// アイテムデータのセット
	/// </summary>
	/// <param name="_item_id">アイテムID</param>
	public void SetData(int _item_id)
	{
		// Both overloads later call monster_unit.SetData, so the row is created and initialised on
		// first use and then reused by every later call.
		if(monster_unit == null)
		{
			GameObject obj = PrefabManager.CreateInstance(root_icon_monster, PrefabManager.LIST_INVENTORY_ROW);
			monster_unit = obj.GetComponent<Inventory_Item_Row>();
			// DoInit runs once, before the first SetData on the new row.
			monster_unit.DoInit();
		}

		
		// Later steps read base_data fields with no null check, so the id must exist in the item
		// table.
		base_data = DatabaseManager.Item.GetItemDataAtId(_item_id);

		// Clearing the reference before UnloadUnusedAssets lets Unity free the previous detail
		// texture loaded with Resources.Load, since nothing points at it any more.
		if(tex_icon.mainTexture != null)
		{
			tex_icon.mainTexture = null;
		}
		Resources.UnloadUnusedAssets();

		// Background frame by rarity; NORMAL uses the "_dummy" sprite name, and a rarity outside
		// these four keeps whatever sprite the previous item set.
		switch(base_data.rarity)
		{
			case ExcelData_Item.Rarity.NORMAL: sp_back_element.spriteName = "_dummy";			break;
			case ExcelData_Item.Rarity.RARE: sp_back_element.spriteName = "detail_rare";		break;
			case ExcelData_Item.Rarity.HIGH_RARE: sp_back_element.spriteName = "detail_H_rare";	break;
			case ExcelData_Item.Rarity.SUPER_RARE: sp_back_element.spriteName = "detail_S_rare";break;
		}

		// Element icon; as with rarity, an element not listed here leaves the previous sprite name
		// in place.
		switch ( base_data.element )
		{
			case ExcelData_Item.Element.NORMAL:	sp_element.spriteName = "_dummy";					break;
			case ExcelData_Item.Element.FIRE:	sp_element.spriteName = "enemy_attribute_fire";		break;
			case ExcelData_Item.Element.WATER:	sp_element.spriteName = "enemy_attribute_water";	break;
			case ExcelData_Item.Element.WIND:	sp_element.spriteName = "enemy_attribute_wind";		break;
			case ExcelData_Item.Element.LIGHT:	sp_element.spriteName = "enemy_attribute_light";	break;
			case ExcelData_Item.Element.DARK:	sp_element.spriteName = "enemy_attribute_darkness";	break;
		}
		
		// The badge name is updated, but sp_rarity is disabled just after, so this method leaves
		// the badge hidden.
		switch(base_data.rarity)
		{
		case ExcelData_Item.Rarity.NORMAL:			sp_rarity.spriteName = "detail_N";	break;
		case ExcelData_Item.Rarity.RARE:			sp_rarity.spriteName = "detail_R";	break;
		case ExcelData_Item.Rarity.HIGH_RARE:		sp_rarity.spriteName = "detail_HR";	break;
		case ExcelData_Item.Rarity.SUPER_RARE:		sp_rarity.spriteName = "detail_SR";	break;
		}

		sp_rarity.enabled = false;
		label_name.text = base_data.name;
		// Only CONSUME gets the item layout; every other category takes the equipment branch.
		if(base_data.category == ExcelData_Item.Category.CONSUME)
		{
			root_icon.transform.SetLocalPosition(POS_ITEM_LAYOUT);
			root_icon_image.transform.SetLocalScale(SCALE_ROOT_ICON_ITEM);
			root_icon_name.transform.SetLocalPosition(POS_ROOT_LABEL_ITEM);
			Texture2D tex = null;
			Texture2D tex_mask = null;
			root_item.SetActive(true);
			root_equip.SetActive(false);
			// The icon is scaled to size / scale_divide: a normal item of size 2.4 gets 2.4 / 1.2
			// = 2.0, while a monster item needs size 3.18 for the same 3.18 / 1.59 = 2.0.
			float scale_divide = 1.2f;
			
			//タイプがmonsterだったら
			if(base_data.type == ExcelData_Item.Type.MONSTER)
			{
				label_name.text = base_data.name;
				// Monster items take their art from the enemy image folder by the texture field;
				// the mask is the same path with "Mask" appended.
				tex = Resources.Load("Image/Enemy/"+base_data.texture) as Texture2D;
				tex_mask = Resources.Load("Image/Enemy/"+base_data.texture+"Mask") as Texture2D;
				label_info.text = StringTable.ITEM_DETAIL_MONSTER_SPHERE_CAPTION;
				label_info.text += StringTable.ITEM_DETAIL_MONSTER_SPHERE_STATUS;
				label_info.text += base_data.info_text;
				// The description reads skill slot 0 with no null check, so a monster item needs
				// at least one skill id that exists in the skill table.
				ExcelData_Skill.SkillData monster_skill = DatabaseManager.Skill.GetDataAtId(base_data.array_skill_id[0]);
				// label_info is built by concatenation: caption, status heading, the item's info
				// text, the skill heading with <skill> replaced by the skill name, then the equip
				// limit string and skill text.
				label_info.text += StringTable.ITEM_DETAIL_MONSTER_SPHERE_SKILL.Replace("<skill>", monster_skill.name);
				label_info.text += monster_skill.EquipLimitString + monster_skill.text;
				scale_divide = 1.59f;
			}
			else
			{
				// Ordinary consumables use the sprite field plus "_detail" under Image/Item, and
				// "_detailMask" for the mask.
				tex = Resources.Load("Image/Item/"+base_data.sprite+"_detail") as Texture2D;
				tex_mask = Resources.Load("Image/Item/"+base_data.sprite+"_detailMask") as Texture2D;
				label_info.text = base_data.info_text;
			}
			
			tex_icon.mainTexture = tex;
			// The mask goes into the material's "_Mask" slot; a missing file gives null from
			// Resources.Load and the as-cast.
			tex_icon.material.SetTexture("_Mask", tex_mask);
			
			tex_icon.gameObject.transform.SetLocalScale(new Vector3(base_data.size/scale_divide, base_data.size/scale_divide, 0.0f));
			// Only this overload re-centres the name label horizontally for consumables.
			label_name.transform.SetLocalPositionX(0.0f);

			// A preview by id never offers Use, only Close.
			root_button_use.SetActive(false);
            root_button_close.SetActive(true);
        }
		//アイテムじゃない場合
		else
		{
			// Equipment swaps the icon position, image scale and name position to the equipment
			// constants.
			root_icon.transform.SetLocalPosition(POS_EQUIP_LAYOUT);
			root_icon_image.transform.SetLocalScale(SCALE_ROOT_ICON_EQUIP);
			root_icon_name.transform.SetLocalPosition(POS_ROOT_LABEL_EQUIP);
			Texture2D tex = Resources.Load("Image/Equip/"+base_data.sprite+"_detail") as Texture2D;
			Texture2D tex_mask = Resources.Load("Image/Equip/"+base_data.sprite+"_detailMask") as Texture2D;
			tex_icon.mainTexture = tex;
			tex_icon.material.SetTexture("_Mask", tex_mask);
			// Equipment art is always shown at unit scale; base_data.size is not used here.
			tex_icon.gameObject.transform.SetLocalScaleToOne();
			root_item.SetActive(false);
			root_equip.SetActive(true);

			#region レアリティ別レベルキャップ
			//レアリティ別レベルキャップ
			int level_cap = 0;
			// Level cap by rarity: NORMAL and any unlisted rarity give 30, RARE 50, HIGH_RARE 80,
			// SUPER_RARE 100. Half of it is the unlock level quoted for the strengthening skill
			// below.
			switch ( base_data.rarity )
			{
			case ExcelData_Item.Rarity.NORMAL:
			default:								level_cap = 30;		break;
			case ExcelData_Item.Rarity.RARE:		level_cap = 50;		break;
			case ExcelData_Item.Rarity.HIGH_RARE:	level_cap = 80;		break;
			case ExcelData_Item.Rarity.SUPER_RARE:	level_cap = 100;	break;
			}
			#endregion

			//名前の設定
			label_name.text = "[F0BD35FF]"+base_data.name+"[-]";
			
			#region ステータス設定

			//攻撃力
			int atk_num = base_data.atk * 10;
			// Stats are shown times ten, so an atk of 12 reads "120"; a zero stat dims its widget
			// to alpha 0.5.
			label_atk.text = atk_num.ToString();
			widget_atk.alpha = atk_num == 0 ? 0.5f : 1.0f;
			
			//物理防御力
			int def_num = base_data.def * 10;
			label_def.text = def_num.ToString();
			widget_def.alpha = def_num == 0 ? 0.5f : 1.0f;
			
			//魔法攻撃力
			int mat_num = base_data.mat * 10;
			label_mat.text = mat_num.ToString();
			widget_mat.alpha = mat_num == 0 ? 0.5f : 1.0f;
			
			//魔法防御力
			int mdf_num = base_data.mdf * 10;
			label_mdf.text = mdf_num.ToString();
			widget_mdf.alpha = mdf_num == 0 ? 0.5f : 1.0f;
			
			//素早さ
			int spd_num = base_data.spd * 10;
			label_spd.text = spd_num.ToString();
			widget_spd.alpha = spd_num == 0 ? 0.5f : 1.0f;

			//攻撃回数
			widget_attack_num.alpha = base_data.category != ExcelData_Item.Category.WEAPON ? 0.5f : 1.0f;

			//レベル設定
            label_level.text = string.Empty + "1" + "/" + level_cap;
			// A preview always reads level "1/cap", for example "1/50" for RARE, and plus level
			// "0/5".
			label_plus_level.text = "0" +  "/" + 5;

			//攻撃回数
			label_attack_num.text = base_data.hit.ToString();
			#endregion

			//召喚モンスターの値を初期化
			monster_unit.SetData(string.Empty);
			//召喚モンスターの値を初期化
			label_monster_name.text = StringTable.PARAM_NONE;
			//召喚モンスターの値を初期化
			label_monster_status_up.text = StringTable.PARAM_NONE;

			#region スキルの設定
			// The label arrays are indexed by the same idx, but only slots 0 to 2 reach them.
			for(int idx=0; idx<base_data.array_skill_id.Length; idx++)
			{
				ExcelData_Skill.SkillData skill = DatabaseManager.Skill.GetDataAtId(base_data.array_skill_id[idx]);

				// A missing skill skips the slot, so its labels keep the text from the previously
				// shown item.
				if(skill == null) continue;

				//スキルの種類を取る
				SkillType skill_type = (SkillType)idx;
				// In the preview, a strengthening skill with a nonzero id is shown locked in gray
				// with cap/2 as the level (RARE 50 gives "25"), id 0 shows none in white, and the
				// monster slot always shows none in gray.
				switch(skill_type)
				{
				//通常
				case SkillType.Normal:
					//名前を表示
					array_label_skill_name[idx].text = StringTable.ITEM_DETAIL_SKILL_NAME.Replace("<skill>", skill.name);
					//効果を表示
					array_label_skill_text[idx].text = skill.text;
					break;

				//強化
				case SkillType.Strength:
					//IDが0以外の場合
					if(skill.id != 0)
					{
						//名前を表示
						array_label_skill_name[idx].text = StringTable.ITEM_DETAIL_SKILL_NAME.Replace("<skill>", skill.name);
						//効果を表示
						array_label_skill_text[idx].text = StringTable.ITEM_DETAIL_SKILL_STRENGTH_NONE.Replace("<level>", (level_cap/2).ToString());
						//効果表記のラベルの色を灰色に
						array_label_skill_text[idx].color = Color.gray;
					}
					//IDが0の場合
					else
					{
						//名前を表示
						array_label_skill_name[idx].text = StringTable.ITEM_DETAIL_SKILL_NAME.Replace("<skill>", skill.name);
						//「なし」を表示
						array_label_skill_text[idx].text = StringTable.PARAM_NONE;
						//効果表記のラベルの色を白に
						array_label_skill_text[idx].color = Color.white;
					}
					break;
				
				//召喚
				case SkillType.Monster:
					//名前を表示
					array_label_skill_name[idx].text = StringTable.ITEM_DETAIL_SKILL_MONSTER.Replace("<skill>", StringTable.PARAM_NONE);
					//効果を表示
					array_label_skill_text[idx].text = StringTable.ITEM_DETAIL_MONSTER_SPHERE_NONE;
					//効果表記のラベルの色を灰色に
					array_label_skill_text[idx].color = Color.gray;
					break;
				}
			}
			#endregion


			//アイテムタイプの表示
			label_weapon_type.text = string.Empty;
			// The label is cleared first, so any type not listed, including non-weapons, shows an
			// empty type.
			switch(base_data.type)
			{
			case ExcelData_Item.Type.SWORD:			label_weapon_type.text = StringTable.ITEM_DETAIL_TYPE_SWORD;		break;
			case ExcelData_Item.Type.LARGE_SWORD:		label_weapon_type.text = StringTable.ITEM_DETAIL_TYPE_LARGE_SWORD;	break;
			case ExcelData_Item.Type.SPEAR:				label_weapon_type.text = StringTable.ITEM_DETAIL_TYPE_SPEAR;		break;
			case ExcelData_Item.Type.AX:				label_weapon_type.text = StringTable.ITEM_DETAIL_TYPE_AX;			break;
			case ExcelData_Item.Type.DAGGER:			label_weapon_type.text = StringTable.ITEM_DETAIL_TYPE_DAGGER;		break;
			case ExcelData_Item.Type.MAGIC:				label_weapon_type.text = StringTable.ITEM_DETAIL_TYPE_MAGIC;		break;
			case ExcelData_Item.Type.SICKLE:			label_weapon_type.text = StringTable.ITEM_DETAIL_TYPE_SICKLE;		break;
			}
		}

		// The preview is not tied to an owned item; the empty guid also hides the favorite toggle
		// below.
		guid = string.Empty;

		//お気に入りを非表示
		root_favorite.SetActive(false);
    }

	/// <summary>
	/// アイテムデータのセット
	/// </summary>
	/// <param name="_guid">GUID</param>
	public void SetData(string _guid, Item._Data _data=null)
	{
		// Same one-time creation of the monster row as in the id overload.
		if(monster_unit == null)
		{
			GameObject obj = PrefabManager.CreateInstance(root_icon_monster, PrefabManager.LIST_INVENTORY_ROW);
			monster_unit = obj.GetComponent<Inventory_Item_Row>();
			monster_unit.DoInit();
		}

		// Data passed by the caller takes precedence; otherwise it is looked up by guid. item_data
		// stays set for OnClickFavorite.
		if(_data != null){ item_data = _data; }
		else{ item_data = ItemManager.GetItemData(_guid); }

		// Master data comes from the owned item's item_id; the steps after this mirror the id
		// overload until the category branch.
		base_data = DatabaseManager.Item.GetItemDataAtId(item_data.item_id);

		if(tex_icon.mainTexture != null)
		{
			tex_icon.mainTexture = null;
		}
		// Frees the previous detail texture now that tex_icon no longer references it.
		Resources.UnloadUnusedAssets();

		switch(base_data.rarity)
		{
			case ExcelData_Item.Rarity.NORMAL: sp_back_element.spriteName = "_dummy";			break;
			case ExcelData_Item.Rarity.RARE: sp_back_element.spriteName = "detail_rare";		break;
			case ExcelData_Item.Rarity.HIGH_RARE: sp_back_element.spriteName = "detail_H_rare";	break;
			case ExcelData_Item.Rarity.SUPER_RARE: sp_back_element.spriteName = "detail_S_rare";break;
		}
		
		switch ( base_data.element )
		{
			case ExcelData_Item.Element.NORMAL:	sp_element.spriteName = "_dummy";					break;
			case ExcelData_Item.Element.FIRE:	sp_element.spriteName = "enemy_attribute_fire";		break;
			case ExcelData_Item.Element.WATER:	sp_element.spriteName = "enemy_attribute_water";	break;
			case ExcelData_Item.Element.WIND:	sp_element.spriteName = "enemy_attribute_wind";		break;
			case ExcelData_Item.Element.LIGHT:	sp_element.spriteName = "enemy_attribute_light";	break;
			case ExcelData_Item.Element.DARK:	sp_element.spriteName = "enemy_attribute_darkness";	break;
		}
		
		switch(base_data.rarity)
		{
		case ExcelData_Item.Rarity.NORMAL:			sp_rarity.spriteName = "detail_N";	break;
		case ExcelData_Item.Rarity.RARE:			sp_rarity.spriteName = "detail_R";	break;
		case ExcelData_Item.Rarity.HIGH_RARE:		sp_rarity.spriteName = "detail_HR";	break;
		case ExcelData_Item.Rarity.SUPER_RARE:		sp_rarity.spriteName = "detail_SR";	break;
		}
		// As in the id overload, the rarity badge stays hidden.
		sp_rarity.enabled = false;

		//お気に入りのハートカラーを変更
		sp_favorite_heart.color = item_data.is_protect ? ColorTable.Favorite_Enable : ColorTable.Favorite_Disable;

		// The plain name is set first; the equipment branch overwrites it with a colored version.
		label_name.text = base_data.name;
		if(base_data.category == ExcelData_Item.Category.CONSUME)
		{
			root_icon.transform.SetLocalPosition(POS_ITEM_LAYOUT);
			root_icon_image.transform.SetLocalScale(SCALE_ROOT_ICON_ITEM);
			root_icon_name.transform.SetLocalPosition(POS_ROOT_LABEL_ITEM);
			Texture2D tex = null;
			Texture2D tex_mask = null;
			root_item.SetActive(true);
			root_equip.SetActive(false);
			float scale_divide = 1.2f;

			//タイプがmonsterだったら
			if(base_data.type == ExcelData_Item.Type.MONSTER)
			{
				label_name.text = base_data.name;
				tex = Resources.Load("Image/Enemy/"+base_data.texture) as Texture2D;
				tex_mask = Resources.Load("Image/Enemy/"+base_data.texture+"Mask") as Texture2D;
				Debug.Log(" tex_mask: " + tex_mask);
				label_info.text = StringTable.ITEM_DETAIL_MONSTER_SPHERE_CAPTION;
				label_info.text += StringTable.ITEM_DETAIL_MONSTER_SPHERE_STATUS;
				label_info.text += base_data.info_text;
				ExcelData_Skill.SkillData monster_skill = DatabaseManager.Skill.GetDataAtId(base_data.array_skill_id[0]);
				label_info.text += StringTable.ITEM_DETAIL_MONSTER_SPHERE_SKILL.Replace("<skill>", monster_skill.name);
				label_info.text += monster_skill.EquipLimitString + monster_skill.text;
				scale_divide = 1.59f;
			}
			else
			{
				tex = Resources.Load("Image/Item/"+base_data.sprite+"_detail") as Texture2D;
				tex_mask = Resources.Load("Image/Item/"+base_data.sprite+"_detailMask") as Texture2D;
				label_info.text = base_data.info_text;
			}

			tex_icon.mainTexture = tex;
			tex_icon.material.SetTexture("_Mask", tex_mask);
			tex_icon.gameObject.transform.SetLocalScale(new Vector3(base_data.size/scale_divide, base_data.size/scale_divide, 0.0f));

            // Use appears only when the item allows the current context: use_home while the home
            // scene is on its Home root, or use_dungeon while on MainGame. For example, an item
            // with only use_dungeon viewed on Home gets the close button.
            if (base_data.use_home && Scene_Home.Instance.CurrentRoot == Scene_Home.Root.Home)
            {
                root_button_use.SetActive(true);
                root_button_close.SetActive(false);
            }
            else if (base_data.use_dungeon && Scene_Home.Instance.CurrentRoot == Scene_Home.Root.MainGame)
            {
                root_button_use.SetActive(true);
                root_button_close.SetActive(false);
            }
            else
            {
                root_button_use.SetActive(false);
                root_button_close.SetActive(true);
            }
		}
		//アイテムじゃない場合
		else
		{
			// Equipment layout, texture and scale are set exactly as in the id overload.
			root_icon.transform.SetLocalPosition(POS_EQUIP_LAYOUT);
			root_icon_image.transform.SetLocalScale(SCALE_ROOT_ICON_EQUIP);
			root_icon_name.transform.SetLocalPosition(POS_ROOT_LABEL_EQUIP);
			Texture2D tex = Resources.Load("Image/Equip/"+base_data.sprite+"_detail") as Texture2D;
			Texture2D tex_mask = Resources.Load("Image/Equip/"+base_data.sprite+"_detailMask") as Texture2D;
			tex_icon.mainTexture = tex;
			tex_icon.material.SetTexture("_Mask", tex_mask);
			tex_icon.gameObject.transform.SetLocalScaleToOne();
            root_item.SetActive(false);
            root_equip.SetActive(true);

			// The name is wrapped in an NGUI color tag, with [-] ending it.
			label_name.text = "[F0BD35FF]"+base_data.name+"[-]";
			
			#region 召喚モンスターの設定
			//召喚モンスターID -1は装備していない状態
			if(item_data.enchant_id >= 0)
			{
				//召喚モンスターの名前とIDを取る
				ExcelData_Item.ItemData enchant_item_data = DatabaseManager.Item.GetItemDataAtId(item_data.enchant_id);

				//召喚モンスターのユニット表示
				monster_unit.SetData(enchant_item_data.id);

				//召喚モンスターの名前の表示
				label_monster_name.text = enchant_item_data.name;

				//召喚モンスターの攻撃力上昇の表示
				label_monster_status_up.text = enchant_item_data.info_text;

				//召喚モンスターのデータ		
				Status_Base mondama_up_status = PlayerManager.GetMondamaUpStatus(item_data.enchant_id);
				
				#region ステータス設定
				
				//攻撃力
				int atk_num = item_data.GetLevelCalcValue(Item.CalcState.ATK) * 10;
				// A stat the enchanted monster raises is shown as the sum, colored, at full alpha:
				// a level value of 12 with a bonus of 3 reads 120 + 30 = "150". A bonus of zero or
				// less falls back to the plain display.
				if(mondama_up_status.atk > 0)
				{
					label_atk.text = "[F0BD35FF]" + (atk_num + mondama_up_status.atk * 10) + "[-]";
					widget_atk.alpha = 1.0f;
				}
				else
				{
					label_atk.text = atk_num.ToString();
					widget_atk.alpha = atk_num == 0 ? 0.5f : 1.0f;
				}
				
				//物理防御力
				int def_num = item_data.GetLevelCalcValue(Item.CalcState.DEF) * 10;
				// Same rule for physical defense.
				if(mondama_up_status.def > 0)
				{
					label_def.text = "[F0BD35FF]" + (def_num + mondama_up_status.def * 10) + "[-]";
					widget_def.alpha = 1.0f;
				}
				else
				{
					label_def.text = def_num.ToString();
					widget_def.alpha = def_num == 0 ? 0.5f : 1.0f;
					
				}
				
				//魔法攻撃力
				int mat_num = item_data.GetLevelCalcValue(Item.CalcState.MAT) * 10;
				// Same rule for magic attack.
				if(mondama_up_status.mat > 0)
				{
					label_mat.text = "[F0BD35FF]" + (mat_num + mondama_up_status.mat * 10) + "[-]";
					widget_mat.alpha = 1.0f;
				}
				else
				{
					label_mat.text = mat_num.ToString();
					widget_mat.alpha = mat_num == 0 ? 0.5f : 1.0f;
				}
				
				//魔法防御力
				int mdf_num = item_data.GetLevelCalcValue(Item.CalcState.MDF) * 10;
				// Same rule for magic defense.
				if(mondama_up_status.mdf > 0)
				{
					label_mdf.text = "[F0BD35FF]" + (mdf_num + mondama_up_status.mdf * 10) + "[-]";
					widget_mdf.alpha = 1.0f;
				}
				else
				{
					label_mdf.text = mdf_num.ToString();
					widget_mdf.alpha = mdf_num == 0 ? 0.5f : 1.0f;
				}
				
				//素早さ
				int spd_num = item_data.GetLevelCalcValue(Item.CalcState.SPD) * 10;
				// Same rule for speed.
				if(mondama_up_status.spd > 0)
				{
					label_spd.text = "[F0BD35FF]" + (spd_num + mondama_up_status.spd * 10) + "[-]";
					widget_spd.alpha = 1.0f;
				}
				else
				{
					label_spd.text = spd_num.ToString();
					widget_spd.alpha = spd_num == 0 ? 0.5f : 1.0f;
				}
				#endregion
			}
			//召喚装備をしていない場合
			else
			{
				//召喚モンスターの値を初期化
				monster_unit.SetData(string.Empty);
				//召喚モンスターの値を初期化
				label_monster_name.text = StringTable.PARAM_NONE;
				//召喚モンスターの値を初期化
				label_monster_status_up.text = StringTable.PARAM_NONE;

				#region ステータス設定
				//攻撃力
				int atk_num = item_data.GetLevelCalcValue(Item.CalcState.ATK) * 10;
				// Values come from the item's level calculation rather than base_data, still times
				// ten and dimmed when zero.
				label_atk.text = atk_num.ToString();
				widget_atk.alpha = atk_num == 0 ? 0.5f : 1.0f;
				
				//物理防御力
				int def_num = item_data.GetLevelCalcValue(Item.CalcState.DEF) * 10;
				label_def.text = def_num.ToString();
				widget_def.alpha = def_num == 0 ? 0.5f : 1.0f;
				
				//魔法攻撃力
				int mat_num = item_data.GetLevelCalcValue(Item.CalcState.MAT) * 10;
				label_mat.text = mat_num.ToString();
				widget_mat.alpha = mat_num == 0 ? 0.5f : 1.0f;
				
				//魔法防御力
				int mdf_num = item_data.GetLevelCalcValue(Item.CalcState.MDF) * 10;
				label_mdf.text = mdf_num.ToString();
				widget_mdf.alpha = mdf_num == 0 ? 0.5f : 1.0f;
				
				//素早さ
				int spd_num = item_data.GetLevelCalcValue(Item.CalcState.SPD) * 10;
				label_spd.text = spd_num.ToString();
				widget_spd.alpha = spd_num == 0 ? 0.5f : 1.0f;
				#endregion
			}
			#endregion

			//攻撃回数
			widget_attack_num.alpha = base_data.category != ExcelData_Item.Category.WEAPON ? 0.5f : 1.0f;
			
			//レベル設定
			if(item_data.add_limit > 0)
			{
				// The level text is colored once the plus level is above zero; the cap comes from
				// GetLevelCap() with no argument.
				label_level.text = "[F0BD35FF]" + item_data.level + "/" + item_data.GetLevelCap() + "[-]";
			}
			else
			{
				label_level.text = string.Empty + item_data.level + "/" + item_data.GetLevelCap();
			}
			// The plus level is shown out of a fixed 5, for example "2/5".
			label_plus_level.text = string.Empty + item_data.add_limit +  "/" + 5;

			//攻撃回数
			label_attack_num.text = base_data.hit.ToString();

			#region スキル設定
			// Here each case fetches its own skill, since the monster slot reads the enchant's
			// skill rather than this item's.
			for(int idx=0; idx<base_data.array_skill_id.Length; idx++)
			{
				ExcelData_Skill.SkillData skill = null;
				//スキルの種類を取る
				SkillType skill_type = (SkillType)idx;
				switch(skill_type)
				{
				//通常
				case SkillType.Normal:
					// A null normal skill leaves slot 0's labels unchanged.
					skill = DatabaseManager.Skill.GetDataAtId(base_data.array_skill_id[idx]);
					//スキルがnullじゃなかったら
					if(skill != null)
					{
						//名前を表示
						array_label_skill_name[idx].text = StringTable.ITEM_DETAIL_SKILL_NAME.Replace("<skill>", skill.name);
						//効果を表示
						array_label_skill_text[idx].text = skill.text;
					}
					break;

				//強化
				case SkillType.Strength:
					// The strengthening skill unlocks at half of GetLevelCap(false): with a cap of
					// 50 it shows in white from level 25 on, and in gray with "25" below that.
					// Skill id 0 is always shown as unlocked.
					skill = DatabaseManager.Skill.GetDataAtId(base_data.array_skill_id[idx]);
					//スキルがnullじゃなかったら
					if(skill != null)
					{
						//名前を表示
						array_label_skill_name[idx].text = StringTable.ITEM_DETAIL_SKILL_NAME.Replace("<skill>", skill.name);

						//発動条件を満たしているか、スキルIDが0の場合
						if(item_data.level >= item_data.GetLevelCap(false)/2 || skill.id == 0)
						{
							//効果を表示
							array_label_skill_text[idx].text = skill.text;
							//効果表記のラベルの色を白に
							array_label_skill_text[idx].color = Color.white;
						}
						else
						{
							//効果を表示
							array_label_skill_text[idx].text = StringTable.ITEM_DETAIL_SKILL_STRENGTH_NONE.Replace("<level>", (item_data.GetLevelCap(false)/2).ToString());
							//効果表記のラベルの色を灰色に
							array_label_skill_text[idx].color = Color.gray;
						}
					}
					break;
				
				//召喚
				case SkillType.Monster:
					// The monster slot compares enchant_id against exactly -1; otherwise it shows
					// slot 0 of the enchant item's skills, in white, with its equip limit prefix.
					if(item_data.enchant_id == -1)
					{
						//名前を表示
						array_label_skill_name[idx].text = StringTable.ITEM_DETAIL_SKILL_MONSTER.Replace("<skill>", StringTable.PARAM_NONE);
						//効果を表示
						array_label_skill_text[idx].text = StringTable.ITEM_DETAIL_MONSTER_SPHERE_NONE;
						//効果表記のラベルの色を灰色に
						array_label_skill_text[idx].color = Color.gray;
					}
					else
					{
						//召喚モンスターを取る
						ExcelData_Item.ItemData enchant_item_data = DatabaseManager.Item.GetItemDataAtId(item_data.enchant_id);

						//IDの0が召喚モンスターのスキルなので、スキルを代入
						skill = DatabaseManager.Skill.GetDataAtId(enchant_item_data.array_skill_id[0]);
						//スキルがnullじゃなかったら
						if(skill != null)
						{
							//名前を表示
							array_label_skill_name[idx].text = StringTable.ITEM_DETAIL_SKILL_MONSTER.Replace("<skill>", skill.name);
							//効果を表示
							array_label_skill_text[idx].text = skill.EquipLimitString + skill.text;
							//効果表記のラベルの色を白に
							array_label_skill_text[idx].color = Color.white;
						}
					}
					break;
				}
			}
			#endregion


			//アイテムタイプの表示
			label_weapon_type.text = string.Empty;
			switch(base_data.type)
			{
			case ExcelData_Item.Type.SWORD:			label_weapon_type.text = StringTable.ITEM_DETAIL_TYPE_SWORD;		break;
			case ExcelData_Item.Type.LARGE_SWORD:		label_weapon_type.text = StringTable.ITEM_DETAIL_TYPE_LARGE_SWORD;	break;
			case ExcelData_Item.Type.SPEAR:			label_weapon_type.text = StringTable.ITEM_DETAIL_TYPE_SPEAR;		break;
			case ExcelData_Item.Type.AX:				label_weapon_type.text = StringTable.ITEM_DETAIL_TYPE_AX;		break;
			case ExcelData_Item.Type.DAGGER:			label_weapon_type.text = StringTable.ITEM_DETAIL_TYPE_DAGGER;	break;
			case ExcelData_Item.Type.MAGIC:			label_weapon_type.text = StringTable.ITEM_DETAIL_TYPE_MAGIC;	break;
			case ExcelData_Item.Type.SICKLE:			label_weapon_type.text = StringTable.ITEM_DETAIL_TYPE_SICKLE;	break;
			}
		}
		
		// The guid is kept for OnClickUse, and the favorite toggle is shown only when it is
		// non-empty.
		guid = _guid;

		//GUIDが空白じゃない場合
		root_favorite.SetActive(!string.IsNullOrEmpty(guid));
	}
	
	/// <summary>
	/// Raises the click use event.
	/// </summary>
	public void OnClickUse()
	{
		//アイテムタイプなら
		if(base_data.category == ExcelData_Item.Category.CONSUME)
		{
			// Only consumables apply an effect; any category still goes on to the log, consumption
			// and window refresh below.
			switch(base_data.type)
			{
			case ExcelData_Item.Type.RECOVERY_HP:
				PlayerManager pmanager = PlayerManager.Instance;
				// A recovery value of 1.0 or less is a fraction of the equipped max HP, anything
				// larger is a flat amount: 0.3 with 500 HP heals (int)150, while 200 heals 200.
				// The cast truncates.
				pmanager.SetRecovery(base_data.recovery_hp <= 1.0f ? (int)(base_data.recovery_hp * PlayerManager.EquipStatus.hp) : (int)base_data.recovery_hp, 0);
				break;
			case ExcelData_Item.Type.RECOVERY_MP:
				PlayerManager pmanager2 = PlayerManager.Instance;
				// MP uses the same fraction-or-flat rule against the equipped max MP.
				pmanager2.SetRecovery(0, base_data.recovery_mp <= 1.0f ? (int)(base_data.recovery_mp * PlayerManager.EquipStatus.mp) : (int)base_data.recovery_mp);
				break;
			case ExcelData_Item.Type.RECOVERY_HP_MP:
				PlayerManager pmanager3 = PlayerManager.Instance;
				Debug.Log("HPとMP回復する");
				// Both values are worked out independently by the same rule and applied in one
				// call.
				pmanager3.SetRecovery(base_data.recovery_hp <= 1.0f ? (int)(base_data.recovery_hp * PlayerManager.EquipStatus.hp) : (int)base_data.recovery_hp, base_data.recovery_mp <= 1.0f ? (int)(base_data.recovery_mp * PlayerManager.EquipStatus.mp) : (int)base_data.recovery_mp);
				break;

			//状態異常回復の場合
			case ExcelData_Item.Type.RECOVERY_AILMENT:
				BattleManager.StatusAilment recovery_status_ailment = BattleManager.StatusAilment.None;

				// Ailment items store a digit-coded ailment number in recovery_hp; it is truncated
				// to int and decoded by GetStatusAilment.
				recovery_status_ailment = GetStatusAilment((int)base_data.recovery_hp);

				PlayerManager pmanager4 = PlayerManager.Instance;
				pmanager4.Cure(recovery_status_ailment);

				Debug.Log("状態異常を回復するアイテムを使用 状態異常" + recovery_status_ailment);
				break;

			//状態異常付与の場合
			case ExcelData_Item.Type.ADD_AILMENT:
				BattleManager.StatusAilment ailment_status_ailment = BattleManager.StatusAilment.None;
				
				// Decoded the same way; IsItemAddAilment then decides from a Random.value roll
				// between 0 and 1 whether the enemy receives it.
				ailment_status_ailment = GetStatusAilment((int)base_data.recovery_hp);

				//敵に状態異常を付与するか確認
				if(SkillManager.Instance.IsItemAddAilment(Random.value))
				{
					//状態異常の付与
					EnemyManager.Instance.AddStatusAilment(ailment_status_ailment);
				}
				//状態異常が付与しなかった
				else
				{
					// On a failed roll, the "came off" message is logged after a 0.2 second delay.
					TaskManager.WaitAfterExec(0.2f, ()=>
					{
						Window_Log.Add(StringTable.BATTLE_ITEM_COMES_OFF.Replace("<player>", PlayerManager.Name).Replace("<item>", base_data.name));
					});
				}

				break;

			//ステータス上昇ポイント初期化の場合
			case ExcelData_Item.Type.STATUS_P_RESET:
				//プレイヤーのステータス上昇値を初期化する
				PlayerManager.Instance.ResetAllocStatus();

				//セーブ
				SaveDataManager.Instance.Save();

				//効果音
				AudioManager.Instance.PlaySe(AudioManager.SE.Heal);

				//ポップアップダイアログを表示
				DialogManager.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, StringTable.ITEM_DETAIL_STATUS_P_RESET, ()=>{});
				break;

			//ステータス上昇値追加の場合
			case ExcelData_Item.Type.STATUS_P_ADD:
				//プレイヤーのステータス上昇値を追加する
				PlayerManager.Instance.AddAllocStatus();

				//セーブ
				SaveDataManager.Instance.Save();

				//効果音
				AudioManager.Instance.PlaySe(AudioManager.SE.Heal);

				//ポップアップダイアログを表示
				DialogManager.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, StringTable.ITEM_DETAIL_STATUS_P_ADD, ()=>{});
				break;

			}

		}

		//アイテムメッセージ
		Window_Log.Add(StringTable.BATTLE_PLAYER_ITEM_USE.Replace("<player>", PlayerManager.Name).Replace("<item>", base_data.name));

		//アイテム消費
		ItemManager.Sub(guid);

		//一旦インベントリ更新
		Window_Item.RefreshInventory(Window_Item.CurrentType);
		// Both inventories are refreshed after ItemManager.Sub, so they show the item after
		// consumption.
		Window_Equip.RefreshInventory();

		//装備ウィンドウ閉じる
		Window_Equip.Instance.Close();
		
		//詳細確認非表示する
		ItemManager.Instance.CloseDetail();

		//クエスト・ダンジョン状態なら
		if(MainGameManager.IsBattleState)
		{
			//アイテムウィンドウ閉じる
			Window_Item.Instance.Close(Window_Item.Mode.QUEST);

			//アイテム使用
			BattleManager.Instance.ActionPlayerItemUse();
		}
	}

	/// <summary>
	/// 状態異常を取る
	/// </summary>
	public BattleManager.StatusAilment GetStatusAilment(int _id)
	{
		// Walks the decimal digits from the millions place down to the ones: each digit equal to 1
		// sets flag 2^position. For example, 1010 sets 2^3 = 8 and 2^1 = 2, giving 10. Digits
		// other than 1 set nothing, and 0 returns None.
		int ailment = 1000000;
		int digit = 6;

		BattleManager.StatusAilment status_ailment = BattleManager.StatusAilment.None;
		
		// Seven passes, with ailment going 1000000, 100000 and so on down to 1 while digit goes 6
		// down to 0.
		while(ailment >= 1)
		{
			// At this point _id is below ten times ailment, so the quotient is the current digit;
			// a value of 2,000,000 or more gives a quotient of 2 in the first pass and sets
			// nothing there.
			if(_id/ailment == 1)
			{
				// Mathf.Pow returns a float; the powers of two up to 64 convert to int exactly.
				status_ailment |= (BattleManager.StatusAilment)(int)Mathf.Pow(2, digit);
			}
			
			// Removing the handled digit keeps each later quotient to a single digit.
			_id %= ailment;
			ailment /= 10;
			digit--;
		}

		return status_ailment;
	}
	
	/// <summary>
	/// Raises the click favorite event.
	/// </summary>
	public void OnClickFavorite()
	{
		// item_data is assigned only by the guid overload, and the favorite root is shown only
		// after that call; this toggles the protect flag on that object and recolors the heart to
		// match.
		item_data.is_protect = !item_data.is_protect;

		//お気に入りのハートカラーを変更
		sp_favorite_heart.color = item_data.is_protect ? ColorTable.Favorite_Enable : ColorTable.Favorite_Disable;
	}
}
