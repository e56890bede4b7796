/// <summary>
/// Timings and fade levels shared by the windows and dialogs.
/// </summary>
public static class WindowDefine
{
	/// <summary>ダイアログの拡大・縮小にかかる時間（秒）</summary>
	public const float COMMON_DIALOG_SPPED = 0.25f;

	/// <summary>背景フェードにかかる時間（秒）</summary>
	public const float COMMON_OPEN_FADE_SPEED = 0.2f;

	/// <summary>ウィンドウを開いている間の背景の暗さ</summary>
	public const float COMMON_OPEN_FADE_ALPHA = 0.7f;

	/// <summary>閉じた後の背景の暗さ（透明）</summary>
	public const float COMMON_CLOSE_FADE_ALPHA = 0.0f;

	/// <summary>装備ウィンドウを開いている間の背景の暗さ</summary>
	public const float EQUIP_OPEN_FADE_ALPHA = 0.5f;

	/// <summary>閉じるボタンが現れるまでのフェード時間（秒）</summary>
	public const float DIALOG_CLOSE_BUTTON = 0.2f;
}
