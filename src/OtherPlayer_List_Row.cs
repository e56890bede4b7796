/*
 * Shows another player in a friend-related list row and runs the friend actions for that player.
 * SetData fills the labels and emblem, builds a weapon icon from the first segment of the weapon
 * string, records user_id and the greeted state, and shows only the button group for the given
 * root type. The friend and greeting handlers each send one request for user_id through
 * DialogManager.StartConnect, build their message from label_name's current text, and on success
 * make Layout_Bar reload a tab. SetData must run before any click.
 */
using System;
using UnityEngine;
using CommonLib;

public class OtherPlayer_List_Row : UnityEngine.MonoBehaviour {
	public UISprite sp_emblem;
	public UILabel label_name;
	public UILabel label_nickname;
	public UILabel label_level;
	public UnityEngine.BoxCollider greetBt;
	public UILabel greetLabel;
	public UISprite greetSprite;
	public UnityEngine.GameObject obj_root_item;
	private UnityEngine.Vector3 SIZE_ITEM_UNIT = new UnityEngine.Vector3(0.9f,0.9f,0f);
	private bool greetFlg;
	private string user_id;
	public UnityEngine.GameObject[] array_obj_root_button;
	/// <summary>
	/// Created lazily under obj_root_item on the first SetData and reused by later calls, so a
	/// recycled row never makes a second icon.
	/// </summary>
	private ItemUnit item_unit;
	private string[] array_weapon_data;
	/// <summary>
	/// Set only by the three-argument SetData, which leaves the two-argument overload unable to
	/// change it. OnClickGreeting passes it to Layout_Bar.SetGreet.
	/// </summary>
	private int index;
	/// <summary>
	/// OnClickItem and the icon's Act both read this at click time. An empty weapon segment leaves
	/// the previous value in place.
	/// </summary>
	private Item._Data item_data;

