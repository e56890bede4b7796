/*
 * Shows one pending present in a list and grants it when its receive button is pressed. SetData
 * fills the labels and icon and keeps the item id, count and time key in fields, and OnClick later
 * reads those same fields, so SetData must run before the button is used. OnClick branches on the
 * item id. Id 20000 goes through a server call and changes local state only when the call
 * succeeds, and id 20001 changes local state directly. Every other id is checked against the slot
 * limits first, then its items are added one at a time and saved. Each granting branch records the
 * time key as received, removes matching event reward data and lowers the pending notification
 * count.
 */
using UnityEngine;
using System;

public class Present_Row : MonoBehaviour
{
	public UILabel label_title;
	public UILabel label_item;
	public UILabel label_date;
	public UISprite sp_achieve;
	public UIWidget widget_button;
	public UILabel label_button_text;
	
	//受取ボタン押下時に渡されるデータを持っておく
	int item_id 			= 0;	//(20000：オーブ(魔装英珠), 20001:ゴールド(DP))
	int item_num 			= 0;	//報酬アイテム数
	string time 			= "";	//報酬テーブルのキー（受取日時）
	
	/// <summary>
	/// Scratch fields reused by every SetData branch to resize the icon while keeping its position.
	/// </summary>
	UIRect rect;
	Vector3 tmp_pos;
	
	
	/// <summary>
	/// データの設定
	/// </summary>
	/// <param name="_title">タイトル（挨拶）</param>
	/// <param name="_id">報酬アイテムのID</param>
	/// <param name="_num">報酬アイテムの個数</param>
	/// <param name="_time">報酬テーブルのキー（受取日時）</param>
	public void SetData(string _title, int _id, int _num, string _time)
	{
		label_title.text	= _title;		//タイトル（挨拶）をセット

		item_id = _id;						//集会所から渡された報酬ID
		item_num = _num;					//集会所から渡された報酬の個数
		time = _time;						//報酬テーブルのキー（受取日時）
		label_date.text = _time;			//集会所から渡された日時をセット
		//受取日時が特殊文字列の場合、特別な表示に変更
		if (_time.Contains("EventReward_")) {
			// The time field still holds the raw key for OnClick; only the label changes when the
			// key contains "EventReward_".
			label_date.text = StringTable.EVENT_REWARD_TIME;
		}
		//報酬IDによる表示切り分け
		switch (item_id) {
			//オーブ(魔装英珠)
			case 20000:
				label_item.text = item_num.ToString() + StringTable.DIALOG_BUY_ITEM_DP;
				sp_achieve.atlas = AtlasManager.GetAtlas("HomeUI");
				sp_achieve.spriteName = "Jewel";
				rect = sp_achieve.GetComponent<UIRect>();
				// The local position is saved before SetRect and written back after it, so the
				// icon keeps its place whatever SetRect does to the transform. Ids 20000 and 20001
				// get a 50 by 50 icon, and item icons get 90 by 90.
				tmp_pos = rect.transform.localPosition;
				rect.SetRect(0, 0, 50, 50);
				rect.transform.localPosition = tmp_pos;
				break;
			
			//ゴールド(DP)
			case 20001:
				label_item.text = item_num.ToString() + StringTable.DIALOG_BUY_ITEM_JW;
				sp_achieve.atlas = AtlasManager.GetAtlas("HomeUI");
				sp_achieve.spriteName = "dp_coin";
				rect = sp_achieve.GetComponent<UIRect>();
				tmp_pos = rect.transform.localPosition;
				rect.SetRect(0, 0, 50, 50);
				rect.transform.localPosition = tmp_pos;
				break;
			
			default:
				ExcelData_Item.ItemData data = DatabaseManager.Item.GetItemDataAtId(item_id);
				// Item rows show the database name followed by the count template, e.g. a count of
				// 3 turns "<num>" into "3".
				label_item.text = data.name + StringTable.LAYOUT_LEGION_BRANCH_ITEM_NUM.Replace("<num>", item_num.ToString());
				sp_achieve.atlas = AtlasManager.GetAtlas(data.atlas);
				sp_achieve.spriteName = data.sprite;
				rect = sp_achieve.GetComponent<UIRect>();
				tmp_pos = rect.transform.localPosition;
				rect.SetRect(0, 0, 90, 90);
				rect.transform.localPosition = tmp_pos;
				break;
		}
	}
	
	
	
	//----------------------------------------------------
	// ボタンの操作系
	//----------------------------------------------------
	
