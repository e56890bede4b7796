/*
 * Represents one kill-count milestone reward on an event quest page and grants it on click. Init
 * reads a PlayerPrefs flag keyed by page index and rewardKill; it shows the milestone as claimed,
 * or dims it while kills fall short. ClickGetReward looks up the prize in a table keyed the same
 * way. It then grants orbs through a server call, or adds items after checking slot space, shows a
 * message, and calls Done to persist the claim. eventPage supplies the backdrop fade and the
 * dialog close.
 */
using UnityEngine;
using System;
using CommonLib;

public class EventQuestItem : MonoBehaviour
{

	private int pageIndex;			// ページNO

	/// <summary>
	/// Kill count this milestone needs. It is also part of the saved claim key and the reward table
	/// lookup.
	/// </summary>
	public int rewardKill;				// 報酬対象の倒した数
	[SerializeField]
	private string label_item;		// 表示するラベルの文言

	[SerializeField]
	GameObject fade;
	[SerializeField]
	GameObject done;


	//--------------------------------
	//初期化
	//--------------------------------
	public void Init (int index , int kill)
	{
		fade.SetActive(false);
		done.SetActive(false);
		pageIndex = index;

		// The key for page 1 with rewardKill 30 is DEFINE_EVENT4_REWARD1_30, and a stored 1 means
		// claimed.
		if(PlayerPrefs.GetInt(DEFINE_EVENT4_REWARD + pageIndex + "_" + rewardKill ,0) == 0)
		{
			rewardFlg = false;
		}
		else
		{
			rewardFlg = true;
		}

		if(rewardFlg)
		{
			fade.SetActive(true);
			done.SetActive(true);
		}
		else
		{
			// An unclaimed milestone below its target is only dimmed. Once the target is reached,
			// both overlays stay hidden so it can be tapped.
			if(kill < rewardKill)
			{
				fade.SetActive(true);
			}
		}


	}

	private string DEFINE_EVENT4_REWARD = "DEFINE_EVENT4_REWARD";

	public DialogEventPageQuest eventPage;

	private bool rewardFlg;
	private bool accessFlg;
	/// <summary>
	/// Marks the reward as claimed in memory and in PlayerPrefs, then saves both PlayerPrefs and
	/// the game save so the claim survives a restart.
	/// </summary>
	public void Done ()
	{
		PlayerPrefs.SetInt(DEFINE_EVENT4_REWARD + pageIndex + "_" + rewardKill ,1);
		rewardFlg = true;
		fade.SetActive(true);
		done.SetActive(true);

		PlayerPrefs.Save();

		Singleton<SaveDataManager>.Instance.Save();
	}

	//--------------------
	// クリック動作
	//--------------------
	public void ClickGetReward()
	{
		// 取得している
		if(rewardFlg)
		{
			return;
		}

		// Blocks repeated taps while a grant is in progress.
		if(accessFlg)
		{
			return;
		}
		accessFlg = true;

		// ダイアログ表示メッセージ
		string strMessage = label_item + StringTable.LAYOUT_LEGION_BRANCH_ITEM_GET;

		// The table below sets exactly one of orb or itemNum for each listed milestone. An
		// unlisted combination leaves all three at 0, and nothing is granted.
		int orb = 0;

		int itemID 	   = 0; 	// アイテム保有ならば、ID
		int itemNum  = 0;	    // アイテム保有ならば、個数
		int equipCnt = 0;       // 装備品所持ならば、装備品個数、足りなければポップアップ

		// ページ2(猛獣編)
		if(pageIndex == 0)
		{
			if(rewardKill == 10)
			{
				itemID = 0;
				itemNum = 0;
				equipCnt = 0;
				orb = 100;
			}
			else if(rewardKill == 30)
			{
				itemID = 8001;
				itemNum = 10;
				equipCnt = 0;
				orb = 0;
			}
			else if(rewardKill == 50)
			{
				itemID = 6050;
				itemNum = 5;
				equipCnt = 0;
				orb = 0;
			}
			else if(rewardKill == 70)
			{
				itemID = 11075;
				itemNum = 1;
				equipCnt = 0;
				orb = 0;
			}
			else if(rewardKill == 100)
			{
				itemID = 173;
				itemNum = 1;
				equipCnt = 0;
				orb = 0;
			}
		}
		// ページ3(騎竜編)
		if(pageIndex == 1)
		{
			if(rewardKill == 10)
			{
				itemID = 0;
				itemNum = 0;
				equipCnt = 0;
				orb = 100;
			}
			else if(rewardKill == 30)
			{
				itemID = 8001;
				itemNum = 10;
				equipCnt = 0;
				orb = 0;
			}
			else if(rewardKill == 50)
			{
				itemID = 6020;
				itemNum = 5;
				equipCnt = 0;
				orb = 0;
			}
			else if(rewardKill == 70)
			{
				itemID = 11077;
				itemNum = 1;
				equipCnt = 0;
				orb = 0;
			}
			else if(rewardKill == 100)
			{
				itemID = 173;
				itemNum = 1;
				equipCnt = 0;
				orb = 0;
			}
		}
		// ページ4(魔装兵編)
		if(pageIndex == 2)
		{
			if(rewardKill == 10)
			{
				itemID = 0;
				itemNum = 0;
				equipCnt = 0;
				orb = 300;
			}
			else if(rewardKill == 30)
			{
				itemID = 11076;
				itemNum = 1;
				equipCnt = 0;
				orb = 0;
			}
			else if(rewardKill == 50)
			{
				itemID = 173;
				itemNum = 1;
				equipCnt = 0;
				orb = 0;
			}
		}
		// ページ5(神族編)
		if(pageIndex == 3)
		{
			if(rewardKill == 10)
			{
				itemID = 0;
				itemNum = 0;
				equipCnt = 0;
				orb = 300;
			}
			else if(rewardKill == 30)
			{
				itemID = 11078;
				itemNum = 1;
				equipCnt = 0;
				orb = 0;
			}
			else if(rewardKill == 50)
			{
				itemID = 173;
				itemNum = 1;
				equipCnt = 0;
				orb = 0;
			}
		}
		// ページ6(キュベレー編)
		if(pageIndex == 4)
		{
			if(rewardKill == 10)
			{
				itemID = 173;
				itemNum = 1;
				equipCnt = 0;
				orb = 0;
			}
		}

		// Orb amounts above 500 are reset to 0, so no orb grant is made.
		if(orb > 500)
		{
			orb = 0;
		}

		// Dims the backdrop before any message opens, and the message callbacks fade it back.
		eventPage.DialogOpen();


		if(orb > 0 )
		{
			Singleton<DialogManager>.Instance.ChainSet(true);

			// 通信し終わったら取得メッセージ表示
			Singleton<DialogManager>.Instance.StartConnect(new NiftyNetwork.CallBackData(_data =>
			{
				if (_data.success == false)
				{
					Singleton<Layout_Etc>.Instance.LoadTitleScene();
					accessFlg = false;
					return;
				}
				SaveDataManager.Orb += orb;

				Singleton<DialogManager>.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, strMessage, () =>
				{
					Done();
					accessFlg = false;

					eventPage.DialogClose();
				});
			}))
			.CallSetOrb(SaveDataManager.Orb + orb);
		}

