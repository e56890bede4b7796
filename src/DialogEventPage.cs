/*
 * Displays an event dialog in one of two modes. Colosseum mode shows per-team score bars and a
 * scrollable ranking list. Boss mode shows a boss-progress bar and reward tiles. OnClickOpen
 * stores the mode and resets everything through DoInit, then either requests team totals through
 * DialogManager.StartConnect or schedules GraphBossScore. The ranking buttons open the rank page,
 * and ShowRank rebuilds the rows from the server reply. DoUpdate then hides rows outside the top
 * and bottom markers as the list scrolls. accessFlg is true while a request is pending and makes
 * the open, close and rank handlers return early; rankPageFlg does the same for the ranking
 * buttons while the rank page is shown.
 */
using UnityEngine;
using System.Collections.Generic;
using CommonLib;


public class DialogEventPage : DialogBase
{
	/// <summary>
	/// Row i is placed at local (7, 490 + i * -180), so rows 0, 1 and 2 sit at y 490, 310 and 130.
	/// </summary>
	private const float LIST_START_X = 7;
	private const float LIST_START_Y = 490;
	private const float LIST_OFFSET_Y = -180;
	/// <summary>
	/// Base size of the backing sprite and collider of the scroll area; ShowRank grows the height
	/// when the rows need more room.
	/// </summary>
	private const float DUMMY_SIZE_WIDTH = 950;
	private const float DUMMY_SIZE_HEIGHT = 1160;

	public enum Type
	{
        COLOSSEUM = 0,
        BOSS = 1,
	}
	/// <summary>
	/// Set by OnClickOpen before DoInit runs, and DoInit reads it to decide whether the colosseum
	/// graphs are reset.
	/// </summary>
	private Type openType;
	private bool initFlg = false;

    /// <summary>
    /// Shared by DialogClose and RankOpen, so RankClose disables whichever tween was assigned last.
    /// </summary>
    TweenAlpha tw_alpha;

    public GameObject rankPage;

    public GameObject titleSolo;

    public GameObject titleTeam;

    [SerializeField]
    private EventColosseumGraph[] graphList;

    [SerializeField]
    private EventBossGraph graphBoss;

	// ランクのprefab
	public GameObject prefab_rank_row;

	// ScrollView取得
	public UIScrollView scroll_view;

	// ダミー取得
	public UISprite sp_dummy;

	// ダミー当たり設定
	public BoxCollider col_dummy;

    [SerializeField]
    private EventColosseumFlag colosseumFlag;

	[SerializeField]
	private Rank_List_Row myRankList;

	private List<NiftyNetwork.ReturnData.EventUserData> rank_data;

    /// <summary>
    /// True while the rank page is visible; every ClickRanking handler returns early while it is
    /// set.
    /// </summary>
    private bool rankPageFlg = false;
	/// <summary>
	/// Set when a request starts and cleared at the top of its callback, before the success check.
	/// </summary>
	private bool accessFlg = false;

	/// <summary>
	/// Rows in rank order, built by ShowRank; null means no list is shown, which turns DoUpdate
	/// into a no-op.
	/// </summary>
	private Rank_List_Row[] listObj;

	[SerializeField]
	private GameObject topObject;
	[SerializeField]
	private GameObject bottomObject;
	/// <summary>
	/// Scroll view position at the last culling pass; DoUpdate rescans only when the position has
	/// changed.
	/// </summary>
	private Vector3 oldPos;

    [SerializeField]
    private GameObject colosseumObject;

    [SerializeField]
    private GameObject bossObject;

    [SerializeField]
    private EventBossItem[] eventBossItem;

    public UISprite sp_fade_back;

	#region フェードイン　フェードアウト
	/// <summary>
	/// Sets the backdrop alpha at once, with no tween; EventBossItem calls this before it shows a
	/// reward message.
	/// </summary>
	public void DialogOpen()
    {
        sp_fade_back.alpha = WindowDefine.COMMON_OPEN_FADE_ALPHA;
    }

    /// <summary>
    /// With ignoreTimeScale false, the fade follows Time.timeScale.
    /// </summary>
    public void DialogClose()
    {

        tw_alpha = TweenAlpha.Begin(sp_fade_back.gameObject, WindowDefine.COMMON_OPEN_FADE_SPEED, WindowDefine.COMMON_CLOSE_FADE_ALPHA);
        tw_alpha.ignoreTimeScale = false;
    }
    #endregion

