/*
 * Shows one mission's reward, progress gauge and claim button, then grants the reward when the
 * button is clicked. SetData reads the mission definition, fills the labels and icon, gets current
 * progress from the Layout_LegionBranch singleton, and keeps the mission id, reward id, reward
 * amount and root type in fields that OnClick reads later, so SetData must run before OnClick.
 * OnClick grants the reward by one of three paths: a server orb update, a local gold add, or item
 * adds. It records the mission as claimed under the stored root type, saves, shows a message and
 * refreshes the matching mission tab.
 */
using CommonLib;

public class Mission_Row : UnityEngine.MonoBehaviour {
	public UILabel label_title;
	public UILabel label_achieve_gauge;
	public UILabel label_item;
	public UILabel label_clear;
	public UISprite sp_achieve;
	public UIWidget widget_button;
	public UILabel label_button_text;
	public UnityEngine.BoxCollider col_button;
	public UIWidget widget_root;
	public UIProgressBar progress_gauge;
	private int mission_id;
	private int item_id;
	private int item_num;
	private UIRect rect;
	private UnityEngine.Vector3 tmp_pos;
	private Layout_LegionBranch.RootType root_type;
	public void SetData(int _id, Layout_LegionBranch.RootType _root) {
		mission_id = _id;
		label_clear.enabled = false;
		ExcelData_Mission.MissionData data = DatabaseManager.Misson.GetDataAtId(_id);
		label_title.text = data.title;
		item_id = data.item_id;
		item_num = data.item_num;
		// Reward ids 20000 and 20001 use fixed HomeUI sprites drawn at 50x50. Any other id is
		// looked up as an item, which supplies its own name, atlas and sprite, and is drawn at
		// 90x90.
		switch (item_id) {
		case 20000 :
			label_item.text = item_num.ToString() + StringTable.DIALOG_BUY_ITEM_DP;
			sp_achieve.atlas = AtlasManager.GetAtlas("HomeUI");
			sp_achieve.spriteName = "Jewel";
			rect = sp_achieve.GetComponent<UIRect>();
			// The local position is saved before SetRect and restored after it, so only the icon's
			// size changes and it stays where it was placed.
			tmp_pos = rect.transform.localPosition;
			rect.SetRect(0f, 0f, 50f, 50f);
			rect.transform.localPosition = tmp_pos;
			break;
		case 20001 :
			label_item.text = item_num.ToString() + StringTable.DIALOG_BUY_ITEM_JW;
			sp_achieve.atlas = AtlasManager.GetAtlas("HomeUI");
			sp_achieve.spriteName = "dp_coin";
			rect = sp_achieve.GetComponent<UIRect>();
			tmp_pos = rect.transform.localPosition;
			rect.SetRect(0f, 0f, 50f, 50f);
			rect.transform.localPosition = tmp_pos;
			break;
		default :
			ExcelData_Item.ItemData item_data = DatabaseManager.Item.GetItemDataAtId(item_id);
			label_item.text = item_data.name + StringTable.LAYOUT_LEGION_BRANCH_ITEM_NUM.Replace("<num>", item_num.ToString());
			sp_achieve.atlas = AtlasManager.GetAtlas(item_data.atlas);
			sp_achieve.spriteName = item_data.sprite;
			rect = sp_achieve.GetComponent<UIRect>();
			tmp_pos = rect.transform.localPosition;
			rect.SetRect(0f, 0f, 90f, 90f);
			rect.transform.localPosition = tmp_pos;
			break;
		}
		int achieve = data.achieve_num;
		int current = 0;
		// For a normal mission of type DUNGEON_CLEAR the target is forced to 1, so the gauge reads
		// as simply done or not done.
		switch (_root) {
		case Layout_LegionBranch.RootType.Mission:
			if (data.achieve_type == ExcelData_Mission.AchieveType.DUNGEON_CLEAR) {
				achieve = 1;
			}
			current = Singleton<Layout_LegionBranch>.Instance.GetCurrentNumNormalMission(data);
			break;
		case Layout_LegionBranch.RootType.Daily:
			current = Singleton<Layout_LegionBranch>.Instance.GetCurrentNumDailyMission(data);
			break;
		}
		root_type = _root;
		// Progress is capped at the target. For example, a current count of 7 against a target of
		// 5 becomes 5, giving a gauge value of 1.0.
		current = (current <= achieve) ? current : achieve;
		progress_gauge.value = (float)current / (float)achieve;
		label_achieve_gauge.text = StringTable.LAYOUT_LEGION_BRANCH_PERCENT.Replace("<current>", current.ToString()).Replace("<num>", achieve.ToString());
		// The claim button is clickable only at full progress. Below that its collider is off and
		// it is dimmed to half alpha.
		if (progress_gauge.value >= 1f) {
			col_button.enabled = true;
			widget_button.alpha = 1f;
		} else {
			col_button.enabled = false;
			widget_button.alpha = 0.5f;
		}
		switch (_root) {
		case Layout_LegionBranch.RootType.Mission:
			break;
		case Layout_LegionBranch.RootType.Daily:
			// A daily mission that was already claimed gets its button disabled and the whole row
			// dimmed, with the clear label shown, even at full progress. Normal missions get no
			// such check here.
			if (SaveDataManager.MissionData.IsDailyMissionClear(_id)) {
				col_button.enabled = false;
				widget_root.alpha = 0.5f;
				label_clear.enabled = true;
			}
			break;
		}
	}
	public void OnClick() {
		// The dialog text reuses the reward label built in SetData.
		string message_dialog = label_item.text + StringTable.LAYOUT_LEGION_BRANCH_ITEM_GET;
		switch (item_id) {
		case 20000 :
			// The orb path goes through a server call and changes nothing locally until the
			// callback runs. On failure the callback sends the player back to the title scene.
			Singleton<DialogManager>.Instance.ChainSet(true);
			Singleton<DialogManager>.Instance.StartConnect(delegate(NiftyNetwork.ReturnData _data) {
				if (!_data.success) {
					Singleton<Layout_Etc>.Instance.LoadTitleScene();
					return;
				}
				// The server is sent the new total (current orbs plus reward), and only after it
				// reports success is the same amount added locally.
				SaveDataManager.Orb += item_num;
				switch (root_type) {
				case Layout_LegionBranch.RootType.Mission :
					SaveDataManager.MissionData.AddNormalMission(mission_id);
					Singleton<Layout_LegionBranch>.Instance.OnClickNormalMissionTab();
					break;
				case Layout_LegionBranch.RootType.Daily :
					SaveDataManager.MissionData.AddDailyMission(mission_id);
					Singleton<Layout_LegionBranch>.Instance.OnClickDailyMissionTab();
					break;
				}
				Singleton<SaveDataManager>.Instance.Save();
				Singleton<DialogManager>.Instance.ChainSet(false);
				Singleton<DialogManager>.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, message_dialog, delegate {
					return;
				});
				return;
			}).CallSetOrb(SaveDataManager.Orb + item_num);
			break;
		case 20001 :
			// Gold is granted locally with no network call. The tab refresh waits until the
			// message is closed.
			SaveDataManager.Gold += item_num;
			switch (root_type) {
			case Layout_LegionBranch.RootType.Mission :
				SaveDataManager.MissionData.AddNormalMission(mission_id);
				break;
			case Layout_LegionBranch.RootType.Daily :
				SaveDataManager.MissionData.AddDailyMission(mission_id);
				break;
			}
			Singleton<SaveDataManager>.Instance.Save();
			Singleton<DialogManager>.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, message_dialog, delegate {
				switch (root_type) {
				case Layout_LegionBranch.RootType.Mission :
					Singleton<Layout_LegionBranch>.Instance.OnClickNormalMissionTab();
					break;
				case Layout_LegionBranch.RootType.Daily :
					Singleton<Layout_LegionBranch>.Instance.OnClickDailyMissionTab();
					break;
				}
				return;
			});
			break;
		default :
			// If either slot count is over its maximum, a Slot_Select dialog offers the shop or
			// item screens, and the method returns without granting anything or marking the
			// mission.
			if (SaveDataManager.ItemEquipSlotCurrent > SaveDataManager.ItemEquipSlotMax) {
				Singleton<DialogManager>.Instance.OpenCommonMessage(DialogCommonMessage.Type.Slot_Select, StringTable.SHOTAGE_ITEM_EQUIP_SLOT, delegate {
					return;
				}, delegate {
					Singleton<Scene_Home>.Instance.OnClickShop();
					return;
				}, delegate {
					Singleton<Scene_Home>.Instance.OnClickItem();
					return;
				});
				return;
			}
			if (SaveDataManager.ItemConsumeSlotCurrent > SaveDataManager.ItemConsumeSlotMax) {
				Singleton<DialogManager>.Instance.OpenCommonMessage(DialogCommonMessage.Type.Slot_Select, StringTable.SHOTAGE_ITEM_CONSUME_SLOT, delegate {
					return;
				}, delegate {
					Singleton<Scene_Home>.Instance.OnClickShop();
					return;
				}, delegate {
					Singleton<Scene_Home>.Instance.OnClickItem();
					return;
				});
				return;
			}
			var item_data = DatabaseManager.Item.GetItemDataAtId(item_id);
			// One add per unit, so an item_num of 3 calls ItemManager.Add three times and 0 adds
			// nothing.
			for (int add = 0; add < item_num; add++) {
				ItemManager.Add(item_data.id);
			}
			// Marking the mission and saving come before the message, so the reward is stored even
			// if the dialog is never closed.
			switch (root_type) {
			case Layout_LegionBranch.RootType.Mission :
				SaveDataManager.MissionData.AddNormalMission(mission_id);
				break;
			case Layout_LegionBranch.RootType.Daily :
				SaveDataManager.MissionData.AddDailyMission(mission_id);
				break;
			}
			Singleton<SaveDataManager>.Instance.Save();
			Singleton<DialogManager>.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, message_dialog, delegate {
				switch (root_type) {
				case Layout_LegionBranch.RootType.Mission :
					Singleton<Layout_LegionBranch>.Instance.OnClickNormalMissionTab();
					break;
				case Layout_LegionBranch.RootType.Daily :
					Singleton<Layout_LegionBranch>.Instance.OnClickDailyMissionTab();
					break;
				}
				return;
			});
			break;
		}
	}
}