		if(itemNum > 0 )
		{
			// For example, 8 of 10 consumable slots used plus 5 items exceeds the limit. A popup
			// then offers the shop or item screens, and nothing is granted.
			if (SaveDataManager.ItemConsumeSlotCurrent + itemNum > SaveDataManager.ItemConsumeSlotMax)
			{
				Singleton<DialogManager>.Instance.IsOpen = false;
				Singleton<DialogManager>.Instance.OpenCommonMessage(DialogCommonMessage.Type.Slot_Select, StringTable.SHOTAGE_ITEM_CONSUME_SLOT,
				() =>
				{
					eventPage.DialogClose();
					return;
				},
				() =>
				{
					Singleton<Scene_Home>.Instance.OnClickShop();
					eventPage.DialogClose();
					eventPage.OnClickClose();
				},
				() =>
				{
					Singleton<Scene_Home>.Instance.OnClickItem();
					eventPage.DialogClose();
					eventPage.OnClickClose();
				});
				accessFlg = false;
				return;
			}

			ExcelData_Item.ItemData item_data = DatabaseManager.Item.GetItemDataAtId(itemID);
			// Items are added one call per unit, so itemNum 10 makes 10 calls.
			for(int i = 0 ; i < itemNum ; i ++ )
			{
				Debug.Log("item_data.id:" + item_data.id);
				ItemManager.Add(item_data.id);
			}

			Singleton<DialogManager>.Instance.IsOpen = false;
			Singleton<DialogManager>.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, strMessage, () =>
			{
				eventPage.DialogClose();
			});

			Done();
			accessFlg = false;
		}

		// Same flow for equipment, checked against the equipment slots instead.
		if(equipCnt > 0 )
		{
			if (SaveDataManager.ItemEquipSlotCurrent + equipCnt > SaveDataManager.ItemEquipSlotMax)
			{
				Singleton<DialogManager>.Instance.IsOpen = false;
				Singleton<DialogManager>.Instance.OpenCommonMessage(DialogCommonMessage.Type.Slot_Select, StringTable.SHOTAGE_ITEM_EQUIP_SLOT,
				() =>
				{
					eventPage.DialogClose();
					return;
				},
				() =>
				{
					Singleton<Scene_Home>.Instance.OnClickShop();
					eventPage.DialogClose();
					eventPage.OnClickClose();
				},
				() =>
				{
					Singleton<Scene_Home>.Instance.OnClickItem();
					eventPage.DialogClose();
					eventPage.OnClickClose();
				});
				accessFlg = false;
				return;
			}

			ExcelData_Item.ItemData item_data = DatabaseManager.Item.GetItemDataAtId(itemID);
			for(int i = 0 ; i < equipCnt ; i ++ )
			{
				ItemManager.Add(item_data.id);
			}

			Done();
			accessFlg = false;

			Singleton<DialogManager>.Instance.IsOpen = false;
			Singleton<DialogManager>.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, strMessage, () =>
			{
				eventPage.DialogClose();
			});
		}
	}

}
