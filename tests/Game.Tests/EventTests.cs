using System;
using System.Linq;
using System.Reflection;
using CommonLib;
using NCMB;
using UnityEngine;
using Xunit;

public class EventTests
{
	/// <summary>A field the page's editor wired (private, serialized).</summary>
	static T Field<T>(object owner, string name)
		=> (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

	/// <summary>A row on the server, as the operator or an earlier match left it.</summary>
	static void ServerRow(string cls, params (string key, object value)[] fields)
	{
		NCMBObject row = new NCMBObject(cls);
		foreach (var (key, value) in fields) row[key] = value;
		row.SaveAsync(_ => { });
		Engine.Wait(0.5f);
	}

	/// <summary>The operator starts an event: its number and time on ServerData.</summary>
	static void RunEvent(NiftyNetwork.EVENT_KIND kind)
	{
		new NCMBQuery<NCMBObject>("ServerData").FindAsync((rows, e) =>
		{
			rows[0]["eventNum"] = (int)kind;
			rows[0]["eventEnd"] = "2100/01/01 00:00";
			rows[0].SaveAsync(_ => { });
		});
	}

	/// <summary>The operator starts the colosseum event, with a team score row at zero.</summary>
	static void RunColosseumEvent()
	{
		RunEvent(NiftyNetwork.EVENT_KIND.COLOSSEUM_2);
		ServerRow("Event5_Team", Enumerable.Range(0, 6).Select(i => ("team" + i, (object)0)).ToArray());
	}

	/// <summary>
	/// A player on the title screen, signed up in a team other than the given one (rivals are found
	/// in other teams), in the colosseum with five pieces on the board.
	/// </summary>
	static void Fighter(string name, int notTeam, params int[] cells)
	{
		ColosseumTests.Register(name, notTeam);
		ColosseumTests.SetPieces(cells);
	}

	static DialogEventPage OpenEventPage()
	{
		Game.Tap(Game.Live<Layout_Colosseum>().OnClickMenuEventCurrent, 4f);
		return Game.Live<DialogEventPage>();
	}

	[Fact]
	public void AnEventMatchMovesThePointsAndTheTeamGraphs()
	{
		NiftyNetwork.EVENT_KIND build = NiftyNetwork.EVENT_NUM;
		NiftyNetwork.EVENT_NUM = NiftyNetwork.EVENT_KIND.COLOSSEUM_2;
		try
		{
			Game.Start();
			RunColosseumEvent();
			Fighter("Rival", -1, 0, 2, 4, 6, 8);
			int rival = PlayerManager.TeamCode;
			Game.StartDevice("other");
			Fighter("Alice", rival, 1, 3, 4, 5, 7);
			Game.Tap(Game.Live<Layout_Colosseum>().OnClickMenuBattle, 3f);
			Game.Tap(Game.Live<Opponent_List_Row>().OnClickVersus, 10f);
			Game.Tap(Game.Live<Layout_LoadingAd>().OnClickStart);
			for (float t = 0; t < 90 && Singleton<ColosseumBase>.Instance.colosseumResult == ColosseumBase.Result.None; t += 0.1f) Engine.Wait(0.1f);
			Engine.Wait(6f);
			Assert.Equal(ColosseumBase.Mode.COLOSSEUM, Singleton<ColosseumBase>.Instance.mode);
			bool win = Singleton<ColosseumBase>.Instance.colosseumResult == ColosseumBase.Result.Win;
			Game.Tap(Singleton<ColosseumBase>.Instance.Battle.Result.OnClickReturn, 3f);

			// The first event match gives its points at once: the saved count and the colosseum's line.
			int mine = win ? NiftyNetwork.EVENT_WIN_POINT : NiftyNetwork.EVENT_LOSE_POINT;
			int theirs = win ? NiftyNetwork.EVENT_LOSE_POINT : NiftyNetwork.EVENT_WIN_POINT;
			Assert.Equal(mine, SaveDataManager.ColosseumEvent5PointCnt);
			Game.Tap(Game.Live<Scene_Home>().OnClickColosseum, 2f);
			Assert.Equal("イベントポイント　" + mine + "P", Game.Live<Layout_Colosseum>().score_line.text);

			// Each team's graph is its score against the best team's; the best team is ranked 1.
			int[] scores = new int[6];
			scores[PlayerManager.TeamCode] += mine;
			scores[rival] += theirs;
			DialogEventPage page = OpenEventPage();
			EventColosseumGraph[] graphs = Field<EventColosseumGraph[]>(page, "graphList");
			for (int team = 0; team < 6; team++)
				Assert.Equal((float)scores[team] / scores.Max(), Field<UISlider>(graphs[team], "graph").value, 3);
			Assert.Equal("num_1", Field<UISprite>(graphs[Array.IndexOf(scores, scores.Max())], "numSprite").spriteName);
			// The flag is the player's team's.
			EventColosseumFlag flag = Field<EventColosseumFlag>(page, "colosseumFlag");
			Texture own = Field<Texture[]>(flag, "flagTexture")[PlayerManager.TeamCode];
			Assert.All(Field<UITexture[]>(flag, "flagSoloList"), t => Assert.Same(own, t.mainTexture));
			Assert.Empty(Engine.Exceptions);
		}
		finally { NiftyNetwork.EVENT_NUM = build; }
	}

	[Fact]
	public void TheRunningDungeonEventsDungeonIsInTheQuestsEventList()
	{
		Game.Start();
		RunEvent(NiftyNetwork.EVENT_NUM);
		Game.ToHome("Hero");
		Game.Tap(Scene_Home.Instance.OnClickQuest);
		Game.CloseNavigator();
		Game.Tap(Layout_Quest.Instance.OnClickDungeonTypeSwitch);
		Assert.Contains("Dragon Keep II", UnityEngine.Object.FindObjectsOfType<Quest_Dungeon_Row>().Where(r => r.gameObject.activeInHierarchy).Select(r => r.label_dungeon.text));
	}

	[Fact]
	public void TheEventPageShowsTheRankingsAndTheBossRewards()
	{
		Game.Start();
		Game.ToHome("Hero", 0, 20f);
		int team = PlayerManager.TeamCode, other = (team + 1) % 6;
		ServerRow("Event5_Team", Enumerable.Range(0, 6).Select(i => ("team" + i, (object)0)).ToArray());
		foreach (var (id, name, t, point) in new[] { ("u-bob", "Bob", other, 30), (Singleton<NiftyNetwork>.Instance.GetUserId(), "Hero", team, 12), ("u-cid", "Cid", team, 20) })
			ServerRow("Event5_User", ("userId", id), ("userName", name), ("level", 3), ("nickname", 0), ("team", t), ("weapon", "1/1/-1/0:"), ("point", point));
		Game.Tap(Game.Live<Scene_Home>().OnClickColosseum, 2f);
		DialogEventPage page = OpenEventPage();

		// All players by their points; the player's own row below with its rank.
		Game.Tap(page.ClickRanking, 3f);
		string[] Rows() => page.scroll_view.GetComponentsInChildren<Rank_List_Row>().Select(r => r.label_num.text + " " + r.label_name.text + " " + r.label_point.text).ToArray();
		Assert.Equal(new[] { "1 Bob 30P", "2 Cid 20P", "3 Hero 12P" }, Rows());
		Rank_List_Row my = Field<Rank_List_Row>(page, "myRankList");
		Assert.Equal("3 Hero 12P", my.label_num.text + " " + my.label_name.text + " " + my.label_point.text);
		// A team's own ranking; in another team's the player has no rank.
		Game.Tap(page.RankClose);
		Game.Tap(() => typeof(DialogEventPage).GetMethod("ClickRankingTeam" + team).Invoke(page, null), 3f);
		Assert.Equal(new[] { "1 Cid 20P", "2 Hero 12P" }, Rows());
		Assert.Equal("2", my.label_num.text);
		Game.Tap(page.RankClose);
		Game.Tap(() => typeof(DialogEventPage).GetMethod("ClickRankingTeam" + other).Invoke(page, null), 3f);
		Assert.Equal(new[] { "1 Bob 30P" }, Rows());
		Assert.Equal("-", my.label_num.text);
		Game.Tap(page.RankClose);
		Game.Tap(page.OnClickClose);

		// The boss page (nothing in this build opens it; its dialog call does): 35 bosses defeated.
		PlayerPrefs.SetInt(ColosseumBattle.DEFINE_COLOSSEUM_EVENT3_BOSS_LEVEL, 36);
		Singleton<DialogManager>.Instance.OpenEventPage(DialogEventPage.Type.BOSS);
		Engine.Wait(3f);
		Assert.Equal(0.35f, Field<UISlider>(Field<EventBossGraph>(page, "graphBoss"), "graph").value, 3);
		EventBossItem[] items = Field<EventBossItem[]>(page, "eventBossItem");
		Assert.Equal(new[] { false, false, false, true, true }, items.Take(5).Select(i => Field<GameObject>(i, "fade").activeSelf));
		// A reached reward is given once and shows as received.
		int orb = SaveDataManager.Orb;
		Game.Tap(items[2].ClickGetReward, 3f);
		Game.Tap(Game.Live<DialogCommonMessage>().OnClickClose);
		Game.Tap(items[2].ClickGetReward, 3f);
		Assert.Equal(orb + 300, SaveDataManager.Orb);
		Assert.True(Field<GameObject>(items[2], "done").activeSelf);
		Assert.Empty(Engine.Exceptions);
	}
}
