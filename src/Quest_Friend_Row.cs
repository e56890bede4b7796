/*
 * Shows one player row in a friend selection list: level, name, nickname, team emblem, equipped
 * weapons and a friend point bonus. One SetData overload hides the player parts and shows the
 * no-friend label. The other two fill the stored fields, either from plain values or from a server
 * user record, and then share _SetData to draw them. The weapon string is colon-separated entries
 * with slash-separated fields. _SetData places the non-empty entries into consecutive slots, and
 * _GetWeaponData counts the same way, so each weapon click handler opens the weapon shown in that
 * slot. OnClickSelf passes the stored user record to act_click.
 */
using UnityEngine;
using System;

public class Quest_Friend_Row : MonoBehaviour
{
	/// <summary>
	/// チーム表示用エンブレムスプライト
	/// </summary>
	public UISprite sp_emblem;
	
	/// <summary>
	/// レベル
	/// </summary>
	public UILabel label_level;
	/// <summary>
	/// 名前
	/// </summary>
	public UILabel label_name;
	/// <summary>
	/// 二つ名
	/// </summary>
	public UILabel label_nickname;

	/// <summary>
	/// フレンド系オブジェクトの親
	/// </summary>
	public GameObject[] array_friend_obj;
	/// <summary>
	/// フレンド無しの表示
	/// </summary>
	public UILabel label_single;

	/// <summary>
	/// Parent objects for the weapon slots. When array_weapon_item is empty, _SetData creates one
	/// item unit under each.
	/// </summary>
	public GameObject[] obj_root_weapon;
	/// <summary>
	/// 武器装備
	/// </summary>
	public ItemUnit[] array_weapon_item;

	/// <summary>
	/// レベルラベル
	/// </summary>
	public UILabel[] array_label_lv;

	public GameObject root_friend;
	public GameObject root_fp;
	public UILabel label_fp;

	/// <summary>
	/// Receives this row and user_data; only the user record overload of SetData sets user_data.
	/// </summary>
	public Action<Quest_Friend_Row, NiftyNetwork.ReturnData.UserData> act_click;

	int team_idx;
	int level;
	string user_name		= string.Empty;
	string nick_name		= string.Empty;
	string[] array_weapon_data;
	string status_data;
	bool is_friend;
	string user_id			= string.Empty;
	NiftyNetwork.ReturnData.UserData user_data;

	public int TeamIdx
	{
		get { return team_idx; }
	}
	public int Level
	{
		get { return level; }
	}
	public string UserName
	{
		get { return user_name; }
	}
	public string Nickname
	{
		get { return nick_name; }
	}
	public string[] ArrayWeaponData
	{
		get { return array_weapon_data; }
	}
	public string StatusData
	{
		get { return status_data;}
	}
	public bool IsFriend
	{
		get { return is_friend; }
	}
	public string UserId
	{
		get { return user_id; }
	}
	
	/// <summary>
	/// 詳細を出すとバグになるので応急処置
	/// </summary>
	public void SetBattleFriendLayout()
	{
		// Acts on the item units present at the time of the call; with an empty array it does
		// nothing.
		foreach (ItemUnit item_unit in array_weapon_item) {
			item_unit.SetBattleFriendLayout();
		}
	}
	
	/// <summary>
	/// フレンドIDが無い場合
	/// </summary>
	public void SetData()
	{
		// Only the player objects and the no-friend label change here; the stored fields keep
		// their earlier values.
		foreach( GameObject obj_friend in array_friend_obj )
		{
			obj_friend.SetActive(false);
		}
		label_single.enabled = true;
	}

	/// <summary>
	/// フレンドIDじゃない場合
	/// </summary>
	/// <param name="_team_idx"></param>
	/// <param name="_level"></param>
	/// <param name="_user_name"></param>
	/// <param name="_nick_name"></param>
	/// <param name="_array_weapon_data"></param>
	public void SetData(int _team_idx, int _level, string _user_name, string _nick_name, string[] _array_weapon_data,bool _is_friend,string _user_id)
	{
		// Values are stored as given; status_data and user_data are left as they were.
		foreach( GameObject obj_friend in array_friend_obj )
		{
			obj_friend.SetActive(true);
		}
		level = _level;
		team_idx = _team_idx;
		user_name = _user_name;
		nick_name = _nick_name;
		array_weapon_data = _array_weapon_data;
		is_friend = _is_friend;
		user_id = _user_id;

		_SetData();
	}
	
