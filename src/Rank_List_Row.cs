/*
 * Shows one event ranking entry: rank, name, nickname, level, points, team emblem and frame color,
 * and for other players the first equipped weapon. SetData stores the record and, unless myFlg is
 * set, parses the weapon into item_data. Both the item unit's tap action and ClickList open that
 * item_data as a detail view.
 */
using UnityEngine;
using System;

public class Rank_List_Row : MonoBehaviour {
	/// <summary>
	/// チーム色名配列
	/// </summary>
	public Color[] frameColor;

	/// <summary>
	/// チーム表示用スプライト
	/// </summary>
	public UISprite sprite_frame;

	/// <summary>
	/// 順位表示用ラベル
	/// </summary>
	public UILabel label_num;
	
	/// <summary>
	/// チーム表示用エンブレムスプライト
	/// </summary>
	public UISprite sp_emblem;
	
	/// <summary>
	/// 名前テキスト
	/// </summary>
	public UILabel label_name;
	
	/// <summary>
	/// 二つ名テキスト
	/// </summary>
	public UILabel label_nickname;
	
	/// <summary>
	/// レベルテキスト
	/// </summary>
	public UILabel label_level;
	
	/// <summary>
	/// FPテキスト
	/// </summary>
	public UILabel label_point;
	
	/// <summary>
	/// 武器アイテム
	/// </summary>
	[SerializeField]ItemUnit item_unit = null;
	
	Item._Data item_data;

	NiftyNetwork.ReturnData.EventUserData workData;
	/// <summary>
	/// Set in the inspector; when true the weapon part is skipped and item_data is not filled.
	/// </summary>
	[SerializeField] bool myFlg = false;
	
	//----------------------------------------------------
	// データ設定
	//----------------------------------------------------
	/// <summary>
	/// データ設定
	/// </summary>
	public void SetData(NiftyNetwork.ReturnData.EventUserData _data)
	{ 
		workData = _data;
		
		// 順位
		if (_data.num <= 0) {
			// A rank of 0 or below shows "-" instead of a number.
			label_num.text = "-";
		} else {
			label_num.text = _data.num + "";
		}
		
		
		// 名前設定
		label_name.text 		= _data.userName;
		label_nickname.text 	= DatabaseManager.NickName.GetDataAtId(_data.nickname).Name;

		// ポイント・レベル設定
		label_level.text		= StringTable.PARAM_LEVEL + _data.level;
		label_point.text 		= _data.point + "P";

		// 仕様上文字列にパックされて渡されてくるので
		string[] weaponstr		= _data.weapon.Split(':');
		
		// チーム設定
		switch( _data.team )
		{
		// Teams 0 to 5 pick the emblem. The frame color after the switch indexes frameColor with
		// the same team value, so frameColor needs an entry for every team sent.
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
		// チームリボン設定
		sprite_frame.color = frameColor[_data.team];

		//武器に関してMy情報にはないことにする。
		//武器設定
		if (!myFlg) {

			// 武器データサイズ0の場合はなし
			if (!string.IsNullOrEmpty (weaponstr [0])) {
				// Only the first ':' entry is shown; an empty first entry clears the unit instead.
				string[] weapon_temp = weaponstr [0].Split ('/');
				item_data = new Item._Data ();
				item_data.item_id = int.Parse (weapon_temp [NetworkDataDefine.WEAPON_DATA_ID]);
				item_data.level = int.Parse (weapon_temp [NetworkDataDefine.WEAPON_DATA_LEVEL]);
				item_data.enchant_id = int.Parse (weapon_temp [NetworkDataDefine.WEAPON_DATA_ENCHANT_ID]);
				item_data.add_limit = int.Parse (weapon_temp [NetworkDataDefine.WEAPON_DATA_ADD_LIMIT]);
				
				item_unit.SetData (item_data);

				// The lambda reads the item_data field when tapped, so it opens whatever the
				// latest SetData parsed.
				item_unit.Act = () => {
					ItemManager.OpenDetail(item_data);
				};
				item_unit.SetBackEffect (0, false);
			} else {
				item_unit.SetData (string.Empty);
			}
			
		}

	}

	//----------------------------------------------------
	// ボタン操作
	//----------------------------------------------------
	/// <summary>
	/// リスト内のボタン
	/// </summary>
	public void ClickList()
	{
		// Opens the detail for the item_data parsed by the last SetData.
		ItemManager.OpenDetail( item_data );
	}

	//----------------------------------------------------
	// PopEffect
	//----------------------------------------------------
	/// <summary>
	/// ポップエフェクト
	/// </summary>
	public void PopEffect()
	{
		// Re-applies the same back effect that SetData sets on the weapon unit.
		item_unit.SetBackEffect (0, false);
	}
}
