/*
 * Updates the home screen's badges and indicators each time it opens. The badge count adds pending
 * presents and achieved legion missions, and the friend bar shows when friend requests are
 * waiting. It raises the colosseum win and loss achievement counters to the saved totals when they
 * lag behind. Event sprites are lit from the network event flags, and the notice board marker
 * shows when the saved info count differs from the server's.
 */
using System;
using UnityEngine;

public class Layout_Home : CommonLib.Singleton<Layout_Home>
{
	public GameObject		obj_notify;
	public UILabel			label_notify_cnt;

	public GameObject		obj_bar_notify;

	public GameObject		obj_background;

	public GameObject		obj_board_notify;

	public UISprite			sp_event_colosseum;
	public UISprite			sp_event_quest;
	public UISprite			sp_event_gacha;

	private readonly Vector3 DEF_BACKGROUND_POS = new Vector3(30, 96, 0);

	public void Open()
	{
		// Sums two sources, for example 2 waiting presents plus 3 achieved missions shows "5".
		int	msg_num = SaveDataManager.temp_present_notify_cnt + CommonLib.Singleton<Layout_LegionBranch>.Instance.GetMissionAchieveCnt();

		// A total of zero or less hides the badge instead of showing "0".
		if( msg_num > 0 ) 
		{
			obj_notify.SetActive(true);
			label_notify_cnt.text = msg_num.ToString();
		}
		else
		{
			obj_notify.SetActive(false);
		}

		obj_bar_notify.SetActive( CommonLib.Singleton<NiftyNetwork>.Instance.GetFriendReceiveNum() > 0);

		// The background goes back to its default spot on every open, undoing any offset left from
		// earlier.
		obj_background.transform.SetLocalPosition(DEF_BACKGROUND_POS);

		//--------
		//	20150716 challenge_colosseum イベントあるとき画面遷移するボタンを表示させる ->（アチーブメント）
		//--------

		if(AchievementManager.GetAchievementData( AchievementManager.Type.ColosseumWin ) < SaveDataManager.ColosseumWinCnt )
		{
			// Only the shortfall is passed, so with 5 recorded wins and 8 saved wins the call adds
			// 3; when the counts already match or the record is ahead, nothing is added.
			AchievementManager.AddAchievementData( AchievementManager.Type.ColosseumWin, SaveDataManager.ColosseumWinCnt - AchievementManager.GetAchievementData( AchievementManager.Type.ColosseumWin ));	
		}

		if(AchievementManager.GetAchievementData( AchievementManager.Type.ColosseumLose ) < SaveDataManager.ColosseumLoseCnt )
		{
			AchievementManager.AddAchievementData( AchievementManager.Type.ColosseumLose, SaveDataManager.ColosseumLoseCnt - AchievementManager.GetAchievementData( AchievementManager.Type.ColosseumLose ));	
		}

		sp_event_colosseum.enabled = CommonLib.Singleton<NiftyNetwork>.Instance.CheckEvent(NiftyNetwork.EVENT_KIND.COLOSSEUM_2);

		// TRAM lights both the quest and the gacha sprites, so one event kind can mark two
		// buttons.
		sp_event_quest.enabled = CommonLib.Singleton<NiftyNetwork>.Instance.CheckEvent(NiftyNetwork.EVENT_KIND.DUNGEON) ||
								 CommonLib.Singleton<NiftyNetwork>.Instance.CheckEvent(NiftyNetwork.EVENT_KIND.DUNGEON_2) ||
								 CommonLib.Singleton<NiftyNetwork>.Instance.CheckEvent(NiftyNetwork.EVENT_KIND.TRAM);

		sp_event_gacha.enabled = CommonLib.Singleton<NiftyNetwork>.Instance.CheckEvent(NiftyNetwork.EVENT_KIND.BOSS) ||
								 CommonLib.Singleton<NiftyNetwork>.Instance.CheckEvent(NiftyNetwork.EVENT_KIND.TRAM);

		//--------
		//	20150720 利用規約　更新通知を行う
		//--------

		obj_board_notify.SetActive( SaveDataManager.InfoBoardCnt != CommonLib.Singleton<NiftyNetwork>.Instance.GetInfoNum() );
	}
}
