using System;
using System.Linq;
using CommonLib;
using UnityEngine;
using Xunit;

public class LegionTests
{
	bool started;

	/// <summary>
	/// A player on a phone of their own, all players of the test on one server: registered on the
	/// title screen, or logged in again.
	/// </summary>
	void Player(string name, bool again = false)
	{
		Game.StartDevice(name, newServer: !started);
		started = true;
		if (again)
		{
			Game.Tap(Game.Live<Scene_Title>().OnClickStart, 10f);
			Game.LeaveTutorial();
		}
		else Game.ToHome(name);
	}

	static T[] Rows<T>() where T : Component
		=> UnityEngine.Object.FindObjectsOfType<T>().Where(r => r.gameObject.activeInHierarchy).ToArray();

	static OtherPlayer_List_Row PlayerRow(string name) => Rows<OtherPlayer_List_Row>().Single(r => r.label_name.text == name);

	/// <summary>A Home button, then the guide that opens over the screen the first time is read to its end.</summary>
	static void Open(Action button)
	{
		Game.Tap(button, 3f);
		Game.CloseNavigator();
	}

	static void CloseMessage() => Game.Tap(Game.Live<DialogCommonMessage>().OnClickClose);

	[Fact]
	public void AFriendRequestIsApprovedByTheOtherPlayer()
	{
		Player("Bob");
		Player("Alice");
		Open(Game.Live<Scene_Home>().OnClickBar);
		Game.Tap(PlayerRow("Bob").OnClickApplying, 3f);
		Assert.Contains(Game.Live<Layout_Bar>().friend_data.friendRequest, u => u.userName == "Bob");
		Assert.DoesNotContain(Rows<OtherPlayer_List_Row>(), r => r.label_name.text == "Bob");

		// Bob sees the request among those to approve, and approves it.
		Player("Bob", again: true);
		Open(Game.Live<Scene_Home>().OnClickBar);
		Game.Tap(Game.Live<Layout_Bar>().OnClickApproval);
		Game.Tap(PlayerRow("Alice").OnClickApproval, 3f);
		Layout_Bar bar = Game.Live<Layout_Bar>();
		Assert.Empty(bar.friend_data.friendReceive);
		Assert.Contains(bar.friend_data.friend, u => u.userName == "Alice");
		Assert.Equal(0, Singleton<NiftyNetwork>.Instance.GetFriendReceiveNum());

		// Alice's bar opens on the friend list, Bob in it.
		Player("Alice", again: true);
		Open(Game.Live<Scene_Home>().OnClickBar);
		Assert.Empty(Game.Live<Layout_Bar>().friend_data.friendRequest);
		Assert.Equal("Bob", PlayerRow("Bob").label_name.text);
	}

	[Fact]
	public void AMissionsRewardIsGivenOnce()
	{
		Player("Hero");
		Open(Game.Live<Scene_Home>().OnClickLegionBranch);
		// What the new player has achieved already (today's login) is received first.
		Game.Tap(Game.Live<Layout_LegionBranch>().OnClickCollectivelyReceive, 2f);
		foreach (DialogCollectivelyReceive d in Rows<DialogCollectivelyReceive>()) Game.Tap(d.OnClickClose);
		foreach (DialogCommonMessage d in Rows<DialogCommonMessage>()) Game.Tap(d.OnClickClose);
		ExcelData_Mission.MissionData greetings = DatabaseManager.Misson.cell_list[0].list_mission_data.Single(m => m.achieve_type == ExcelData_Mission.AchieveType.GREETING);
		AchievementManager.AddAchievementData(AchievementManager.Type.Greeting, greetings.achieve_num);
		Game.Tap(Game.Live<Layout_LegionBranch>().OnClickNormalMissionTab);
		int gold = SaveDataManager.Gold;
		Game.Tap(Rows<Mission_Row>().Single(r => r.label_title.text == greetings.title).OnClick);
		CloseMessage();
		Assert.Equal(gold + greetings.item_num, SaveDataManager.Gold);
		Assert.True(SaveDataManager.MissionData.IsNormalMissionClear(greetings.id));
		Assert.DoesNotContain(Rows<Mission_Row>(), r => r.label_title.text == greetings.title);

		// An item reward's clear is saved with the item: the next start does not offer it again.
		ExcelData_Mission.MissionData defeat = DatabaseManager.Misson.cell_list[0].list_mission_data.First(m => m.achieve_type == ExcelData_Mission.AchieveType.ENEMY_DEFEAT);
		AchievementManager.AddAchievementData(AchievementManager.Type.EnemyDefeat, defeat.achieve_num);
		Game.Tap(Game.Live<Layout_LegionBranch>().OnClickNormalMissionTab);
		Game.Tap(Rows<Mission_Row>().Single(r => r.label_title.text == defeat.title).OnClick);
		CloseMessage();
		Player("Hero", again: true);
		Open(Game.Live<Scene_Home>().OnClickLegionBranch);
		Assert.True(SaveDataManager.MissionData.IsNormalMissionClear(defeat.id));
		Assert.Equal(1, ItemManager.GetItemCntAtId(defeat.item_id));

		// Receiving everything at once does not give it again.
		Game.Tap(Game.Live<Layout_LegionBranch>().OnClickCollectivelyReceive);
		Assert.Equal(gold + greetings.item_num, SaveDataManager.Gold);
	}

