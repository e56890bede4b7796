/*
 * Stores navigator dialogue rows in named sheets and picks lines by scene, face or id. The random
 * picks first gather matching ids across all sheets and draw one with Random.Range. They then
 * resolve that id through GetNavigatorDataAtId, so a duplicated id always resolves to its first
 * row. GetNavigatorDataAtSceneIdx walks rows in order and returns the first one past a given id,
 * so a caller can step through a scene by passing back the id it got.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ExcelData_Navigator
{
	/// <summary>
	/// 重複パーツを省く*表示するにはオブジェクトには別途子要素として定義済みの必要あり (Prefab/Navigator/NavigatorFace.prefab)
	/// </summary>
	public enum FaceType
	{
		None = 0,
		Smile,
		Joy,
		Shy,
		Sorrow,
		Anger,
	}

	/// <summary>
	/// 表示シーン　*上に行くほどから順番優先で拾ってくる
	/// </summary>
	public enum SceneType
	{
		//メニュー中
		HomeCall = 0,
		//ログイン時ランダム
		LogIn = 1,
		//クエスト帰還後
		QuestAfter = 2,
		//クエスト帰還後ゲームオーバ
		QuestGameOver = 3,
		//コロシアム勝利後
		ColosseumWin = 4,
		//コロシアム敗北
		ColosseumLose = 5,

		//チュートリアル時
		TutorialIntro = 6,      //チュートリアル　導入時
		/// <summary>
		/// Counts on from TutorialIntro = 6, so the tutorial members run 6 to 17. Init is pinned to
		/// 99 and is unaffected by insertions above it.
		/// </summary>
		TutorialBattle,         //バトル中全般
		TutorialDeathblow,      //必殺技発動時初回
		TutorialHome,           //ホーム時　仲間との出会い〜チュートリアルガチャ〜アパートにきての仲間紹介まで
		TutorialQuest,          //クエスト系
		TutorialItem,           //装備品全般
		TutorialShop,           //ショップ説明
		TutorialGacha,          //ガチャ説明
		TutorialEtc,            //マックス以外で、説明が１つしか必要ないとき用
		TutorialColosseum,      //コロシアム初回
		TutorialBar,            //飲み屋
		TutorialLegionBranch,   //レギオン分岐

		//通常使わないが、チェック用にとっておく
		Init = 99,
	}

	/// <summary>
	/// 行(カラム)の並びを定義する
	/// </summary>
	public enum RowDefine
	{
		ID = 0,
		TEXT,
		FACE,
		SCENE,
		CHAR,
		TEAM_ID,
		IS_END,
		MASK_DISP,
		MASK_POS,
		MASK_SIZE,
		ARROW_DISP,
		ARROW_POS,
		ARROW_FLIP,
		EX_CALC,
	}

	/// <summary>
	/// キャラタイプ。ナビと主人公じゃ、共通で使うパーツが異なる。
	/// </summary>
	public enum CharType
	{
		Navi = 0,	//ナビィ
		Head,		//ナビィでない（外見差し替えモード）
	}

	/// <summary>
	/// 終了時に計算する特殊ファンクションの宣言
	/// </summary>
	public enum ExCalc
	{
		None = 0,
		SpGaugeMax,			//SPゲージMAX
		DeathblowButton,	//必殺ボタン表示+押下促し
	}

	#region クラス変数
	//シートリスト配列
	public List<NavigatorList> cell_list;
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public ExcelData_Navigator()
	{
		cell_list = new List<NavigatorList>();
	}

	/// <summary>
	/// シートを追加する
	/// </summary>
	public void AddCell(string _list_name, List<NavigatorData> _list_data)
	{
		cell_list.Add(new NavigatorList(_list_name, _list_data));
	}
	#endregion

	#region NavigatorListクラス
	[System.Serializable]
	public class NavigatorList
	{
		public string list_name;

		public List<NavigatorData> list_data;

		public NavigatorList(string _list_name, List<NavigatorData> _data)
		{
			this.list_name = _list_name;
			this.list_data = _data;
		}
	}
	#endregion

	//添付CSVの１行分
	[System.Serializable]
	public class NavigatorData
	{
		//番号
		public int id = 0;
		//セリフ
		public string text = null;
		//表情タイプ
		public FaceType face = FaceType.None;
		//表示シーン
		public SceneType scene;
		//キャラタイプ
		public CharType char_type = CharType.Navi;
		//アライアンスID(-1：全アライアンスチーム OK)
		public int team_id;
		//チームに拘らず登場させたい時　（ストーリー系）
		public bool is_end = false;

		//マスク表示(何もテキストが用意されていない時はマスクにスキル説明を用いる)
		public bool is_mask = false;
		//マスク位置
		public float pos_mask_x = 0;
		public float pos_mask_y = 0;
		//マスクサイズ
		public float size_mask_x;
		public float size_mask_y;
		//矢印表示
		public bool is_arrow = false;
		//矢印位置
		public float pos_arrow_x = 0;
		public float pos_arrow_y = 0;
		//矢印反転（true：じゃない方、false：じゃ矢印）
		public bool is_arrow_flip = false;
		public ExCalc ex_calc = ExCalc.None;
	}

	#region data取得メソッド
	//シーンのセリフをランダムで返す
	public NavigatorData GetNavigatorDataAtScene(SceneType _scene)
	{
		List<int> id_list = new List<int>();
		NavigatorList list = null;
		for(int i = 0; i < cell_list.Count; ++i)
		{
			list = cell_list[i];
			for(int j = 0; j < list.list_data.Count; ++j)
			{
				if(list.list_data[j].scene == _scene)
				{
					// A row qualifies when its scene matches and its team_id is negative, meaning
					// all teams, or equals PlayerManager.TeamCode; with no candidates the method
					// returns null.
					if(list.list_data[j].team_id < 0 || list.list_data[j].team_id == PlayerManager.TeamCode)
					{
						id_list.Add(list.list_data[j].id);
					}
				}
			}
		}

		if(id_list.Count > 0)
		{
			// Integer Random.Range excludes the maximum, so with three candidate ids rand_idx is
			// 0, 1 or 2 with equal chance.
			int rand_idx = Random.Range (0, id_list.Count);
			return GetNavigatorDataAtId(id_list[rand_idx]);
		}
		return null;
	}

	//表情・チームIDが該当するセリフをランダムで返す
	public NavigatorData GetNavigatorDataAtFace(FaceType _face)
	{
		List<int> id_list = new List<int>();
		NavigatorList list = null;
		for(int i = 0; i < cell_list.Count; ++i)
		{
			list = cell_list[i];
			for(int j = 0; j < list.list_data.Count; ++j)
			{
				// All three must hold: matching face, team_id below 0 and is_end set. Unlike the
				// scene pick, the current team code is not consulted, so team-specific rows are
				// never chosen here.
				if(list.list_data[j].face == _face && list.list_data[j].team_id < 0 && list.list_data[j].is_end)
				{
					id_list.Add(list.list_data[j].id);
				}
			}
		}

		if(id_list.Count > 0)
		{
			int rand_idx = Random.Range (0, id_list.Count);
			return GetNavigatorDataAtId(id_list[rand_idx]);
		}
		return null;
	}

	//シーンの指定の検索位置から該当するセリフを返す
	public NavigatorData GetNavigatorDataAtSceneIdx(SceneType _scene, int _id = -1)
	{
		// Returns the first row, in sheet then row order, whose scene matches and whose id exceeds
		// _id. The default -1 gives the first matching row with id 0 or more. Example: rows with
		// ids 10, 11 and 12 for the scene and _id 10 give the row with id 11. Rows stored out of
		// id order are taken in row order, not id order.
		NavigatorList list = null;
		for(int i = 0; i < cell_list.Count; ++i)
		{
			list = cell_list[i];
			for(int j = 0; j < list.list_data.Count; ++j)
			{
				//指定の位置より後のIDを返す
				if(list.list_data[j].scene == _scene && list.list_data[j].id > _id) return list.list_data[j];
			}
		}

		return null;
	}

	//IDが該当するセリフを返す
	public NavigatorData GetNavigatorDataAtId(int _id)
	{
		for(int i = 0; i < cell_list.Count; ++i)
		{
			NavigatorList list = cell_list[i];
			for(int j = 0; j < list.list_data.Count; ++j)
			{
				// First match wins; null when the id is absent.
				if(list.list_data[j].id == _id) return list.list_data[j];
			}
		}

		return null;
	}
	#endregion
}
