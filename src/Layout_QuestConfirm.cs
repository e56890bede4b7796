/*
 * Fills a quest confirmation panel by copying the text and sprite names shown on already-populated
 * dungeon and area rows, picking a terms label from the area's type, and filling a friend row.
 * SetDungeonData and SetAreaData read from UI rows rather than from raw data, so those rows must
 * already show the right values when these are called. Only the SetFriendData overloads start the
 * panel's motion tween; the dungeon and area setters change labels without animating anything.
 */
using UnityEngine;

public class Layout_QuestConfirm : CommonLib.Singleton<Layout_QuestConfirm>
{
	public UILabel label_dungeon;
	public UISprite sp_icon;
	public UILabel label_star;
	public UISprite sp_element;
	
	public UILabel label_area;
	public UILabel label_stamina;
	public UILabel label_floor;
	public UILabel label_terms;

	public Quest_Friend_Row friend_row;
	
	[SerializeField]
	private MotionTweenManager motionTweenManager;

	/// <summary>
	/// Copies what the dungeon row currently displays, so the panel mirrors that row as it is at
	/// the moment of the call.
	/// </summary>
	public void SetDungeonData(Quest_Dungeon_Row _row)
	{
		label_dungeon.text = _row.label_dungeon.text;
		sp_icon.spriteName = _row.sp_icon.spriteName;
		label_star.text = _row.label_star.text;
		sp_element.spriteName = _row.sp_element.spriteName;
	}

	/// <summary>
	/// Area labels are copied from the row, but the terms text comes from the area data's type.
	/// </summary>
	public void SetAreaData(Quest_Area_Row _row, ExcelData_DungeonArea.DungeonAreaData _data)
	{
		label_area.text = _row.label_area.text;
		label_stamina.text = _row.label_stamina.text;
		label_floor.text = _row.label_floor.text;
		// Type values not listed here fall to the default case and show the NONE terms text. The
		// weapon types share one string, as do the elemental weapon types and the two equip types.
		// EVENT_2 and EVENT_6 both show the EVENT_0 text, and EVENT_4 shows the TRAM text.
		switch(_data.type)
		{
			default:
				label_terms.text = StringTable.LAYOUT_QUEST_DUNGEON_TERMS_NONE;
				break;
			case ExcelData_DungeonArea.Type.SEARCH:
				label_terms.text = StringTable.LAYOUT_QUEST_DUNGEON_TERMS_SEARCH;
				break;
			case ExcelData_DungeonArea.Type.FIX_WEPON_SWORD:
			case ExcelData_DungeonArea.Type.FIX_WEPON_LARGESWORD:
			case ExcelData_DungeonArea.Type.FIX_WEPON_DAGGER:
			case ExcelData_DungeonArea.Type.FIX_WEPON_SPEAR:
			case ExcelData_DungeonArea.Type.FIX_WEPON_AX:
			case ExcelData_DungeonArea.Type.FIX_WEPON_MAGIC:
				label_terms.text = StringTable.LAYOUT_QUEST_DUNGEON_TERMS_FIX_WEPON;
				break;
			case ExcelData_DungeonArea.Type.FIX_WEAPON_FIRE:
			case ExcelData_DungeonArea.Type.FIX_WEAPON_WATER:
			case ExcelData_DungeonArea.Type.FIX_WEAPON_WIND:
			case ExcelData_DungeonArea.Type.FIX_WEAPON_DARK:
			case ExcelData_DungeonArea.Type.FIX_WEAPON_LIGHT:
				label_terms.text = StringTable.LAYOUT_QUEST_DUNGEON_TERMS_FIX_WEPON_ELEMENT;
				break;
			case ExcelData_DungeonArea.Type.FIX_EQUIP_NORMAL:
			case ExcelData_DungeonArea.Type.FIX_EQUIP_RARE:
				label_terms.text = StringTable.LAYOUT_QUEST_DUNGEON_TERMS_FIX_EQUIP;
				break;
			case ExcelData_DungeonArea.Type.BOSS:
				label_terms.text = StringTable.LAYOUT_QUEST_DUNGEON_TERMS_BOSS;
				break;
			case ExcelData_DungeonArea.Type.WEEK_ORE:
				label_terms.text = StringTable.LAYOUT_QUEST_DUNGEON_TERMS_WEEK_ORE;
				break;
			case ExcelData_DungeonArea.Type.WEEK_GOLD:
				label_terms.text = StringTable.LAYOUT_QUEST_DUNGEON_TERMS_WEEK_GOLD;
				break;
			case ExcelData_DungeonArea.Type.EXPERIENCE:
				label_terms.text = StringTable.LAYOUT_QUEST_DUNGEON_TERMS_EXPERIENCE;
				break;
			case ExcelData_DungeonArea.Type.REINBOW_ORE:
				label_terms.text = StringTable.LAYOUT_QUEST_DUNGEON_TERMS_REINBOW_ORE;
				break;
			case ExcelData_DungeonArea.Type.ORE:
				label_terms.text = StringTable.LAYOUT_QUEST_DUNGEON_TERMS_ORE;
				break;
			case ExcelData_DungeonArea.Type.EVENT_2:
				label_terms.text = StringTable.LAYOUT_QUEST_DUNGEON_TERMS_EVENT_0;
				break;
			case ExcelData_DungeonArea.Type.MONDAMA:
				label_terms.text = StringTable.LAYOUT_QUEST_DUNGEON_TERMS_MONDAMA;
				break;
			case ExcelData_DungeonArea.Type.EVENT_4:
				label_terms.text = StringTable.LAYOUT_QUEST_DUNGEON_TERMS_TRAM;
				break;
			case ExcelData_DungeonArea.Type.EVENT_6:
				label_terms.text = StringTable.LAYOUT_QUEST_DUNGEON_TERMS_EVENT_0;
				break;
		}

	}

	/// <summary>
	/// Fills the friend row from the given user and plays the panel's motion.
	/// </summary>
	public void SetFriendData(NiftyNetwork.ReturnData.UserData _data)
	{
		friend_row.SetData(_data);
		motionTweenManager.StartMotion();
	}

	/// <summary>
	/// Sets the friend row's name label to the no-friend text, calls the row's parameterless
	/// SetData, then plays the same motion as the other overload.
	/// </summary>
	public void SetFriendData()
	{
		friend_row.label_name.text = StringTable.LAYOUT_QUEST_NO_FRIED;
		friend_row.SetData();
		motionTweenManager.StartMotion();
	}



}