	//フレンド取得
	public void SetData(NiftyNetwork.ReturnData.UserData _data)
	{
		foreach( GameObject obj_friend in array_friend_obj )
		{
			obj_friend.SetActive(true);
		}
		
		user_data 		= _data;
		
		level 			= user_data.level;
		user_name 		= user_data.userName;
		// The nickname arrives as an id and is turned into its display name through the nickname
		// table.
		nick_name 		= DatabaseManager.NickName.GetDataAtId(user_data.nickname).Name;	//二つ名文字列に変換
		team_idx 		= user_data.team;
		status_data 	= user_data.status;
		// Splitting on ':' gives one entry per weapon; empty entries are skipped when drawing.
		array_weapon_data = user_data.weapon.Split(':');
		is_friend 		= user_data.isFriend;
		user_id 		= user_data.userId;

		_SetData();
	}
	
	private void _SetData()
	{
        label_level.text = StringTable.PARAM_LEVEL + level;
		label_name.text = user_name;
		// name 二つ名
		label_nickname.text = nick_name;
		
		//武器情報
		if (array_weapon_item.Length == 0) {
			// Item units are built only when none were assigned, and later calls reuse them.
			array_weapon_item = new ItemUnit[obj_root_weapon.Length];
			for (int i = 0; i < obj_root_weapon.Length; i++) {
				GameObject temp_weapon = PrefabManager.CreateInstance (
				                         	obj_root_weapon [i],
				                         	PrefabManager.LIST_ITEM_UNIT
				                         );
				array_weapon_item [i] = temp_weapon.GetComponent<ItemUnit> ();
			}
		}
		//チーム情報
		switch( team_idx )
		{
		// Team indexes 0 to 5 map to the six emblems; any other value keeps the previous sprite.
		case 0:
			sp_emblem.spriteName = "corps_symbol_01";
			break;
		case 1:
			sp_emblem.spriteName = "corps_symbol_02";
			break;
		case 2:
			sp_emblem.spriteName = "corps_symbol_03";
			break;
		case 3:
			sp_emblem.spriteName = "corps_symbol_04";
			break;
		case 4:
			sp_emblem.spriteName = "corps_symbol_05";
			break;
		case 5:
			sp_emblem.spriteName = "corps_symbol_06";
			break;
		}
		
		// 全枠初期化
		foreach( ItemUnit temp_unit in array_weapon_item )
		{
			// Every slot is blanked before filling, so slots past the last weapon stay empty when
			// a row is redrawn with fewer weapons.
			temp_unit.SetData(string.Empty);
			temp_unit.SetWeaponBlank();
		}
		
		{
			//出陣武将管理用のカウント
			int k = 0;
			// k advances only for non-empty entries, so "a::b" fills slots 0 and 1, not 0 and 2.
			// The label and unit arrays must be at least as long as the number of non-empty
			// entries.
			for( int i = 0; i < array_weapon_data.Length; i++ )
			{
				if( string.IsNullOrEmpty(array_weapon_data[i]) == true )
					continue;
				
				string[] array_weapon_data_status = array_weapon_data[i].Split('/');
				Item._Data temp_data = new Item._Data();
				// Field positions inside each '/' entry come from NetworkDataDefine; a non-numeric
				// field makes int.Parse throw.
				temp_data.item_id        = int.Parse(array_weapon_data_status[NetworkDataDefine.WEAPON_DATA_ID]);
				temp_data.level          = int.Parse(array_weapon_data_status[NetworkDataDefine.WEAPON_DATA_LEVEL]);
				temp_data.enchant_id     = int.Parse(array_weapon_data_status[NetworkDataDefine.WEAPON_DATA_ENCHANT_ID]);
				temp_data.add_limit      = int.Parse(array_weapon_data_status[NetworkDataDefine.WEAPON_DATA_ADD_LIMIT]);
				array_label_lv[k].text   = "LV" + temp_data.level;
				//カウントの仕方を変えないようにする
				array_weapon_item[k].SetData( temp_data );
				array_weapon_item[k].SetBackEffect( 0, false);
				k++;
			}
			label_single.enabled = false;
			
			// The friend point part shows only when root_fp is assigned. Friends get FP+30 and
			// others FP+10, and root_friend follows is_friend.
			if(root_fp != null) {
				root_friend.SetActive(is_friend);
				root_fp.SetActive(true);
				label_fp.text = "FP+" + (!is_friend ?  10 : 30);
			}
		}
	}
	