	[Fact]
	public void APresentIsNotReceivedTwice()
	{
		Player("Hero");
		NiftyNetwork net = Singleton<NiftyNetwork>.Instance;
		foreach (string date in new[] { "2026/12/01 10:00:00", "2026/12/02 10:00:00" })
		{
			net.PRESENT_DATE = date; net.PRESENT_CODE = "20001"; net.PRESENT_NUM = 300; net.PRESENT_TARGET = "all"; net.PRESENT_MESSAGE = "Gift";
			net.CallSetPresent(_ => { });
			Engine.Wait(1f);
		}
		Open(Game.Live<Scene_Home>().OnClickLegionBranch);
		int gold = SaveDataManager.Gold;
		Assert.Equal(2, Rows<Present_Row>().Length);

		// One at a time: the row goes, its date is kept as received.
		Game.Tap(Rows<Present_Row>().Single(r => r.label_date.text == "2026/12/01 10:00:00").OnClick);
		CloseMessage();
		Assert.Equal(gold + 300, SaveDataManager.Gold);
		Assert.True(SaveDataManager.PresentReceive.IsCheckReceived("2026/12/01 10:00:00"));
		Assert.Single(Rows<Present_Row>());

		// All together (with the missions achieved): the one left; a second time gives nothing.
		Game.Tap(Game.Live<Layout_LegionBranch>().OnClickCollectivelyReceive);
		Assert.True(SaveDataManager.PresentReceive.IsCheckReceived("2026/12/02 10:00:00"));
		Assert.Empty(Rows<Present_Row>());
		Assert.True(SaveDataManager.Gold >= gold + 600);
		gold = SaveDataManager.Gold;
		Game.Tap(Game.Live<DialogCollectivelyReceive>().OnClickClose);
		Game.Tap(Game.Live<Layout_LegionBranch>().OnClickCollectivelyReceive);
		Assert.Equal(gold, SaveDataManager.Gold);
	}

	[Fact]
	public void ARankingsRewardFollowsTheListsAndIsGivenOnce()
	{
		Player("Hero");
		// The player took part in the event (points from the colosseum event), team as registered.
		SaveDataManager.ColosseumEvent5PointCnt = 10;
		int orb = EventRewardList_3.Team_Ranking[PlayerManager.TeamCode] switch { 0 => 600, 1 => 500, 2 => 400, 3 => 300, 4 => 200, 5 => 100, _ => 0 };
		Game.Tap(Game.Live<Scene_Home>().CheckOutTimeEvent);
		Assert.True(Game.Live<DialogEventReward>().gameObject.activeInHierarchy);
		EventRewardManager.tag_RewardData reward = Assert.Single(EventRewardManager.GetRewardDataList());
		Assert.Equal((20000, orb, "EventReward_3_orb"), (reward.item_id, reward.num, reward.time));
		Assert.True(EventRewardManager.IsCheckCurrentEventReward());

		// The reward waits among the presents; received, it is gone, and the event gives no more.
		Game.Tap(Game.Live<DialogEventReward>().OnClickClose);
		Open(Game.Live<Scene_Home>().OnClickLegionBranch);
		int before = SaveDataManager.Orb;
		Game.Tap(Rows<Present_Row>().Single(r => r.label_title.text == reward.title).OnClick, 2f);
		CloseMessage();
		Assert.Equal(before + orb, SaveDataManager.Orb);
		Assert.Empty(EventRewardManager.GetRewardDataList());
		Game.Tap(Game.Live<Scene_Home>().CheckOutTimeEvent);
		Assert.Empty(Rows<DialogEventReward>());
		Assert.Empty(EventRewardManager.GetRewardDataList());
	}
}
