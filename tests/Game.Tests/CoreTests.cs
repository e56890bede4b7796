/*
 * Exercises the game's base services directly rather than through screens: the save cipher, the
 * task loop and its delayed actions, saved data and prefs lists across a restart, and the data
 * tables. The tests other than the cipher one call Game.Start first, which resets the engine and
 * boots the Title scene with a fresh server folder.
 */
using System.Collections.Generic;
using System.Text;
using CommonLib;
using UnityEngine;
using Xunit;

// The game's own pieces that the jobs rest on, through the first commit's code.
public class CoreTests
{
	/// <summary>
	/// The save manager's own key and IV, so the round trip uses the same cipher settings as saved
	/// games.
	/// </summary>
	static readonly byte[] Key = Encoding.UTF8.GetBytes(SaveDataManager.c_key);
	static readonly byte[] Iv = Encoding.UTF8.GetBytes(SaveDataManager.c_iv);

	[Fact]
	public void CryptoRoundTripsTextAndAnswersBadBase64WithEmpty()
	{
		string text = "{\"name\":\"player\",\"gold\":12345,\"list\":[1,2,3,4,5,6,7,8,9,10]}";
		string enc = Crypto.EncryptRJ(Key, Iv, text);
		Assert.NotEqual(text, enc);
		// Decrypted text may end in NUL padding, which is trimmed before comparing.
		Assert.Equal(text, Crypto.DecryptRJ(Key, Iv, enc).TrimEnd('\0'));
		// Input that is not valid Base64 yields an empty string rather than an exception.
		Assert.Equal(string.Empty, Crypto.DecryptRJ(Key, Iv, "not base64!"));
	}

	class CountingTask : BaseTask
	{
		public int inits, updates;
		public override void DoInit() { inits++; }
		public override void DoUpdate() { updates++; }
	}

	[Fact]
	public void TaskLoopInitsOnceUpdatesEachFrameAndRunsDelayedActionsOnTime()
	{
		Game.Start();
		CountingTask task = new GameObject("task").AddComponent<CountingTask>();
		TaskManager.Add(task);
		Engine.Step(3);
		// Three steps give one init and three updates.
		Assert.Equal(1, task.inits);
		Assert.Equal(3, task.updates);
		task.gameObject.SetActive(false);
		Engine.Step(2);
		// With its object inactive, the task gets no updates over two more steps, so the count
		// stays at 3.
		Assert.Equal(3, task.updates);

		bool fired = false;
		TaskManager.WaitAfterExec(0.5f, () => fired = true);
		Engine.Wait(0.4f);
		// 0.4s of a 0.5s delay is too early; another 0.2s (0.6s in all) passes the deadline.
		Assert.False(fired);
		Engine.Wait(0.2f);
		Assert.True(fired);
	}

	[Fact]
	public void SaveDataAndPrefsListsComeBackOnTheNextStartEncrypted()
	{
		Game.Start();
		SaveDataManager.UserName = "Aldo";
		SaveDataManager.Gold = 4321;
		SaveDataManager.Instance.SetTutorialData(SaveDataManager.TUTORIAL_TYPE.SHOP, 1);
		SaveDataManager.Instance.Save();
		PlayerPrefsUtility.SaveList("list", new List<int> { 3, 1, 2 });
		// The raw SAVE_DATA pref must not hold the name in plain text.
		Assert.DoesNotContain("Aldo", PlayerPrefs.GetString("SAVE_DATA"));

		// A second start keeps the same data folder, so only what was saved can bring the values
		// back.
		Game.Start(secondStart: true);
		Assert.Equal("Aldo", SaveDataManager.UserName);
		Assert.Equal(4321, SaveDataManager.Gold);
		Assert.Equal(1, SaveDataManager.Instance.GetTutorialData(SaveDataManager.TUTORIAL_TYPE.SHOP));
		Assert.Equal(new List<int> { 3, 1, 2 }, PlayerPrefsUtility.LoadList<int>("list"));
		// A key never saved loads as an empty list.
		Assert.Empty(PlayerPrefsUtility.LoadList<int>("none"));
	}

	[Fact]
	public void EveryDataTableLoadsAndFindsItsRowsById()
	{
		Game.Start();
		Assert.Equal("Bronze Sword", DatabaseManager.Item.GetItemDataAtId(1).name);
		Assert.Equal("Slime", DatabaseManager.Enemy.GetEnemyDataAtId(1).name);
		Assert.Equal(101, DatabaseManager.Skill.GetDataAtId(101).id);
		Assert.Equal(1, DatabaseManager.NickName.GetDataAtId(1).id);
		Assert.Equal(2, DatabaseManager.Misson.GetDataAtId(2).id);
		Assert.Equal(3, DatabaseManager.Tips.GetTipsDataAtId(3).id);
		Assert.Equal(1, DatabaseManager.Navigator.GetNavigatorDataAtId(1).id);
		Assert.Equal("Cave Mouth", DatabaseManager.DungeonArea.GetItemDataAtIdx(0, 0).name);
		Assert.NotEmpty(DatabaseManager.DungeonAreaEvent.GetListAtName("Moonlit Gate").list_dungeon_area_data);
		Assert.NotEmpty(DatabaseManager.DropField.GetDropFieldId(1, 1));
	}
}