	public void OnClickItem() {
		Singleton<AudioManager>.Instance.PlaySe(AudioManager.SE.Touch);
		ItemManager.OpenDetail(this.item_data);
	}
	/// <summary>
	/// Unlike the overload below, this does not set index, so a row filled here keeps whatever
	/// index it last had.
	/// </summary>
	public void SetData(NiftyNetwork.ReturnData.UserData _data, Layout_Bar.RootType _type) {
		label_name.text = _data.userName;
		label_nickname.text = DatabaseManager.NickName.GetDataAtId(_data.nickname).Name;
		label_level.text = StringTable.PARAM_LEVEL + _data.level;
		user_id = _data.userId;
		this.Geeted(_data.isGreeted);
		// Split always returns at least one element, so reading index 0 cannot go out of range. An
		// empty weapon string gives [""] and takes the empty-icon branch below.
		this.array_weapon_data = _data.weapon.Split(':');

		// Teams 0 to 5 map to corps_symbol_01 to 06. Any other value keeps the earlier emblem.
		switch (_data.team) {
		case 0 :
			sp_emblem.spriteName = "corps_symbol_01";
			break;
		case 1 :
			sp_emblem.spriteName = "corps_symbol_02";
			break;
		case 2 :
			sp_emblem.spriteName = "corps_symbol_03";
			break;
		case 3 :
			sp_emblem.spriteName = "corps_symbol_04";
			break;
		case 4 :
			sp_emblem.spriteName = "corps_symbol_05";
			break;
		case 5 :
			sp_emblem.spriteName = "corps_symbol_06";
			break;
		}
		if (item_unit == null) {
			GameObject obj = PrefabManager.CreateInstance(obj_root_item, PrefabManager.LIST_ITEM_UNIT);
			obj.transform.SetLocalScale(SIZE_ITEM_UNIT);
			item_unit = obj.GetComponent<ItemUnit>();
		}
		// The first segment holds slash-separated fields read at the NetworkDataDefine positions.
		// int.Parse throws on a non-numeric field, and indexing throws if the segment has too few
		// fields.
		if (!string.IsNullOrEmpty(this.array_weapon_data[0])) {
			String[] item_data_array = array_weapon_data[0].Split('/');
			this.item_data = new Item._Data();
			this.item_data.item_id = int.Parse(item_data_array[NetworkDataDefine.WEAPON_DATA_ID]);
			this.item_data.level = int.Parse(item_data_array[NetworkDataDefine.WEAPON_DATA_LEVEL]);
			this.item_data.enchant_id = int.Parse(item_data_array[NetworkDataDefine.WEAPON_DATA_ENCHANT_ID]);
			this.item_data.add_limit = int.Parse(item_data_array[NetworkDataDefine.WEAPON_DATA_ADD_LIMIT]);
			item_unit.SetData(this.item_data);
			item_unit.SetBackEffect(0f, false);
			// The delegate reads this.item_data when tapped, not the value at assignment time.
			item_unit.Act = delegate() {
				ItemManager.OpenDetail(this.item_data);
			};
		} else {
			item_unit.SetData(string.Empty);
		}

		// Only the group whose index equals the root type value stays active. For value 2, element
		// 2 is shown and all others are hidden. A value past the array end hides every group.
		for (int i = 0, imax = array_obj_root_button.Length; i < imax; i++) {
			array_obj_root_button[i].SetActive(i == (int)_type);
		}
	}
	public void SetData(NiftyNetwork.ReturnData.UserData _data, Layout_Bar.RootType _type, int _index) {
		label_name.text = _data.userName;
		label_nickname.text = DatabaseManager.NickName.GetDataAtId(_data.nickname).Name;
		label_level.text = StringTable.PARAM_LEVEL + _data.level;
		user_id = _data.userId;
		index = _index;
		Debug.Log("isGreeted:"+_data.isGreeted);
		this.Geeted(_data.isGreeted);
		this.array_weapon_data = _data.weapon.Split(':');

		switch (_data.team) {
		case 0 :
			sp_emblem.spriteName = "corps_symbol_01";
			break;
		case 1 :
			sp_emblem.spriteName = "corps_symbol_02";
			break;
		case 2 :
			sp_emblem.spriteName = "corps_symbol_03";
			break;
		case 3 :
			sp_emblem.spriteName = "corps_symbol_04";
			break;
		case 4 :
			sp_emblem.spriteName = "corps_symbol_05";
			break;
		case 5 :
			sp_emblem.spriteName = "corps_symbol_06";
			break;
		}
		if (item_unit == null) {
			GameObject obj = PrefabManager.CreateInstance(obj_root_item, PrefabManager.LIST_ITEM_UNIT);
			obj.transform.SetLocalScale(SIZE_ITEM_UNIT);
			item_unit = obj.GetComponent<ItemUnit>();
		}

		if (!string.IsNullOrEmpty(this.array_weapon_data[0])) {
			string[] item_data_array = array_weapon_data[0].Split('/');
			this.item_data = new Item._Data();
			this.item_data.item_id = int.Parse(item_data_array[NetworkDataDefine.WEAPON_DATA_ID]);
			this.item_data.level = int.Parse(item_data_array[NetworkDataDefine.WEAPON_DATA_LEVEL]);
			this.item_data.enchant_id = int.Parse(item_data_array[NetworkDataDefine.WEAPON_DATA_ENCHANT_ID]);
			this.item_data.add_limit = int.Parse(item_data_array[NetworkDataDefine.WEAPON_DATA_ADD_LIMIT]);
			item_unit.SetData(this.item_data);
			item_unit.SetBackEffect(0f, false);
			item_unit.Act = delegate() {
				ItemManager.OpenDetail(this.item_data);
			};
		} else {
			item_unit.SetData(string.Empty);
		}
		for (int i = 0, imax = array_obj_root_button.Length; i < imax; i++) {
			array_obj_root_button[i].SetActive(i == (int)_type);
		}
	}
	/// <summary>
	/// ChainSet(true) is set before the request and turned off first in the callback, on every
	/// outcome. A failed call only closes the fade. Otherwise the own-list-full check runs before
	/// the opponent-full check, and only when neither is set does the sent message show and the
	/// candidate tab reload.
	/// </summary>
	public void OnClickApplying() {
		Singleton<DialogManager>.Instance.ChainSet(true);
		Singleton<DialogManager>.Instance.StartConnect(delegate(NiftyNetwork.ReturnData _data) {
			Singleton<DialogManager>.Instance.ChainSet(false);
			if (!_data.success) {
				Singleton<DialogManager>.Instance.CloseFade();
				return;
			}
			if (_data.friendData.errorMyFull) {
				Singleton<DialogManager>.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, StringTable.FRIEND_FULL_MY, delegate {
					return;
				});
				return;
			}
			if (_data.friendData.errorFriendFull) {
				Singleton<DialogManager>.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, StringTable.FRIEND_FULL_OPPONENT, delegate {
					return;
				});
				return;
			}
			Singleton<DialogManager>.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, StringTable.FRIEND_REQUEST_SEND.Replace("<name>", label_name.text), delegate {
				return;
			});
			Singleton<Layout_Bar>.Instance.OnClickTabCandidate();
			return;
		}).CallFriendRequest(user_id);
	}
	public void OnClickGreeting() {
		Singleton<DialogManager>.Instance.ChainSet(true);
		Singleton<DialogManager>.Instance.StartConnect(delegate(NiftyNetwork.ReturnData _data) {
			Singleton<DialogManager>.Instance.ChainSet(false);
			if (!_data.success) {
				Singleton<DialogManager>.Instance.CloseFade();
				return;
			}
			// Greys out and disables the button at once, then passes this row's index to
			// Layout_Bar.SetGreet.
			this.Geeted(true);
			Singleton<Layout_Bar>.Instance.SetGreet(this.index);
			// The 10 added to Fp and the 10 put into the <price> text are separate literals, so
			// changing the reward means changing both. string.Empty+10 yields "10".
			SaveDataManager.Fp += 10;
			string message = StringTable.GREET_SUCCESS.Replace("<name>", label_name.text);
			message = message.Replace("<price>",string.Empty+10);
			AchievementManager.AddAchievementData(AchievementManager.Type.Greeting, 1);
			Singleton<DialogManager>.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, message, delegate {
				return;
			});
			return;
		}).CallGreet(user_id);
	}
	public void OnClickDelete() {
		// The request is sent only from the second callback; the first does nothing. After a
		// successful cancel, the friend tab is reloaded.
		Singleton<DialogManager>.Instance.OpenCommonMessage(DialogCommonMessage.Type.Confirm, StringTable.FRIEND_CANCEL_CHECK.Replace("<name>", label_name.text), delegate {
			return;
		}, delegate {
			Singleton<DialogManager>.Instance.ChainSet(true);
			Singleton<DialogManager>.Instance.StartConnect(delegate(NiftyNetwork.ReturnData _data) {
				Singleton<DialogManager>.Instance.ChainSet(false);
				if (!_data.success) {
					Singleton<DialogManager>.Instance.CloseFade();
					return;
				}
				Singleton<DialogManager>.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, StringTable.FRIEND_CANCEL.Replace("<name>", label_name.text), delegate {
					return;
				});
				Singleton<Layout_Bar>.Instance.OnClickTabFriend();
				return;
			}).CallFriendCancel(user_id);
			return;
		});
	}
	public void OnClickCancel() {
		Singleton<DialogManager>.Instance.ChainSet(true);
		Singleton<DialogManager>.Instance.StartConnect(delegate(NiftyNetwork.ReturnData _data) {
			Singleton<DialogManager>.Instance.ChainSet(false);
			if (!_data.success) {
				Singleton<DialogManager>.Instance.CloseFade();
				return;
			}
			Singleton<DialogManager>.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, StringTable.FRIEND_REQUEST_CANCEL.Replace("<name>", label_name.text), delegate {
				return;
			});
			// On success, the applying tab is reloaded via Layout_Bar.OnClickApplying, not this
			// row's own OnClickApplying.
			Singleton<Layout_Bar>.Instance.OnClickApplying();
			return;
		}).CallFriendRequestCancel(user_id);
	}
	/// <summary>
	/// Runs the same full-list checks, in the same order, as OnClickApplying. After acceptance, the
	/// approval tab reloads.
	/// </summary>
	public void OnClickApproval() {
		Singleton<DialogManager>.Instance.ChainSet(true);
		Singleton<DialogManager>.Instance.StartConnect(delegate(NiftyNetwork.ReturnData _data) {
			Singleton<DialogManager>.Instance.ChainSet(false);
			if (!_data.success) {
				Singleton<DialogManager>.Instance.CloseFade();
				return;
			}
			if (_data.friendData.errorMyFull) {
				Singleton<DialogManager>.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, StringTable.FRIEND_FULL_MY, delegate {
					return;
				});
				return;
			}
			if (_data.friendData.errorFriendFull) {
				Singleton<DialogManager>.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, StringTable.FRIEND_FULL_OPPONENT, delegate {
					return;
				});
				return;
			}
			Singleton<DialogManager>.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, StringTable.FRIEND_REQUEST_ACCEPT.Replace("<name>", label_name.text), delegate {
				return;
			});
			Singleton<Layout_Bar>.Instance.OnClickApproval();
			return;
		}).CallFriendAccept(user_id);
	}
	/// <summary>
	/// Unlike accepting, refusing has no full-list checks. Success also reloads the approval tab.
	/// </summary>
	public void OnClickDenial() {
		Singleton<DialogManager>.Instance.ChainSet(true);
		Singleton<DialogManager>.Instance.StartConnect(delegate(NiftyNetwork.ReturnData _data) {
			Singleton<DialogManager>.Instance.ChainSet(false);
			if (!_data.success) {
				Singleton<DialogManager>.Instance.CloseFade();
				return;
			}
			Singleton<DialogManager>.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, StringTable.FRIEND_REQUEST_REFUSE.Replace("<name>", label_name.text), delegate {
				return;
			});
			Singleton<Layout_Bar>.Instance.OnClickApproval();
			return;
		}).CallFriendRefuse(user_id);
	}
	
	/// <summary>
	/// true disables the greet collider so taps no longer reach it, and tints the label and sprite
	/// half grey. false re-enables it at full white. Called from both SetData overloads and after a
	/// successful greeting.
	/// </summary>
	private void Geeted(bool flg) {
		greetFlg = flg;
		if (greetFlg) {
			greetBt.enabled = false;
			greetLabel.color = new Color(0.5f,0.5f,0.5f);
			greetSprite.color = new Color(0.5f,0.5f,0.5f);
		}
		else {
			greetBt.enabled = true;
			greetLabel.color = new Color(1f,1f,1f);
			greetSprite.color = new Color(1f,1f,1f);
		}
	}
}