	/// <summary>
	/// Culls rows by world y. A row above topObject or below bottomObject is deactivated. A row
	/// between them is activated and plays PopEffect only when it was inactive, so it pops each
	/// time it scrolls back into view.
	/// </summary>
	public override void DoUpdate()
	{
		if(listObj != null){
			if(oldPos != scroll_view.transform.position){
				for(int i = 0;i < listObj.Length;i++){
					Vector3 pos = listObj[i].transform.position;
					if(pos.y > topObject.transform.position.y){
						if(listObj[i].gameObject.activeSelf){
							listObj[i].gameObject.SetActive(false);
						}
					}else{
						Vector3 pos2 = listObj[i].transform.position;
						if(pos2.y < bottomObject.transform.position.y){
							if(listObj[i].gameObject.activeSelf){
								listObj[i].gameObject.SetActive(false);
							}
						}else{
							if(!listObj[i].gameObject.activeSelf){
								listObj[i].gameObject.SetActive(true);
								listObj[i].PopEffect();
							}
						}
					}
				}
				oldPos = scroll_view.transform.position;
			}
		}
	}

    /// <summary>
    /// Requests the team totals; the callback scales each team's bar to the largest total and gives
    /// each team a placing.
    /// </summary>
    public void SetScore()
    {
		accessFlg = true;
		DialogManager dm = CommonLib.Singleton<DialogManager>.Instance;
		dm.StartConnect(_data => {

			accessFlg = false;
			if(!_data.success){
				return;
			}
	
			float max = 0;
			// data_value keeps the server order, and data_value2 is a copy that is sorted below.
			float[] data_value = new float[_data.eventTeamData.teamData.Length];
			float[] data_value2 = new float[_data.eventTeamData.teamData.Length];
			for( int i = 0 ; i < data_value.Length ; ++i ){
				data_value[i] = _data.eventTeamData.teamData[i];
				data_value2[i] = _data.eventTeamData.teamData[i];
				// 一番大きいものを調査
				if( max < data_value[i] ){
					max = data_value[i];
				}
			}

			// Maps each sorted position to a team index; its six slots set the most teams the
			// matching below can index.
			int[] data_num = new int[]{ 0, 1 ,2 , 3 ,4 ,5 };
		 
			// 降順に並べる
			for( int i = 0 ; i < data_value2.Length-1 ; ++i ){
				for( int j = 0;  j < data_value2.Length-1 ; ++j ){
					if( data_value2[j] < data_value2[ j + 1 ] ){
						float temp = data_value2[j];
						data_value2[j] = data_value2[ j + 1];
						data_value2[ j + 1 ] = temp;
					}
				}
			}

			// ２つの配列を順番に
			for( int i = 0 ; i < data_value.Length ; ++i ){
				for( int j = 0 ; j < data_value2.Length ; ++j ){
					if( data_value[i] == data_value2[j] ){
						data_value2[j] = -1.0f;
						data_num[j] = i;
						break;
					}
				}
			}

			// Placing is the team's sorted position plus one. Values of 0 or less get an empty
			// bar, which also avoids dividing when max stays 0. For {5, 9, 5}, team 0 gets 5/9 ≈
			// 0.56 with placing 2.
			for (int i = 0; i < data_value.Length; ++i) {
				if (data_value [i] <= 0) {
					graphList [i].SetScore (0, System.Array.IndexOf (data_num, i) + 1);
				} else {
					graphList [i].SetScore (data_value [i] / max, System.Array.IndexOf (data_num, i) + 1);
                }
			}
		}).CallEventGetTeamData();
    }