	/// <summary>
	/// Returns the weapon entry shown in the given slot, counting only non-empty entries as in _SetData.
	/// </summary>
	private string _GetWeaponData(int slot)
	{
		// Example: for entries "", "a", "b", slot 0 returns "a" and slot 1 returns "b". A slot
		// beyond the non-empty count returns null, and the calling handler then does nothing.
		foreach( string weapon_data in array_weapon_data )
		{
			if( string.IsNullOrEmpty(weapon_data) == true )
				continue;
			if( slot == 0 )
				return weapon_data;
			slot--;
		}
		return null;
	}
	
	public void OnClickWeapon1()
	{
		// This parses the weapon shown in slot 0 with the same '/' field layout used in _SetData.
		string weapon_data = _GetWeaponData(0);
		if( weapon_data == null )
			return;
		string[] array_weapon_data_status = weapon_data.Split('/');
		Item._Data temp_data = new Item._Data();
		temp_data.item_id        = int.Parse(array_weapon_data_status[NetworkDataDefine.WEAPON_DATA_ID]);
		temp_data.level          = int.Parse(array_weapon_data_status[NetworkDataDefine.WEAPON_DATA_LEVEL]);
		temp_data.enchant_id     = int.Parse(array_weapon_data_status[NetworkDataDefine.WEAPON_DATA_ENCHANT_ID]);
		temp_data.add_limit      = int.Parse(array_weapon_data_status[NetworkDataDefine.WEAPON_DATA_ADD_LIMIT]);

		// The touch sound plays only after parsing finishes, and then the detail view opens with
		// the parsed data.
		CommonLib.Singleton<AudioManager>.Instance.PlaySe( AudioManager.SE.Touch, -1);
		ItemManager.OpenDetail( temp_data );
	}
	
	public void OnClickWeapon2()
	{
		// Same steps as OnClickWeapon1, for the second shown slot.
		string weapon_data = _GetWeaponData(1);
		if( weapon_data == null )
			return;
		string[] array_weapon_data_status = weapon_data.Split('/');
		Item._Data temp_data = new Item._Data();
		temp_data.item_id        = int.Parse(array_weapon_data_status[NetworkDataDefine.WEAPON_DATA_ID]);
		temp_data.level          = int.Parse(array_weapon_data_status[NetworkDataDefine.WEAPON_DATA_LEVEL]);
		temp_data.enchant_id     = int.Parse(array_weapon_data_status[NetworkDataDefine.WEAPON_DATA_ENCHANT_ID]);
		temp_data.add_limit      = int.Parse(array_weapon_data_status[NetworkDataDefine.WEAPON_DATA_ADD_LIMIT]);

		CommonLib.Singleton<AudioManager>.Instance.PlaySe( AudioManager.SE.Touch, -1);
		ItemManager.OpenDetail( temp_data );
	}
	
	public void OnClickWeapon3()
	{
		// Same steps as OnClickWeapon1, for the third shown slot.
		string weapon_data = _GetWeaponData(2);
		if( weapon_data == null )
			return;
		string[] array_weapon_data_status = weapon_data.Split('/');
		Item._Data temp_data = new Item._Data();
		temp_data.item_id        = int.Parse(array_weapon_data_status[NetworkDataDefine.WEAPON_DATA_ID]);
		temp_data.level          = int.Parse(array_weapon_data_status[NetworkDataDefine.WEAPON_DATA_LEVEL]);
		temp_data.enchant_id     = int.Parse(array_weapon_data_status[NetworkDataDefine.WEAPON_DATA_ENCHANT_ID]);
		temp_data.add_limit      = int.Parse(array_weapon_data_status[NetworkDataDefine.WEAPON_DATA_ADD_LIMIT]);

		CommonLib.Singleton<AudioManager>.Instance.PlaySe( AudioManager.SE.Touch, -1);
		ItemManager.OpenDetail( temp_data );
	}

	/// <summary>
	/// 武器すべてのレアリティを消す（主にイベント用）
	/// </summary>
	public void SetNoneRarity()
	{
		// Turns rarity display off on every item unit currently in the array.
		foreach( ItemUnit temp_unit in array_weapon_item )
		{
			temp_unit.SetRarity(false);
		}
		
	}

	public void OnClickSelf()
	{
		// Does nothing when no handler has been set.
		if (act_click != null)
		{
			act_click(this, user_data);
		}
	}
}
