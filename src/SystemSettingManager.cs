using UnityEngine;
using CommonLib;

/// <summary>
/// The player's settings: volumes, power saving and the item sort. Each value is read from and
/// written to PlayerPrefs at once, so it holds across starts and can be read before DoInit.
/// </summary>
public class SystemSettingManager : Singleton<SystemSettingManager>
{
	/// <summary>
	/// アイテムの並び順
	/// The sort dialog's buttons follow this order.
	/// </summary>
	public enum Sort
	{
		Entry = 0,		// 入手順
		Type,			// 種類
		Rarity,			// レア度
		Element,		// 属性
		Level,			// レベル
		Cost,			// コスト
		Name,			// 名前
		Atk,			// 攻撃力
		Def,			// 防御力
		Mat,			// 魔法攻撃力
		Mdf,			// 魔法防御力
		Spd,			// 素早さ
	}

	private const string SAVE_VOLUME_BGM	= "SETTING_VOLUME_BGM";
	private const string SAVE_VOLUME_SE		= "SETTING_VOLUME_SE";
	private const string SAVE_POWER_SAVING	= "SETTING_POWER_SAVING";
	private const string SAVE_SORT			= "SETTING_SORT";

	/// <summary>省電力時のフレームレート</summary>
	public const int FRAME_RATE_POWER_SAVING = 30;
	/// <summary>通常のフレームレート</summary>
	public const int FRAME_RATE_NORMAL = 60;

	/// <summary>BGM音量（0～1）</summary>
	public static float VolumeBgm {
		get { return PlayerPrefs.GetFloat(SAVE_VOLUME_BGM, 1.0f); }
		set { PlayerPrefs.SetFloat(SAVE_VOLUME_BGM, Mathf.Clamp01(value)); PlayerPrefs.Save(); }
	}

	/// <summary>効果音音量（0～1）</summary>
	public static float VolumeSe {
		get { return PlayerPrefs.GetFloat(SAVE_VOLUME_SE, 1.0f); }
		set { PlayerPrefs.SetFloat(SAVE_VOLUME_SE, Mathf.Clamp01(value)); PlayerPrefs.Save(); }
	}

	/// <summary>
	/// 省電力モード
	/// Setting it also sets the frame rate (30 on, 60 off).
	/// </summary>
	public static bool IsPowerSaving {
		get { return PlayerPrefs.GetInt(SAVE_POWER_SAVING, 0) == 1; }
		set {
			PlayerPrefs.SetInt(SAVE_POWER_SAVING, value ? 1 : 0);
			PlayerPrefs.Save();
			ApplyFrameRate();
		}
	}

	/// <summary>アイテムの並び順</summary>
	public static Sort SortSetting {
		get { return (Sort)PlayerPrefs.GetInt(SAVE_SORT, (int)Sort.Entry); }
		set { PlayerPrefs.SetInt(SAVE_SORT, (int)value); PlayerPrefs.Save(); }
	}

	/// <summary>
	/// 省電力設定に合わせたフレームレートにする
	/// </summary>
	private static void ApplyFrameRate()
	{
		Application.targetFrameRate = IsPowerSaving ? FRAME_RATE_POWER_SAVING : FRAME_RATE_NORMAL;
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public override void DoInit()
	{
		ApplyFrameRate();
	}
}