    /// <summary>
    /// team -1 requests the overall ranking and 0 to 5 request one team's. Every old row is
    /// destroyed except the "_dummy" child, which carries the sprite and collider sizing the scroll
    /// area.
    /// </summary>
    public void ShowRank(int team = -1)
    {
		myRankList.gameObject.SetActive(false);
		foreach(Transform t in scroll_view.transform){
			if(string.Compare(t.name, "_dummy") == 0){

			}else{
				Object.Destroy(t.gameObject);
			}
		}

		rank_data = new List<NiftyNetwork.ReturnData.EventUserData>();
		accessFlg = true;
		DialogManager dm = CommonLib.Singleton<DialogManager>.Instance;
		dm.StartConnect(_data => {

			accessFlg = false;
			if(!_data.success){
				return;
			}
			rank_data = _data.eventData.rankUser;

			// 表示数
			int scroll_value_step = 0;
			// listObj is replaced inside the callback, so DoUpdate keeps culling the previous
			// array until the reply arrives.
			listObj = new Rank_List_Row[rank_data.Count];
			for( int i = 0 ; i < rank_data.Count ; ++i ){
				// ランク行作成
				var row_object = NGUITools.AddChild( scroll_view.gameObject , prefab_rank_row );
				var row = row_object.GetComponent<Rank_List_Row>();
				listObj[i] = row;
				row.transform.SetLocalPosition(LIST_START_X, LIST_START_Y + ( i * LIST_OFFSET_Y ) , 0 );
				row.SetData( rank_data[i] );
				scroll_value_step++;
				// The first five rows animate in with delays of i * LIST_INTERVAL_TIME; later rows
				// start inactive until DoUpdate finds them in range.
				if(i < 5)
					row.GetComponent<MotionTween>().StartMotion(((float)i) * MotionTween.LIST_INTERVAL_TIME);
				else
					row.gameObject.SetActive(false);
			}

			// ダミー表示の当たり大きさ
			float add_y = ( DUMMY_SIZE_HEIGHT > ( Mathf.Abs( LIST_OFFSET_Y ) * scroll_value_step ) ) ?
				DUMMY_SIZE_HEIGHT : DUMMY_SIZE_HEIGHT + ( ( Mathf.Abs( LIST_OFFSET_Y ) * scroll_value_step ) - DUMMY_SIZE_HEIGHT );

			sp_dummy.SetRect( 0 , 0 , DUMMY_SIZE_WIDTH , add_y );
			sp_dummy.transform.SetLocalPositionX( -50 );
			// Moves the sprite down by half its extra height so its top edge stays put; a height
			// of 1800 gives y = -320.
			sp_dummy.transform.SetLocalPositionY( - ( ( add_y - DUMMY_SIZE_HEIGHT ) / 2 ) );
			col_dummy.size = new Vector3( DUMMY_SIZE_WIDTH , add_y );

			//スクロールバー位置リセット
			scroll_view.ResetPosition();

			// The pinned own row is built from local player data; only num is taken from the
			// response.
			NiftyNetwork.ReturnData.EventUserData player;
			player = new NiftyNetwork.ReturnData.EventUserData();
			player.Init();
			player.userId = CommonLib.Singleton<NiftyNetwork>.Instance.GetUserId();
			player.userName = PlayerManager.Name;
			player.nickname = SaveDataManager.NicknameId;
			player.level = PlayerManager.BaseStatus.level;
			player.team = PlayerManager.TeamCode;
			player.point = SaveDataManager.ColosseumEvent5PointCnt;
			player.num = _data.eventData.num;

			myRankList.gameObject.SetActive(true);
			myRankList.SetData(player);

			// Recording the current position means DoUpdate's first pass runs only once the list
			// scrolls, so rows past the fifth stay hidden until then.
			oldPos = scroll_view.transform.position;

		}).CallEventGetData (team);
    }
    /// <summary>
    /// Team and Solo only swap the title objects before RankOpen; ClickRanking uses Team and the
    /// per-team buttons use Solo.
    /// </summary>
    private void Team()
    {
        titleSolo.SetActive(false);
        titleTeam.SetActive(true);

        RankOpen();
    }
    private void Solo()
    {
        titleSolo.SetActive(true);
        titleTeam.SetActive(false);

        RankOpen();
    }
    /// <summary>
    /// Opens the overall ranking (-1). RankOpen sets rankPageFlg before ShowRank sets accessFlg.
    /// </summary>
    public void ClickRanking()
    {
        if (rankPageFlg)
            return;

        if (accessFlg)
            return;

        Team();
        colosseumFlag.ShowTeamFlag();
		ShowRank(-1);
    }

    /// <summary>
    /// ClickRankingTeam0 to ClickRankingTeam5 differ only in the index passed to ShowSoloFlag and
    /// ShowRank.
    /// </summary>
    public void ClickRankingTeam0()
    {
        if (rankPageFlg)
            return;

        if (accessFlg)
            return;
		
		Solo();
		colosseumFlag.ShowSoloFlag(0);
		ShowRank(0);
    }
    public void ClickRankingTeam1()
    {
        if (rankPageFlg)
            return;

        if (accessFlg)
            return;
		
		Solo();
		colosseumFlag.ShowSoloFlag(1);
		ShowRank(1);
    }
    public void ClickRankingTeam2()
    {
        if (rankPageFlg)
            return;

        if (accessFlg)
            return;
		
		Solo();
		colosseumFlag.ShowSoloFlag(2);
		ShowRank(2);
    }
    public void ClickRankingTeam3()
    {
        if (rankPageFlg)
            return;

        if (accessFlg)
            return;
		
		Solo();
		colosseumFlag.ShowSoloFlag(3);
		ShowRank(3);
    }
    public void ClickRankingTeam4()
    {
        if (rankPageFlg)
            return;

        if (accessFlg)
            return;
		
		Solo();
		colosseumFlag.ShowSoloFlag(4);
		ShowRank(4);
    }
    public void ClickRankingTeam5()
    {
        if (rankPageFlg)
            return;

        if (accessFlg)
            return;
		
		Solo();
		colosseumFlag.ShowSoloFlag(5);
		ShowRank(5);
    }

