/*
 * Tests run the title screen through sign-up, login on a second start and takeover. Between taps
 * they read and write server rows through the NCMB query and save API. Server edits the first row
 * of a class, or creates one if the class has none, and Engine.Step(2) after each async call lets
 * its callback run before the test goes on. Message returns null while the common message dialog
 * is inactive. Type waits half a second after setting a value so the screen's handling of the
 * change runs before the next check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NCMB;
using UnityEngine;
using Xunit;

// The title screen: sign-up, login on the next start, and takeover, against the backend stand-in.
public class TitleTests
{
	static Scene_Title Title { get { return Game.Live<Scene_Title>(); } }

	static string Message()
	{
		DialogCommonMessage d = Game.Live<DialogCommonMessage>();
		return d.gameObject.activeInHierarchy ? d.label_message.text : null;
	}

	static void Close() { Game.Tap(Game.Live<DialogCommonMessage>().OnClickClose); }

	static void Type(UIInput input, string text)
	{
		input.value = text;
		Engine.Wait(0.5f);
	}

	// What the server operator or another player does: a row saved through the NCMB API.
	static void Server(string className, Action<NCMBObject> edit)
	{
		NCMBObject row = null;
		// The callback keeps the first row found, or null when the class has none.
		new NCMBQuery<NCMBObject>(className).FindAsync((list, e) => row = list.FirstOrDefault());
		Engine.Step(2);
		// Later calls edit this same row, so fields set earlier stay unless overwritten; for
		// example, status_android is still 0 when the iOS version is set.
		row = row ?? new NCMBObject(className);
		edit(row);
		row.SaveAsync(e => { });
		Engine.Step(2);
	}

	[Fact]
	public void NewPlayerSignsUpPastAnEmptyAndATakenNameAndGoesHome()
	{
		Game.Start();
		// A server row with this userName makes the name count as already taken when registering.
		Server("UserData", r => r["userName"] = "Taken");
		Game.Tap(Title.OnClickArrowRight);
		Game.Tap(Title.OnClickStart);
		Assert.True(Title.obj_root_select_emblem.activeSelf);
		Game.Tap(Title.OnClickTeamEnter);
		Assert.True(Title.obj_root_input.activeSelf);

		Game.Tap(Title.OnClickRegister);
		Assert.Equal(StringTable.REGISTER_NAME_NOT_INPUT, Message());
		Close();

		Type(Title.input_name, "Taken");
		Game.Tap(Title.OnClickRegister);
		Assert.Equal(StringTable.REGISTER_NAME_OVERLAP, Message());
		Close();
		Assert.True(Title.obj_root_input.activeSelf);
		Assert.False(SaveDataManager.IsRegister);

		// The name field drops the characters the server data uses as separators.
		Type(Title.input_name, "Ve/ra");
		// The slash is removed as the value is set, so "Ve/ra" is stored as "Vera".
		Assert.Equal("Vera", Title.input_name.value);
		Game.Tap(Title.OnClickRegister, 5f);
		Assert.True(SaveDataManager.IsRegister);
		List<NCMBObject> rows = null;
		NCMBQuery<NCMBObject> q = new NCMBQuery<NCMBObject>("UserData");
		q.WhereEqualTo("userName", "Vera");
		q.FindAsync((list, e) => rows = list);
		Engine.Step(2);
		// Assert.Single requires exactly one row with the new name. Its team value is converted to
		// int before it is compared with the player's team.
		Assert.Equal(PlayerManager.TeamCode, Convert.ToInt32(Assert.Single(rows)["team"]));
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<Scene_Home>());
	}

	[Fact]
	public void SecondStartLogsInUnlessTheServerIsStoppedAndCountsPresents()
	{
		Game.Start();
		Game.SignUp("Mira", seconds: 5f);
		Game.Start(secondStart: true);
		Assert.True(SaveDataManager.IsRegister);
		Server("PresentData", r => { r["date"] = "2024/01/01"; r["code"] = "1"; r["num"] = "5"; r["target"] = "all"; r["message"] = "gift"; });

		// With status 2, the message is shown and login stops at the title. With status 1, below,
		// the message is shown and login goes on to Home.
		Server("ServerData", r => { r["status_android"] = 2; r["message_android"] = "maintenance"; });
		Game.Tap(Title.OnClickStart, 3f);
		Assert.Equal("maintenance", Message());
		Close();
		Assert.Null(UnityEngine.Object.FindObjectOfType<Scene_Home>());

		Server("ServerData", r => { r["status_android"] = 1; r["message_android"] = "news"; });
		Game.Tap(Title.OnClickStart);
		Assert.Equal("news", Message());
		Close();
		Engine.Wait(5f);
		// The single present row, targeted at all, is counted as one present notice.
		Assert.Equal(1, SaveDataManager.temp_present_notify_cnt);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<Scene_Home>());

		// On an iPhone the server's iOS status, message and version count, not Android's.
		Application.platform = RuntimePlatform.IPhonePlayer;
		// The finally block restores the Linux platform even if an assertion fails.
		try
		{
			Game.Start(secondStart: true);
			Server("ServerData", r => { r["status_android"] = 0; r["status_iOS"] = 2; r["message_iOS"] = "iOS maintenance"; });
			Game.Tap(Title.OnClickStart, 3f);
			Assert.Equal("iOS maintenance", Message());
			Close();
			// Once the iOS status is clear, a server iOS value of 11 leads to the old-version
			// message.
			Server("ServerData", r => { r["status_iOS"] = 0; r["iOS"] = 11; });
			Game.Tap(Title.OnClickStart, 3f);
			Assert.Equal(StringTable.TITLE_OLD_VERSION, Message());
		}
		finally { Application.platform = RuntimePlatform.LinuxPlayer; }
	}

	[Fact]
	public void TakeoverRefusesPlayWhileOnAndAFreshSaveTakesOnlyTheRightId()
	{
		Game.Start();
		Game.SignUp("Oren", seconds: 5f);
		Game.Start(secondStart: true);
		Game.Tap(Title.OnClickTakeOver);
		Game.Tap(Title.OnClickTakeOverEnable);
		string id = CommonLib.Singleton<NiftyNetwork>.Instance.GetTakeOverId();
		Assert.Equal(12, id.Length);
		Game.Tap(Title.OnClickTakeOverClose);
		Game.Tap(Title.OnClickStart);
		// While takeover is enabled, starting the game is refused with a message that begins with
		// this fixed prefix.
		Assert.StartsWith("引き継ぎ設定がON", Message());
		Close();

		// Another device: the same server, no save data.
		Game.StartDevice("other");
		Assert.False(SaveDataManager.IsRegister);
		Game.Tap(Title.OnClickTakeOver);
		// Twelve characters match the id's length but not its value, so the server rejects it and
		// the device stays unregistered.
		Type(Title.input_takeover, "AAAAAAAAAAAA");
		Game.Tap(Title.OnClickTakeOverOk);
		Assert.Equal(StringTable.TAKE_OVER_ID_NOT_MATCH, Message());
		Close();
		Assert.False(SaveDataManager.IsRegister);

		Type(Title.input_takeover, id);
		// The right id loads the first device's account, so registration and the user name come
		// back.
		Game.Tap(Title.OnClickTakeOverOk, 3f);
		Assert.True(SaveDataManager.IsRegister);
		Assert.Equal("Oren", SaveDataManager.UserName);
		Assert.Empty(Engine.Exceptions);
	}
}
