using System.Linq;
using CommonLib;
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void BootStartsEveryManagerAndTheTitleScreen()
	{
		Game.Start();
		Assert.Empty(Engine.Exceptions);
		GameObject boot = GameObject.Find("Boot obj");
		Assert.Equal(23, boot.transform.childCount);
		// Each manager BootInit registers is updated by the task loop: its DoInit ran (the data
		// tables are loaded, the dialogs are hidden) and the title screen shows its first team.
		Assert.NotNull(DatabaseManager.Item);
		Assert.False(Game.Live<DialogManager>().IsShowDialog());
		Assert.Equal("Title", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		string team = Game.Live<Scene_Title>().label_team_name.text;
		Assert.NotEqual("", team);
		Game.Tap(Game.Live<Scene_Title>().OnClickArrowRight);
		Assert.NotEqual(team, Game.Live<Scene_Title>().label_team_name.text);
	}
}
