/*
 * Drives DialogManager's dialogs as a player would: a common message answered with each button
 * type, a second message queued behind the first, and a message opened while another dialog is
 * still closing. Engine.Wait gives the open and close animations time to run, and Game.Live finds
 * the dialog instance a tap would reach.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DialogTests
{
	// Opens a common message through DialogManager and answers it with the given button.
	static List<string> Answer(DialogCommonMessage.Type type, System.Action<DialogCommonMessage> tap)
	{
		var said = new List<string>();
		// The close, yes and no callbacks record their names, so the returned list shows which ran
		// and in what order; close is expected first every time.
		DialogManager.Instance.OpenCommonMessage(type, "message " + type, () => said.Add("close"), () => said.Add("yes"), () => said.Add("no"));
		Engine.Wait(1f);
		DialogCommonMessage dialog = Game.Live<DialogCommonMessage>();
		Assert.True(dialog.gameObject.activeSelf);
		Assert.Equal("message " + type, dialog.label_message.text);
		// Two seconds after the button leave time for the close animation before the dialog is
		// checked as inactive.
		Game.Tap(() => tap(dialog), 2f);
		Assert.False(dialog.gameObject.activeSelf);
		return said;
	}

	[Fact]
	public void CommonMessageButtonsReachTheCallersCallbacksAndCloseIt()
	{
		Game.Start();
		Assert.Equal(new[] { "close", "yes" }, Answer(DialogCommonMessage.Type.YES_NO, d => d.OnClickPositive()));
		Assert.Equal(new[] { "close", "no" }, Answer(DialogCommonMessage.Type.YES_NO, d => d.OnClickNegative()));
		// With OK and Slot_Select the positive button still reaches the yes callback; Simple_Close
		// reaches only close.
		Assert.Equal(new[] { "close", "yes" }, Answer(DialogCommonMessage.Type.OK, d => d.OnClickPositive()));
		Assert.Equal(new[] { "close" }, Answer(DialogCommonMessage.Type.Simple_Close, d => d.OnClickClose()));
		Assert.Equal(new[] { "close", "yes" }, Answer(DialogCommonMessage.Type.Slot_Select, d => d.OnClickPositive()));
	}

	[Fact]
	public void AMessageOpenedWhileOneIsShowingWaitsItsTurn()
	{
		Game.Start();
		var said = new List<string>();
		DialogManager.Instance.OpenCommonMessage(DialogCommonMessage.Type.OK, "first", () => said.Add("first"));
		Engine.Wait(1f);
		// Opened while "first" is showing, the second message does not replace it; it appears only
		// once "first" is answered.
		DialogManager.Instance.OpenCommonMessage(DialogCommonMessage.Type.OK, "second", () => said.Add("second"));
		Engine.Wait(1f);
		Assert.Equal("first", Game.Live<DialogCommonMessage>().label_message.text);
		Game.Tap(Game.Live<DialogCommonMessage>().OnClickPositive, 2f);
		Assert.Equal("second", Game.Live<DialogCommonMessage>().label_message.text);
		Game.Tap(Game.Live<DialogCommonMessage>().OnClickPositive, 2f);
		Assert.Equal(new[] { "first", "second" }, said);
	}

	[Fact]
	public void ADialogOpenedWhileAnotherShrinksAwayKeepsTheBackdropAndMessagesWait()
	{
		Game.Start();
		DialogManager dm = DialogManager.Instance;
		dm.OpenSortSetting(() => { });
		Engine.Wait(1f);
		// The sort dialog is closed, and before it has shrunk away the settings open.
		Game.Tap(Game.Live<DialogSortSetting>().OnClickEnter, 0.1f);
		// The settings open only 0.1s after the sort dialog's close, so the backdrop must stay at
		// its open alpha instead of fading with the closing dialog.
		dm.OpenSystemSetting();
		Engine.Wait(1f);
		Assert.True(dm.IsOpen);
		Assert.Equal(WindowDefine.COMMON_OPEN_FADE_ALPHA, dm.sp_fade_back.alpha);

		dm.OpenCommonMessage(DialogCommonMessage.Type.OK, "later", () => { });
		Engine.Wait(1f);
		// The queued message must not exist at all while the settings dialog is open; it appears
		// once that closes.
		Assert.Empty(Object.FindObjectsOfType<DialogCommonMessage>());
		Game.Tap(Game.Live<DialogSystemSetting>().OnClickClose, 2f);
		Assert.Equal("later", Game.Live<DialogCommonMessage>().label_message.text);
		Assert.True(Game.Live<DialogCommonMessage>().gameObject.activeSelf);
	}
}
