using System;
using CommonLib;
using UnityEngine;

/// <summary>
/// コロシアムの駒配置画面
/// The player drags five pieces (two each of sword, axe, spear and shield in the tray) onto the
/// nine cells of the board. Layout holds one weapon per cell, Hand for an empty one. The normal
/// layout is kept in SaveDataManager.ColosseumData and sent to the server; the boss event layout
/// is kept apart under DEFINE_LAYOUT_EVENT3. Battles are allowed once a layout has been saved
/// (DEFINE_FIRST_SET, DEFINE_FIRST_SET_EVENT3).
/// </summary>
public class ColosseumSetting : MonoBehaviour
{
	public const int LAYOUT_NUM = 9;

	/// <summary>
	/// The tray as the screen lays it out, in DragPieceList order; the counts match
	/// ColosseumPieceSelect's two of each.
	/// </summary>
	private static readonly ColosseumBase.Weapon[] TRAY = new ColosseumBase.Weapon[]
	{
		ColosseumBase.Weapon.Sword,
		ColosseumBase.Weapon.Sword,
		ColosseumBase.Weapon.Axe,
		ColosseumBase.Weapon.Axe,
		ColosseumBase.Weapon.Spear,
		ColosseumBase.Weapon.Spear,
		ColosseumBase.Weapon.Shield,
		ColosseumBase.Weapon.Shield
	};

	public static string DEFINE_FIRST_SET = "DEFINE_FIRST_SET";

	public static string DEFINE_FIRST_SET_EVENT3 = "DEFINE_FIRST_SET_EVENT3";

	public static string DEFINE_LAYOUT_EVENT3 = "DEFINE_LAYOUT_EVENT3";

	public ColosseumSelectTable SelectTable;

	public ColosseumPieceSelect PieceSelect;

	public ColosseumBase.Weapon[] Layout = new ColosseumBase.Weapon[LAYOUT_NUM];

	public void Init()
	{
		// Cells are numbered 1 to 9 in board order; the tray pieces carry TRAY's weapons.
		for (int i = 0; i < this.SelectTable.glidList.Length; i++)
		{
			this.SelectTable.glidList[i].Number = i + 1;
		}
		for (int j = 0; j < this.PieceSelect.DragPieceList.Count && j < TRAY.Length; j++)
		{
			this.PieceSelect.DragPieceList[j].weapon = TRAY[j];
		}

		this.Layout = ColosseumSetting.ParseLayout(this.LoadData());

		// The board is emptied, then PieceSelect puts the saved layout's pieces on it.
		this.SelectTable.Init();
		this.SelectTable.Reset();
		this.PieceSelect.Init();
	}

	public void DoUpdate()
	{
		if (!base.gameObject.activeSelf)
		{
			return;
		}
		this.PieceSelect.DoUpdate();
	}

	/// <summary>
	/// Leaves the screen without saving while it is open.
	/// </summary>
	public bool DoBack()
	{
		if (!base.gameObject.activeSelf)
		{
			return false;
		}
		this.OnClickBack();
		return true;
	}

	//------------------------------------------------------------
	// @brief	決定ボタン　5つ置いてあれば保存して戻る
	//------------------------------------------------------------
	public void OnClickDecide()
	{
		if (this.PieceSelect.SetNum > 0)
		{
			Singleton<DialogManager>.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, StringTable.COLOSSEUM_SET_NUM, delegate
			{
			});
			return;
		}
		string data = ColosseumSetting.ToData(this.Layout);
		if (Singleton<ColosseumBase>.Instance.mode == ColosseumBase.Mode.BOSS)
		{
			PlayerPrefs.SetString(ColosseumSetting.DEFINE_LAYOUT_EVENT3, data);
			PlayerPrefs.SetInt(ColosseumSetting.DEFINE_FIRST_SET_EVENT3, 1);
			PlayerPrefs.Save();
			this.Close();
			return;
		}
		Singleton<DialogManager>.Instance.StartConnect(delegate(NiftyNetwork.ReturnData _data)
		{
			if (!_data.success)
			{
				return;
			}
			SaveDataManager.ColosseumData = data;
			PlayerPrefs.SetInt(ColosseumSetting.DEFINE_FIRST_SET, 1);
			Singleton<SaveDataManager>.Instance.Save();
			this.Close();
		}).CallColosseumuData(data);
	}

	//------------------------------------------------------------
	// @brief	リセットボタン　全部トレイに戻す
	//------------------------------------------------------------
	public void OnClickReset()
	{
		Singleton<ColosseumAudio>.Instance.PlaySe(AudioManager.SE.Touch);
		this.PieceSelect.Reset();
		this.SelectTable.Reset();
		for (int i = 0; i < this.Layout.Length; i++)
		{
			this.Layout[i] = ColosseumBase.Weapon.Hand;
		}
	}

	//------------------------------------------------------------
	// @brief	戻るボタン　保存しない
	//------------------------------------------------------------
	public void OnClickBack()
	{
		Singleton<ColosseumAudio>.Instance.PlaySe(AudioManager.SE.Touch);
		this.Close();
	}

	// コロシアムのメニューに戻る
	private void Close()
	{
		ScreenManager.FadeIn(0.3f);
		ScreenManager.WaitFadeAfterExec(delegate
		{
			base.gameObject.SetActive(false);
			Scene_Home.SetRoot(Scene_Home.Root.Home);
			Singleton<Scene_Home>.Instance.OnClickColosseum();
			ScreenManager.FadeOut(0.3f);
		});
	}

	private string LoadData()
	{
		if (Singleton<ColosseumBase>.Instance.mode == ColosseumBase.Mode.BOSS)
		{
			return PlayerPrefs.GetString(ColosseumSetting.DEFINE_LAYOUT_EVENT3, string.Empty);
		}
		return SaveDataManager.ColosseumData;
	}

	/// <summary>
	/// "w0,w1,...,w8" as ColosseumBattle reads it; an empty or "none" string is an empty board.
	/// </summary>
	private static ColosseumBase.Weapon[] ParseLayout(string _data)
	{
		ColosseumBase.Weapon[] layout = new ColosseumBase.Weapon[LAYOUT_NUM];
		if (_data == null || _data == string.Empty || _data == "none")
		{
			return layout;
		}
		string[] array = _data.Split(new char[]
		{
			','
		});
		for (int i = 0; i < layout.Length && i < array.Length; i++)
		{
			layout[i] = (ColosseumBase.Weapon)int.Parse(array[i]);
		}
		return layout;
	}

	private static string ToData(ColosseumBase.Weapon[] _layout)
	{
		string[] array = new string[_layout.Length];
		for (int i = 0; i < _layout.Length; i++)
		{
			array[i] = ((int)_layout[i]).ToString();
		}
		return string.Join(",", array);
	}
}
