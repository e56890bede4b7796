/*
 * Runs the gacha screen, from the draw through its reveal animation to the results list. A start
 * handler checks inventory slots and balance and confirms with a dialog. The currency handlers
 * first send the reduced balance over the network, and only on success run a lottery that adds
 * each item to inventory, saves, deducts the price, fills the result rows and stores rarities in
 * array_item_grade. GachaProduct then fades to black, loads the animation prefab and passes
 * cnt_lottery and those rarities to its GachaManager. Taps reach OnClick, which acts on state
 * while cnt_break indexes list_guid in draw order up to cnt_lottery; OnClickItemListClose tears
 * down and calls Open to reset.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using CommonLib;

public class Layout_Gacha : Singleton<Layout_Gacha>
{
  public enum State
  {
    NONE, //入力を受け付け
    WAIT_SPHERE, //開け待ち
    WAIT_BREAK, //ガラスが割れている演出待ち
    WAIT_TAP, //タップ待ち
  }

  public enum Type
  {
    FRIEND_SINGLE,      //フレンドガチャ 単発
    FRIEND_MULTI,       //フレンドガチャ 連続
    CURRENCY_SINGLE,    //通貨ガチャ 単発
    CURRENCY_MULTI,     //通貨ガチャ 連続
  };

  public enum Root
  {
    FRIEND,     //フレンドガチャ
    CURRENCY,   //通貨ガチャ
    ITEM_LIST,  //獲得アイテム一覧
  };

  /// <summary>
  /// Order matters: the lottery methods draw an index from four-entry weight arrays and cast it to
  /// this enum, so WEPON to MON must stay at 0 to 3; MAX is never drawn by those arrays.
  /// </summary>
  public enum ITEM_TYPE    //獲得アイテム一覧
  {
    WEPON = 0,  //武器獲得
    ARMOR,      //防具獲得
    ORE,        //素材獲得
    MON,        //卵・モンスター獲得
    MAX,        //最大数保持用
  };

  private const int GACHA_FP_UNIT       = 100;  //フレンドガチャ必要FP
  private const int GACHA_CURRENCY_UNIT = 300;  //通貨ガチャ必要ダイヤ数
  private const int GACHA_MULTI_MAX     = 10;   //まとめガチャの最大回数
  /// <summary>
  /// Used by SystemCalc.GetRandomIndex to pick the rarity index for friend pulls; the four weights
  /// sum to 100.
  /// </summary>
  private static int[] FRIEND_WEIGHT_LIST   = new int[]{ 80, 16, 3, 1 };    //フレンドガチャの抽選用重み　※索引はExcelData_Item.Rarityに対応
  /// <summary>
  /// Index 0 carries weight 0 here, unlike the friend table; LotteryCurrencyGachaList may replace
  /// this draw with a boosted table.
  /// </summary>
  private static int[] CURRENCY_WEIGHT_LIST = new int[]{  0, 80, 17, 3 };   //通貨ガチャの抽選用重み　※索引はExcelData_Item.Rarityに対応

  private const float pos_single_only_y = 0;      //単発しか無い時の文字位置Y座標
  private const float pos_single_y = 49;          //単発がある時の文字位置Y座標
  private const float pos_multi_y = -49;          //まとめがある時の文字位置Y座標

  public GameObject[] array_obj_root;         //メニューとフレンドガチャと通貨ガチャのルート数分
  public GameObject[] array_obj_button;       //左から単発ボタン、連続ボタン　※ガチャ演出中用
  public UILabel[] array_label_button;        //左から単発文言、連続文言　※ガチャ演出中用

  public GameObject[] array_obj_hide;         //FPガチャ等の通貨所持数表示が出ている時に消すオブジェクト

  public GameObject root_fp;                  //FP表示の親オブジェクト
  public UILabel label_fp;                    //FP表示UILabel

  public Inventory_Item_Row[] array_item;     //アイテム欄

  public GameObject root_menu;                //ガチャのボタン配置対応ルート
  public BoxCollider col_gacha;               //演出中の入力受付用コライダー
  public UITexture tex_equip;                 //装備画像が表示されるテクスチャ
  public UILabel label_equip;                 //割れた後のアイテム名が表示されるラベル
  public UISprite sp_rarity;                  //割れた後のレア度が表示されるスプライト
  public UILabel label_multi_fp;              //FPまとめ回数表示ラベル
  public UILabel label_multi_orb;             //通貨まとめ回数表示ラベル
  public UIWidget widget_mulit_fp;            //まとめ回数表示ラベルに入る透明度変更用ウィジェット
  public BoxCollider col_multi_fp;            //FPまとめの当たり判定
  public UIWidget widget_multi_orb;           //まとめ回数表示ラベルに入る透明度変更用ウィジェット
  public BoxCollider col_multi_orb;           //通貨まとめの当たり判定

  public UISprite sp_equip_back;              //背景用装備スプライト
  public UISprite sp_rarity_back;             //背景用星スプライト
  public UISprite sp_fade;                    //演出中に割れた後に表示する円形スプライト。黒く透明化したような見た目

  public GameObject obj_caption_title;        //FPガチャ等で一覧に落ちた時に非表示する文言

  public BannerScrollGacha banner_scroll_gacha;//ブログ更新と同じようにガチャを編集しました機能を実装した時用
	  [SerializeField]
	  private MotionTweenManager motionTweenManager;

  /// <summary>
  /// Set to 1 by the single handlers and from the balance by the multi handlers, compared with
  /// cnt_break to detect the last reveal, and reset to 0 by Open.
  /// </summary>
  private int cnt_lottery = 0;  //単発 or 連続の数（カウント兼プログラム内用）
  /// <summary>
  /// Index into list_guid of the item being revealed; reset to 0 on the sphere swipe and raised
  /// once per reveal, either at the end of SphereBreakAnim or by the WAIT_BREAK skip.
  /// </summary>
  private int cnt_break = 0;    //割れたのが何個目なのか保持
  /// <summary>
  /// GUIDs returned by ItemManager.Add, appended in draw order; created in DoInit and cleared in
  /// Open, so entry i matches result row i and reveal i only when each run starts after Open.
  /// </summary>
  private List<string> list_guid;   //抽選したアイテムのGUIDリスト
  private GachaManager gacha_manager; //演出プレハブ管理クラス

  GameObject obj_gacha_prefab;        //演出プレハブ保持用

  /// <summary>
  /// Set when a press is released after is_gacha_start is true; while set, a tap in State.NONE
  /// calls gacha_manager.Skip.
  /// </summary>
  bool is_orb_throw = false;    //玉が投げられた演出が一回出たか
  bool is_gacha_start = false;  //ガチャボタンを押し、実行開始された後がtrueになる

  private bool isClick = false;	// for click lock

  private State state = State.NONE;

  /// <summary>
  /// Holds the exact enumerator started by StartSphireBreakAnim so the WAIT_BREAK tap can stop that
  /// run.
  /// </summary>
  IEnumerator gachaBreakCoroutine = null;   //外部スキップ用のコルーチンインスタンス用

  /// <summary>
  /// Nothing in this class assigns WAIT_SPHERE, so that state only arrives through this setter.
  /// </summary>
  public State GachaState
  {
    get { return state; }
    set { state = value; }
  }

  /// <summary>
  /// One rarity per draw, returned by the lottery and handed to gachaSet in GachaProduct.
  /// </summary>
  int[] array_item_grade;   //抽選後の演出用に保持する抽選結果のレア度格納用

  /// <summary>
  /// Resets the screen to its idle look and rebuilds the multi-draw captions from current balances;
  /// it clears list_guid, so DoInit must have run first.
  /// </summary>
  public void Open()
  {
	  	motionTweenManager.StartMotion ();
      banner_scroll_gacha.DoUpdateBanner();
      SetCurrentRoot(Root.FRIEND);
      cnt_lottery = 0;
      list_guid.Clear();
      is_orb_throw = false;
      is_gacha_start = false;
      sp_fade.enabled = false;
      tex_equip.enabled = false;
      label_equip.enabled = false;
      sp_rarity.enabled = false;
      sp_equip_back.enabled = false;
      sp_rarity_back.enabled = false;
      state = State.NONE;

      //FP表示を更新
      label_fp.text = SaveDataManager.Fp.ToString();

      //戻るボタンのセット
      Scene_Home.Instance.SetBackButton(true, () =>
        {
          Scene_Home.Instance.OnClickHome();
        });

      //FPガチャを10個まで表示するための処理
      if (SaveDataManager.Fp < 200)
      {
        // 200 is two friend pulls; below that the multi button is dimmed to half alpha and its
        // collider disabled so it cannot be tapped.
        widget_mulit_fp.alpha = 0.5f;
        col_multi_fp.enabled = false;
        label_multi_fp.text = StringTable.LAYOUT_GACHA_NONE_MULTI;
      }
      else
      {
        widget_mulit_fp.alpha = 1;
        col_multi_fp.enabled = true;
        // Draw count is the balance divided by the price with integer truncation, then passed to
        // CheckValueLimit with GACHA_MULTI_MAX and 0; e.g. 730 FP gives 7, and 1250 FP gives 12
        // before that bound.
        int cnt = SystemCalc.CheckValueLimit((int)SaveDataManager.Fp / GACHA_FP_UNIT, GACHA_MULTI_MAX, 0);
		label_multi_fp.text = StringTable.LAYOUT_GACHA_MULTI_CAPTION.Replace("<cnt>", cnt.ToString());
      }

      //通貨ガチャを10個まで表示するための処理
      if (SaveDataManager.Orb < 600)
      {
        // 600 is two currency pulls, the same two-pull threshold as the friend button.
        widget_multi_orb.alpha = 0.5f;
        col_multi_orb.enabled = false;
        label_multi_orb.text = StringTable.LAYOUT_GACHA_NONE_MULTI;
      }
      else
      {
        widget_multi_orb.alpha = 1;
        col_multi_orb.enabled = true;
        int cnt = SystemCalc.CheckValueLimit((int)SaveDataManager.Orb / GACHA_CURRENCY_UNIT, GACHA_MULTI_MAX, 0);
        label_multi_orb.text = StringTable.LAYOUT_GACHA_MULTI_CAPTION.Replace("<cnt>", cnt.ToString());
      }

      // Shows the gacha navigator only while the tutorial flag is 0 or less; its callback sets the
      // flag to 1 so later visits skip it.
      if (SaveDataManager.Instance.GetTutorialData((int)SaveDataManager.TUTORIAL_TYPE.GACHA) <= 0)
      {
			  DialogManager.Instance.OpenNavigator(() =>
			  {
				  //チュートリアル表示済みにする
				  SaveDataManager.Instance.SetTutorialData((int)SaveDataManager.TUTORIAL_TYPE.GACHA, 1);
			  }, ExcelData_Navigator.SceneType.TutorialGacha);
      }
  }

  //アイテムテーブルの中から抽選を行う
  int[] LotteryFriendGachaList(int _cnt)
  {
    //アイテム種類の抽選用重み　※索引はITEM_TYPEに対応
    int[] weight_list = new int[] { 32, 32, 20, 16 };

    // For each of _cnt draws it picks a rarity from FRIEND_WEIGHT_LIST and a type from weights
    // 32/32/20/16 (weapon, armor, ore, monster), gathers matching items, keeps FP-eligible ones
    // and picks one at random. Afterwards it saves and deducts _cnt * GACHA_FP_UNIT, e.g. 5 draws
    // cost 500 FP.
    ExcelData_Item item_excel = DatabaseManager.Item;

    int[] result = new int[_cnt];

    //ガチャの数分抽選
    foreach (var item in array_item)
    {
      // Hides every result row first so only rows 0 to _cnt - 1 end up visible; array_item needs
      // at least _cnt rows.
      item.gameObject.SetActive(false);
    }

    for (int i = 0; i < _cnt; ++i)
    {
      //レア度を抽選
      int rarity = SystemCalc.GetRandomIndex(FRIEND_WEIGHT_LIST);

      //アイテムの種類を抽選
      int type = SystemCalc.GetRandomIndex(weight_list);

      //未装備のレア度合わせ
      if (rarity == (int)ExcelData_Item.Rarity.SUPER_RARE && type != (int)ITEM_TYPE.MON)
      {
        // A SUPER_RARE draw becomes a monster whatever type was drawn.
        type = (int)ITEM_TYPE.MON;
      }

      // New lists each draw, so one draw's candidates never carry into the next.
      List<ExcelData_Item.ItemData> list =  new List<ExcelData_Item.ItemData>();
      List<ExcelData_Item.ItemData> list_parent = new List<ExcelData_Item.ItemData>();

      //レア度とアイテムの分類でアイテムデータを探す
      switch ((ITEM_TYPE)type)
      {
        case ITEM_TYPE.WEPON:  //武器
          list_parent = item_excel.GetItemListAtGachaRarity(0, (ExcelData_Item.Rarity)rarity);
          break;
        case ITEM_TYPE.ARMOR:
          List<ExcelData_Item.ItemData> list_temp = new List<ExcelData_Item.ItemData>();

          // Armor merges the lists for categories 0 through 5; the first argument to
          // GetItemListAtGachaRarity is the category, with 6 for ore and 7 for monsters.
          for (int j = 0; j < 6; ++j)
          {
            list_temp.Clear();
            list_temp = item_excel.GetItemListAtGachaRarity(j, (ExcelData_Item.Rarity)rarity);
            foreach (var elem in list_temp)
            {
              list_parent.Add(elem);
            }
          }
          break;
        case ITEM_TYPE.ORE:
          list_parent = item_excel.GetItemListAtGachaRarity(6, (ExcelData_Item.Rarity)rarity);
          break;
        case ITEM_TYPE.MON:
          list_parent = item_excel.GetItemListAtGachaRarity(7, (ExcelData_Item.Rarity)rarity);
          break;
        default:
          break;
      }

      // Keeps only items whose gacha_type is FP or FP_ORB; the pick uses Random.Range(0,
      // list.Count), so this list must hold at least one item for every rarity and type that can
      // be drawn.
      for (int j = 0; j < list_parent.Count; ++j)
      {
        //アイテムリストからFPガチャ用アイテムを探して新規リストに追加
        if (list_parent[j].gacha_type == ExcelData_Item.GachaType.FP_ORB || list_parent[j].gacha_type == ExcelData_Item.GachaType.FP)
        {
          list.Add(list_parent[j]);
        }
      }

      //抽選
      ExcelData_Item.ItemData item = list[UnityEngine.Random.Range(0, list.Count)];
      // ItemManager.Add puts the item into inventory and returns its GUID, which the reveal reads
      // back by cnt_break.
      list_guid.Add(ItemManager.Add(item.id));
      array_item[i].SetData(item.id);
      array_item[i].gameObject.SetActive(true);
      // Stores gacha_rarity, which the caller passes on to the animation.
      result[i] = (int)item.gacha_rarity;
    }

    //倉庫をセーブ
    SaveDataManager.Instance.Save();

    //Fp減算
    SaveDataManager.Fp -= _cnt * GACHA_FP_UNIT;

    return result;
  }

  /// <summary>
  /// Same shape as the friend lottery plus a pity counter, an ore re-draw and event items; type
  /// weights are 50/30/20 with monster at 0, and after the loop it saves and deducts _cnt *
  /// GACHA_CURRENCY_UNIT, e.g. 10 draws cost 3000.
  /// </summary>
  int[] LotteryCurrencyGachaList(int _cnt)
  {
    ExcelData_Item item_excel = DatabaseManager.Item;

    float[] weight_list = new float[] { 50, 30, 20, 0 };

    int[] result = new int[_cnt];

    foreach (var item in array_item)
    {
      item.gameObject.SetActive(false);
    }

    //ガチャの数分抽選
    for (int i = 0; i < _cnt; ++i)
    {
      //レア度を抽選
      int rarity = SystemCalc.GetRandomIndex(CURRENCY_WEIGHT_LIST);
      int[] CURRENCY_WEIGHT_LIST2;

      // Pity: once GachaAdjustmentCnt reaches 9, the rarity drawn above is replaced by a draw from
      // weights 0/0/97/3, so only indices 2 and 3 have weight, and the counter is set to -1.
      if (SaveDataManager.GachaAdjustmentCnt >= 9)
      {
        CURRENCY_WEIGHT_LIST2 = new int[] { 0, 0, 97, 3 };
        
        rarity = SystemCalc.GetRandomIndex(CURRENCY_WEIGHT_LIST2);
		
		SaveDataManager.GachaAdjustmentCnt = -1;

        Debug.Log("補正：");
      }

      //アイテムの種類を抽選
      int type = SystemCalc.GetRandomIndex(weight_list);

      Debug.Log("抽選" + type);

      // Ore stays only on a HIGH_RARE draw; any other rarity that drew ore re-draws 50/50 between
      // index 0 and 1, weapon or armor.
      if (rarity != (int)ExcelData_Item.Rarity.HIGH_RARE && type == (int)ITEM_TYPE.ORE)
      {
        float[] weight_list_retry = new float[] { 50, 50 };
        type = SystemCalc.GetRandomIndex(weight_list_retry);
      }

      List<ExcelData_Item.ItemData> list = new List<ExcelData_Item.ItemData>();
      List<ExcelData_Item.ItemData> list_parent = new List<ExcelData_Item.ItemData>();
      List<ExcelData_Item.ItemData> list_event = new List<ExcelData_Item.ItemData>();

      //レア度とアイテムの分類でアイテムデータを探す
      switch ((ITEM_TYPE)type)
      {
        case ITEM_TYPE.WEPON:  //武器
          list_parent = item_excel.GetItemListAtGachaRarity(0, (ExcelData_Item.Rarity)rarity);
          break;
        case ITEM_TYPE.ARMOR:
          List<ExcelData_Item.ItemData> list_temp = new List<ExcelData_Item.ItemData>();

          // Armor here merges categories 1 through 5, one later than the friend lottery starts.
          for (int j = 1; j < 6; ++j)
          {
            list_temp.Clear();
            list_temp = item_excel.GetItemListAtGachaRarity(j, (ExcelData_Item.Rarity)rarity);
            foreach (var elem in list_temp)
            {
              list_parent.Add(elem);
            }
          }
          break;
        case ITEM_TYPE.ORE:
          list_parent = item_excel.GetItemListAtGachaRarity(6, (ExcelData_Item.Rarity)rarity);
          break;
        case ITEM_TYPE.MON:
          list_parent = item_excel.GetItemListAtGachaRarity(7, (ExcelData_Item.Rarity)rarity);
          break;
        default:
          break;
      }

      // ORB or FP_ORB items go to list; items tagged for an event kind go to list_event only while
      // CheckEvent reports that event active.
      for (int j = 0; j < list_parent.Count; ++j)
      {
        //アイテムリストから通貨ガチャ用アイテムを探して新規リストに追加
        if (list_parent[j].gacha_type == ExcelData_Item.GachaType.FP_ORB || list_parent[j].gacha_type == ExcelData_Item.GachaType.ORB)
        {
          list.Add(list_parent[j]);
        }

        if (NiftyNetwork.Instance.CheckEvent(NiftyNetwork.EVENT_KIND.DUNGEON) && list_parent[j].gacha_type == ExcelData_Item.GachaType.EVENT_2)
        {
            UnityEngine.Debug.Log("ドラゴンイベント中");            
            list_event.Add(list_parent[j]);
        }

        if (NiftyNetwork.Instance.CheckEvent(NiftyNetwork.EVENT_KIND.BOSS) && list_parent[j].gacha_type == ExcelData_Item.GachaType.EVENT_3)
        {
            UnityEngine.Debug.Log("ボス討伐イベント中");
            list_event.Add(list_parent[j]);
        }

        if (NiftyNetwork.Instance.CheckEvent(NiftyNetwork.EVENT_KIND.TRAM) && list_parent[j].gacha_type == ExcelData_Item.GachaType.EVENT_4)
        {
            UnityEngine.Debug.Log("トロッコダンジョンイベント中");
            list_event.Add(list_parent[j]);
        }

        if (NiftyNetwork.Instance.CheckEvent(NiftyNetwork.EVENT_KIND.DUNGEON_2) && list_parent[j].gacha_type == ExcelData_Item.GachaType.EVENT_6)
        {
            UnityEngine.Debug.Log("魔城攻略イベント中");
            list_event.Add(list_parent[j]);
        }

      }

      //抽選
      ExcelData_Item.ItemData item;

      //リストに最低1つアイテムが入っているか
      //イベントが開催中であれば、高い確率で敵専用アイテムがGET出来る。
      float EVENT_RATE = 0.75f;

      // With event candidates present, Random.value <= 0.75 picks from list_event, otherwise from
      // list; e.g. a roll of 0.8 falls back to list, which then must not be empty.
      if (list_event.Count > 0 && UnityEngine.Random.value <= EVENT_RATE)
      {        
        item = list_event[UnityEngine.Random.Range(0, list_event.Count)];
      }
      else
      {
        item = list[UnityEngine.Random.Range(0, list.Count)];
      }
      list_guid.Add(ItemManager.Add(item.id));
      array_item[i].SetData(item.id);
      array_item[i].gameObject.SetActive(true);
      result[i] = (int)item.gacha_rarity;

      // Runs only while the counter is 0 or more and uses the drawn rarity: NORMAL or RARE adds 1,
      // HIGH_RARE or SUPER_RARE sets -1; e.g. 8 plus a RARE draw gives 9, so the next draw uses
      // the pity table.
      if (SaveDataManager.GachaAdjustmentCnt > -1)
      {
        switch ((ExcelData_Item.Rarity)rarity)
        {
          case ExcelData_Item.Rarity.NORMAL:
          case ExcelData_Item.Rarity.RARE:
			  SaveDataManager.GachaAdjustmentCnt = SaveDataManager.GachaAdjustmentCnt + 1;
			  Debug.Log("補正加算：");
            break;
          case ExcelData_Item.Rarity.HIGH_RARE:
		      SaveDataManager.GachaAdjustmentCnt = -1;
            break;
          case ExcelData_Item.Rarity.SUPER_RARE:
            SaveDataManager.GachaAdjustmentCnt = -1;
            break;
          default:
            break;
        }
      }
    }

    //倉庫をセーブ
    SaveDataManager.Instance.Save();

    //ダイヤ減算
    SaveDataManager.Orb -= _cnt * GACHA_CURRENCY_UNIT;

    return result;
  }

  #region ガチャ開始ボタン群
  //単発ガチャ
  public void OnClickFriendSingle()
  {
    // Friend pulls also check consumable slots; a full inventory opens the slot dialog and stops
    // here.
    if (CheckSlot(true)) return;

    //必要なフレンドポイントが足りているか？
    if (SaveDataManager.Fp < GACHA_FP_UNIT)
    {
      DialogManager.Instance.OpenCommonMessage(DialogCommonMessage.Type.OK_ONLY, StringTable.SHORTAGE_FP, () =>
      {
      });
    }
    else
    {
      // Of the three dialog callbacks, the first blocks touch input, the second runs the draw and
      // starts the presentation, and the third releases touch input.
      DialogManager.Instance.OpenCommonMessage(DialogCommonMessage.Type.YES_OR_NO, StringTable.LAYOUT_GACHA_FRIEND_SINGLE_CONFIRM.Replace("<num>", GACHA_FP_UNIT.ToString()), () =>
        {
          ScreenManager.TouchBlock(true);
        },() =>
        {
          // cnt_lottery must be set before the lottery, since GachaProduct and OnClick read it
          // afterwards.
          cnt_lottery = 1;

          //抽選
          array_item_grade = LotteryFriendGachaList(cnt_lottery);

          StartCoroutine(GachaProduct(Root.FRIEND));
        }, () =>
        {
          ScreenManager.TouchBlock(false);
        });
    }
  }

  //連続ガチャ
  public void OnClickFriendMulti()
  {
    // cnt_lottery is computed as in Open, e.g. 730 FP gives 7 draws costing 700; Open disables
    // this button below 200 FP.
    if (CheckSlot(true)) return;

    //詳しくは先に書いてあるまとめ処理
    cnt_lottery = SystemCalc.CheckValueLimit((int)SaveDataManager.Fp / GACHA_FP_UNIT, GACHA_MULTI_MAX, 0);

    //必要なフレンドポイントが足りているか？
    if (SaveDataManager.Fp < GACHA_FP_UNIT * cnt_lottery)
    {
      DialogManager.Instance.OpenCommonMessage(DialogCommonMessage.Type.OK_ONLY, StringTable.SHORTAGE_FP, () =>
        {
        });
    }
    else
    {
      DialogManager.Instance.OpenCommonMessage(DialogCommonMessage.Type.YES_OR_NO, StringTable.LAYOUT_GACHA_FRIEND_MULTI_CONFIRM.Replace("<num>", (GACHA_FP_UNIT * cnt_lottery).ToString()).Replace("<cnt>", cnt_lottery.ToString()), () =>
        {
          ScreenManager.TouchBlock(true);
        }, () =>
        {
          //抽選
          array_item_grade = LotteryFriendGachaList(cnt_lottery);

          StartCoroutine(GachaProduct(Root.FRIEND));
        }, () =>
        {
          ScreenManager.TouchBlock(false);
        });
    }
  }

  //ブログ更新
  public void OnClickBanner()
  {
    DialogManager.Instance.OpenWebView(DialogWebView.Type.Gacha);
  }

  /// <summary>
  /// Waits for a black fade, loads the prefab for _root asynchronously, hides the home UI and menu,
  /// fades back and starts the animation. Only FRIEND and CURRENCY set resReq, so _root must be one
  /// of them.
  /// </summary>
  IEnumerator GachaProduct(Layout_Gacha.Root _root)
  {
    //bgm演出中に鳴っていた音の停止、巻き戻し
    AudioManager.Instance.StopBgm();
	
	ScreenManager.FadeIn (0.3f, ScreenManager.FadeColor.Black);

    //フェードアウト完了を待つ
    bool is_fade_wait = true;
    // The callback clears the flag when the fade finishes; the loop polls it once per frame.
    ScreenManager.WaitFadeAfterExec(() => { is_fade_wait = false; });
    while (is_fade_wait)
    {
      yield return new WaitForEndOfFrame();
    }

    if (!SaveDataManager.IsNoAds)
    {
      AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, false);
    }
    
    //演出プレハブを登録
    ResourceRequest resReq = null;
    switch (_root)
    {
      case Root.FRIEND:
        resReq = Resources.LoadAsync<GameObject>("Home/GachaAnimator_Frend");
        break;
      case Root.CURRENCY:
        resReq = Resources.LoadAsync<GameObject>("Home/GachaAnimator_Orb");
        break;
    }
    while (!resReq.isDone)
    {
      yield return new WaitForEndOfFrame();
    }

    Scene_Home.Instance.SetBackButton(false);

    // The prefab must carry a GachaManager, which OnClick and the reveal drive from here on.
    obj_gacha_prefab = (GameObject)Instantiate(resReq.asset, Vector3.zero, Quaternion.identity);
    gacha_manager = obj_gacha_prefab.GetComponent<GachaManager>();

    //背景画像とヘッダーを非表示可
    Scene_Home.ObjTexCommon.SetActive(false);
    Scene_Home.ObjPanelCommon.SetActive(false);

    //ガチャのボタンを一旦非表示
    root_menu.SetActive(false);

    //黒い幕が開く演出
    ScreenManager.FadeOut(0.3f, ScreenManager.FadeColor.Black);
    // Releases the touch block taken at the confirm step, now that the animation covers the
    // screen.
    ScreenManager.TouchBlock(false);
    
    //戻るボタンを無効化
    InputManager.IsBackKeyAccept = false;

    //BGMを鳴らす
    AudioManager.Instance.PlayBgm(AudioManager.BGM.Gacha, true);

    //消えるのを待つ
    yield return new WaitForEndOfFrame();

    //pickを読んで演出内のオブジェクトのセットアップを行う
    switch (_root)
    {
      case Root.FRIEND:
        // Both roots pass the same arguments: draw count and the rarities from the lottery.
        gacha_manager.gachaSet(cnt_lottery, array_item_grade);
        break;
      case Root.CURRENCY:
        gacha_manager.gachaSet(cnt_lottery, array_item_grade);
        break;
    }

    //引数には単発  or まとめ、いくつ演出が発生するか、抽選結果を渡してる

    //演出開始
    gacha_manager.gachaSceneIn();

	RenderSettings.fogColor = new Color32 (216,200,135,255);
	RenderSettings.fogDensity = 0.002f;

    // Enabled last, so taps during the animation reach OnClick, OnPress and OnDrag only after
    // setup is done.
    col_gacha.enabled = true;
  }


  //単発ガチャ
  public void OnClickCurrencySingle()
  {
    // Currency pulls check equipment slots only.
    if (CheckSlot()) return;

    //必要なダイヤが足りているか？
    if (SaveDataManager.Orb < GACHA_CURRENCY_UNIT)
    {
      // Short of currency: the second callback opens the shop's currency purchase.
      DialogManager.Instance.OpenCommonMessage(DialogCommonMessage.Type.YES_OR_NO_SHOP, StringTable.SHORTAGE_DP, () =>
      {
      },
      () =>
      {
        Scene_Home.Instance.OnClickShop();
        Layout_Shop.Instance.OnClickBuyCurrency();
      });
    }
    else
    {
      DialogManager.Instance.OpenCommonMessage(DialogCommonMessage.Type.YES_OR_NO, StringTable.LAYOUT_GACHA_ORB_SINGLE_CONFIRM.Replace("<num>", GACHA_CURRENCY_UNIT.ToString()), () =>
        {
        },
        () =>
        {          
          // The server balance is set to the post-purchase value first; on failure touch is
          // released and the title scene loads without a draw, and on success the wait dialog
          // closes before the local lottery runs and deducts the same amount.
          DialogManager.Instance.StartConnect(new NiftyNetwork.CallBackData((NiftyNetwork.ReturnData _data) =>
            {
              if (!_data.success)
              {
                ScreenManager.TouchBlock(false);
                Layout_Etc.Instance.LoadTitleScene();                
                return;
              }

              ScreenManager.TouchBlock(true);

              DialogManager.Instance.CloseWait(() =>
                {
                  cnt_lottery = 1;

                  //抽選
                  array_item_grade = LotteryCurrencyGachaList(cnt_lottery);

                  StartCoroutine(GachaProduct(Root.CURRENCY));
                });
            })).CallSetOrb(SaveDataManager.Orb - GACHA_CURRENCY_UNIT);

        }, () =>
          {
            ScreenManager.TouchBlock(false);
          });
    }
  }

  //連続ガチャ
  public void OnClickCurrencyMulti()
  {
    // Same flow as the single currency pull with cnt_lottery draws, e.g. 2000 orbs give 6 draws
    // costing 1800.
    if (CheckSlot()) return;

    //詳しくは先に書いてあるまとめ処理
    cnt_lottery = SystemCalc.CheckValueLimit((int)SaveDataManager.Orb / GACHA_CURRENCY_UNIT, GACHA_MULTI_MAX, 0);

    //必要なダイヤが足りているか？
    if (SaveDataManager.Orb < GACHA_CURRENCY_UNIT * cnt_lottery)
    {
      DialogManager.Instance.OpenCommonMessage(DialogCommonMessage.Type.OK_ONLY, StringTable.SHORTAGE_DP, () =>
      {
      });
    }
    else
    {
      DialogManager.Instance.OpenCommonMessage(DialogCommonMessage.Type.YES_OR_NO, StringTable.LAYOUT_GACHA_ORB_MULTI_CONFIRM.Replace("<num>", (GACHA_CURRENCY_UNIT * cnt_lottery).ToString()).Replace("<cnt>", cnt_lottery.ToString()), () =>
        {
          ScreenManager.TouchBlock(true);
        },
        () =>
        {
          DialogManager.Instance.StartConnect(new NiftyNetwork.CallBackData((NiftyNetwork.ReturnData _data) =>
            {
              if (!_data.success)
              {
                ScreenManager.TouchBlock(false);
                Layout_Etc.Instance.LoadTitleScene();
                return;
              }

              DialogManager.Instance.CloseWait(() =>
                {
                  //抽選
                  array_item_grade = LotteryCurrencyGachaList(cnt_lottery);

                  StartCoroutine(GachaProduct(Root.CURRENCY));
                });
            })).CallSetOrb(SaveDataManager.Orb - GACHA_CURRENCY_UNIT * cnt_lottery);
        }, () =>
        {
          ScreenManager.TouchBlock(false);
        });
    }
  }
  #endregion

  //結果一覧からホームに戻る
  public void OnClickItemListClose()
  {
    // Once the screen is black, destroys the animation prefab, restores header, background, banner
    // ad and home BGM, then calls Open, which resets cnt_lottery, list_guid and the reveal widgets
    // for the next pull.
    ScreenManager.TouchBlock(true);
    ScreenManager.FadeIn(0.3f, ScreenManager.FadeColor.Black);

    ScreenManager.WaitFadeAfterExec(() =>
      {
        //戻るボタンを有効化
        InputManager.IsBackKeyAccept = true;

        Debug.Log("演出-終わり");

        //ガチャのボタンを表示
        root_menu.SetActive(true);

        //演出削除
        Destroy(obj_gacha_prefab);

        //ヘッダーと背景を表示
        ScreenManager.FadeOut(0.3f, ScreenManager.FadeColor.Black);

        Scene_Home.ObjTexCommon.SetActive(true);
        Scene_Home.ObjPanelCommon.SetActive(true);

        //フッターのバナー広告を再表示
        if (!SaveDataManager.IsNoAds)
        {
          AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);
        }

        ScreenManager.TouchBlock(false);

        //BGMを再生
        AudioManager.Instance.PlayBgm(AudioManager.BGM.Home, true);

        //ガチャのページに戻る
        Open();
      });
  }

  //ルートを切り替える
  void SetCurrentRoot(Root _root)
  {
    // FRIEND and CURRENCY show the same roots; ITEM_LIST hides the balance display, caption and
    // array_obj_hide and shows only array_obj_root[2].
    switch (_root)
    {
      case Root.FRIEND:
        root_fp.gameObject.SetActive(true);
        obj_caption_title.SetActive(true);

        foreach (var obj in array_obj_hide)
        {
          obj.SetActive(true);
        }

        array_obj_root[0].SetActive(true);
        array_obj_root[1].SetActive(true);
        array_obj_root[2].SetActive(false);
        break;
      case Root.CURRENCY:
        root_fp.gameObject.SetActive(true);
        obj_caption_title.SetActive(true);

        foreach (var obj in array_obj_hide)
        {
          obj.SetActive(true);
        }

        array_obj_root[0].SetActive(true);
        array_obj_root[1].SetActive(true);
        array_obj_root[2].SetActive(false);
        break;
      case Root.ITEM_LIST:
        root_fp.gameObject.SetActive(false);
        obj_caption_title.SetActive(false);

        foreach (var obj in array_obj_hide)
        {
          obj.SetActive(false);
        }

        array_obj_root[0].SetActive(false);
        array_obj_root[1].SetActive(false);
        array_obj_root[2].SetActive(true);
        break;
    }
  }

  //枠のチェック
  bool CheckSlot(bool _is_item_slot=false)
  {
    // Returns true after opening a dialog leading to the shop or item screen when a slot count
    // exceeds its maximum; a count equal to the maximum still passes.
    if (SaveDataManager.ItemEquipSlotCurrent > SaveDataManager.ItemEquipSlotMax)
    {
      DialogManager.Instance.OpenCommonMessage(DialogCommonMessage.Type.YES_OR_NO_SECOND_WAY, StringTable.SHOTAGE_ITEM_EQUIP_SLOT, () =>
        { },
        () =>
        {
          Scene_Home.Instance.OnClickShop();
        },
        () =>
        {
          Scene_Home.Instance.OnClickItem();
        });
      return true;
    }

    if (_is_item_slot)
    {
      if (SaveDataManager.ItemConsumeSlotCurrent > SaveDataManager.ItemConsumeSlotMax)
      {
        DialogManager.Instance.OpenCommonMessage(DialogCommonMessage.Type.YES_OR_NO_SECOND_WAY, StringTable.SHOTAGE_ITEM_CONSUME_SLOT, () =>
          { },
          () =>
          {
            Scene_Home.Instance.OnClickShop();
          },
          () =>
          {
            Scene_Home.Instance.OnClickItem();
          });
        return true;
      }
    }
    return false;
  }

  void OnDrag(Vector2 delta)
  {
    // A drag event whose y delta is at least 5% of screen height counts as a tap, e.g. 96 px on a
    // 1920 px tall screen; each event's delta is tested alone, not summed.
    if (delta.y / Screen.height >= 0.05f)
    {
		OnClick ();
    }
  }

  void OnPress(bool _is_down)
  {
    // Only a release counts, and only after is_gacha_start has been set following the swipe.
    if (!_is_down && is_gacha_start)
    {
      is_orb_throw = true;
    }
  }

  void OnClick()
  {
	  UnityEngine.Debug.Log ("OnClick");
    // WAIT_BREAK is set only by SphereBreakAnim, and WAIT_TAP by it or by the skip below.
    switch (state)
    {
      //入力受付待ち
      case State.NONE:
        // In NONE a tap skips the animation only after a throw has been registered through
        // OnPress.
        if (is_orb_throw)
        {
          gacha_manager.Skip();
        }
        break;
      //玉演出中
      case State.WAIT_SPHERE:

        //演出開始前として、リザルト側の計算用カウンタを戻す
        cnt_break = 0;

		// The swipe starts the sphere throw; state returns to NONE until the break animation sets
		// WAIT_BREAK.
		gacha_manager.orbSwipe();

        state = State.NONE;

        //bgmが流れている間に、演出SEを鳴らす
		AudioManager.Instance.PlaySe(AudioManager.SE.Gacha_Throw,-1);

		// is_gacha_start turns on 0.5 s later, so releases before then do not enable skipping.
		TaskManager.WaitAfterExec (0.5f, () => 
			{
				is_gacha_start = true;
			});

		float WATER_SE_DELAY = 0.75f;

		TaskManager.WaitAfterExec (WATER_SE_DELAY, () => 
			{
				AudioManager.Instance.PlaySe(AudioManager.SE.Gacha_Water, -1);
			});

		// The evo sound comes 0.55 s after the water sound, 1.3 s after the swipe.
		float EVO_SE_DELAY = WATER_SE_DELAY + 0.55f;

		TaskManager.WaitAfterExec (EVO_SE_DELAY, () => 
			{
				AudioManager.Instance.PlaySe(AudioManager.SE.Evo, -1);
			});

        break;
      //演出中
      case State.WAIT_BREAK:

        // Stops the break coroutine before it raises cnt_break, then sets the same end state it
        // would reach without tweens, so cnt_break advances exactly once per item.
        StopCoroutine(gachaBreakCoroutine);

        // Stops the white flash and the running scale tweens so they do not overwrite the values
        // set below.
        ScreenManager.StopFade();

        iTween.Stop(tex_equip.gameObject);
        iTween.Stop(sp_rarity.gameObject);

        //星からセットし直し
        ExcelData_Item.ItemData data = ItemManager.GetItemData(list_guid[cnt_break]).ItemData;

        Texture2D tex = null;
        Texture2D tex_mask = null;
        if (ExcelData_Item.IsEquipCategory(data.category))
        {
          tex = (Texture2D)Resources.Load("Image/Equip/" + data.sprite + "_detail");
          tex_mask = (Texture2D)Resources.Load("Image/Equip/" + data.sprite + "_detailMask");
        }
        else if (data.type == ExcelData_Item.Type.MONSTER)
        {
          tex = (Texture2D)Resources.Load("Image/Enemy/" + data.sprite.Replace("m_", string.Empty));
          tex_mask = (Texture2D)Resources.Load("Image/Enemy/" + data.sprite.Replace("m_", string.Empty) + "Mask");
        }
        else
        {
          tex = (Texture2D)Resources.Load("Image/Item/" + data.sprite + "_detail");
          tex_mask = (Texture2D)Resources.Load("Image/Item/" + data.sprite + "_detailMask");
        }

        tex_equip.enabled = true;
        tex_equip.mainTexture = tex;
        tex_equip.material.SetTexture("_Mask", tex_mask);
        tex_equip.transform.SetLocalScale(new Vector3(1 * data.size, 1 * data.size, 1));

        sp_fade.enabled = true;

        sp_rarity.transform.SetLocalScale(new Vector3(1, 1, 1));
        sp_rarity.enabled = true;
        // Gray is the colour the rarity sprite fades to in SphereBreakAnim.
        sp_rarity.color = Color.gray;

        switch (data.rarity)
        {
          case ExcelData_Item.Rarity.NORMAL:
            sp_rarity.spriteName = "gacha_N";
            break;
          case ExcelData_Item.Rarity.RARE:
            sp_rarity.spriteName = "gacha_R";
            break;
          case ExcelData_Item.Rarity.HIGH_RARE:
            sp_rarity.spriteName = "gacha_HR";
            break;
          case ExcelData_Item.Rarity.SUPER_RARE:
            sp_rarity.spriteName = "gacha_SR";
            break;
          default:
            break;
        }
        //レア度画像用のサイズ調整
        UISpriteData sp_data = sp_rarity.GetAtlasSprite();
        // Sets the rect to the atlas sprite width plus left and right padding and its height; the
        // local position is saved and written back so only the size changes.
        UIRect rect = sp_rarity.GetComponent<UIRect>();
        Vector3 pos = rect.transform.localPosition;
        rect.SetRect(0, 0, sp_data.width + sp_data.paddingLeft + sp_data.paddingRight, sp_data.height);
        rect.transform.localPosition = pos;

        sp_rarity_back.transform.SetLocalScale(new Vector3(1, 1, 0));
        sp_rarity_back.enabled = true;

        label_equip.transform.SetLocalScale(new Vector3(1, 1, 1));
        label_equip.enabled = true;
        label_equip.text = data.name;

        sp_equip_back.transform.SetLocalScale(new Vector3(1, 1, 0));
        sp_equip_back.enabled = true;
        
        //次の射出の準備
        cnt_break++;
        state = State.WAIT_TAP;

        Debug.Log("スキップ");
        break;
      //結果表示中
      case State.WAIT_TAP:
        gacha_manager.SphereBreakEffect.Stop ();
        if (gacha_manager.SphereBreakEffect != null) 
		{
			gacha_manager.SphereBreakEffect.gameObject.SetActive (false);
		}

        Debug.Log("次の演出へ");

        //次の演出へ
        gacha_manager.itemTap();
        // itemTap advances the animation; state returns to NONE until the next break.
        state = State.NONE;

        //出現演出が最終だったら、タップでホームに戻る
        if (cnt_break >= cnt_lottery)
        {
          // All items are revealed once cnt_break reaches cnt_lottery: a single pull goes straight
          // back to the menu, while a multi pull shows the results list and clears the reveal
          // widgets; e.g. a 7-pull gets here on the seventh tap in WAIT_TAP.
          if (cnt_break == 1)
          {
            OnClickItemListClose();
          }
          else
          {
            //登場させて画面中央に集める演出が完了している
            root_menu.SetActive(true);

            SetCurrentRoot(Root.ITEM_LIST);
            tex_equip.enabled = false;
            tex_equip.mainTexture = null;
            label_equip.enabled = false;
            sp_rarity.enabled = false;
            sp_equip_back.enabled = false;
            sp_rarity_back.enabled = false;
            is_orb_throw = false;
            // Unloads assets nothing references any more, such as the reveal textures, now that
            // mainTexture is null.
            Resources.UnloadUnusedAssets();
          }
        }
        else
        {
          //出現演出中
          sp_fade.enabled = false;
          // More items remain, so the reveal widgets stay hidden until the next break.
          tex_equip.enabled = false;
          label_equip.enabled = false;
          sp_rarity.enabled = false;
          sp_equip_back.enabled = false;
          sp_rarity_back.enabled = false;
        }

        break;
    }
  }

  //ボタンイベント用
  public void StartSphireBreakAnim()
  {
    // Keeping the enumerator lets the WAIT_BREAK tap stop this run.
    gachaBreakCoroutine = SphereBreakAnim();
    StartCoroutine(gachaBreakCoroutine);
  }

  //割れた演出
  public IEnumerator SphereBreakAnim()
  {
	// Timeline: white fade in 0.15 s, state WAIT_BREAK, hold 0.18 s, fade out 0.2 s plus 0.1 s, so
	// the item appears 0.63 s after start; then 0.5 s scale, 0.25 s and 0.5 s waits, reaching
	// WAIT_TAP about 1.88 s after start.
	float FADE_IN_TIME = 0.15f;
	float FADE_OUT_TIME = 0.20f;
	float WHITE_TIME = 0.180f;
	float FADE_END_TIME = 0.10f;

    AudioManager.Instance.PlaySe(AudioManager.SE.Crystal,-1);

    ScreenManager.FadeIn(FADE_IN_TIME, ScreenManager.FadeColor.White);
    yield return new WaitForSeconds(FADE_IN_TIME);

    // From here a tap can stop this coroutine and finish the reveal at once.
    state = State.WAIT_BREAK;

	yield return new WaitForSeconds(WHITE_TIME);

    ScreenManager.FadeOut(FADE_OUT_TIME, ScreenManager.FadeColor.White);
	yield return new WaitForSeconds(FADE_OUT_TIME + FADE_END_TIME);

    AudioManager.Instance.PlaySe(AudioManager.SE.GachaItem,-1);

    //星用アイテムの情報設定
    ExcelData_Item.ItemData data = ItemManager.GetItemData(list_guid[cnt_break]).ItemData;

    // 装備の見た目の処理
    Texture2D tex = null;
    Texture2D tex_mask = null;
    // Equipment and other items load <sprite>_detail and _detailMask from their folder; monsters
    // drop the m_ prefix, e.g. m_abc loads Image/Enemy/abc and Image/Enemy/abcMask.
    if (ExcelData_Item.IsEquipCategory(data.category))
    {
      tex = (Texture2D)Resources.Load("Image/Equip/" + data.sprite + "_detail");
      tex_mask = (Texture2D)Resources.Load("Image/Equip/" + data.sprite + "_detailMask");
    }
    else if (data.type == ExcelData_Item.Type.MONSTER)
    {
      tex = (Texture2D)Resources.Load("Image/Enemy/" + data.sprite.Replace("m_", string.Empty));
      tex_mask = (Texture2D)Resources.Load("Image/Enemy/" + data.sprite.Replace("m_", string.Empty) + "Mask");
    }
    else
    {
      tex = (Texture2D)Resources.Load("Image/Item/" + data.sprite + "_detail");
      tex_mask = (Texture2D)Resources.Load("Image/Item/" + data.sprite + "_detailMask");
    }

    tex_equip.enabled = true;
    tex_equip.mainTexture = tex;  // ここで画像を貼り付けている
    tex_equip.material.SetTexture("_Mask", tex_mask);
    // Starts at twice the item's size and eases back to data.size over 0.5 s.
    tex_equip.transform.SetLocalScale(new Vector3(2 * data.size, 2 * data.size, 2));
    iTween.ScaleTo(tex_equip.gameObject, iTween.Hash("x", 1 * data.size, "y", 1 * data.size, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));

    sp_fade.enabled = true;

    float ITEM_SCALE_TIME = 0.5f;

	yield return new WaitForSeconds(ITEM_SCALE_TIME);

    // The rarity badge grows from zero to full over 1 s while its colour tweens from white to gray
    // over 0.85 s.
    sp_rarity.transform.SetLocalScale(new Vector3(0, 0, 0));
    iTween.ScaleTo(sp_rarity.gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 1f, "easetype", iTween.EaseType.easeOutBack));
    sp_rarity.enabled = true;
    sp_rarity.color = Color.white;
    TweenColor tw_color = TweenColor.Begin(sp_rarity.gameObject, 0.85f, Color.gray);
    tw_color.ignoreTimeScale = false;

    switch (data.rarity)
    {
      case ExcelData_Item.Rarity.NORMAL:
        sp_rarity.spriteName = "gacha_N";
        break;
      case ExcelData_Item.Rarity.RARE:
        sp_rarity.spriteName = "gacha_R";
        break;
      case ExcelData_Item.Rarity.HIGH_RARE:
        sp_rarity.spriteName = "gacha_HR";
        break;
      case ExcelData_Item.Rarity.SUPER_RARE:
        sp_rarity.spriteName = "gacha_SR";
        break;
      default:
        break;
    }
    //スプライトのレア度画像用サイズ調整
    UISpriteData sp_data = sp_rarity.GetAtlasSprite();
    UIRect rect = sp_rarity.GetComponent<UIRect>();
    Vector3 pos = rect.transform.localPosition;
    rect.SetRect(0, 0, sp_data.width + sp_data.paddingLeft + sp_data.paddingRight, sp_data.height);
    rect.transform.localPosition = pos;

    sp_rarity_back.transform.SetLocalScale(new Vector3(1, 0, 0));
    TweenScale tw_scale_back = TweenScale.Begin(sp_rarity_back.gameObject, 0.2f, Vector3.one);
    tw_scale_back.ignoreTimeScale = false;
    sp_rarity_back.enabled = true;

    float TEXT_SCALE_DELAY = 0.25f;

    yield return new WaitForSeconds(TEXT_SCALE_DELAY);

    label_equip.transform.SetLocalScale(new Vector3(0, 0, 0));
    label_equip.enabled = true;
    label_equip.text = data.name;
    iTween.ScaleTo(label_equip.gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));

    sp_equip_back.transform.SetLocalScale(new Vector3(1, 0, 0));
    TweenScale tw_scale_background = TweenScale.Begin(sp_equip_back.gameObject, 0.2f, Vector3.one);
    tw_scale_background.ignoreTimeScale = false;
    sp_equip_back.enabled = true;

    float WAIT_TAP_TIME = 0.5f;

    yield return new WaitForSeconds(WAIT_TAP_TIME);

    //次の射出の準備
    cnt_break++;
    // Only now can a tap advance; cnt_break already points at the next GUID.
    state = State.WAIT_TAP;
  }

  //init
  public override void DoInit()
  {
    // list_guid is created here, so DoInit must run before Open clears it.
    list_guid = new List<string>();

    foreach (var item in array_item)
    {
      item.DoInit();
    }
  }
}