	/// <summary>
	/// Colosseum graphs are reset only in colosseum mode, while the boss graph is always reset; the
	/// rank page and both content roots are hidden.
	/// </summary>
	public override void DoInit()
    {
        if (openType == Type.COLOSSEUM)
        {
            for (int i = 0; i < graphList.Length; i++)
            {
                graphList[i].Init();
            }
        }
        graphBoss.Init();

        rankPage.SetActive(false);
        rankPageFlg = false;

        colosseumObject.SetActive(false);
        bossObject.SetActive(false);
    }

    /// <summary>
    /// Pairs ChainSet(true) here with ChainSet(false) in OnClickClose. The flag shows the player's
    /// own team whatever the mode.
    /// </summary>
    public void OnClickOpen(Type _type)
    {
		if(accessFlg)
			return;

		DialogManager dm = CommonLib.Singleton<DialogManager>.Instance;
		dm.ChainSet(true);

		openType = _type;
		this.InvokeRepeating("Open", 0f, 1f);

        DoInit();
        colosseumFlag.ShowSoloFlag(PlayerManager.TeamCode);

        if (openType == Type.COLOSSEUM)
        {
            colosseumObject.SetActive(true);
            bossObject.SetActive(false);
		
		    SetScore();
        }
        else
        {
            colosseumObject.SetActive(false);

            // bossObject stays hidden (DoInit hid it) until GraphBossScore runs half a second
            // later.
            Invoke("GraphBossScore", 0.5f);

        }
    }

    /// <summary>
    /// Reads the saved boss level, defaulting to 1, and sets the bar to (level - 1) * 0.01, so
    /// level 1 gives 0 and level 51 gives 0.5; EventBossGraph caps values above 1. Each reward tile
    /// receives the raw level.
    /// </summary>
    public void GraphBossScore()
    {

        bossObject.SetActive(true);

        int defeat_boss = PlayerPrefs.GetInt(ColosseumBattle.DEFINE_COLOSSEUM_EVENT3_BOSS_LEVEL, 1);

        float graph = (float)(defeat_boss - 1);

        graph = graph * 0.01f;

        graphBoss.SetScore(graph);

        for (int i = 0; i < eventBossItem.Length; i++)
        {
            eventBossItem[i].Init(defeat_boss);
        }
    }

    public void OnClickClose()
    {
		if(accessFlg)
			return;

		DialogManager dm = CommonLib.Singleton<DialogManager>.Instance;
		dm.ChainSet(false);

		dm.CloseFade();
		act_close();
    }

	/// <summary>
	/// Back goes through the same guarded close path and always returns true.
	/// </summary>
	public override bool DoBack()
	{
		OnClickClose();

		return true;
	}
    /// <summary>
    /// The close button is shown at alpha 0, then after COMMON_DIALOG_SPPED it fades to 1 over
    /// DIALOG_CLOSE_BUTTON.
    /// </summary>
    public void RankOpen()
    {
		if(accessFlg)
			return;

        rankPage.SetActive(true);
        rankPageFlg = true;

        if (obj_close != null)
        {
            obj_close.SetActive(true);
            tw_alpha = TweenAlpha.Begin(obj_close, 0, 0);
            tw_alpha.ignoreTimeScale = false;

            TaskManager.WaitAfterExec(WindowDefine.COMMON_DIALOG_SPPED, () =>
            {
                tw_alpha = TweenAlpha.Begin(obj_close, WindowDefine.DIALOG_CLOSE_BUTTON, 1);
            });
        }
    }

    /// <summary>
    /// Nulling listObj stops culling; the rows stay as scroll view children until the next ShowRank
    /// destroys them.
    /// </summary>
    public void RankClose()
    {
		if(accessFlg)
			return;

        rankPage.SetActive(false);
        rankPageFlg = false;

		tw_alpha.enabled = false;

		colosseumFlag.ShowSoloFlag(PlayerManager.TeamCode);

		listObj = null;
    }

    public void ClickReward10Lv(){
    }
}
