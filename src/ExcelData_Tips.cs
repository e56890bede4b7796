/*
 * Stores tip text rows in named sheets. GetTipsDataAtId searches all sheets for the first row with
 * an id and returns null when none matches. GetDataCnt counts the rows of one sheet chosen by
 * position.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ExcelData_Tips
{
	/// <summary>
	/// 列の並びを定義する
	/// </summary>
	public enum RowDefine
	{
		ID = 0,
		TEXT,
	}

	#region プロパティ
	//シートリスト配列
	public List<TipsList> cell_list;
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public ExcelData_Tips()
	{
		cell_list = new List<TipsList>();
	}

	/// <summary>
	/// シートを追加する
	/// </summary>
	public void AddCell(string _list_name, List<TipsData> _list_tips_data)
	{
		cell_list.Add(new TipsList(_list_name, _list_tips_data));
	}
	#endregion

	#region TipsListクラス
	[System.Serializable]
	public class TipsList
	{
		public string list_name;
		public List<TipsData> list_tips_data;

		public TipsList(string _list_name, List<TipsData> _data)
		{
			this.list_name = _list_name;
			this.list_tips_data = _data;
		}
	}

	[System.Serializable]
	public class TipsData
	{
		public int id = 0;
		public string text = null;
	}
	#endregion

	/// <summary>
	/// Idが該当するクラスを返す
	/// </summary>
	public TipsData GetTipsDataAtId(int _id)
	{
		// Sheets are searched in the order AddCell added them, so a repeated id resolves to its
		// earliest row.
		for(int i = 0; i < cell_list.Count; ++i)
		{
			TipsList list = cell_list[i];
			for(int j = 0; j < list.list_tips_data.Count; ++j)
			{
				if(list.list_tips_data[j].id == _id) return list.list_tips_data[j];
			}
		}

		return null;
	}

	/// <summary>
	/// シート内のデータ数を返す
	/// </summary>
	public int GetDataCnt(int _sheet_idx)
	{
		// The sheet index is the order of AddCell calls; an out-of-range index throws.
		TipsList list = cell_list[_sheet_idx];
		return list.list_tips_data.Count;
	}
}