	//受け取るボタン押下
	public void OnClick()
	{
		//ダイアログ用メッセージ
		string message_dialog = label_item.text + StringTable.LAYOUT_LEGION_BRANCH_ITEM_GET;
		
		// 報酬IDによる処理切り分け
		switch (item_id)	
		{
			//オーブ(魔装英珠)
			case 20000:
			{
				// The server is sent the total after adding item_num (e.g. 100 held and 20
				// received sends 120). The local Orb value is raised only inside the callback once
				// the call reports success. ChainSet(true) here is paired with ChainSet(false) on
				// the success path.
				CommonLib.Singleton<DialogManager>.Instance.ChainSet (true);			
				// 受け取ったという事をビークルに投げる
				CommonLib.Singleton<DialogManager>.Instance.StartConnect(new NiftyNetwork.CallBackData((NiftyNetwork.ReturnData _data) =>
				{
					// On failure the scene returns to the title, and nothing is added or marked
					// received.
					if(!_data.success)
					{
						CommonLib.Singleton<Layout_Etc>.Instance.LoadTitleScene();
						return;
					}
					
					SaveDataManager.PresentReceive.Add(time);			//受け取った報酬のKEYを受取済みリストに追加
					SaveDataManager.Orb+=item_num;						//所持オーブ(魔装英珠)を加算
					
					EventRewardManager.RemoveRewardData(time);			//イベント-EAI用特別報酬の受取不要分を処理（受取日時keyで削除している）
					// In this branch the present list is refreshed before the message dialog
					// opens. The other branches refresh only when the dialog is closed.
					CommonLib.Singleton<Layout_LegionBranch>.Instance.OnClickPresenetTab();	//受取した報酬行を削除してからTabに戻る
					
					//受け取り通知件数が0を超えている場合
					if (SaveDataManager.temp_present_notify_cnt > 0)
					{
						SaveDataManager.temp_present_notify_cnt--;			//受け取りボタンを押したので、通知件数を減らす
					}
					
					CommonLib.Singleton<DialogManager>.Instance.ChainSet(false);			
					CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage 
					(	DialogCommonMessage.Type.Simple_Close
						,message_dialog
						,() => {
							// 何もしない
						}
					);
				})).CallSetOrb(SaveDataManager.Orb + item_num);//受取報酬を加算した後の値で処理
				break;
			}
			
			//ゴールド(DP)
			case 20001:
			{
				// Id 20001 has no server call here: the key is marked received and Gold is raised
				// at once, before the dialog opens.
				SaveDataManager.PresentReceive.Add(time);			//受け取った報酬のKEYを受取済みリストに追加
				SaveDataManager.Gold += item_num;					//ゴールド所持数を加算

				EventRewardManager.RemoveRewardData(time);			//イベント-EAI用特別報酬の受取不要分を処理（受取日時keyで削除している）
				
				//受け取り通知件数が0を超えている場合
				if (SaveDataManager.temp_present_notify_cnt > 0)
				{
					SaveDataManager.temp_present_notify_cnt--;			//受け取りボタンを押したので、通知件数を減らす
				}
				
				CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage 
				(	DialogCommonMessage.Type.Simple_Close
					,message_dialog
					,() => {
						CommonLib.Singleton<Layout_LegionBranch>.Instance.OnClickPresenetTab();		//受取した報酬行を削除してからTabに戻る
					}
				);
				
				break;
			}

			default:
			{
				//強化ファイルが空き容量オーバー
				if (SaveDataManager.ItemEquipSlotCurrent > SaveDataManager.ItemEquipSlotMax)
				{
					// If either item slot count is already above its maximum, the grant is
					// blocked. The dialog offers dismiss, shop or item screen, and the method
					// returns before anything is added or marked received.
					CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage 
					(	DialogCommonMessage.Type.Slot_Select
						,StringTable.SHOTAGE_ITEM_EQUIP_SLOT
						,() => 
						{
							// 何もしない
						}
						,() => 
						{
							CommonLib.Singleton<Scene_Home>.Instance.OnClickShop();
						}
						,() => 
						{
							CommonLib.Singleton<Scene_Home>.Instance.OnClickItem();
						}
					);
					return;
				}
				//使用アイテムファイルが空き容量オーバー
				else if (SaveDataManager.ItemConsumeSlotCurrent > SaveDataManager.ItemConsumeSlotMax)
				{
					CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage 
					(	DialogCommonMessage.Type.Slot_Select
						,StringTable.SHOTAGE_ITEM_CONSUME_SLOT
						,() => 
						{
							// 何もしない
						}
						,() => 
						{
							CommonLib.Singleton<Scene_Home>.Instance.OnClickShop();
						}
						,() => 
						{
							CommonLib.Singleton<Scene_Home>.Instance.OnClickItem();
						}
					);
					return;
				}
				
				
				//装備アイテム・使用アイテムを渡した場合
				//報酬IDのアイテムデータを拾ってくる
				ExcelData_Item.ItemData data = DatabaseManager.Item.GetItemDataAtId(item_id);
				// Each unit of item_num is added as a separate item, so a count of 0 adds nothing,
				// but the key is still marked received.
				for (int i = 0; i < item_num; ++i)
				{
					ItemManager.Add(data.id);							//アイテムを所持アイテムに追加
				}
				
				SaveDataManager.PresentReceive.Add(time);			//受け取った報酬のKEYを受取済みリストに追加
				
				EventRewardManager.RemoveRewardData(time);			//イベント用特別報酬の受取不要分を処理（受取日時keyで削除している）
				CommonLib.Singleton<SaveDataManager>.Instance.Save();	//ローカルにセーブしとく
				
				//受け取り通知件数が0を超えている場合
				if (SaveDataManager.temp_present_notify_cnt > 0)
				{
					SaveDataManager.temp_present_notify_cnt--;			//受け取りボタンを押したので、通知件数を減らす
				}
				
				CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage 
				(	DialogCommonMessage.Type.Simple_Close
					,message_dialog
					,() => {
						CommonLib.Singleton<Layout_LegionBranch>.Instance.OnClickPresenetTab();		//受取した報酬行を削除してからTabに戻る
					}
				);
				
				break;
			}
		}
	}
}
