using UnityEngine;
using System.Collections.Generic;
using System;
using CommonLib;
using System.Collections;
using System.Text;
using NCMB;
using UnityEngine.SceneManagement;
using System.Globalization;

public class NiftyNetwork : Singleton<NiftyNetwork> {
	#region Define
	/// <summary>
	/// Caps how many friends FindPartyFriendAsync keeps in the party list; FindPartyOtherAsync
	/// fills the places left up to PARTY_MAX with other players.
	/// </summary>
	public const int PARTY_FRIEND_MAX = 7;		//フレンドパーティ最大数
	/// <summary>
	/// Total size of the party list. It is also the number of friend candidates and colosseum
	/// rivals returned, and three times it (30) is the fetch limit of several searches.
	/// </summary>
	public const int PARTY_MAX = 10;		//パーティ最大数
	public const int CHALLENGE_NUM_MAX = 20;	//コロシアム挑戦最大数
	public const int TOGETHER_NUM_MAX = 20;
	/// <summary>
	/// Threshold on the own friend count (friendDataNum) in CheckFriendData and in both
	/// friend-request send steps; once the count reaches it, a request ends with errorMyFull
	/// instead of being sent.
	/// </summary>
	public const int FRIEND_MAX = 20;
	public const int CHEER_MAX = 3;
	/// <summary>
	/// After expired entries are dropped in TimeAsync, colosseumIdList keeps at most this many of
	/// the newest opponents, removing entries from the front.
	/// </summary>
	public const int COLOSSEUM_ID_MAX = 5;

	/// <summary>
	/// Keys under which PlayerPrefs keeps the local identity, the heal start times, and the id/time
	/// list pairs that exclude recent party members, opponents and greeted users from later
	/// searches.
	/// </summary>
	public const string DEFINE_SIGN_UP = "DEFINE_SIGN_UP";
	public const string DEFINE_USER_ID = "DEFINE_USER_ID";
	public const string DEFINE_USER_NAME = "DEFINE_USER_NAME";
	public const string DEFINE_TAKE_OVER_ID = "DEFINE_TAKE_OVER_ID";
	public const string DEFINE_TAKE_OVER_FLG = "DEFINE_TAKE_OVER_FLG";
	/// <summary>
	/// Both heal-time keys hold DateTime.ToString text; the text of an unset DateTime marks "no
	/// heal in progress" for StaminaDown and ColosseumDown.
	/// </summary>
	public const string DEFINE_START_HEAL_TIME = "DEFINE_START_HEAL_TIME";
	public const string DEFINE_START_COLOSSEUM_HEAL_TIME = "DEFINE_START_COLOSSEUM_HEAL_TIME";
	/// <summary>
	/// Each *_ID_LIST key pairs with the *_TIME_LIST key below it. Both lists are saved together,
	/// and index i of one belongs to index i of the other.
	/// </summary>
	public const string DEFINE_PARTY_ID_LIST = "DEFINE_PARTY_ID_LIST";
	public const string DEFINE_PARTY_TIME_LIST = "DEFINE_PARTY_TIME_LIST";
	public const string DEFINE_COLOSSEUM_ID_LIST = "DEFINE_COLOSSEUM_ID_LIST";
	public const string DEFINE_COLOSSEUM_TIME_LIST = "DEFINE_COLOSSEUM_TIME_LIST";
	public const string DEFINE_GREET_ID_LIST = "DEFINE_GREET_ID_LIST";
	public const string DEFINE_GREET_TIME_LIST = "DEFINE_GREET_TIME_LIST";
	public const string DEFINE_CHEER_NUM = "DEFINE_CHEER_NUM";
	public const string DEFINE_CHEER_TIME = "DEFINE_CHEER_TIME";
	public const string DEFINE_CHEER_LIST = "DEFINE_CHEER_LIST";
	public const string DEFINE_COLOSSEUM_PLAY_DAY = "DEFINE_COLOSSEUM_PLAY_DAY";

	/// <summary>
	/// Holds the info number last read from ServerData, which GetInfoNum returns.
	/// </summary>
	public const string DEFINE_INFO_NUM = "DEFINE_INFO_NUM";

	//DBフィールド
	public const string FIELD_USER_ID = "userId";
	/// <summary>
	/// Column names of the UserData records; several also appear in TakeOverData, PresentData and
	/// the event tables.
	/// </summary>
	public const string FIELD_USER_NAME = "userName";
	public const string FIELD_LEVEL = "level";
	public const string FIELD_POWER = "power";
	/// <summary>
	/// In the Event5_Team record this name is also a prefix: team code 3 becomes the column
	/// "team3", and EventGetTeamDataAsync reads "team0" to "team5".
	/// </summary>
	public const string FIELD_TEAM = "team";
	public const string FIELD_WEAPON = "weapon";
	public const string FIELD_STATUS = "status";
	public const string FIELD_NICKNAME = "nickname";
	/// <summary>
	/// The three friend columns hold arrays of user ids: confirmed friends, requests this user
	/// sent, and requests this user received.
	/// </summary>
	public const string FIELD_FRIEND_LIST = "friendList";
	public const string FIELD_FRIEND_REQUEST_LIST = "friendRequestList";
	public const string FIELD_FRIEND_RECEIVE_LIST = "friendReceiveList";
	/// <summary>
	/// Stored count of entries across the three friend arrays. Candidate searches skip users whose
	/// value is 20 or more, and the send steps refuse such targets.
	/// </summary>
	public const string FIELD_FRIEND_DATA_NUM = "friendDataNum";
	public const string FIELD_PLATFORM = "platform";
	public const string FIELD_TOGETHER_LIST = "togetherList";
	/// <summary>
	/// Counter incremented on the target by each Together press. Party searches skip users at 20 or
	/// more, and LoginAsync resets the own value to 0.
	/// </summary>
	public const string FIELD_TOGETHER_NUM = "togetherNum";
	public const string FIELD_CHEER_LIST = "cheerList";
	public const string FIELD_GREET = "greet";
	public const string FIELD_ORB = "orb";
	public const string FIELD_COLOSSEUM_WIN = "colosseumWin";
	public const string FIELD_COLOSSEUM_LOSE = "colosseumLose";
	public const string FIELD_COLOSSEUM_DATA = "colosseumData";
	/// <summary>
	/// The colosseum result steps increment this on the opponent's record. Rival searches skip
	/// users at 20 or more, and LoginAsync resets the own value to 0.
	/// </summary>
	public const string FIELD_COLOSSEUM_CHALLENGE_NUM = "colosseumChallengeNum";
	/// <summary>
	/// Written as the fetched clock minus nine hours, the reverse of the nine hours TimeAsync adds
	/// to the server timestamp; searches order by it, newest first.
	/// </summary>
	public const string FIELD_LOGIN_TIME = "loginTime";
	public const string FIELD_PRESENT_DATE = "date";
	public const string FIELD_PRESENT_CODE = "code";
	public const string FIELD_PRESENT_NUM = "num";
	public const string FIELD_PRESENT_TARGET = "target";
	public const string FIELD_PRESENT_MESSAGE = "message";
	public const string FIELD_TAKE_OVER_ID = "takeOverId";
	public const string FIELD_TAKE_OVER_DATA = "takeOverData";
	public const string FIELD_TAKE_OVER_ENABLE = "enable";
	public const string FIELD_POINT = "point";

	private const string AVAILABLE_CHARACTERS = "123456789abcdefghijkmnpqrstuvwxyzABCDEFGHJKLMNPQRSTUVWXYZ";

	#endregion
	/// <summary>
	/// ネットワークで行う処理を細分化したもの
	/// 通常は一連の処理としてまとめて行うが、場面に応じて使い分ける
	/// 例：コロシアム→HP回復処理用として時刻取得のみ使用するなどの使い分け
	/// 
	/// 注意：列挙子の追加は最後に。
	/// </summary>
	public enum ACCESS_KIND
	{
		/// <summary>
		/// StartAccess maps each value to one *Async step. EVENT_SEND_WIN/LOSE/TEAM_DATA are
		/// enqueued only by ColosseumLoseAsync, and TimeAsync appends EVENT_GET_MY_DATA after each
		/// TIME step that gets past its status checks, so these kinds run without a matching
		/// NETWORK_KIND.
		/// </summary>
		TIME = 0,               //時刻取得
		SIGN_UP,                //サインアップ（新規データ作成）
		LOGIN,                  //ログイン（既存データ取得）
		UPDATE_USER_DATA,       //ユーザーデータ更新
		FIND_PARTY_FRIEND,      //主に一緒にメインクエストを遊んでくれる人のリストをフレンドから取得
		FIND_PARTY_OTHER,       //主に一緒にメインクエストを遊んでくれる人のリストをフレンド以外から取得
		UPDATE_CP,              //カスタムパラメーター更新
		GET_CP,                 //カスタムパラメーター取得
		FRIEND_REQUEST_SEND,    //フレンド申請
		FRIEND_REQUEST_SEND_INPUT,//フレンド申請IDによる入力
		FRIEND_REQUEST_ACCEPT,  //フレンド承認
		FRIEND_REQUEST_REFUSE,  //フレンド拒否
		FRIEND_REQUEST_CANCEL,  //フレンド申請キャンセル
		FRIEND_CANCEL,          //フレンド解除
		FRIEND_GET_LIST,        //フレンドリスト取得
		FIND_RIVAL,				//コロシアム予選戦対戦相手検索
		TOGETHER,				//一緒に遊ぶ
		CHEER,					//一緒に遊んでくれ！
		GREET,					//挨拶
		COLOSSEUMU_WIN,			//コロシアム中、勝利時の処理
		COLOSSEUMU_LOSE,		//コロシアム中、敗北時の処理
		COLOSSEUMU_DATA,		//コロシアム用編成データ送信
		GET_ORB,				//オーブ取得
		SET_ORB,				//オーブ送信
		DUMMY,					//なりゆき
		PRESENT_GET_LIST,		//プレゼント受取
		TAKE_OVER,				//引き継ぎ
		GET_TAKE_OVER,			//引き継ぎキー取得
		SET_TAKE_OVER,			//引き継ぎキー送信
		EVENT_SEND_WIN_DATA,	//イベント用勝利データ送信
		EVENT_SEND_LOSE_DATA,	//イベント用負け数データ送信
		EVENT_SEND_TEAM_DATA,	//イベント用チームデータ送信
		EVENT_GET_DATA,			//イベント用データ取得
		EVENT_GET_TEAM_DATA,	//イベント用チームデータ取得
		EVENT_GET_MY_DATA,		//自分のイベント用データ取得
		EVENT_GET_MY_NUM,		//自分のイベント用データ取得
		EVENT_SEND_BOSS_POINT,	//イベントボスのポイント送信
		SET_PRESENT,			//プレゼント作成
	}
    //通信種別
    public enum NETWORK_KIND
    {
        /// <summary>
        /// AccessEnqueue expands each value into a fixed run of ACCESS_KIND steps; NONE, and any
        /// value without a case there, enqueues nothing.
        /// </summary>
        NONE = 0,
        TIME,       //現在時刻取得、時刻補正
        SIGN_UP,    //ユーザーデータ追加
        LOGIN,      //ユーザーデータリストアップ
        UPDATE_USER_DATA,   //ユーザーデータ更新
        FIND_PARTY,			//一緒に戦うパーティ検索
        FRIEND_REQUEST_SEND,//フレンド申請送信
        FRIEND_REQUEST_SEND_INPUT,//フレンド申請送信　IDによる指定
        FRIEND_REQUEST_ACCEPT,//フレンド申請承認
        FRIEND_REQUEST_REFUSE,//フレンド申請拒否
        FRIEND_REQUEST_CANCEL,//フレンド申請キャンセル
        FRIEND_CANCEL,      //フレンド申請解除
        FRIEND_GET_LIST,    //フレンドリスト取得
        FIND_RIVAL,     //コロシアムの対戦相手検索
        TOGETHER,			//一緒に眠るボタン
        CHEER,				//一緒に眠ってくれ！ボタン
        GREET,				//挨拶
        COLOSSEUMU_WIN_LOSE,//コロシアム勝ち負け
        COLOSSEUMU_DATA,	//コロシアム用編成データ
        GET_ORB,			//オーブ取得
        SET_ORB,			//オーブ送信
        SET_ORB_AND_TIME,   //オーブ送信　時刻更新
		DUMMY,				//なりゆき
		PRESENT_GET_LIST,	//プレゼント取得
		TAKE_OVER,			//引き継ぎ
		GET_TAKE_OVER,		//引き継ぎキー取得
		SET_TAKE_OVER,		//引き継ぎキー送信
		EVENT_GET_DATA,		//イベント用データ取得
		EVENT_GET_TEAM_DATA,//イベント用チームデータ取得
		EVENT_SEND_BOSS_POINT,//イベントボスのポイント送信
		SET_PRESENT,		//プレゼント作成
	}
    #region Enum
    /// <summary>
    /// サーバー状態
    /// </summary>
    public enum STATUS_KIND
    {
        /// <summary>
        /// TimeAsync reads NORMAL, INFO or STOP from the platform's status column. OLD is set
        /// locally when the server's version number for this platform exceeds NETWORK_VERSION.
        /// </summary>
        NORMAL = 0,
        INFO = 1,
        STOP = 2,
        OLD = 3,
    }
	#endregion
	#region PRIVATE_DEFINE

	/// <summary>
	/// TimeAsync compares this with the server's android or iOS number; a server value above 10
	/// during a sign-up or login chain ends the chain with status OLD.
	/// </summary>
	private int NETWORK_VERSION = 10;

	/// <summary>
	/// Its integer value is written to the platform column at sign-up. TimeAsync reads the android
	/// server columns for OTHER as well as for ANDROID.
	/// </summary>
	private enum PLATFORM_KIND
	{
		ANDROID = 0,
		iOS = 1,
		OTHER = 2,
	}
	#endregion

	#region Serialize
	/// <summary>
	/// When set, every step fails one second after it starts, without contacting the server.
	/// </summary>
	[SerializeField] private bool debugError;
	/// <summary>
	/// Seconds to wait before each step starts; a Retry forces it to one second.
	/// </summary>
	[SerializeField] private float lagTime;
	/// <summary>
	/// Hours added to the server time before it drives the clock, so day-change and event windows
	/// can be tried at other times.
	/// </summary>
	[SerializeField] private int debugAddHour;
	[SerializeField] public int debugEventTeam;
	[SerializeField] public int debugEventSkip;
    #endregion
	
	#region Field

	/// <summary>
	/// Last NETWORK_KIND passed to AccessEnqueue.
	/// </summary>
	public NETWORK_KIND NetworkKind;

	//通信準備全データ
	public Queue<ACCESS_KIND> AccessQueue = new Queue<ACCESS_KIND>();

    //通信時引数データ
    private ArgData argData;
	/// <summary>
	/// Arguments of the current call. Each Call* re-initialises the sub-struct it uses and fills
	/// it. The *Async steps read it after asynchronous waits, so a new Call* before the chain ends
	/// changes what later steps send.
	/// </summary>
	private struct ArgData
	{
		public SignUp signUp;
		public UpdateUserData updateUserData;
		public FindParty findParty;
		public FindRival findRival;
		public FriendRequest friendRequest;
		public Together together;
		public Cheer cheer;
        public Greet greet;
        public ColosseumWinLose colosseumWinLose;
        public ColosseumData colosseumData;
        public Orb orb;
		public Dummy dummy;
		public TakeOver takeOver;
		public EventData eventData;

		/// <summary>
		/// Runs once from Awake; after that each Call* re-initialises only the part it fills.
		/// </summary>
		public void Init()
		{
			signUp.Init();
			updateUserData.Init();
			findParty.Init();
			findRival.Init();
			friendRequest.Init();
			together.Init();
			cheer.Init();
			colosseumWinLose.Init();
			colosseumData.Init();
			orb.Init();
			dummy.Init();
			takeOver.Init();
			eventData.Init();
		}
		/// <summary>
		/// Profile sent by CallSignUp and by the full CallLogin overload; LoginAsync overwrites the
		/// stored profile with it.
		/// </summary>
		public struct SignUp
		{
			public string userName;
			public int nickname;
			public int level;
			public int power;
			public int team;
			public string weapon;
			public string status;
			public void Init()
			{
				userName = "";
				nickname = 0;
				level = 0;
				power = 0;
				team = 0;
				weapon = "";
				status = "";
			}
		}
		/// <summary>
		/// In UpdateUserDataAsync, negative numbers and empty strings mean "leave this column as it
		/// is".
		/// </summary>
		public struct UpdateUserData
		{
			public int level;
			public int power;
			public int team;
			public string weapon;
			public string status;
			public void Init()
			{
				level = 0;
				power = 0;
				team = 0;
				weapon = "";
				status = "";
			}
		}
		/// <summary>
		/// Own level; the party and friend-candidate searches measure level distance from it.
		/// </summary>
		public struct FindParty
		{
			public int level;
			public void Init()
			{
				level = 0;
			}
		}
		public struct FindRival
		{
			public int level;
			public int team;
			public int power;
			public void Init()
			{
				level = 0;
				power = 0;
				team = 0;
			}
		}
		/// <summary>
		/// Holds the other user's id for the id-based friend steps, or the typed name for
		/// FriendRequestSendInputAsync.
		/// </summary>
		public struct FriendRequest
		{
			public string userId;
			public string userName;
			public void Init()
			{
				userId =  "";
				userName = "";
			}
		}
		public struct Together
		{
			public string userId;
			/// <summary>
			/// When false, TogetherAsync only refreshes the received-request count and leaves the
			/// other user untouched.
			/// </summary>
			public bool existFlg;
			public void Init()
			{
				userId = "";
				existFlg = false;
			}
		}
		public struct Cheer
		{
			public string userName;
			public void Init()
			{
				userName = "";
			}
		}
		public struct Greet
		{
			public string userId;
			public void Init()
			{
				userId = "";
			}
		}
        public struct ColosseumWinLose
        {
            /// <summary>
            /// True when this user won. The result and event steps derive the winner and loser ids
            /// from it, and Init defaults to a win.
            /// </summary>
            public bool winFlg;
            public string userId;
            public void Init()
            {
                winFlg = true;
                userId =  "";
            }
        }
        public struct ColosseumData
        {
            public string data;
            public void Init()
            {
                data = "";
            }
        }
        public struct Orb
        {
            public int orb;
            public void Init()
            {
                orb = 0;
            }
        }
		/// <summary>
		/// Init defaults the wait to one second.
		/// </summary>
		public struct Dummy
		{
			public int time;
			public void Init()
			{
				time = 1;
			}
		}
		/// <summary>
		/// The three booleans tell SetTakeOverAsync which chain is running. signup or takeOver
		/// force the enable column to 0, login leaves it as stored, and with none of them set the
		/// enable field decides.
		/// </summary>
		public struct TakeOver
        {
			public string userId;
			public string takeOverId;
			public bool enable;
			public bool signup;
			public bool login;
			public bool takeOver;
			public void Init()
			{
				userId = "";
				takeOverId = "";
				enable = false;
				signup = false;
				login = false;
				takeOver = false;
				
			}
		}
		/// <summary>
		/// Team -1 means all teams: EventGetDataAsync then uses the overall rank limit and applies
		/// no team filter.
		/// </summary>
		public struct EventData
		{
			public int team;
			public int point;
			public void Init()
			{
				team = -1;
				point = 0;
			}
		}
	}

    //通信取得データ
    private ReturnData returnData;
    /// <summary>
    /// Receives a copy of the ReturnData struct. Its list fields are references, so a later chain
    /// that edits those lists in place can change what an earlier receiver holds.
    /// </summary>
    public delegate void CallBackData(ReturnData value);

	/// <summary>
	/// Results of the running chain. Each step writes only the parts it fills, so a chain leaves
	/// values from earlier chains in the parts it does not touch; FindPartyFriendAsync, for
	/// example, reads the friendIdList left by a login or friend-list chain.
	/// </summary>
	public struct ReturnData
	{
		//成功したか
		public bool success;

		public SignUp signUp;
		public UserData userData;
		public FriendData friendData;
		public ServerData serverData;
		public Time time;
		public Party party;
		public Together together;
		public Cheer cheer;
		public Greet greet;
		public Orb orb;
		public PresentData presentData;
		public TakeOver takeOver;
		public EventData eventData;
		public EventTeamData eventTeamData;

		/// <summary>
		/// Called from Awake. ServerData uses InitFirst here, so the event rank limits start at 100
		/// and 300.
		/// </summary>
		public void Init()
		{
			success = false;
			userData.Init();
			friendData.Init();
			serverData.InitFirst();
			time.Init();
			party.Init();
			together.Init();
			cheer.Init();
			greet.Init();
			orb.Init();
			presentData.Init();
			takeOver.Init();
			eventTeamData.Init();
		}
		public struct SignUp
		{
			/// <summary>
			/// True when sign-up found the requested name already taken; no record is created in
			/// that case.
			/// </summary>
			public bool overLap;
			public void Init()
			{
				overLap = false;
			}
		}
		/// <summary>
		/// One player's public profile as read from a UserData record; which fields are filled
		/// depends on the search that built it.
		/// </summary>
		public struct UserData
		{
			public string userId;
			public string userName;
			public int nickname;
			public string backup;
			public int level;
			public int power;
			public int team;
			public string weapon;
			public string status;
			public bool isFriend;
			/// <summary>
			/// Set by FriendGetListAsync when the id is in the local greeted list, which TimeAsync
			/// limits to the current day.
			/// </summary>
			public bool isGreeted;
			public int colosseumWin;
			public int colosseumLose;
			public string colosseumData;
			public DateTime loginTime;
			//コロシアムの対戦相手候補検索のためのソート用データ
			public int sortData;
			public void Init()
			{
				userId = "";
				userName = "";
				nickname = 0;
				backup = "";
				level = 0;
				power = 0;
				team = 0;
				weapon = "";
				colosseumWin = 0;
				colosseumLose = 0;
				colosseumData = "";
				isFriend = false;
				isGreeted = false;
				loginTime = new DateTime();
				sortData = 0;
			}
			public void SetGreet()
			{
				isGreeted = true;
			}
		}
		/// <summary>
		/// One ranking row from Event5_User; num is the 1-based position in the fetched order, and
		/// -1 before it is set.
		/// </summary>
		public struct EventUserData
		{
			public int num;
			public string userId;
			public string userName;
			public int level;
			public int nickname;
			public int team;
			public string weapon;
			public int point;
			public void Init()
			{
				num = -1;
				userId = "";
				userName = "";
				level = 1;
				nickname = 0;
				team = 0;
				weapon = "";
				point = 0;
			}
		}
		public struct Party
		{
			public List<UserData> party;
			public void Init()
			{
				party = new List<UserData>();
			}
		}
		/// <summary>
		/// Friend lists split by relation, candidates for new friends, and the two flags the
		/// request steps raise instead of failing.
		/// </summary>
		public struct FriendData
		{
			public List<UserData> friend;
			public List<UserData> friendRequest;
			public List<UserData> friendReceive;
			public List<UserData> friendCandidate;
			/// <summary>
			/// Ids of confirmed friends; party searches include them and the other-player and rival
			/// searches exclude them.
			/// </summary>
			public string[] friendIdList;
			public bool errorMyFull;
			public bool errorFriendFull;
			public void Init()
			{
				
				friend = new List<UserData>();
				friendRequest = new List<UserData>();
				friendReceive = new List<UserData>();
				friendCandidate = new List<UserData>();
				errorMyFull = false; //自分のフレンドがMAXでフレンド申請失敗
				errorFriendFull = false; //フレンドがMAXでフレンド申請失敗
			}
			/// <summary>
			/// Clears only the two flags and keeps the lists, which later steps edit in place.
			/// </summary>
			public void InitError()
			{
				errorMyFull = false; //自分のフレンドがMAXでフレンド申請失敗
				errorFriendFull = false; //フレンドがMAXでフレンド申請失敗
			}
		}
		/// <summary>
		/// User names that pressed Together for this user since the last login, and their count.
		/// </summary>
		public struct Together
		{
			public List<string> userName;
			public int num;
			public void Init()
			{
				userName = new List<string>();
				num = 0;
			}
		}
		public struct Greet
		{
			public int num;
			public void Init()
			{
				num = 0;
			}
		}
		/// <summary>
		/// Names read at login, plus the three outcome flags CheerAsync raises instead of failing.
		/// </summary>
		public struct Cheer
		{
			public List<string> userName;
			public bool errorAlready;
			public bool errorNotFound;
			public bool errorMyUserName;
			public int num;
			public void Init()
			{
				userName = new List<string>();
				errorAlready = false;
				errorNotFound = false;
				errorMyUserName = false;
				num = 0;
			}
		}
		/// <summary>
		/// Server state from the ServerData record: required version per platform, message and
		/// status for this platform, event rank limits and the info number.
		/// </summary>
		public struct ServerData
		{
			public int android;
			public int ios;
			public string message;
			public STATUS_KIND statusKind;
			public int event1RankTeamNum;
			public int event1RankAllNum;
			public int infoNum;
			/// <summary>
			/// Unlike InitFirst, this leaves the event rank limits as they are.
			/// </summary>
			public void Init()
			{
				android = 1;
				ios = 1;
				message = "";
				statusKind = STATUS_KIND.NORMAL;
				infoNum = 0;
			}
			public void InitFirst()
			{
				android = 1;
				ios = 1;
				message = "";
				statusKind =  STATUS_KIND.NORMAL;
				event1RankTeamNum = 100;
				event1RankAllNum = 300;
				infoNum = 0;
			}
		}
		/// <summary>
		/// Server time from the last TIME step, including the debug hour offset.
		/// </summary>
		public struct Time
		{
			public DateTime nowDateTime;
			public void Init()
			{

			}
		}
		public struct Orb
		{
			public int orb;
			public void Init()
			{
				orb = 0;
			}
		}
		/// <summary>
		/// A present record; target is "all" or a single user id.
		/// </summary>
		public struct Present
		{
			public string date;
			public int code;
			public int number;
			public string message;
			public string target;
			public void Init()
			{
				date = "";
				code = 0;
				number = 0;
				message = "";
				target = "";
			}
		}
		public struct PresentData
		{
			public List<Present> present;
			public int presentNum;
			public void Init()
			{
				present = new List<Present>();
				presentNum = 0;
			}
		}
		/// <summary>
		/// Transfer record. count is how many records matched the code (0 or 1 under the query
		/// limit); error is set when the code is unknown or disabled.
		/// </summary>
		public struct TakeOver
		{
			public string userId;
			public string userName;
			public string takeOverId;
			public string data;
			public bool enable;
			public int count;
			public bool error;
			public void Init()
			{
				userId = "";
				userName = "";
				takeOverId = "";
				enable = false;
				count = 0;
			}
		}
		/// <summary>
		/// Ranking rows and the own rank; num stays -1 while the rank is unknown or outside the
		/// counted range.
		/// </summary>
		public struct EventData
		{
			public List<EventUserData> rankUser;
			public int num;
			public void Init()
			{
				rankUser = new List<EventUserData>();
				num = -1;
			}
		}
		/// <summary>
		/// Six team totals, indexed by team code 0 to 5.
		/// </summary>
		public struct EventTeamData
		{
			public int[] teamData;
			public void Init()
			{
				teamData = new int[6];
			}
		}
	}

	/// <summary>
	/// Local clock fed by server time. Each physics step sets clockTime to startClockTime plus the
	/// seconds of Time.time since startRealTime, so after a TIME step it no longer depends on the
	/// device clock.
	/// </summary>
	public struct Clock
	{
		public bool startClockFlg;
		public DateTime clockTime;
		public DateTime startClockTime;
		public float startRealTime;
		public StaminaClock staminaClock;
		public ColosseumClock colosseumClock;

		public void Init()
		{
			startClockFlg = false;
			clockTime = DateTime.Now;
			startClockTime = new DateTime();
			startRealTime = 0.0f;
			staminaClock.Init();
			colosseumClock.Init();
		}
		/// <summary>
		/// Stamina regains one point per healTimeSpan (five minutes), counted from startHealTime;
		/// startHealFlg is false while stamina is full.
		/// </summary>
		public struct StaminaClock
		{
			public TimeSpan healTimeSpan;
			public DateTime startHealTime;
			public bool startHealFlg;

			public void Init()
			{
				healTimeSpan = new TimeSpan(0,5,0);
				startHealTime = new DateTime();
				startHealFlg = false;
			}
		}
		/// <summary>
		/// Same scheme as StaminaClock, with a one-hour interval.
		/// </summary>
		public struct ColosseumClock
		{
			public TimeSpan healTimeSpan;
			public DateTime startHealTime;
			public bool startHealFlg;

			public void Init()
			{
				healTimeSpan = new TimeSpan(1,0,0);
				startHealTime = new DateTime();
				startHealFlg = false;
			}
		}
	}
	/// <summary>
	/// Shared by FixedUpdate and the heal, day-change and event checks. Init in Awake starts
	/// clockTime at device time until a TIME step succeeds.
	/// </summary>
	private Clock clock;

    /// <summary>
    /// Callback of the current chain; each AccessInit replaces it.
    /// </summary>
    private CallBackData callbackData;
    /// <summary>
    /// Seconds since AccessInit, advanced in FixedUpdate while accessFlg is set. It drives both the
    /// automatic retry threshold and the minimum callback delay.
    /// </summary>
    private float accessWaitTime;

    /// <summary>
    /// Own id: created at first launch, replaced by DataReset or by an adopted transfer, and the
    /// key that every own-record query matches.
    /// </summary>
    private string userId = string.Empty;
    private string userName = string.Empty;
	private string takeOverId = string.Empty;
    /// <summary>
    /// Own power, 500 until sign-up or login sets it; rival searches split candidates around it.
    /// </summary>
    private int userPower = 500;
    private PLATFORM_KIND platform;
    /// <summary>
    /// True from AccessInit until the chain ends in success or failure; read through GetAccessFlg.
    /// </summary>
    private bool accessFlg = false;
    /// <summary>
    /// Own last login time from a TIME step; CheckChangeDay compares it with the clock, and its
    /// default value means "not known yet".
    /// </summary>
    private DateTime loginTime = new DateTime();        //最終ログイン時刻
    /// <summary>
    /// Users joined through Together, with the times. TimeAsync drops entries older than two hours,
    /// and party searches exclude the rest.
    /// </summary>
    private List<string> partyIdList = new List<string>();
    private List<DateTime> partyTimeList = new List<DateTime>();
    /// <summary>
    /// Recent colosseum opponents and times. Entries older than a day are dropped and at most
    /// COLOSSEUM_ID_MAX are kept; FindRivalAsync excludes the rest.
    /// </summary>
    private List<string> colosseumIdList = new List<string>();
    private List<DateTime> colosseumTimeList = new List<DateTime>();
    /// <summary>
    /// Users greeted and when; TimeAsync keeps only the entries from the current day.
    /// </summary>
    private List<string> greetIdList = new List<string>();
    private List<DateTime> greetTimeList = new List<DateTime>();
    /// <summary>
    /// Cheers sent on the day held in cheerTime; TimeAsync resets it once that day has passed.
    /// </summary>
    private int cheerNum;
    private DateTime cheerTime = new DateTime();
    /// <summary>
    /// Set when a plain TIME chain is queued and cleared once TimeAsync records loginTime, so
    /// CheckChangeDay returns false while a fresh time is still being fetched.
    /// </summary>
    private bool checkChangeDayFlg = false;
    /// <summary>
    /// Own count of friend-related entries, refreshed by login, by the friend steps and by
    /// friend-list fetches.
    /// </summary>
    private int friendDataNum;
    /// <summary>
    /// Ids from the last record passed to CheckFriendDataNum, normally the own record;
    /// CheckFriendData searches it.
    /// </summary>
    private string[] friendData;
    /// <summary>
    /// Number of friend requests received, returned by GetFriendReceiveNum.
    /// </summary>
    private int friendReceiveNum;
    /// <summary>
    /// Names already cheered; CheerAsync refuses any name found here.
    /// </summary>
    private List<string> cheerList = new List<string>();
	/// <summary>
	/// Strings from the popDungeon array of ServerData, replaced on each TIME step.
	/// </summary>
	private List<string> popDungeonList = new List<string>();
	private bool timeRemit;
	private string[] friendIdList;

	//プレゼント作成用データ
	public string PRESENT_DATE = string.Empty;
	/// <summary>
	/// The caller fills these before CallSetPresent; SetPresentAsync writes them as one new
	/// PresentData record.
	/// </summary>
	public string PRESENT_CODE = string.Empty;
	public int PRESENT_NUM;
	public string PRESENT_TARGET = string.Empty;
	public string PRESENT_MESSAGE = string.Empty;
	
    #endregion
    #region Init
    /// <summary>
    /// 起動時初期化処理
    /// </summary>
	public void Awake()
	{
		// 初回起動なら…
        if(PlayerPrefs.GetInt(DEFINE_SIGN_UP, 0) == 0)
        {
            // First launch: a new 20-character id is stored at once. The sign-up flag stays 0
            // until SignUpAsync saves a record, so each start before a completed sign-up makes a
            // fresh id.
            userId = GenerateId(20);
            PlayerPrefs.SetString(DEFINE_USER_ID, userId);
            PlayerPrefs.Save();
        }
        else
        {
            //ローカルから再開
            userId = PlayerPrefs.GetString(DEFINE_USER_ID);
            // The name and transfer code exist only after a completed sign-up, an adopted transfer
            // or DataReset over an earlier account.
            userName = PlayerPrefs.GetString(DEFINE_USER_NAME);
			takeOverId = PlayerPrefs.GetString(DEFINE_TAKE_OVER_ID);
		}
		if (Application.platform == RuntimePlatform.Android)
		{
			platform = PLATFORM_KIND.ANDROID;
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			platform = PLATFORM_KIND.iOS;
		}
		else
		{
			platform = PLATFORM_KIND.OTHER;
		}
		// Struct defaults must be in place before any Call* reads or fills them.
		argData.Init();
        returnData.Init();
        clock.Init();
        // PlayerPrefsUtility.LoadList restores the id/time pairs saved by TimeAsync and by the
        // step methods.
        partyIdList = PlayerPrefsUtility.LoadList<string>(DEFINE_PARTY_ID_LIST);
        partyTimeList = PlayerPrefsUtility.LoadList<DateTime>(DEFINE_PARTY_TIME_LIST);
        colosseumIdList = PlayerPrefsUtility.LoadList<string>(DEFINE_COLOSSEUM_ID_LIST);
        colosseumTimeList = PlayerPrefsUtility.LoadList<DateTime>(DEFINE_COLOSSEUM_TIME_LIST);
        greetIdList = PlayerPrefsUtility.LoadList<string>(DEFINE_GREET_ID_LIST);
        greetTimeList = PlayerPrefsUtility.LoadList<DateTime>(DEFINE_GREET_TIME_LIST);
        cheerList = PlayerPrefsUtility.LoadList<string>(DEFINE_CHEER_LIST);
        cheerNum = PlayerPrefs.GetInt(DEFINE_CHEER_NUM,0);
        // The default is the text of an unset DateTime. With no stored value, cheerTime parses to
        // that value, and the first TIME step resets cheerNum.
        cheerTime = DateTime.Parse(PlayerPrefs.GetString(DEFINE_CHEER_TIME,new DateTime().ToString()));
    }
	#endregion
	/// <summary>
	/// Starts over with a new id. The heal times are stored as the unset marker, so StaminaDown and
	/// ColosseumDown restart from the clock. The sign-up flag ends at 1, so the next Awake takes
	/// the resume branch with the new id and whatever name is still stored.
	/// </summary>
	public void DataReset()
    {
		PlayerPrefs.SetInt(DEFINE_SIGN_UP, 0);
		PlayerPrefs.SetString(DEFINE_START_HEAL_TIME, new DateTime().ToString());
		PlayerPrefs.SetString(DEFINE_START_COLOSSEUM_HEAL_TIME, new DateTime().ToString());
		userId = GenerateId(20);
		PlayerPrefs.SetString(DEFINE_USER_ID, userId);
		PlayerPrefs.SetInt(DEFINE_SIGN_UP, 1);
		PlayerPrefs.Save();
    }
    #region Clock
    /// <summary>
    /// 時刻更新
    /// </summary>
    private void FixedUpdate()
    {
        //現在時刻更新
        if (clock.startClockFlg)
        {
            // Example: a TIME step at Time.time 30 with server time 12:00:00, read again at
            // Time.time 95, gives 12:01:05.
            clock.clockTime = clock.startClockTime.AddSeconds(Time.time - clock.startRealTime);
        }
        //通信待ち時間更新
        if (accessFlg)
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step length, so this sums elapsed
            // time in fixed steps.
            accessWaitTime += Time.deltaTime;
        }
    }
	#endregion
	#region AccessProcess
	/// <summary>
	/// 通信処理が引数の種別で行う隊の通信処理をキューに入れる
	/// </summary>
	/// <param name="kind"></param>
	private void AccessEnqueue(NETWORK_KIND kind)
	{
		// Steps are appended to whatever is already queued; AccessInit does not clear the queue.
		NetworkKind = kind;
		switch (NetworkKind)
		{
			//現在時刻取得
			case NETWORK_KIND.TIME:
                // Marks that this TIME step should refresh loginTime; only the plain TIME request
                // sets it.
                checkChangeDayFlg = true;
                AccessQueue.Enqueue(ACCESS_KIND.TIME);
				break;
            //サインアップ
            case NETWORK_KIND.SIGN_UP:
                // Order matters: TIME sets the clock used for the stored login time, and a version
                // or stop status found there clears the later steps before the account is touched.
                AccessQueue.Enqueue(ACCESS_KIND.TIME);
                AccessQueue.Enqueue(ACCESS_KIND.SIGN_UP);
				AccessQueue.Enqueue(ACCESS_KIND.SET_TAKE_OVER);
				AccessQueue.Enqueue(ACCESS_KIND.PRESENT_GET_LIST);
				break;
            //ログイン
            case NETWORK_KIND.LOGIN:
                AccessQueue.Enqueue(ACCESS_KIND.TIME);
                AccessQueue.Enqueue(ACCESS_KIND.LOGIN);
				AccessQueue.Enqueue(ACCESS_KIND.SET_TAKE_OVER);
				AccessQueue.Enqueue(ACCESS_KIND.PRESENT_GET_LIST);
				break;
            //ユーザーデータ更新
            case NETWORK_KIND.UPDATE_USER_DATA:
                AccessQueue.Enqueue(ACCESS_KIND.UPDATE_USER_DATA);
                break;
            //一緒に戦うパーティ検索
            case NETWORK_KIND.FIND_PARTY:
                // The friend step must run first, because FindPartyOtherAsync fills only the
                // places the friends left.
                AccessQueue.Enqueue(ACCESS_KIND.TIME);
                AccessQueue.Enqueue(ACCESS_KIND.FIND_PARTY_FRIEND);
                AccessQueue.Enqueue(ACCESS_KIND.FIND_PARTY_OTHER);
                break;
            //フレンド申請送信
            case NETWORK_KIND.FRIEND_REQUEST_SEND:
                AccessQueue.Enqueue(ACCESS_KIND.FRIEND_REQUEST_SEND);
                break;
            //フレンド申請送信 名前検索
            case NETWORK_KIND.FRIEND_REQUEST_SEND_INPUT:
                AccessQueue.Enqueue(ACCESS_KIND.FRIEND_REQUEST_SEND_INPUT);
                break;
            //フレンド申請承認
            case NETWORK_KIND.FRIEND_REQUEST_ACCEPT:
                AccessQueue.Enqueue(ACCESS_KIND.FRIEND_REQUEST_ACCEPT);
                break;
            //フレンド申請拒否
            case NETWORK_KIND.FRIEND_REQUEST_REFUSE:
                AccessQueue.Enqueue(ACCESS_KIND.FRIEND_REQUEST_REFUSE);
                break;
            //フレンド申請キャンセル
            case NETWORK_KIND.FRIEND_REQUEST_CANCEL:
                AccessQueue.Enqueue(ACCESS_KIND.FRIEND_REQUEST_CANCEL);
                break;
            //フレンド解除
            case NETWORK_KIND.FRIEND_CANCEL:
                AccessQueue.Enqueue(ACCESS_KIND.FRIEND_CANCEL);
                break;
            //フレンドリスト取得
            case NETWORK_KIND.FRIEND_GET_LIST:
                AccessQueue.Enqueue(ACCESS_KIND.TIME);
                AccessQueue.Enqueue(ACCESS_KIND.FRIEND_GET_LIST);
                break;
			//コロシアムの対戦相手検索
			case NETWORK_KIND.FIND_RIVAL:
				AccessQueue.Enqueue(ACCESS_KIND.TIME);
				AccessQueue.Enqueue(ACCESS_KIND.FIND_RIVAL);
				break;
            //Togetherボタン
            case NETWORK_KIND.TOGETHER:
                AccessQueue.Enqueue(ACCESS_KIND.TIME);
                AccessQueue.Enqueue(ACCESS_KIND.TOGETHER);
                break;
            //Cheerボタン
            case NETWORK_KIND.CHEER:
                AccessQueue.Enqueue(ACCESS_KIND.CHEER);
                break;
            //Greetボタン
            case NETWORK_KIND.GREET:
                AccessQueue.Enqueue(ACCESS_KIND.GREET);
                break;
            //コロシアム勝ち負けデータ送信
            case NETWORK_KIND.COLOSSEUMU_WIN_LOSE:
                // Both result steps run in turn, one on the winner's record and one on the
                // loser's; the loser step may append event steps.
                AccessQueue.Enqueue(ACCESS_KIND.COLOSSEUMU_WIN);
                AccessQueue.Enqueue(ACCESS_KIND.COLOSSEUMU_LOSE);
                break;
            //コロシアムデータ送信
            case NETWORK_KIND.COLOSSEUMU_DATA:
                AccessQueue.Enqueue(ACCESS_KIND.COLOSSEUMU_DATA);
                break;
			//オーブ受信
			case NETWORK_KIND.GET_ORB:
				AccessQueue.Enqueue(ACCESS_KIND.GET_ORB);
				break;
			//オーブ送信
			case NETWORK_KIND.SET_ORB:
				AccessQueue.Enqueue(ACCESS_KIND.SET_ORB);
				break;
			//オーブ送信＋時刻取得
			case NETWORK_KIND.SET_ORB_AND_TIME:
				AccessQueue.Enqueue(ACCESS_KIND.TIME);
				AccessQueue.Enqueue(ACCESS_KIND.SET_ORB);
				break;
            //なりゆき
            case NETWORK_KIND.DUMMY:
                AccessQueue.Enqueue(ACCESS_KIND.DUMMY);
                break;
			//プレゼント
			case NETWORK_KIND.PRESENT_GET_LIST:
				AccessQueue.Enqueue(ACCESS_KIND.TIME);
				AccessQueue.Enqueue(ACCESS_KIND.PRESENT_GET_LIST);
				break;
			//引き継ぎ
			case NETWORK_KIND.TAKE_OVER:
				// After a valid code the account is adopted, so SET_TAKE_OVER then issues a new
				// code for the adopted account.
				AccessQueue.Enqueue(ACCESS_KIND.TAKE_OVER);
				AccessQueue.Enqueue(ACCESS_KIND.SET_TAKE_OVER);
				break;
			//引き継ぎ受け取り
			case NETWORK_KIND.GET_TAKE_OVER:
				AccessQueue.Enqueue(ACCESS_KIND.TIME);
				AccessQueue.Enqueue(ACCESS_KIND.GET_TAKE_OVER);
				break;
			//引き継ぎ発行
			case NETWORK_KIND.SET_TAKE_OVER:
				AccessQueue.Enqueue(ACCESS_KIND.SET_TAKE_OVER);
				break;
			//イベント情報取得
			case NETWORK_KIND.EVENT_GET_DATA:
				// The rank-count step relies on the ranking step before it, which may already have
				// found the own row.
				AccessQueue.Enqueue(ACCESS_KIND.EVENT_GET_DATA);
				AccessQueue.Enqueue(ACCESS_KIND.EVENT_GET_MY_NUM);
				break;
			//イベントチーム情報取得
			case NETWORK_KIND.EVENT_GET_TEAM_DATA:
				AccessQueue.Enqueue(ACCESS_KIND.EVENT_GET_TEAM_DATA);
				AccessQueue.Enqueue(ACCESS_KIND.EVENT_GET_MY_DATA);
				break;
			//イベントボスのポイント送信
			case NETWORK_KIND.EVENT_SEND_BOSS_POINT:
				AccessQueue.Enqueue(ACCESS_KIND.EVENT_SEND_BOSS_POINT);
				break;
			//プレゼント作成
			case NETWORK_KIND.SET_PRESENT:
				AccessQueue.Enqueue(ACCESS_KIND.SET_PRESENT);
				break;
		}
	}

	/// <summary>
	/// 通信開始処理
	/// </summary>
	private IEnumerator _DebugError()
	{
		// Simulates a failure. AccessFailed runs with accessWaitTime near one second, below the
		// five-second retry threshold, so the chain ends unsuccessful.
		yield return new WaitForSeconds(1.0f);
		AccessFailed();
	}
	/// <summary>
	/// 通信開始処理
	/// </summary>
	private IEnumerator _LagTime()
	{
		// Waits lagTime seconds, then dispatches the head step.
		yield return new WaitForSeconds(lagTime);
		StartAccess();
	}
	/// <summary>
	/// 通信開始処理
	/// </summary>
	private void AccessStart()
	{
		// debugError takes precedence over everything, including retries.
		if (debugError)
		{
			StartCoroutine(_DebugError());
			return;
		}
		if (retryFlg)
		{
			// Sets lagTime to one second for this retry; the field keeps that value afterwards.
			lagTime = 1.0f;
		}
		if (lagTime > 0.0f)
		{
			StartCoroutine(_LagTime());
			return;
		}
		// With no delay set, the head step starts in the same frame.
		StartAccess();
	}
	/// <summary>
    /// 通信開始処理
    /// </summary>
    private void StartAccess()
    {
        // Peek leaves the step in the queue, and only AccessSuccess removes it, so a failed step
        // stays at the head for Retry. Peek on an empty queue throws InvalidOperationException.
        switch (AccessPeek())
        {
            case ACCESS_KIND.TIME:
                TimeAsync();
                break;
            case ACCESS_KIND.SIGN_UP:
                SignUpAsync();
                break;
            case ACCESS_KIND.LOGIN:
                LoginAsync();
                break;
            case ACCESS_KIND.UPDATE_USER_DATA:
                UpdateUserDataAsync();
                break;
            case ACCESS_KIND.FIND_PARTY_FRIEND:
                FindPartyFriendAsync();
                break;
            case ACCESS_KIND.FIND_PARTY_OTHER:
                FindPartyOtherAsync();
                break;
            case ACCESS_KIND.FRIEND_REQUEST_SEND:
                FriendRequestSendAsync();
                break;
            case ACCESS_KIND.FRIEND_REQUEST_SEND_INPUT:
                FriendRequestSendInputAsync();
                break;
            case ACCESS_KIND.FRIEND_REQUEST_ACCEPT:
                FriendRequestAcceptAsync();
                break;
            case ACCESS_KIND.FRIEND_REQUEST_REFUSE:
                FriendRequestRefuseAsync();
                break;
            case ACCESS_KIND.FRIEND_REQUEST_CANCEL:
                FriendRequestCancelAsync();
                break;
            case ACCESS_KIND.FRIEND_CANCEL:
                FriendCancelAsync();
                break;
            case ACCESS_KIND.FRIEND_GET_LIST:
                FriendGetListAsync();
                break;
			case ACCESS_KIND.FIND_RIVAL:
				FindRivalAsync();
				break;
            case ACCESS_KIND.TOGETHER:
                TogetherAsync();
                break;
            case ACCESS_KIND.CHEER:
                CheerAsync();
                break;
            case ACCESS_KIND.GREET:
                GreetAsync();
                break;
            case ACCESS_KIND.COLOSSEUMU_WIN:
                ColosseumWinAsync();
                break;
            case ACCESS_KIND.COLOSSEUMU_LOSE:
                ColosseumLoseAsync();
                break;
            case ACCESS_KIND.COLOSSEUMU_DATA:
                ColosseumDataAsync();
                break;
            case ACCESS_KIND.GET_ORB:
                GetOrbAsync();
                break;
            case ACCESS_KIND.SET_ORB:
                SetOrbAsync();
                break;
            case ACCESS_KIND.DUMMY:
                DummyAsync();
                break;
			case ACCESS_KIND.PRESENT_GET_LIST:
				PresentGetListAsync();
				break;
			case ACCESS_KIND.TAKE_OVER:
				TakeOverAsync();
				break;
			case ACCESS_KIND.SET_TAKE_OVER:
				SetTakeOverAsync();
				break;
			case ACCESS_KIND.GET_TAKE_OVER:
				GetTakeOverAsync();
				break;
			case ACCESS_KIND.EVENT_SEND_WIN_DATA:
				EventSendWinDataAsync();
				break;
			case ACCESS_KIND.EVENT_SEND_LOSE_DATA:
				EventSendLoseDataAsync();
				break;
			case ACCESS_KIND.EVENT_SEND_TEAM_DATA:
				EventSendTeamDataAsync();
				break;
			case ACCESS_KIND.EVENT_GET_DATA:
				EventGetDataAsync();
				break;
			case ACCESS_KIND.EVENT_GET_TEAM_DATA:
				EventGetTeamDataAsync();
				break;
			case ACCESS_KIND.EVENT_GET_MY_DATA:
				EventGetMyDataAsync();
				break;
			case ACCESS_KIND.EVENT_GET_MY_NUM:
				EventGetMyNumAsync();
				break;
			case ACCESS_KIND.EVENT_SEND_BOSS_POINT:
				EventSendBossPointAsync();
				break;
			case ACCESS_KIND.SET_PRESENT:
				SetPresentAsync();
				break;
		}
	}

    /// <summary>
    /// リトライ通信フラグ
    /// </summary>
    private bool retryFlg;

	/// <summary>
	/// 再送信
	/// </summary>
	public void Retry()
	{
		// Reruns the step at the head of the queue, which a failure leaves in place.
		retryFlg = true;
		AccessStart();
	}

	/// <summary>
	/// 通信前処理
	/// </summary>
	/// <param name="_callback"></param>
	public void AccessInit(CallBackData _callback)
	{
		// Starts the bookkeeping for a new chain; the queue itself is left as it is.
		retryFlg = false;
		callbackData = _callback;
		accessFlg = true;
		accessWaitTime = 0.0f;
    }
    /// <summary>
    /// Throws InvalidOperationException when the queue is empty.
    /// </summary>
    public ACCESS_KIND AccessPeek()
    {
        return AccessQueue.Peek();
    }

	/// <summary>
	/// 通信予約を打ち切る
	/// </summary>
	public void AccessSuspend()
	{
		// Replacing the queue drops every pending step. TakeOverAsync and TimeAsync rely on this
		// so that the following AccessSuccess finds no step and ends the chain.
		AccessQueue = new System.Collections.Generic.Queue<ACCESS_KIND>();
	}

    /// <summary>
    /// 通信成功
    /// 予約をキュー最前列から剥がす
    /// キューが残っていたら次の通信へ
    /// </summary>
    public void AccessSuccess()
    {
		// Set before the dequeue so the final callback reports success; an AccessFailed later in
		// the same chain sets it back to false.
		returnData.success = true;
        // Guards chains whose queue a step has already emptied, such as a STOP status or a
        // rejected transfer code.
        if (AccessQueue.Count > 0)
        {
            //最前列(通信成功している前提？)の二重処理防止の為に削除
            AccessQueue.Dequeue();
        }
        //次の処理へ
        if (AccessQueue.Count > 0)
        {
            // Next step of the same chain; it sees the returnData the earlier steps filled.
            AccessStart();
        }
        //全ての通信終了
        else
        {
            // The queue is empty: the chain ends and the caller is told.
            accessFlg = false;
            CallbackData();
        }
    }
	
	/// <summary>
	/// Allows one automatic retry per chain, since each Call* clears it.
	/// </summary>
	private bool autoRetry;
	/// <summary>
    /// 通信失敗
    /// </summary>
	public void AccessFailed()
	{
		// A step failing after more than five seconds of the chain is retried once with the
		// one-second lag; quicker failures are reported at once. Example: a failure at 6.2 s
		// retries, and a second failure is then reported.
		if (!autoRetry && accessWaitTime > 5.0f)
		{
			autoRetry = true;
			Retry();
			return;
		}
		returnData.success = false;
		// Turning accessFlg off stops the wait timer; the callback still waits out the half-second
		// minimum.
		accessFlg = false;
		CallbackData();
    }

	/// <summary>
	/// Delivery goes through a coroutine so _CallbackData can wait out the minimum delay.
	/// </summary>
	public void CallbackData()
	{
		StartCoroutine(_CallbackData());
	}
    private IEnumerator _CallbackData()
    {
        // Keeps at least half a second between AccessInit and the callback. A chain that took 0.2
        // s waits 0.3 s more; one that took 0.7 s calls back at once.
        float waitTime = 0.5f - accessWaitTime;
        if (waitTime > 0.0f)
        {
            yield return new WaitForSeconds(waitTime);
        }
        // Passes a copy of the struct to the callback given to the most recent AccessInit.
        callbackData(returnData);
    }
    #endregion
    #region Func

    /// <summary>
    /// デバッグ用強制スタミナ増量
    /// </summary>
    public void CallDebugStaminaStart()
    {
        // Debug path: starts the clock from device time, which also restores the stamina and
        // colosseum heal timers. It acts only if no TIME step has started the clock and the Home
        // scene is active.
        if (!clock.startClockFlg)
        {
            if (SceneManager.GetActiveScene().name == "Home")
            {
                StartClock(DateTime.Now);
            }
        }
    }
	#region CallFunc
	/// <summary>
	/// Every Call* follows the same order: clear autoRetry, AccessInit, fill argData, enqueue,
	/// start.
	/// </summary>
	public void CallTime(CallBackData _callback)
	{
		autoRetry = false;
		AccessInit(_callback);
		AccessEnqueue(NETWORK_KIND.TIME);
		AccessStart();
	}
	
    /// <summary>
    /// This overload sends only the TIME step, like CallTime; the overload with profile arguments
    /// performs the login.
    /// </summary>
    public void CallLogin(CallBackData _callback)
    {
		autoRetry = false;
        AccessInit(_callback);
        AccessEnqueue(NETWORK_KIND.TIME);
        AccessStart();
    }

    /// <summary>
    /// サインアップ
    /// </summary>
    /// <param name="level"></param>
    /// <param name="power"></param>
    /// <param name="team"></param>
    /// <param name="weapon"></param>
    public void CallSignUp(CallBackData _callback, string _user_name, int _nickname, int _level, int _power, int _team, string _weapon, string _status)
    {
		// Chain: TIME, SIGN_UP, SET_TAKE_OVER, PRESENT_GET_LIST, then the EVENT_GET_MY_DATA that
		// TIME appends.
		autoRetry = false;
		AccessInit(_callback);
        argData.signUp.Init();
        argData.signUp.userName = _user_name;
        argData.signUp.nickname = _nickname;
        argData.signUp.level = _level;
        argData.signUp.power = _power;
        argData.signUp.team = _team;
        argData.signUp.weapon = _weapon;
        argData.signUp.status = _status;
		argData.takeOver.Init();
		// Makes SetTakeOverAsync store the transfer record disabled.
		argData.takeOver.signup = true;
		AccessEnqueue(NETWORK_KIND.SIGN_UP);
        AccessStart();
    }
    /// <summary>
    /// ログイン
    /// </summary>
    /// <param name="level"></param>
    /// <param name="power"></param>
    /// <param name="team"></param>
    /// <param name="weapon"></param>
    public void CallLogin(CallBackData _callback, string _user_name, int _nickname, int _level, int _power, int _team, string _weapon, string _status)
    {
		// Chain: TIME, LOGIN, SET_TAKE_OVER, PRESENT_GET_LIST, then the EVENT_GET_MY_DATA that
		// TIME appends.
		autoRetry = false;
		AccessInit(_callback);
        argData.signUp.Init();
        argData.signUp.userName = _user_name;
        argData.signUp.nickname = _nickname;
        argData.signUp.level = _level;
        argData.signUp.power = _power;
        argData.signUp.team = _team;
        argData.signUp.weapon = _weapon;
        argData.signUp.status = _status;
		argData.takeOver.Init();
		// Makes SetTakeOverAsync keep the stored enable value while it issues a new code.
		argData.takeOver.login = true;
		AccessEnqueue(NETWORK_KIND.LOGIN);
        AccessStart();
    }
    /// <summary>
    /// ユーザーデータ更新
    /// </summary>
    /// <param name="_callback"></param>
    /// <param name="_level"></param>
    /// <param name="_power"></param>
    /// <param name="_team"></param>
    /// <param name="_weapon"></param>
    public void CallUpdateUserData(CallBackData _callback, int _level = -1, int _power = -1, int _team = -1, string _weapon = "")
    {
		// The defaults -1 and "" leave those columns unchanged.
		autoRetry = false;
		AccessInit(_callback);
        argData.updateUserData.Init();
        argData.updateUserData.level = _level;
        argData.updateUserData.power = _power;
        argData.updateUserData.team = _team;
        argData.updateUserData.weapon = _weapon;
        AccessEnqueue(NETWORK_KIND.UPDATE_USER_DATA);
        AccessStart();
    }
    /// <summary>
    /// パーティ探索
    /// </summary>
    /// <param name="level">自分のLv</param>
    public void CallFindParty(CallBackData _callback, int _level)
    {
		// Chain: TIME, FIND_PARTY_FRIEND, FIND_PARTY_OTHER, EVENT_GET_MY_DATA. The friend step
		// reads returnData.friendData.friendIdList as an earlier login or friend-list chain left
		// it.
		autoRetry = false;
		AccessInit(_callback);
        argData.findParty.Init();
        argData.findParty.level = _level;
        AccessEnqueue(NETWORK_KIND.FIND_PARTY);
        AccessStart();
    }
    /// <summary>
    /// フレンド申請送信
    /// </summary>
    /// <param name="_user_id"></param>
    public void CallFriendRequest(CallBackData _callback, string _user_id)
    {
        // The id must belong to an existing user; an unknown id makes the chain fail.
        autoRetry = false;
        AccessInit(_callback);
        argData.friendRequest.Init();
        argData.friendRequest.userId = _user_id;
        AccessEnqueue(NETWORK_KIND.FRIEND_REQUEST_SEND);
        AccessStart();
    }
	/// <summary>
    /// フレンド申請送信　名前入力検索
    /// </summary>
    /// <param name="_user_name"></param>
    public void CallFriendRequestInput(CallBackData _callback, string _user_name)
	{
         // Finds the target by exact user name rather than by id.
         autoRetry = false;
        AccessInit(_callback);
        argData.friendRequest.Init();
        argData.friendRequest.userName = _user_name;
        AccessEnqueue(NETWORK_KIND.FRIEND_REQUEST_SEND_INPUT);
        AccessStart();
    }
    /// <summary>
    /// フレンド承認
    /// </summary>
    /// <param name="_user_id"></param>
    public void CallFriendAccept(CallBackData _callback, string _user_id)
    {
        // The id is the requester's, taken from the own received list.
        autoRetry = false;
        AccessInit(_callback);
        argData.friendRequest.Init();
        argData.friendRequest.userId = _user_id;
        AccessEnqueue(NETWORK_KIND.FRIEND_REQUEST_ACCEPT);
        AccessStart();

    }
    /// <summary>
    /// フレンド拒否
    /// </summary>
    /// <param name="_user_id"></param>
    public void CallFriendRefuse(CallBackData _callback, string _user_id)
    {
        // Removes the request on both records, as FriendRequestRefuseAsync does.
        autoRetry = false;
        AccessInit(_callback);
        argData.friendRequest.Init();
        argData.friendRequest.userId = _user_id;
        AccessEnqueue(NETWORK_KIND.FRIEND_REQUEST_REFUSE);
        AccessStart();
    }

    /// <summary>
    /// フレンド申請キャンセル
    /// </summary>
    /// <param name="_user_id">ユーザーID</param>
    public void CallFriendRequestCancel(CallBackData _callback, string _user_id)
    {
        // Withdraws a request this user sent, on both records.
        autoRetry = false;
        AccessInit(_callback);
        argData.friendRequest.Init();
        argData.friendRequest.userId = _user_id;
        AccessEnqueue(NETWORK_KIND.FRIEND_REQUEST_CANCEL);
        AccessStart();
    }

    /// <summary>
    /// フレンド申請解除
    /// </summary>
    /// <param name="_user_id">ユーザーID</param>
    public void CallFriendCancel(CallBackData _callback, string _user_id)
    {
        // Removes the friendship from both records.
        autoRetry = false;
        AccessInit(_callback);
        argData.friendRequest.Init();
        argData.friendRequest.userId = _user_id;
        AccessEnqueue(NETWORK_KIND.FRIEND_CANCEL);
        AccessStart();
    }

    /// <summary>
    /// フレンド申請リスト取得
    /// </summary>
    public void CallFriendGetList(CallBackData _callback)
    {
        // Chain: TIME, FRIEND_GET_LIST, EVENT_GET_MY_DATA. It rebuilds every friend list in
        // returnData and picks up to PARTY_MAX candidates.
        autoRetry = false;
        AccessInit(_callback);
        AccessEnqueue(NETWORK_KIND.FRIEND_GET_LIST);
        AccessStart();
    }
    /// <summary>
    /// 一緒に遊ぶ
    /// </summary>
    public void CallTogether(CallBackData _callback, string _user_id, bool _exist_flg)
    {
        // With _exist_flg false, only the received-request count is refreshed.
        autoRetry = false;
        AccessInit(_callback);
        argData.together.Init();
        argData.together.userId = _user_id;
        argData.together.existFlg = _exist_flg;
        AccessEnqueue(NETWORK_KIND.TOGETHER);
        AccessStart();
    }
    /// <summary>
    /// 一緒に遊んでくれ！
    /// </summary>
    public void CallCheer(CallBackData _callback, string _user_name)
    {
        // The target is matched by name; refusals still return success, with a flag set.
        autoRetry = false;
        AccessInit(_callback);
        argData.cheer.Init();
        argData.cheer.userName = _user_name;
        AccessEnqueue(NETWORK_KIND.CHEER);
        AccessStart();
    }
    /// <summary>
    /// 挨拶機能
    /// </summary>
    /// <param name="_callback"></param>
    /// <param name="_user_id"></param>
    public void CallGreet(CallBackData _callback, string _user_id)
    {
        // The greet is counted on the target and remembered locally for the rest of the day.
        autoRetry = false;
        AccessInit(_callback);
        argData.greet.Init();
        argData.greet.userId = _user_id;
        AccessEnqueue(NETWORK_KIND.GREET);
        AccessStart();

    }
    /// <summary>
    /// コロシアム予選対戦相手検索
    /// </summary>
    public void CallFindRival(CallBackData _callback, int _level, int _team)
    {
		// Chain: TIME, FIND_RIVAL, EVENT_GET_MY_DATA.
		autoRetry = false;
		AccessInit(_callback);
		argData.findRival.Init();
		argData.findRival.level = _level;
		argData.findRival.team = _team;
		AccessEnqueue(NETWORK_KIND.FIND_RIVAL);
		AccessStart();
	}

    /// <summary>
    /// コロシアム勝ち負けデータ送信
    /// </summary>
    public void CallColosseumWinLose(CallBackData _callback, bool _win_flg, string _user_id)
    {
        // _user_id is the opponent, and _win_flg tells whether this user won.
        autoRetry = false;
        AccessInit(_callback);
        argData.colosseumWinLose.Init();
        argData.colosseumWinLose.winFlg = _win_flg;
        argData.colosseumWinLose.userId = _user_id;
        AccessEnqueue(NETWORK_KIND.COLOSSEUMU_WIN_LOSE);
        AccessStart();
    }
    /// <summary>
    /// コロシアム用編成データ送信
    /// </summary>
    public void CallColosseumuData(CallBackData _callback, string _data)
    {
        // _data replaces the stored formation string.
        autoRetry = false;
        AccessInit(_callback);
        argData.colosseumData.Init();
        argData.colosseumData.data = _data;
        AccessEnqueue(NETWORK_KIND.COLOSSEUMU_DATA);
        AccessStart();
    }
    /// <summary>
    /// オーブ取得
    /// </summary>
    public void CallGetOrb(CallBackData _callback)
    {
        // Reads the stored orb count into returnData.orb.
        autoRetry = false;
        AccessInit(_callback);
        AccessEnqueue(NETWORK_KIND.GET_ORB);
        AccessStart();
    }

	/// <summary>
	/// オーブ送信
	/// </summary>
	public void CallSetOrb(CallBackData _callback, int _orb)
	{
		// Overwrites the stored orb count with _orb.
		autoRetry = false;
		AccessInit(_callback);
		argData.orb.Init();
		argData.orb.orb = _orb;
		AccessEnqueue(NETWORK_KIND.SET_ORB);
		AccessStart();
	}
	/// <summary>
    /// オーブ送信＋時刻取得
    /// </summary>
    public void CallSetOrbAndTime(CallBackData _callback, int _orb)
	{
		// TIME runs first, so the clock is set and EVENT_GET_MY_DATA is appended as well.
		autoRetry = false;
		AccessInit(_callback);
        argData.orb.Init();
        argData.orb.orb = _orb;
        AccessEnqueue(NETWORK_KIND.SET_ORB_AND_TIME);
        AccessStart();
    }
    /// <summary>
    /// ダミー
    /// </summary>
    /// <param name="_callback"></param>
    /// <param name="_time"></param>
    public void CallDummy(CallBackData _callback, int _time)
    {
		// Only waits _time seconds locally, then succeeds.
		autoRetry = false;
		AccessInit(_callback);
        argData.dummy.Init();
        argData.dummy.time = _time;
        AccessEnqueue(NETWORK_KIND.DUMMY);
        AccessStart();
    }
	/// <summary>
	/// プレゼント受取
	/// </summary>
	/// <param name="_callback"></param>
	public void CallPresentGetList(CallBackData _callback)
	{
		// TIME first, then the present list filtered for this user.
		autoRetry = false;
		AccessInit(_callback);
		AccessEnqueue(NETWORK_KIND.PRESENT_GET_LIST);
		AccessStart();
	}
	/// <summary>
	/// 引き継ぎ使用
	/// </summary>
	/// <param name="_callback"></param>
	/// <param name="_takeOverId"></param>
	public void CallTakeOver(CallBackData _callback, string _takeOverId)
	{
		// The chain stops with returnData.takeOver.error set when the code is unknown or disabled.
		autoRetry = false;
		AccessInit(_callback);
		argData.takeOver.Init();
		argData.takeOver.takeOverId = _takeOverId;
		argData.takeOver.takeOver = true;
		AccessEnqueue(NETWORK_KIND.TAKE_OVER);
		AccessStart();
	}
	/// <summary>
    /// 引き継ぎキー取得
    /// </summary>
    /// <param name="_callback"></param>
    /// <param name="_userId"></param>
    public void CallGetTakeOver(CallBackData _callback, string _userId)
	{
		// Looks up the record that matches both _userId and the locally stored code.
		autoRetry = false;
		AccessInit(_callback);
		argData.takeOver.Init();
		argData.takeOver.userId = _userId;
        AccessEnqueue(NETWORK_KIND.GET_TAKE_OVER);
        AccessStart();
	}
	/// <summary>
    /// 引き継ぎ情報送信
    /// </summary>
    /// <param name="_callback"></param>
    /// <param name="_enable"></param>
    public void CallSetTakeOver(CallBackData _callback, bool _enable)
	{
		// _enable decides both the enable column and the local transfer flag.
		autoRetry = false;
		AccessInit(_callback);
		argData.takeOver.Init();
		argData.takeOver.enable = _enable;
		AccessEnqueue(NETWORK_KIND.SET_TAKE_OVER);
		AccessStart();
	}
	/// <summary>
    /// イベントデータ取得
    /// </summary>
    /// <param name="_callback"></param>
    /// <param name="_team"></param>
    public void CallEventGetData(CallBackData _callback, int _team)
    {
		// Pass -1 for the overall ranking, or a team code for one team's ranking.
		autoRetry = false;
		AccessInit(_callback);
        argData.eventData.Init();
        argData.eventData.team = _team;
        AccessEnqueue(NETWORK_KIND.EVENT_GET_DATA);
        AccessStart();
    }
    /// <summary>
    /// イベントチームデータ取得
    /// </summary>
    /// <param name="_callback"></param>
    public void CallEventGetTeamData(CallBackData _callback)
    {
		// Chain: EVENT_GET_TEAM_DATA, then EVENT_GET_MY_DATA.
		autoRetry = false;
		AccessInit(_callback);
        AccessEnqueue(NETWORK_KIND.EVENT_GET_TEAM_DATA);
        AccessStart();
    }
    /// <summary>
    /// イベントボスのポイント送信
    /// </summary>
    /// <param name="_callback"></param>
    public void CallEventSendBossPoint(CallBackData _callback, int _point)
    {
		// _point is added to the own boss-event total.
		autoRetry = false;
		AccessInit(_callback);
        argData.eventData.Init();
        argData.eventData.point = _point;
        AccessEnqueue(NETWORK_KIND.EVENT_SEND_BOSS_POINT);
        AccessStart();
    }
	/// <summary>
	/// プレゼント作成
	/// </summary>
	/// <param name="_callback"></param>
	public void CallSetPresent(CallBackData _callback)
	{
		// Set PRESENT_DATE, PRESENT_CODE, PRESENT_NUM, PRESENT_TARGET and PRESENT_MESSAGE before
		// calling.
		autoRetry = false;
		AccessInit(_callback);
		AccessEnqueue(NETWORK_KIND.SET_PRESENT);
		AccessStart();
	}
	#endregion
	#region Common
	/// <summary>
	/// ランダムな文字列（アルファベット＋数字）を生成する
	/// </summary>
	/// <returns>The id.</returns>
	/// <param name="length">Length.</param>
	private static string GenerateId(int length)
    {
        StringBuilder builder = new StringBuilder(length);
        // Cryptographic random source; each character draws four fresh bytes.
        System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create();
        byte[] buffer = new byte[4];
        for (int i = 0; i < length; i++)
        {
            rng.GetBytes(buffer);
            // Reduces the 32-bit value to an index: a value of 66 gives 66 % 57 = 9, the character
            // 'a'.
            int randomValue = (int)(BitConverter.ToUInt32(buffer, 0) % (uint)AVAILABLE_CHARACTERS.Length);
            char nextCharacter = AVAILABLE_CHARACTERS[randomValue];
            builder.Append(nextCharacter);
        }
        return builder.ToString();
    }
	public bool GetAccessFlg()
	{
		return accessFlg;
	}
	/// <summary>
	/// Starting the clock also restores or starts both heal timers from PlayerPrefs against the new
	/// clockTime.
	/// </summary>
	private void StartClock(DateTime nowTime)
	{
		clock.startClockFlg = true;
		clock.startClockTime = nowTime;
		clock.clockTime = nowTime;
		clock.startRealTime = Time.time;
		StaminaDown();
		ColosseumDown();
	}


	/// <summary>
	/// Counts whole five-minute intervals since startHealTime: 17 minutes gives 3.4, truncated to
	/// 3. A start time later than the clock gives 0, and the result is 0 while healing is off.
	/// </summary>
	public int StaminaHeal()
	{
		if (!clock.staminaClock.startHealFlg)return 0;
		int heal = 0;
		TimeSpan timeSpan = clock.clockTime - clock.staminaClock.startHealTime;
		double heal_d = timeSpan.TotalSeconds / clock.staminaClock.healTimeSpan.TotalSeconds;
		heal = (int)heal_d;
		if (heal < 0)
		{
			heal = 0;
		}
		return heal;
	}
	
	/// <summary>
	/// Pass the count from StaminaHeal. Moving the start forward by exactly heal intervals keeps
	/// the partial interval: start 12:00, clock 12:17 and heal 3 move the start to 12:15. With
	/// maxFlg, healing stops and the unset marker is stored.
	/// </summary>
	public void StaminaHealed(int heal,bool maxFlg)
	{
		if (!clock.staminaClock.startHealFlg)return;
		clock.staminaClock.startHealTime = clock.staminaClock.startHealTime.AddSeconds(clock.staminaClock.healTimeSpan.TotalSeconds * heal);
		if (maxFlg)
		{
			clock.staminaClock.startHealFlg = false;
			PlayerPrefs.SetString(DEFINE_START_HEAL_TIME, new DateTime().ToString());
		}
		else
		{
			PlayerPrefs.SetString(DEFINE_START_HEAL_TIME, clock.staminaClock.startHealTime.ToString());
		}
	}

	/// <summary>
	/// Called on stamina use and from StartClock. If the unset marker is stored, healing starts
	/// from the current clock and that time is saved. Otherwise the saved start resumes, so time
	/// spent away counts toward healing.
	/// </summary>
	public void StaminaDown()
	{
		clock.staminaClock.startHealFlg = true;
		if (PlayerPrefs.GetString(DEFINE_START_HEAL_TIME, new DateTime().ToString()) == new DateTime().ToString())
		{
			clock.staminaClock.startHealTime = clock.clockTime;
			PlayerPrefs.SetString(DEFINE_START_HEAL_TIME, clock.staminaClock.startHealTime.ToString());
		}
		else
		{
			clock.staminaClock.startHealTime = DateTime.Parse(PlayerPrefs.GetString(DEFINE_START_HEAL_TIME, new DateTime().ToString()));
		}
	}

	/// <summary>
	/// Time until the next point, as mm:ss from the Minutes and Seconds parts: 2:10 elapsed shows
	/// 02:50. It shows 00:00 while healing is off.
	/// </summary>
	public string StaminaWaitingTime()
	{
		TimeSpan ts = new TimeSpan();
		if (clock.staminaClock.startHealFlg)
		{
			ts = clock.staminaClock.healTimeSpan - (clock.clockTime - clock.staminaClock.startHealTime);
		}
		return string.Format("{0:D2}:{1:D2}", ts.Minutes, ts.Seconds);
	}
	/// <summary>
	/// Works as StaminaHeal with one-hour intervals: 150 minutes gives 2.
	/// </summary>
	public int ColosseumHeal()
	{
		if (!clock.colosseumClock.startHealFlg)return 0;
		int heal = 0;
		TimeSpan timeSpan = clock.clockTime - clock.colosseumClock.startHealTime;
		double heal_d = timeSpan.TotalSeconds / clock.colosseumClock.healTimeSpan.TotalSeconds;
		heal = (int)heal_d;
		if (heal < 0)
		{
			heal = 0;
		}
		return heal;
	}
	
	/// <summary>
	/// Works as StaminaHealed, moving the start by whole hours and using the colosseum key.
	/// </summary>
	public void ColosseumHealed(int heal,bool maxFlg)
	{
		if (!clock.colosseumClock.startHealFlg)return;
		clock.colosseumClock.startHealTime = clock.colosseumClock.startHealTime.AddSeconds(clock.colosseumClock.healTimeSpan.TotalSeconds * heal);
		if (maxFlg)
		{
			clock.colosseumClock.startHealFlg = false;
			PlayerPrefs.SetString(DEFINE_START_COLOSSEUM_HEAL_TIME, new DateTime().ToString());
		}
		else
		{
			PlayerPrefs.SetString(DEFINE_START_COLOSSEUM_HEAL_TIME, clock.colosseumClock.startHealTime.ToString());
		}
	}

	/// <summary>
	/// Works as StaminaDown for the colosseum timer and its own PlayerPrefs key.
	/// </summary>
	public void ColosseumDown()
	{
		clock.colosseumClock.startHealFlg = true;
		if (PlayerPrefs.GetString(DEFINE_START_COLOSSEUM_HEAL_TIME, new DateTime().ToString()) == new DateTime().ToString())
		{
			clock.colosseumClock.startHealTime = clock.clockTime;
			PlayerPrefs.SetString(DEFINE_START_COLOSSEUM_HEAL_TIME, clock.colosseumClock.startHealTime.ToString());
		}
		else
		{
			clock.colosseumClock.startHealTime = DateTime.Parse(PlayerPrefs.GetString(DEFINE_START_COLOSSEUM_HEAL_TIME, new DateTime().ToString()));
		}
	}

	/// <summary>
	/// Remaining time in minutes and seconds: 12:30 elapsed shows 47分30秒.
	/// </summary>
	public string ColosseumWaitingTime()
	{
		TimeSpan ts = new TimeSpan();
		if (clock.colosseumClock.startHealFlg)
		{
			ts = clock.colosseumClock.healTimeSpan - (clock.clockTime - clock.colosseumClock.startHealTime);
		}
		return string.Format("{0:D2}分{1:D2}秒", ts.Minutes,ts.Seconds);
	}
	
    /// <summary>
    /// True when the clock plus debugAddHour falls on a different calendar day from loginTime; for
    /// example, loginTime 23:50 and a clock of 00:05 the next day give true. It returns false while
    /// a TIME step is pending or before loginTime is known.
    /// </summary>
    public bool CheckChangeDay()
    {
        bool ret = false;
		if (checkChangeDayFlg)
		{
			return ret;
		}
        if (loginTime == new DateTime())
        {
            return ret;
        }
        DateTime cDateTime = clock.clockTime.AddHours(debugAddHour);
        if (loginTime.Year != cDateTime.Year)
        {
            ret = true;
        }
        if (loginTime.Month != cDateTime.Month)
        {
            ret = true;
        }
        if (loginTime.Day != cDateTime.Day)
        {
            ret = true;
        }
        return ret;
    }
    /// <summary>
    /// With today false the date first moves back one day, so the first day of a month yields the
    /// previous month.
    /// </summary>
    private string GetMonthString(DateTime dateTime, bool today = true)
    {
        if (!today)
        {
            dateTime = dateTime.AddDays(-1);
        }
        string text = dateTime.ToString("yyyy/MM");
        return text;
    }
    /// <summary>
    /// Same as GetMonthString, but with the full date in yyyy/MM/dd form.
    /// </summary>
    private string GetDateString(DateTime dateTime, bool today = true)
    {
        if (!today)
        {
            dateTime = dateTime.AddDays(-1);
        }
        string text = dateTime.ToString("yyyy/MM/dd");
        return text;
    }
    /// <summary>
    /// Text "a,b" gives two entries; an empty text gives one empty entry.
    /// </summary>
    private string[] SplitString(string text)
    {
        string[] ret;
        ret = text.Split(',');
        return ret;
    }
    private string JoinString(string[] array)
    {
        return string.Join(",", array);
    }
    /// <summary>
    /// Appends with a comma unless the text is empty: "a" plus "b" gives "a,b".
    /// </summary>
    private string AddString(string text, string id)
    {
        if (text == string.Empty)
        {
            text = id;
        }
        else
        {
            text += ',' + id;
        }
        return text;
    }
    /// <summary>
    /// List.Remove drops only the first match: removing "a" from "a,b,a" gives "b,a".
    /// </summary>
    private string RemoveString(string text, string id)
    {
        if (text == string.Empty)
        {
            text = string.Empty;
        }
        else
        {
            string[] split = SplitString(text);
            List<string> list = new List<string>();
            list.AddRange(split);
            list.Remove(id);
            split = list.ToArray();
            text = JoinString(split);
        }
        return text;
    }
    /// <summary>
    /// Drops empty strings and later duplicates and keeps first-seen order: x, "", y, x gives x, y.
    /// </summary>
    private string[] OverlapStringCheck(string[] array)
    {
        System.Collections.ArrayList retArray = new System.Collections.ArrayList(array.Length);

        foreach (string target in array)
        {
            if (target == string.Empty) continue;
            if (retArray.Contains(target) == false)
            {
                retArray.Add(target);
            }
        }
        return (string[])retArray.ToArray(typeof(string));
    }
    /// <summary>
    /// フレンド数算出
    /// </summary>
    /// <param name="friendList"></param>
    /// <returns></returns>
    private int CheckFriendDataNum(List<NCMBObject> friendList)
    {
        // Counts the entries of the first record's three friend arrays, duplicates included, and
        // as a side effect stores their concatenation in friendData. Callers that count another
        // user's record save and restore friendData around the call.
        int num = 0;
        string[] friend = null;
        string[] friendRequest = null;
        string[] friendReceive = null;
        // A missing column adds nothing; the list must hold a record, since index 0 is read.
        if (friendList[0].ContainsKey(FIELD_FRIEND_LIST))
        {
            friend = (string[])((System.Collections.ArrayList)friendList[0][FIELD_FRIEND_LIST]).ToArray(typeof(string));
            num += friend.Length;
        }
        if (friendList[0].ContainsKey(FIELD_FRIEND_REQUEST_LIST))
        {
            friendRequest = (string[])((System.Collections.ArrayList)friendList[0][FIELD_FRIEND_REQUEST_LIST]).ToArray(typeof(string));
            num += friendRequest.Length;
        }
        if (friendList[0].ContainsKey(FIELD_FRIEND_RECEIVE_LIST))
        {
            friendReceive = (string[])((System.Collections.ArrayList)friendList[0][FIELD_FRIEND_RECEIVE_LIST]).ToArray(typeof(string));
            num += friendReceive.Length;
        }
        List<string> filendList = new List<string>(num);
        if (friend != null)
        {
            filendList.AddRange(friend);
        }
        if (friendRequest != null)
        {
            filendList.AddRange(friendRequest);
        }
        if (friendReceive != null)
        {
            filendList.AddRange(friendReceive);
        }
        // Order in friendData: friends, then sent requests, then received requests.
        friendData = filendList.ToArray();
        return friendData.Length;
    }
    /// <summary>
    /// True when the own count has reached FRIEND_MAX or the id already appears in friendData,
    /// meaning no new request should be offered to it.
    /// </summary>
    public bool CheckFriendData(string user_id)
    {
        bool ret = false;
        if (friendDataNum >= FRIEND_MAX)
        {
            ret = true;
            return ret;
        }
        if (friendData != null && Array.IndexOf(friendData, user_id) != -1)
        {
            ret = true;
            
        }
        return ret;
    }
    public int GetFriendReceiveNum()
    {
        return friendReceiveNum;
    }
    public int GetFriendDataNum()
    {
        return friendDataNum;
    }
    public DateTime GetClock()
    {
        return clock.clockTime;
    }
    public string GetUserId()
    {
        return userId;
    }
	public string GetTakeOverId()
	{
		return takeOverId;
	}
	public int GetCheerNum()
    {
        return cheerNum;
    }
    /// <summary>
    /// Removes double quotes and commas, so a"b,c becomes abc. Ids from GenerateId contain neither,
    /// so they pass through unchanged, and removals using the raw id still match.
    /// </summary>
    public string idCheck(string _id)
    {
        char[] charArray ={'"', ','};
        foreach (char c in charArray)
        {
            _id = _id.Replace(c.ToString(), string.Empty);
        }
        return _id;
    }
    /// <summary>
    /// IDと名前すり替え　再インストール時使用
    /// </summary>
    /// <param name="_id"></param>
    /// <param name="_name"></param>
    public void ChangeIdAndName(string _id, string _name)
    {
        // Adopts another account: the id and name replace the local ones in memory,
        // SaveDataManager and PlayerPrefs, and the sign-up flag is set so later starts resume this
        // account.
        userId = _id;
        userName = _name;
		SaveDataManager.UserName = userName;
		PlayerPrefs.SetString(DEFINE_USER_ID, userId);
        PlayerPrefs.SetString(DEFINE_USER_NAME, userName);
		PlayerPrefs.SetInt(DEFINE_SIGN_UP, 1);
		PlayerPrefs.Save();
	}
	/// <summary>
	/// Mirrors the local flag that SetTakeOverAsync writes last.
	/// </summary>
	public bool GetTakeOverFlg()
	{
		bool ret = false;
		if (PlayerPrefs.GetInt(DEFINE_TAKE_OVER_FLG, 0) == 1)
		{
			ret = true;
		}
		return ret;
	}

	/// <summary>
	/// Event kind the checks accept; CheckEvent and CheckEventBefore compare both the requested
	/// kind and the server's eventNum with it.
	/// </summary>
	public static EVENT_KIND EVENT_NUM = EVENT_KIND.DUNGEON_2;
	public enum EVENT_KIND
	{
		COLOSSEUM = 1,
		DUNGEON = 2,
		BOSS = 3,
		TRAM = 4,
		COLOSSEUM_2 = 5,
		DUNGEON_2 = 6,
	}
	/// <summary>
	/// Points per colosseum win and per loss, added both to the player's Event5_User row and to the
	/// team totals.
	/// </summary>
	public static int EVENT_WIN_POINT = 5;
	public static int EVENT_LOSE_POINT = 2;
	/// <summary>
	/// Event number from the last TIME step. It is 0 until one succeeds, which matches no
	/// EVENT_KIND, so the checks return false until then.
	/// </summary>
	private int eventNum;
	private bool eventFlg;
	/// <summary>
	/// True only inside [eventStart, eventEnd), measured on the server-fed clock.
	/// </summary>
	public bool CheckEvent(EVENT_KIND kind)
	{
		if ((int)kind != (int)EVENT_NUM)
		{
			eventFlg = false;
			return eventFlg;
		}
		if (eventNum != (int)EVENT_NUM)
		{
			eventFlg = false;
			return eventFlg;
		}
		if (clock.clockTime >= eventStart && clock.clockTime < eventEnd)
		{
			eventFlg = true;
		}
		else
		{
			eventFlg = false;
		}
		return eventFlg;
	}
	private bool eventBeforeFlg;

	/// <summary>
	/// TimeAsync parses both from "yyyy/MM/dd HH:mm" text.
	/// </summary>
	private DateTime eventStart = new DateTime();
	private DateTime eventEnd = new DateTime();
	
	/// <summary>
	/// True before eventStart, under the same kind and eventNum conditions as CheckEvent.
	/// </summary>
	public bool CheckEventBefore(EVENT_KIND kind)
	{
		if ((int)kind != (int)EVENT_NUM)
		{
			eventBeforeFlg = false;
			return eventBeforeFlg;
		}
		if (eventNum != (int)EVENT_NUM)
		{
			eventBeforeFlg = false;
			return eventBeforeFlg;
		}
		if (clock.clockTime < eventStart)
		{
			eventBeforeFlg = true;
		}
		else
		{
			eventBeforeFlg = false;
		}
		return eventBeforeFlg;
	}

	/// <summary>
	/// Info number last saved by TimeAsync.
	/// </summary>
	public int GetInfoNum()
	{
		return PlayerPrefs.GetInt(DEFINE_INFO_NUM, 0);
	}
	public List<string> GetPopDungeonList()
	{
		return popDungeonList;
	}
	#endregion
	#region Example
	#region Server
	/// <summary>
	/// 起動時通信：時刻取得
	/// </summary>
	private void TimeAsync()
	{
		//ネット接続がなければ中止
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			// With no network the step fails at once rather than waiting for a timeout.
			AccessFailed();
			return;
		}
		//時刻取得
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("ServerData");
		// Reads the first ServerData record; both the lookup and the save below use it.
		query.FindAsync((List<NCMBObject> objectList, NCMBException e) =>
		{
			//データ検索時にエラーが発生した場合の処理
			if (e != null)
			{
				AccessFailed();
			}
			//データ検索に成功した場合の処理
			else
			{
				returnData.serverData.Init();
				// The android and iOS columns hold the version number each platform must meet.
				returnData.serverData.android = Convert.ToInt32(objectList[0]["android"]);
				returnData.serverData.ios = Convert.ToInt32(objectList[0]["iOS"]);
				returnData.serverData.infoNum = Convert.ToInt32(objectList[0]["infoNum"]);
				// Saved so GetInfoNum works without another TIME step.
				PlayerPrefs.SetInt(DEFINE_INFO_NUM, returnData.serverData.infoNum);
				string eventStartStr = Convert.ToString(objectList[0]["eventStart"]);
				string eventEndStr = Convert.ToString(objectList[0]["eventEnd"]);
				// eventNum, eventStart and eventEnd feed CheckEvent and CheckEventBefore.
				eventNum = Convert.ToInt32(objectList[0]["eventNum"]);
				returnData.serverData.event1RankTeamNum = Convert.ToInt32(objectList[0]["event1RankTeamNum"]);
				returnData.serverData.event1RankAllNum = Convert.ToInt32(objectList[0]["event1RankAllNum"]);
				// Parses with the invariant culture, in exactly the form yyyy/MM/dd HH:mm.
				eventStart = DateTime.ParseExact(eventStartStr, "yyyy/MM/dd HH:mm", System.Globalization.DateTimeFormatInfo.InvariantInfo, System.Globalization.DateTimeStyles.NoCurrentDateDefault);
				eventEnd = DateTime.ParseExact(eventEndStr, "yyyy/MM/dd HH:mm", System.Globalization.DateTimeFormatInfo.InvariantInfo, System.Globalization.DateTimeStyles.NoCurrentDateDefault);
				int platform_int = 0;
				// Only iOS reads the iOS columns; Android and other platforms read the android
				// ones.
				string platform_name = (platform == PLATFORM_KIND.iOS) ? "iOS" : "android";
				platform_int = (platform == PLATFORM_KIND.iOS) ? returnData.serverData.ios : returnData.serverData.android;
				returnData.serverData.message = Convert.ToString(objectList[0]["message_" + platform_name]);
				// The stored status number is cast to STATUS_KIND.
				returnData.serverData.statusKind = (STATUS_KIND)Enum.ToObject(typeof(STATUS_KIND), Convert.ToInt32(objectList[0]["status_" + platform_name]));
				// popDungeon is read as an array column, and its strings replace popDungeonList.
				string[] popDungeonArray = (string[])((System.Collections.ArrayList)objectList[0]["popDungeon"]).ToArray(typeof(string));
				popDungeonList = new List<string>();
				if (popDungeonArray.Length > 0)
				{
					popDungeonList.AddRange(popDungeonArray);
				}

				//バージョンが古い場合
				if (platform_int > NETWORK_VERSION)
				{
					// This block applies only to sign-up and login chains. Clearing the queue
					// before AccessSuccess ends the chain at once, with success true and status
					// OLD for the caller to act on.
					if (AccessQueue.Contains(ACCESS_KIND.SIGN_UP) || AccessQueue.Contains(ACCESS_KIND.LOGIN))
					{
						returnData.serverData.statusKind = STATUS_KIND.OLD;
						AccessQueue = new Queue<ACCESS_KIND>();
						AccessSuccess();
						return;
					}
				}

				//停止状態の場合
				if (returnData.serverData.statusKind == STATUS_KIND.STOP)
				{
					// A STOP status ends sign-up and login chains the same way; other chains
					// continue.
					if (AccessQueue.Contains(ACCESS_KIND.SIGN_UP) || AccessQueue.Contains(ACCESS_KIND.LOGIN))
					{
						AccessQueue = new Queue<ACCESS_KIND>();
						AccessSuccess();
						return;
					}
				}

				//応急処置
				objectList[0]["field"] = 0;



				// Writing a column and saving makes the server set UpdateDate to its own current
				// time, which becomes the time source below.
				objectList[0].SaveAsync((NCMBException e2) =>
				{
					if (e2 != null)
					{
						AccessFailed();
					}
					else
					{
						// The update timestamp is shifted by nine hours and by debugAddHour before
						// it drives the clock.
						DateTime updateDateTime = objectList[0].UpdateDate.Value;
						returnData.time.Init();
						returnData.time.nowDateTime = updateDateTime.AddHours(9).AddHours(debugAddHour);
						//現在の時刻
						StartClock(returnData.time.nowDateTime);

						// Appended after the chain's remaining steps, so every chain whose TIME
						// step gets this far refreshes the own event points last.
						AccessQueue.Enqueue(ACCESS_KIND.EVENT_GET_MY_DATA);

						//期限切れパーティ削除
						if (partyTimeList.Count > 0)
						{
							bool update = false;
							for (int i = 0; i < partyTimeList.Count; i++)
							{
								// Party entries older than two hours of server time are dropped;
								// i-- re-checks the index after a removal shifts the list.
								if (partyTimeList[i] < returnData.time.nowDateTime.AddHours(-2))
								{
									partyIdList.RemoveAt(i);
									partyTimeList.RemoveAt(i);
									i--;
									update = true;
								}
							}
							if (update)
							{
								PlayerPrefsUtility.SaveList<string>(DEFINE_PARTY_ID_LIST, partyIdList);
								PlayerPrefsUtility.SaveList<DateTime>(DEFINE_PARTY_TIME_LIST, partyTimeList);
							}
						}
						//期限切れコロシアム削除
						bool colosseumUpdate = false;
						if (colosseumTimeList.Count > 0)
						{
							for (int i = 0; i < colosseumTimeList.Count; i++)
							{
								// Colosseum entries older than one day are dropped.
								if (colosseumTimeList[i] < returnData.time.nowDateTime.AddDays(-1))
								{
									colosseumIdList.RemoveAt(i);
									colosseumTimeList.RemoveAt(i);
									i--;
									colosseumUpdate = true;
								}
							}
							//上限に達していたら最古の物を削除
							if (colosseumTimeList.Count > COLOSSEUM_ID_MAX)
							{
								// Keeps the newest five, since entries are appended in time order:
								// seven entries lose the first two.
								int removeNum = colosseumTimeList.Count - COLOSSEUM_ID_MAX;
								colosseumIdList.RemoveRange(0, removeNum);
								colosseumTimeList.RemoveRange(0, removeNum);
								colosseumUpdate = true;
							}
						}
						if (colosseumUpdate)
						{
							PlayerPrefsUtility.SaveList<string>(DEFINE_COLOSSEUM_ID_LIST, colosseumIdList);
							PlayerPrefsUtility.SaveList<DateTime>(DEFINE_COLOSSEUM_TIME_LIST, colosseumTimeList);
						}
						//期限切れ挨拶削除
						if (greetTimeList.Count > 0)
						{
							bool greetUpdate = false;
							for (int i = 0; i < greetTimeList.Count; i++)
							{
								// Greet entries from any other calendar day are removed, so each
								// friend can be greeted again each day.
								if (greetTimeList[i].Year != returnData.time.nowDateTime.Year || greetTimeList[i].Month != returnData.time.nowDateTime.Month || greetTimeList[i].Day != returnData.time.nowDateTime.Day)
								{
									greetIdList.RemoveAt(i);
									greetTimeList.RemoveAt(i);
									i--;
									greetUpdate = true;
								}
							}
							if (greetUpdate)
							{
								PlayerPrefsUtility.SaveList<string>(DEFINE_GREET_ID_LIST, greetIdList);
								PlayerPrefsUtility.SaveList<DateTime>(DEFINE_GREET_TIME_LIST, greetTimeList);
							}
						}
						//最新ログイン時刻を記録する
						if (checkChangeDayFlg)
						{
							// loginTime gets debugAddHour on top of the fetched time, the same
							// extra offset CheckChangeDay adds to the clock, so the two compare on
							// equal terms.
							loginTime = returnData.time.nowDateTime.AddHours(debugAddHour);
							checkChangeDayFlg = false;
						}
						//一緒に眠ってくれ！回数更新
						if (cheerTime.Year != returnData.time.nowDateTime.Year || cheerTime.Month != returnData.time.nowDateTime.Month || cheerTime.Day != returnData.time.nowDateTime.Day)
						{
							// A new day resets the daily cheer count; cheerTime itself changes
							// only when a cheer is sent.
							cheerNum = 0;
							PlayerPrefs.SetInt(DEFINE_CHEER_NUM, cheerNum);
						}
						// Success dequeues TIME and starts the next step, which can now use the
						// clock.
						AccessSuccess();
					}
				});
			}
		});
	}
	/// <summary>
	/// 初回起動用新規プレイヤーデータ作成
	/// </summary>
	private void SignUpAsync()
	{
		// User names must be unique, so the first query looks for any record with the requested
		// name.
		NCMBQuery<NCMBObject> checkQuery = new NCMBQuery<NCMBObject>("UserData");
		checkQuery.WhereEqualTo(FIELD_USER_NAME, argData.signUp.userName);
		checkQuery.FindAsync((List<NCMBObject> objectList, NCMBException e) =>
		{
			if (e != null)
			{
				AccessFailed();
			}
			else
			{
				//重複ユーザー名あり
				if (objectList.Count > 0)
				{
					// A taken name is not a failure. The chain goes on with its remaining steps,
					// and the caller reads overLap.
					returnData.signUp.Init();
					returnData.signUp.overLap = true;
					AccessSuccess();
				}
				//重複ユーザー名なし
				else
				{
					returnData.signUp.Init();
					returnData.signUp.overLap = false;
					// Power is kept locally for rival searches.
					userPower = argData.signUp.power;
					NCMBObject objectData = new NCMBObject("UserData");
					objectData[FIELD_USER_ID] = userId;
					objectData[FIELD_USER_NAME] = argData.signUp.userName;
					objectData[FIELD_NICKNAME] = argData.signUp.nickname;
					objectData[FIELD_LEVEL] = argData.signUp.level;
					objectData[FIELD_POWER] = argData.signUp.power;
					objectData[FIELD_TEAM] = argData.signUp.team;
					objectData[FIELD_WEAPON] = argData.signUp.weapon;
					objectData[FIELD_STATUS] = argData.signUp.status;
					objectData[FIELD_FRIEND_LIST] = new string[0];
					objectData[FIELD_FRIEND_REQUEST_LIST] = new string[0];
					objectData[FIELD_FRIEND_RECEIVE_LIST] = new string[0];
					// Starts from the current friendDataNum, which is 0 on a new install.
					objectData[FIELD_FRIEND_DATA_NUM] = friendDataNum;
					objectData[FIELD_TOGETHER_LIST] = new string[0];
					objectData[FIELD_TOGETHER_NUM] = 0;
					objectData[FIELD_CHEER_LIST] = new string[0];
					objectData[FIELD_GREET] = 0;
					objectData[FIELD_COLOSSEUM_WIN] = 0;
					objectData[FIELD_COLOSSEUM_LOSE] = 0;
					objectData[FIELD_COLOSSEUM_DATA] = string.Empty;
					objectData[FIELD_COLOSSEUM_CHALLENGE_NUM] = 0;
					objectData[FIELD_PLATFORM] = (int)platform;
					objectData[FIELD_ORB] = 0;
					// The stored time is the fetched clock minus nine hours, undoing the shift
					// TimeAsync applied.
					objectData[FIELD_LOGIN_TIME] = clock.clockTime.AddHours(-9);
					objectData.SaveAsync((NCMBException e2) =>
					{
						if (e2 != null)
						{
							AccessFailed();
						}
						else
						{
							// The sign-up flag is set only here, so the generated id becomes
							// permanent only once a record is saved.
							PlayerPrefs.SetInt(DEFINE_SIGN_UP, 1);
							userName = argData.signUp.userName;
							PlayerPrefs.SetString(DEFINE_USER_NAME, userName);
							// Taken from the TIME step that ran just before this one.
							loginTime = returnData.time.nowDateTime;
							AccessSuccess();
						}
					});
				}
			}
		});
	}
	/// <summary>
	/// ログイン通信：データ送信と取得
	/// </summary>
	private void LoginAsync()
	{
		//プレイヤーデータの呼び出し
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("UserData");
		// Takes the oldest record for this id if several exist.
		query.Limit = 1;
		query.WhereEqualTo(FIELD_USER_ID, userId);
		query.OrderByAscending("createDate");
		query.FindAsync((List<NCMBObject> objectList, NCMBException e) =>
		{
			//データ検索時にエラーが発生した場合の処理
			if (e != null)
			{
				AccessFailed();
			}
			//データ検索に失敗した場合（ユーザーが登録されていない場合）の処理
			else if (objectList.Count == 0)
			{
				// No record for this id counts as a failure.
				AccessFailed();
			}
			else
			{
				// Reset first, so columns missing from the record leave empty lists and zero
				// counts.
				returnData.together.Init();
				returnData.cheer.Init();
				returnData.greet.Init();
				returnData.orb.Init();
				returnData.friendData.Init();
				// Together and cheer names collected since the last login are returned once; the
				// record's copies are cleared below.
				if (objectList[0].ContainsKey(FIELD_TOGETHER_LIST))
				{
					returnData.together.userName = new List<string>((string[])((System.Collections.ArrayList)objectList[0][FIELD_TOGETHER_LIST]).ToArray(typeof(string)));
					returnData.together.num = returnData.together.userName.Count;
				}
				if (objectList[0].ContainsKey(FIELD_CHEER_LIST))
				{
					returnData.cheer.userName = new List<string>((string[])((System.Collections.ArrayList)objectList[0][FIELD_CHEER_LIST]).ToArray(typeof(string)));
					returnData.cheer.num = returnData.cheer.userName.Count;
				}
				returnData.greet.num = Convert.ToInt32(objectList[0][FIELD_GREET]);
				returnData.orb.orb = Convert.ToInt32(objectList[0][FIELD_ORB]);
				// The friendIdList kept here is what later party and rival searches use to include
				// or exclude friends.
				returnData.friendData.friendIdList = (string[])((System.Collections.ArrayList)objectList[0][FIELD_FRIEND_LIST]).ToArray(typeof(string));
				// Sets friendData to the own three arrays and friendDataNum to their total.
				friendDataNum = CheckFriendDataNum(objectList);
				string[] friendRequestIdList = (string[])((System.Collections.ArrayList)objectList[0][FIELD_FRIEND_REQUEST_LIST]).ToArray(typeof(string));
				string[] friendReceiveIdList = (string[])((System.Collections.ArrayList)objectList[0][FIELD_FRIEND_RECEIVE_LIST]).ToArray(typeof(string));
				friendReceiveNum = friendReceiveIdList.Length;
				// Reports the confirmed friend count to AchievementManager.
				AchievementManager.AddAchievementData(AchievementManager.Type.FriendNum, returnData.friendData.friendIdList.Length);
				userPower = Convert.ToInt32(objectList[0][FIELD_POWER]);
				// The server's colosseum totals and formation replace the local ones in
				// SaveDataManager.
				SaveDataManager.ColosseumWinCnt = Convert.ToInt32(objectList[0][FIELD_COLOSSEUM_WIN]);
				SaveDataManager.ColosseumLoseCnt = Convert.ToInt32(objectList[0][FIELD_COLOSSEUM_LOSE]);
				SaveDataManager.ColosseumData = Convert.ToString(objectList[0][FIELD_COLOSSEUM_DATA]);
				// The profile passed to the call replaces the stored one.
				objectList[0][FIELD_USER_NAME] = argData.signUp.userName;
				objectList[0][FIELD_NICKNAME] = argData.signUp.nickname;
				objectList[0][FIELD_LEVEL] = argData.signUp.level;
				objectList[0][FIELD_POWER] = argData.signUp.power;
				objectList[0][FIELD_TEAM] = argData.signUp.team;
				objectList[0][FIELD_WEAPON] = argData.signUp.weapon;
				objectList[0][FIELD_STATUS] = argData.signUp.status;
				objectList[0][FIELD_FRIEND_DATA_NUM] = friendDataNum;
				// Daily counters and received lists are cleared, so the next login reports only
				// new entries.
				objectList[0][FIELD_TOGETHER_NUM] = 0;
				objectList[0][FIELD_COLOSSEUM_CHALLENGE_NUM] = 0;
				// As at sign-up, the fetched clock minus nine hours.
				objectList[0][FIELD_LOGIN_TIME] = clock.clockTime.AddHours(-9);
				objectList[0][FIELD_FRIEND_LIST] = returnData.friendData.friendIdList;
				objectList[0][FIELD_FRIEND_REQUEST_LIST] = friendRequestIdList;
				objectList[0][FIELD_FRIEND_RECEIVE_LIST] = friendReceiveIdList;
				objectList[0][FIELD_TOGETHER_LIST] = new string[0];
				objectList[0][FIELD_CHEER_LIST] = new string[0];
				objectList[0][FIELD_GREET] = 0;
				objectList[0].SaveAsync((NCMBException e2) =>
				{
					if (e2 != null)
					{
						AccessFailed();
					}
					else
					{
						// loginTime comes from the TIME step of this chain.
						loginTime = returnData.time.nowDateTime;
						AccessSuccess();
					}
				});
			}
		});
	}
	private void TakeOverAsync()
	{
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("TakeOverData");
		query.Limit = 1;
		// Looks up the transfer record by the entered code.
		query.WhereEqualTo(FIELD_TAKE_OVER_ID, argData.takeOver.takeOverId);
		query.OrderByAscending("createDate");
		query.FindAsync((List<NCMBObject> objectList, NCMBException e) =>
		{
			if (e != null)
			{
				AccessFailed();
			}
			else
			{
				returnData.takeOver.Init();
				returnData.takeOver.error = false;
				returnData.takeOver.data = string.Empty;
				// 0 when no record matched, and at most 1 because of the limit.
				returnData.takeOver.count = objectList.Count;
				if (objectList.Count != 0)
				{
					returnData.takeOver.userId = Convert.ToString(objectList[0][FIELD_USER_ID]);
					returnData.takeOver.userName = Convert.ToString(objectList[0][FIELD_USER_NAME]);
					returnData.takeOver.takeOverId = Convert.ToString(objectList[0][FIELD_TAKE_OVER_ID]);
					returnData.takeOver.data = Convert.ToString(objectList[0][FIELD_TAKE_OVER_DATA]);
					// Only an enabled record is used. Its account id and name replace the local
					// ones, and the queued SET_TAKE_OVER then issues a new, disabled code for that
					// account.
					if (Convert.ToInt32(objectList[0][FIELD_TAKE_OVER_ENABLE]) == 1)
					{
						returnData.takeOver.enable = true;
						ChangeIdAndName(returnData.takeOver.userId, returnData.takeOver.userName);
					}
					else
					{
						returnData.takeOver.enable = false;
						// A disabled or unknown code empties the queue, so the AccessSuccess below
						// ends the chain with success true and error set.
						AccessSuspend();
						returnData.takeOver.error = true;
					}
				}
				else
				{
					AccessSuspend();
					returnData.takeOver.error = true;
				}
				// Reached on every path without an exception; the error flag, not success, tells
				// the caller whether the code worked.
				AccessSuccess();
			}
		});
	}
	private void GetTakeOverAsync()
	{
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("TakeOverData");
		query.Limit = 1;
		query.WhereEqualTo(FIELD_USER_ID, argData.takeOver.userId);
		// Both the account id and the locally stored code must match; a mismatch or a missing
		// record fails the chain.
		query.WhereEqualTo(FIELD_TAKE_OVER_ID, takeOverId);
		query.OrderByAscending("createDate");
		query.FindAsync((List<NCMBObject> objectList, NCMBException e) =>
		{
			if (e != null)
			{
				AccessFailed();
			}
			else if (objectList.Count == 0)
			{
				AccessFailed();
			}
			else
			{
				returnData.takeOver.Init();
				returnData.takeOver.userId = Convert.ToString(objectList[0][FIELD_USER_ID]);
				returnData.takeOver.userName = Convert.ToString(objectList[0][FIELD_USER_NAME]);
				returnData.takeOver.takeOverId = Convert.ToString(objectList[0][FIELD_TAKE_OVER_ID]);
				returnData.takeOver.data = Convert.ToString(objectList[0][FIELD_TAKE_OVER_DATA]);
				// An enable column of 1 means enabled; any other value counts as disabled.
				if (Convert.ToInt32(objectList[0][FIELD_TAKE_OVER_ENABLE]) == 1)
				{
					returnData.takeOver.enable = true;
				}
				else
				{
					returnData.takeOver.enable = false;
				}
				AccessSuccess();
			}
		});
	}
	private void SetTakeOverAsync()
	{
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("TakeOverData");
		// One transfer record per account: an existing one is reused, otherwise a new one is
		// created.
		query.WhereEqualTo(FIELD_USER_ID, userId);
		query.FindAsync((List<NCMBObject> objectList, NCMBException e) =>
		{
			if (e != null)
			{
				AccessFailed();
			}
			else
			{
				NCMBObject objectData = null;
				if (objectList.Count > 0)
				{
					objectData = objectList[0];
				}
				else
				{
					objectData = new NCMBObject("TakeOverData");
				}
				// A new 12-character code is made on every run, so any earlier code for this
				// account stops matching.
				string workId = GenerateId(12);
				objectData[FIELD_USER_ID] = userId;
				objectData[FIELD_USER_NAME] = userName;
				objectData[FIELD_TAKE_OVER_ID] = workId;
				// Snapshot of the local save data that a transfer restores.
				objectData[FIELD_TAKE_OVER_DATA] = SaveDataManager.instance.GetOutputString();
				// Sign-up and transfer chains store the record disabled, and a login chain leaves
				// enable as it was stored.
				if (argData.takeOver.signup || argData.takeOver.takeOver)
				{
					objectData[FIELD_TAKE_OVER_ENABLE] = 0;
				}
				// Only the plain CallSetTakeOver chain, with all three flags false, sets enable
				// from the caller's choice.
				if (!argData.takeOver.signup && !argData.takeOver.login && !argData.takeOver.takeOver)
				{
					if (argData.takeOver.enable)
					{
						objectData[FIELD_TAKE_OVER_ENABLE] = 1;
					}
					else
					{
						objectData[FIELD_TAKE_OVER_ENABLE] = 0;
					}
				}
				objectData.SaveAsync((NCMBException e2) =>
				{
					if (e2 != null)
					{
						AccessFailed();
					}
					else
					{
						// The local code and flag change only after the record is saved. The local
						// flag follows argData.enable, which is false in sign-up, login and
						// transfer chains.
						takeOverId = workId;
						PlayerPrefs.SetString(DEFINE_TAKE_OVER_ID, takeOverId);
						if (argData.takeOver.enable)
						{
							PlayerPrefs.SetInt(DEFINE_TAKE_OVER_FLG, 1);
						}
						else
						{
							PlayerPrefs.SetInt(DEFINE_TAKE_OVER_FLG, 0);
						}
						PlayerPrefs.Save();
						returnData.takeOver.Init();
						returnData.takeOver.enable = argData.takeOver.enable;
						returnData.takeOver.takeOverId = takeOverId;
						AccessSuccess();
					}
				});
			}
		});
	}



	/// <summary>
	/// ユーザーデータ更新
	/// </summary>
	private void UpdateUserDataAsync()
	{
		// Updates the oldest record for this id.
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("UserData");
		query.Limit = 1;
		query.WhereEqualTo(FIELD_USER_ID, userId);
		query.OrderByAscending("createDate");
		query.FindAsync((List<NCMBObject> objectList, NCMBException e) =>
		{
			//データ検索時にエラーが発生した場合の処理
			if (e != null)
			{
				AccessFailed();
			}
			//データ検索に失敗した場合（ユーザーが登録されていない場合）の処理
			else if (objectList.Count == 0)
			{
				AccessFailed();
			}
			else
			{
				// Each column is written only when its argument holds a real value; -1 and "" mean
				// unchanged.
				if (argData.updateUserData.level >= 0)
				{
					objectList[0][FIELD_LEVEL] = argData.updateUserData.level;
				}
				if (argData.updateUserData.power >= 0)
				{
					objectList[0][FIELD_POWER] = argData.updateUserData.power;
				}
				if (argData.updateUserData.team >= 0)
				{
					objectList[0][FIELD_TEAM] = argData.updateUserData.team;
				}
				if (argData.updateUserData.weapon != string.Empty)
				{
					objectList[0][FIELD_WEAPON] = argData.updateUserData.weapon;
				}
				if (argData.updateUserData.status != string.Empty)
				{
					objectList[0][FIELD_STATUS] = argData.updateUserData.status;
				}
				objectList[0].SaveAsync((NCMBException e2) =>
				{
					if (e2 != null)
					{
						AccessFailed();
					}
					else
					{
						AccessSuccess();
					}
				});
			}
		});
	}
	/// <summary>
	/// フレンド申請送信
	/// </summary>
	private void FriendRequestSendAsync()
	{
		// Clears the error flags but keeps the friend lists, which the success path below edits in
		// place.
		returnData.friendData.InitError();
		// The own limit is checked locally from friendDataNum; reaching 20 ends the chain
		// successfully with errorMyFull.
		if (friendDataNum >= FRIEND_MAX)
		{
			returnData.friendData.errorMyFull = true; //自分のフレンドがMAXでフレンド申請失敗
			AccessSuccess();
			return;
		}
		//検索条件：フレンド申請相手のID一致する人を探し１件取得
		NCMBQuery<NCMBObject> receiveQuery = new NCMBQuery<NCMBObject>("UserData");
		// The target's record comes first: its received list gains the own id.
		receiveQuery.WhereEqualTo(FIELD_USER_ID, argData.friendRequest.userId);
		receiveQuery.Limit = 1;
		receiveQuery.FindAsync((List<NCMBObject> receiveList, NCMBException e) =>
		{
			//データ検索時にエラーが発生した場合の処理
			if (e != null)
			{
				AccessFailed();
			}
			//データ検索に失敗した場合（該当ユーザーがいない場合なので実質ありえないはず）
			else if (receiveList.Count == 0)
			{
				AccessFailed();
			}
			//データ検索に成功した場合の処理
			else
			{
				// A target whose stored count has reached 20 is refused with errorFriendFull
				// before anything is written.
				if (receiveList[0].ContainsKey(FIELD_FRIEND_DATA_NUM) && Convert.ToInt32(receiveList[0][FIELD_FRIEND_DATA_NUM]) >= 20)
				{
					returnData.friendData.errorFriendFull = true; //フレンドがMAXでフレンド申請失敗
					AccessSuccess();
					return;
				}
				//一致した人の受取リストに自分の名前追加
				receiveList[0].AddUniqueToList(FIELD_FRIEND_RECEIVE_LIST, idCheck(userId));
				// Recounts the target's arrays. This leaves friendData holding the target's ids
				// until the own recount below replaces them.
				receiveList[0][FIELD_FRIEND_DATA_NUM] = CheckFriendDataNum(receiveList);
				receiveList[0].SaveAsync((NCMBException e2) =>
				{
					if (e2 != null)
					{
						AccessFailed();
					}
					else
					{
						//検索条件：ユーザー名一致
						NCMBQuery<NCMBObject> userQuery = new NCMBQuery<NCMBObject>("UserData");
						// Then the own record: its sent list gains the target id.
						userQuery.WhereEqualTo(FIELD_USER_ID, userId);
						userQuery.Limit = 1;
						userQuery.FindAsync((List<NCMBObject> requestList, NCMBException e3) =>
						{
							if (e3 != null)
							{
								AccessFailed();
							}
							else if (requestList.Count == 0)
							{
								AccessFailed();
							}
							else
							{
								requestList[0].AddUniqueToList(FIELD_FRIEND_REQUEST_LIST, idCheck(argData.friendRequest.userId));
								// friendData and friendDataNum describe the own record again from
								// here on.
								friendDataNum = CheckFriendDataNum(requestList);
								requestList[0][FIELD_FRIEND_DATA_NUM] = friendDataNum;
								requestList[0].SaveAsync((NCMBException e4) =>
								{
									if (e4 != null)
									{
										AccessFailed();
									}
									else
									{
										// The returned sent-request entry is built from the target
										// record read in the first query.
										ReturnData.UserData userData = new ReturnData.UserData();
										userData.userId = Convert.ToString(receiveList[0][FIELD_USER_ID]);
										userData.userName = Convert.ToString(receiveList[0][FIELD_USER_NAME]);
										userData.nickname = Convert.ToInt32(receiveList[0][FIELD_NICKNAME]);
										userData.level = Convert.ToInt32(receiveList[0][FIELD_LEVEL]);
										userData.power = Convert.ToInt32(receiveList[0][FIELD_POWER]);
										userData.team = Convert.ToInt32(receiveList[0][FIELD_TEAM]);
										userData.weapon = Convert.ToString(receiveList[0][FIELD_WEAPON]);
										userData.status = Convert.ToString(receiveList[0][FIELD_STATUS]);
										returnData.friendData.friendRequest.Add(userData);
										// Removes the target from the candidate list the friend
										// search returned.
										for (int i = 0; i < returnData.friendData.friendCandidate.Count; i++)
										{
											if (returnData.friendData.friendCandidate[i].userId == argData.friendRequest.userId)
											{
												returnData.friendData.friendCandidate.RemoveAt(i);
											}
										}
										AccessSuccess();
									}
								});
							}
						});
					}
				});
			}
		});
	}
	/// <summary>
	/// フレンド申請送信　名前入力から
	/// </summary>
	private void FriendRequestSendInputAsync()
	{
		// Same flow as FriendRequestSendAsync, except that the target is found by user name.
		returnData.friendData.InitError();
		if (friendDataNum >= FRIEND_MAX)
		{
			returnData.friendData.errorMyFull = true; //自分のフレンドがMAXでフレンド申請失敗
			AccessSuccess();
			return;
		}
		NCMBQuery<NCMBObject> receiveQuery = new NCMBQuery<NCMBObject>("UserData");
		// Exact name match; if no record has that name, the chain fails.
		receiveQuery.WhereEqualTo(FIELD_USER_NAME, argData.friendRequest.userName);
		receiveQuery.Limit = 1;
		receiveQuery.FindAsync((List<NCMBObject> receiveList, NCMBException e) =>
		{
			//データ検索時にエラーが発生した場合の処理
			if (e != null)
			{
				AccessFailed();
			}
			//データ検索に失敗した場合
			else if (receiveList.Count == 0)
			{
				AccessFailed();
			}
			//データ検索に成功した場合の処理
			else
			{
				if (receiveList[0].ContainsKey(FIELD_FRIEND_DATA_NUM) && Convert.ToInt32(receiveList[0][FIELD_FRIEND_DATA_NUM]) >= 20)
				{
					returnData.friendData.errorFriendFull = true; //フレンドがMAXでフレンド申請失敗
					AccessSuccess();
					return;
				}
				receiveList[0].AddUniqueToList(FIELD_FRIEND_RECEIVE_LIST, idCheck(userId));
				// Recounts the target's arrays, leaving friendData on the target's ids until the
				// own recount below.
				receiveList[0][FIELD_FRIEND_DATA_NUM] = CheckFriendDataNum(receiveList);
				receiveList[0].SaveAsync((NCMBException e2) =>
				{
					if (e2 != null)
					{
						AccessFailed();
					}
					else
					{
						NCMBQuery<NCMBObject> userQuery = new NCMBQuery<NCMBObject>("UserData");
						userQuery.WhereEqualTo(FIELD_USER_ID, userId);
						userQuery.Limit = 1;
						userQuery.FindAsync((List<NCMBObject> requestList, NCMBException e3) =>
						{
							if (e3 != null)
							{
								AccessFailed();
							}
							else if (requestList.Count == 0)
							{
								AccessFailed();
							}
							else
							{
								// The own sent list stores the target's id read from its record,
								// not the typed name.
								requestList[0].AddUniqueToList(FIELD_FRIEND_REQUEST_LIST, idCheck(Convert.ToString(receiveList[0][FIELD_USER_ID])));
								friendDataNum = CheckFriendDataNum(requestList);
								requestList[0][FIELD_FRIEND_DATA_NUM] = friendDataNum;
								requestList[0].SaveAsync((NCMBException e4) =>
								{
									if (e4 != null)
									{
										AccessFailed();
									}
									else
									{
										ReturnData.UserData userData = new ReturnData.UserData();
										userData.userId = Convert.ToString(receiveList[0][FIELD_USER_ID]);
										userData.userName = Convert.ToString(receiveList[0][FIELD_USER_NAME]);
										userData.nickname = Convert.ToInt32(receiveList[0][FIELD_NICKNAME]);
										userData.level = Convert.ToInt32(receiveList[0][FIELD_LEVEL]);
										userData.power = Convert.ToInt32(receiveList[0][FIELD_POWER]);
										userData.team = Convert.ToInt32(receiveList[0][FIELD_TEAM]);
										userData.weapon = Convert.ToString(receiveList[0][FIELD_WEAPON]);
										userData.status = Convert.ToString(receiveList[0][FIELD_STATUS]);
										returnData.friendData.friendRequest.Add(userData);
										for (int i = 0; i < returnData.friendData.friendCandidate.Count; i++)
										{
											if (returnData.friendData.friendCandidate[i].userId == argData.friendRequest.userId)
											{
												returnData.friendData.friendCandidate.RemoveAt(i);
											}
										}
										AccessSuccess();
									}
								});
							}
						});
					}
				});
			}
		});
	}
	/// <summary>
	/// フレンド申請承認
	/// </summary>
	private void FriendRequestAcceptAsync()
	{
		// Clears the flags; the lists are edited in place below.
		returnData.friendData.InitError();
		// Refuses with errorMyFull when the own count is above 20; a count of exactly 20 still
		// passes here.
		if (friendDataNum > 20)
		{
			returnData.friendData.errorMyFull = true; //自分のフレンドがMAXでフレンド申請失敗
			AccessSuccess();
			return;
		}
		//検索条件：データベース上の申請者全検索
		NCMBQuery<NCMBObject> requestQuery = new NCMBQuery<NCMBObject>("UserData");
		// The requester's record comes first.
		requestQuery.WhereEqualTo(FIELD_USER_ID, argData.friendRequest.userId);
		requestQuery.Limit = 1;
		requestQuery.FindAsync((List<NCMBObject> requestList, NCMBException e) =>
		{
			//データ検索時にエラーが発生した場合の処理
			if (e != null)
			{
				AccessFailed();
			}
			//データ検索に失敗した場合
			else if (requestList.Count == 0)
			{
				AccessFailed();
			}
			//データ検索に成功した場合の処理
			else
			{
				// A requester whose stored count is above 20 is refused with errorFriendFull.
				if (requestList[0].ContainsKey(FIELD_FRIEND_DATA_NUM) && Convert.ToInt32(requestList[0][FIELD_FRIEND_DATA_NUM]) > 20)
				{
					returnData.friendData.errorFriendFull = true; //フレンドがMAXでフレンド申請失敗
					AccessSuccess();
					return;
				}

				//データ検索に成功した場合の処理
				//申請リストから自分を削除
				requestList[0].RemoveRangeFromList(FIELD_FRIEND_REQUEST_LIST, new string[] { userId });
				//フレンドリストに自分を追加
				requestList[0].AddUniqueToList(FIELD_FRIEND_LIST, idCheck(userId));
				// The requester's record loses the own id from its sent list and gains it in its
				// friend list. Its stored count is not recomputed, since one entry moves between
				// arrays.
				requestList[0].SaveAsync((NCMBException e4) =>
				{

					if (e4 != null)
					{
						AccessFailed();
					}
					else
					{
						//申請反映用データを返却データに
						ReturnData.UserData userData = new ReturnData.UserData();
						userData.userId = Convert.ToString(requestList[0][FIELD_USER_ID]);
						userData.userName = Convert.ToString(requestList[0][FIELD_USER_NAME]);
						userData.nickname = Convert.ToInt32(requestList[0][FIELD_NICKNAME]);
						userData.level = Convert.ToInt32(requestList[0][FIELD_LEVEL]);
						userData.power = Convert.ToInt32(requestList[0][FIELD_POWER]);
						userData.team = Convert.ToInt32(requestList[0][FIELD_TEAM]);
						userData.weapon = Convert.ToString(requestList[0][FIELD_WEAPON]);
						userData.status = Convert.ToString(requestList[0][FIELD_STATUS]);
						// The requester moves from the received list to the friend list in
						// returnData.
						returnData.friendData.friend.Add(userData);
						// Removing inside the loop shifts later entries down one index.
						for (int i = 0; i < returnData.friendData.friendReceive.Count; i++)
						{
							ReturnData.UserData receive = returnData.friendData.friendReceive[i];
							if (receive.userId == argData.friendRequest.userId)
							{
								returnData.friendData.friendReceive.RemoveAt(i);
							}
						}
						//フレンドリストを作り直し
						returnData.friendData.friendIdList = new string[returnData.friendData.friend.Count];
						for (int i = 0; i < returnData.friendData.friend.Count; i++)
						{
							returnData.friendData.friendIdList[i] = returnData.friendData.friend[i].userId;
						}
						//自分の受取リストのユーザー名を削除
						NCMBQuery<NCMBObject> receiveQuery = new NCMBQuery<NCMBObject>("UserData");
						// Then the own record: the requester leaves the received list, joins the
						// friend list, and the count is recomputed.
						receiveQuery.WhereEqualTo(FIELD_USER_ID, userId);
						receiveQuery.Limit = 1;
						receiveQuery.FindAsync((List<NCMBObject> receiveList, NCMBException e3) =>
						{
							if (e3 != null)
							{
								AccessFailed();
							}
							else
							{
								receiveList[0].RemoveRangeFromList(FIELD_FRIEND_RECEIVE_LIST, new string[] { argData.friendRequest.userId });
								receiveList[0].AddUniqueToList(FIELD_FRIEND_LIST, idCheck(argData.friendRequest.userId));
								friendDataNum = CheckFriendDataNum(receiveList);
								receiveList[0][FIELD_FRIEND_DATA_NUM] = friendDataNum;
								receiveList[0].SaveAsync((NCMBException e2) =>
								{
									if (e2 != null)
									{
										AccessFailed();
									}
									else
									{
										// The received count is read back from the own record
										// after the removal.
										friendReceiveNum = ((string[])((System.Collections.ArrayList)receiveList[0][FIELD_FRIEND_RECEIVE_LIST]).ToArray(typeof(string))).Length;
										// Reports the new friend count to AchievementManager.
										AchievementManager.AddAchievementData(AchievementManager.Type.FriendNum, returnData.friendData.friendIdList.Length);
										AccessSuccess();
									}
								});
							}
						});
					}
				});
			}
		});

	}
	/// <summary>
	/// フレンド拒否
	/// </summary>
	private void FriendRequestRefuseAsync()
	{
		//検索条件：データベース上の名前で申請者全検索
		NCMBQuery<NCMBObject> receiveQuery = new NCMBQuery<NCMBObject>("UserData");
		// The own record comes first: the requester leaves its received list.
		receiveQuery.WhereEqualTo(FIELD_USER_ID, userId);
		receiveQuery.Limit = 1;
		receiveQuery.FindAsync((List<NCMBObject> receiveList, NCMBException e) =>
		{
			//データ検索時にエラーが発生した場合の処理
			if (e != null)
			{
				AccessFailed();
			}
			//データ検索に失敗した場合
			else if (receiveList.Count == 0)
			{
				AccessFailed();
			}
			//データ検索に成功した場合の処理
			else
			{
				returnData.friendData.InitError();
				//拒否したユーザーをRequest先のリストから除去
				receiveList[0].RemoveRangeFromList(FIELD_FRIEND_RECEIVE_LIST, new string[] { argData.friendRequest.userId });
				// Recounting the own record keeps friendData and friendDataNum current.
				friendDataNum = CheckFriendDataNum(receiveList);
				receiveList[0][FIELD_FRIEND_DATA_NUM] = friendDataNum;
				receiveList[0].SaveAsync((NCMBException e2) =>
				{
					if (e2 != null)
					{
						AccessFailed();
					}
					else
					{
						NCMBQuery<NCMBObject> userQuery = new NCMBQuery<NCMBObject>("UserData");
						userQuery.WhereEqualTo(FIELD_USER_ID, argData.friendRequest.userId);
						userQuery.Limit = 1;
						userQuery.FindAsync((List<NCMBObject> requestList, NCMBException e3) =>
						{
							if (e3 != null)
							{
								AccessFailed();
							}
							else if (requestList.Count == 0)
							{
								AccessFailed();
							}
							else
							{
								// Then the requester's record loses the own id from its sent list.
								requestList[0].RemoveRangeFromList(FIELD_FRIEND_REQUEST_LIST, new string[] { userId });
								// Counting the requester's record would replace friendData with
								// the requester's ids, so the own array is saved here and restored
								// right after the count.
								string[] myFriendData = friendData;
								requestList[0][FIELD_FRIEND_DATA_NUM] = CheckFriendDataNum(requestList);
								friendData = myFriendData;
								requestList[0].SaveAsync((NCMBException e4) =>
								{
									if (e4 != null)
									{
										AccessFailed();
									}
									else
									{

										// The refused requester is removed from the returned
										// received list as well.
										for (int i = 0; i < returnData.friendData.friendReceive.Count; i++)
										{
											if (returnData.friendData.friendReceive[i].userId == argData.friendRequest.userId)
											{
												returnData.friendData.friendReceive.RemoveAt(i);
											}
										}
										// friendReceiveNum follows the own record's received list.
										friendReceiveNum = ((string[])((System.Collections.ArrayList)receiveList[0][FIELD_FRIEND_RECEIVE_LIST]).ToArray(typeof(string))).Length;
										AccessSuccess();
									}
								});
							}
						});
					}
				});
			}
		});
	}
	/// <summary>
	/// フレンド申請キャンセル
	/// </summary>
	private void FriendRequestCancelAsync()
	{
		// The own record comes first: the target leaves the sent list; then the target's received
		// list loses the own id.
		NCMBQuery<NCMBObject> receiveQuery = new NCMBQuery<NCMBObject>("UserData");
		receiveQuery.WhereEqualTo(FIELD_USER_ID, userId);
		receiveQuery.Limit = 1;
		receiveQuery.FindAsync((List<NCMBObject> requestList, NCMBException e) =>
		{
			//データ検索時にエラーが発生した場合の処理
			if (e != null)
			{
				AccessFailed();
			}
			//データ検索に失敗した場合
			else if (requestList.Count == 0)
			{
				AccessFailed();
			}
			//データ検索に成功した場合の処理
			else
			{
				returnData.friendData.InitError();
				//取り消したユーザーをRequest先のリストから除去
				requestList[0].RemoveRangeFromList(FIELD_FRIEND_REQUEST_LIST, new string[] { argData.friendRequest.userId });
				// Recounting the own record keeps friendData and friendDataNum current.
				friendDataNum = CheckFriendDataNum(requestList);
				requestList[0][FIELD_FRIEND_DATA_NUM] = friendDataNum;
				requestList[0].SaveAsync((NCMBException e2) =>
				{
					if (e2 != null)
					{
						AccessFailed();
					}
					else
					{
						NCMBQuery<NCMBObject> userQuery = new NCMBQuery<NCMBObject>("UserData");
						userQuery.WhereEqualTo(FIELD_USER_ID, argData.friendRequest.userId);
						userQuery.Limit = 1;
						userQuery.FindAsync((List<NCMBObject> receiveList, NCMBException e3) =>
						{
							if (e3 != null)
							{
								AccessFailed();
							}
							else if (receiveList.Count == 0)
							{
								AccessFailed();
							}
							else
							{
								receiveList[0].RemoveRangeFromList(FIELD_FRIEND_RECEIVE_LIST, new string[] { userId });
								// Same save and restore of friendData as in
								// FriendRequestRefuseAsync.
								string[] myFriendData = friendData;
								receiveList[0][FIELD_FRIEND_DATA_NUM] = CheckFriendDataNum(receiveList);
								friendData = myFriendData;
								receiveList[0].SaveAsync((NCMBException e4) =>
								{
									if (e4 != null)
									{
										AccessFailed();
									}
									else
									{
										// The withdrawn request leaves the returned sent list.
										for (int i = 0; i < returnData.friendData.friendRequest.Count; i++)
										{
											if (returnData.friendData.friendRequest[i].userId == argData.friendRequest.userId)
											{
												returnData.friendData.friendRequest.RemoveAt(i);
											}
										}
										AccessSuccess();
									}
								});
							}
						});
					}
				});
			}
		});
	}
	/// <summary>
	/// フレンド解除
	/// </summary>
	private void FriendCancelAsync()
	{
		// Unfriending edits both records: the target leaves the own friend list, then the own id
		// leaves the target's friend list.
		NCMBQuery<NCMBObject> friendQuery = new NCMBQuery<NCMBObject>("UserData");
		friendQuery.WhereEqualTo(FIELD_USER_ID, userId);
		friendQuery.Limit = 1;
		friendQuery.FindAsync((List<NCMBObject> friendList, NCMBException e) =>
		{
			//データ検索時にエラーが発生した場合の処理
			if (e != null)
			{
				AccessFailed();
			}
			//データ検索に失敗した場合
			else if (friendList.Count == 0)
			{
				AccessFailed();
			}
			//データ検索に成功した場合の処理
			else
			{
				returnData.friendData.InitError();
				//解除したユーザーをリストから除去
				friendList[0].RemoveRangeFromList(FIELD_FRIEND_LIST, new string[] { argData.friendRequest.userId });
				// The own count is recomputed and stored.
				friendDataNum = CheckFriendDataNum(friendList);
				friendList[0][FIELD_FRIEND_DATA_NUM] = friendDataNum;
				friendList[0].SaveAsync((NCMBException e2) =>
				{
					if (e2 != null)
					{
						AccessFailed();
					}
					else
					{
						NCMBQuery<NCMBObject> userQuery = new NCMBQuery<NCMBObject>("UserData");
						userQuery.WhereEqualTo(FIELD_USER_ID, argData.friendRequest.userId);
						userQuery.Limit = 1;
						userQuery.FindAsync((List<NCMBObject> friendList2, NCMBException e3) =>
						{
							if (e3 != null)
							{
								AccessFailed();
							}
							else if (friendList2.Count == 0)
							{
								AccessFailed();
							}
							else
							{
								friendList2[0].RemoveRangeFromList(FIELD_FRIEND_LIST, new string[] { userId });
								// Keeps friendData on the own array while the target's count is
								// computed.
								string[] myFriendData = friendData;
								friendList2[0][FIELD_FRIEND_DATA_NUM] = CheckFriendDataNum(friendList2);
								friendData = myFriendData;
								friendList2[0].SaveAsync((NCMBException e4) =>
								{
									if (e4 != null)
									{
										AccessFailed();
									}
									else
									{
										// Removes the former friend from returnData; friendIdList
										// is then rebuilt from the friends that remain.
										for (int i = 0; i < returnData.friendData.friend.Count; i++)
										{
											ReturnData.UserData friend = returnData.friendData.friend[i];
											if (friend.userId == argData.friendRequest.userId)
											{
												returnData.friendData.friend.RemoveAt(i);
											}
										}
										//フレンドリストを作り直し
										returnData.friendData.friendIdList = new string[returnData.friendData.friend.Count];
										for (int i = 0; i < returnData.friendData.friend.Count; i++)
										{
											returnData.friendData.friendIdList[i] = returnData.friendData.friend[i].userId;
										}
										AccessSuccess();
									}
								});
							}
						});
					}
				});
			}
		});
	}
	/// <summary>
	/// フレンドリスト取得
	/// </summary>
	private void FriendGetListAsync()
	{
		// The candidate list is cut to PARTY_MAX (10) at the end.
		int limit = PARTY_MAX;
		NCMBQuery<NCMBObject> getQuery = new NCMBQuery<NCMBObject>("UserData");
		getQuery.WhereEqualTo(FIELD_USER_ID, userId);
		getQuery.Limit = 1;
		getQuery.FindAsync((List<NCMBObject> myData, NCMBException e) =>
		{
			//データ検索時にエラーが発生した場合の処理
			if (e != null)
			{
				AccessFailed();
			}
			//データ検索に成功した場合の処理
			else
			{
				if (myData.Count == 0)
				{
					AccessFailed();
				}
				else
				{
					// The own record is read as having all three friend arrays.
					string[] friend = (string[])((System.Collections.ArrayList)myData[0][FIELD_FRIEND_LIST]).ToArray(typeof(string));
					string[] friendRequest = (string[])((System.Collections.ArrayList)myData[0][FIELD_FRIEND_REQUEST_LIST]).ToArray(typeof(string));
					string[] friendReceive = (string[])((System.Collections.ArrayList)myData[0][FIELD_FRIEND_RECEIVE_LIST]).ToArray(typeof(string));
					// All related ids go into one list so a single query fetches every profile.
					List<string> allList = new List<string>(friend.Length + friendRequest.Length + friendReceive.Length);
					allList.AddRange(friend);
					allList.AddRange(friendRequest);
					allList.AddRange(friendReceive);
					string[] friendAllList = allList.ToArray();
					// Drops duplicates and empty ids; the distinct total becomes friendDataNum.
					friendAllList = OverlapStringCheck(friendAllList);
					friendDataNum = friendAllList.Length;
					NCMBQuery<NCMBObject> friendQuery = new NCMBQuery<NCMBObject>("UserData");
					// Fetches every related profile in one query; below, each profile goes into a
					// list according to which array holds its id.
					friendQuery.WhereContainedIn(FIELD_USER_ID, friendAllList);
					friendQuery.FindAsync((List<NCMBObject> friendDataList, NCMBException e2) =>
					{
						//データ検索時にエラーが発生した場合の処理
						if (e2 != null)
						{
							AccessFailed();
						}
						//データ検索に成功した場合の処理
						else
						{
							// The three lists are recreated here, so this step's result replaces
							// earlier friend data in returnData.
							returnData.friendData.Init();
							// friendIdList holds confirmed friends only.
							returnData.friendData.friendIdList = friend;
							AchievementManager.AddAchievementData(AchievementManager.Type.FriendNum, returnData.friendData.friendIdList.Length);
							if (friendDataList.Count > 0)
							{
								for (int i = 0; i < friendDataList.Count; i++)
								{
									ReturnData.UserData userData = new ReturnData.UserData();
									userData.userId = Convert.ToString(friendDataList[i][FIELD_USER_ID]);
									userData.userName = Convert.ToString(friendDataList[i][FIELD_USER_NAME]);
									userData.nickname = Convert.ToInt32(friendDataList[i][FIELD_NICKNAME]);
									userData.level = Convert.ToInt32(friendDataList[i][FIELD_LEVEL]);
									userData.power = Convert.ToInt32(friendDataList[i][FIELD_POWER]);
									userData.team = Convert.ToInt32(friendDataList[i][FIELD_TEAM]);
									userData.weapon = Convert.ToString(friendDataList[i][FIELD_WEAPON]);
									userData.status = Convert.ToString(friendDataList[i][FIELD_STATUS]);
									userData.loginTime = Convert.ToDateTime(friendDataList[i][FIELD_LOGIN_TIME]);
									// isGreeted is recomputed from the local greet list, which
									// TimeAsync limits to today.
									userData.isGreeted = false;
									//挨拶済みか
									for (int o = 0; o < greetIdList.Count; o++)
									{
										if (userData.userId == greetIdList[o])
										{
											userData.isGreeted = true;
											break;
										}
									}
									//フレンド一覧に仕分け
									if (Array.IndexOf(friend, userData.userId) >= 0)
									{
										// An id found in several arrays lands in the first that
										// holds it: friends, then sent, then received.
										returnData.friendData.friend.Add(userData);
									}
									else if (Array.IndexOf(friendRequest, userData.userId) >= 0)
									{
										returnData.friendData.friendRequest.Add(userData);
									}
									else if (Array.IndexOf(friendReceive, userData.userId) >= 0)
									{
										returnData.friendData.friendReceive.Add(userData);
									}
								}
							}
							//フレンド候補検索
							List<ReturnData.UserData> candidateList = new List<ReturnData.UserData>();
							// Candidates exclude self and everyone already related.
							List<string> excludeList = new List<string>();
							excludeList.Add(userId);
							if (friendAllList != null && friendAllList.Length != 0)
							{
								excludeList.AddRange(friendAllList);
							}
							NCMBQuery<NCMBObject> candidateUp = new NCMBQuery<NCMBObject>("UserData");
							candidateUp.WhereNotContainedIn(FIELD_USER_ID, excludeList.ToArray());
							// Two searches split around the own level from PlayerManager: first
							// higher levels, then equal or lower. Each returns at most 20 users
							// with fewer than 20 friend entries.
							candidateUp.WhereGreaterThan(FIELD_LEVEL, PlayerManager.BaseStatus.level);
							candidateUp.WhereLessThan(FIELD_FRIEND_DATA_NUM, 20);
							// Highest level first, then most recent login.
							candidateUp.OrderByDescending(FIELD_LEVEL);
							candidateUp.AddDescendingOrder(FIELD_LOGIN_TIME);
							candidateUp.Limit = 20;
							candidateUp.FindAsync((List<NCMBObject> moreList, NCMBException e3) =>
							{
								if (e3 != null)
								{
									AccessFailed();
								}
								else
								{
									for (int j = 0; j < moreList.Count; j++)
									{
										ReturnData.UserData userData = new ReturnData.UserData();
										userData.userId = Convert.ToString(moreList[j][FIELD_USER_ID]);
										userData.userName = Convert.ToString(moreList[j][FIELD_USER_NAME]);
										userData.nickname = Convert.ToInt32(moreList[j][FIELD_NICKNAME]);
										userData.level = Convert.ToInt32(moreList[j][FIELD_LEVEL]);
										userData.power = Convert.ToInt32(moreList[j][FIELD_POWER]);
										userData.team = Convert.ToInt32(moreList[j][FIELD_TEAM]);
										userData.weapon = Convert.ToString(moreList[j][FIELD_WEAPON]);
										userData.status = Convert.ToString(moreList[j][FIELD_STATUS]);
										userData.loginTime = Convert.ToDateTime(moreList[j][FIELD_LOGIN_TIME]);
										// Distance from argData.findParty.level, the level passed
										// to the most recent CallFindParty (0 if there was none).
										userData.sortData = (Math.Abs(userData.level - argData.findParty.level));
										candidateList.Add(userData);
									}
									NCMBQuery<NCMBObject> candidateDown = new NCMBQuery<NCMBObject>("UserData");
									candidateDown.WhereNotContainedIn(FIELD_USER_ID, excludeList.ToArray());
									candidateDown.WhereLessThanOrEqualTo(FIELD_LEVEL, PlayerManager.BaseStatus.level);
									candidateDown.WhereLessThan(FIELD_FRIEND_DATA_NUM, 20);
									candidateDown.OrderByDescending(FIELD_LEVEL);
									candidateDown.AddDescendingOrder(FIELD_LOGIN_TIME);
									candidateDown.Limit = 20;
									candidateDown.FindAsync((List<NCMBObject> lessList, NCMBException e4) =>
									{
										if (e4 != null)
										{
											AccessFailed();
										}
										else
										{
											for (int k = 0; k < lessList.Count; k++)
											{
												ReturnData.UserData userData = new ReturnData.UserData();
												userData.userId = Convert.ToString(lessList[k][FIELD_USER_ID]);
												userData.userName = Convert.ToString(lessList[k][FIELD_USER_NAME]);
												userData.nickname = Convert.ToInt32(lessList[k][FIELD_NICKNAME]);
												userData.level = Convert.ToInt32(lessList[k][FIELD_LEVEL]);
												userData.power = Convert.ToInt32(lessList[k][FIELD_POWER]);
												userData.team = Convert.ToInt32(lessList[k][FIELD_TEAM]);
												userData.weapon = Convert.ToString(lessList[k][FIELD_WEAPON]);
												userData.status = Convert.ToString(lessList[k][FIELD_STATUS]);
												userData.colosseumWin = Convert.ToInt32(lessList[k][FIELD_COLOSSEUM_WIN]);
												userData.colosseumLose = Convert.ToInt32(lessList[k][FIELD_COLOSSEUM_LOSE]);
												userData.colosseumData = Convert.ToString(lessList[k][FIELD_COLOSSEUM_DATA]);
												userData.loginTime = Convert.ToDateTime(lessList[k][FIELD_LOGIN_TIME]);
												userData.sortData = (Math.Abs(userData.level - argData.findParty.level));
												candidateList.Add(userData);
											}
										}
										//ソート
										for (int j = 0; j < candidateList.Count - 1; j++)
										{
											// Stable ascending bubble sort by sortData: distances
											// 3, 1, 2 end as 1, 2, 3, so the closest levels come
											// first.
											for (int k = candidateList.Count - 1; k > j; k--)
											{
												ReturnData.UserData v = candidateList[k];
												if (v.sortData < candidateList[k - 1].sortData)
												{
													ReturnData.UserData tmp = candidateList[k];
													candidateList[k] = candidateList[k - 1];
													candidateList[k - 1] = tmp;
												}
											}
										}
										// Keeps the 20 closest before shuffling.
										if (candidateList.Count > 20)
										{
											candidateList.RemoveRange(20, candidateList.Count - 20);
										}
										//シャッフル
										System.Random random = new System.Random();
										// Fisher-Yates shuffle: each position from the end swaps
										// with a random index at or before it, so every order of
										// the kept users is equally likely.
										int n = candidateList.Count;
										while (n > 1)
										{
											n--;
											int k = random.Next(n + 1);
											ReturnData.UserData tmp = candidateList[k];
											candidateList[k] = candidateList[n];
											candidateList[n] = tmp;
										}
										// The first limit entries of the shuffled list are
										// returned, a random pick among the closest.
										if (candidateList.Count > limit)
										{
											candidateList.RemoveRange(limit, candidateList.Count - limit);
										}
										// The picked list replaces the candidates in returnData.
										returnData.friendData.friendCandidate = candidateList;
										AccessSuccess();
									});
								}
							});
						}
					});
				}
			}
		});
	}
	/// <summary>
	/// 一緒に戦うパーティ検索
	/// </summary>
	private void FindPartyFriendAsync()
	{
		//フレンド一緒に眠る相手検索
		returnData.party.party = new List<ReturnData.UserData>();
		friendIdList = null;
		// With no known friends, the step succeeds with an empty friend part and leaves every
		// place to FindPartyOtherAsync.
		if (returnData.friendData.friendIdList == null || returnData.friendData.friendIdList.Length == 0)
		{
			AccessSuccess();
			return;
		}
		friendIdList = new string[returnData.friendData.friendIdList.Length];
		for (int i = 0; i < friendIdList.Length; i++)
		{
			friendIdList[i] = returnData.friendData.friendIdList[i];
		}
		// Excludes self and users joined within the last two hours.
		List<string> excludeList = new List<string>();
		excludeList.Add(userId);
		if (partyIdList != null && partyIdList.Count != 0)
		{
			excludeList.AddRange(partyIdList);
		}
		NCMBQuery<NCMBObject> queryFriend = new NCMBQuery<NCMBObject>("UserData");
		queryFriend.WhereNotContainedIn(FIELD_USER_ID, excludeList.ToArray());
		// Only friends in friendIdList whose together count is below 20.
		queryFriend.WhereLessThan(FIELD_TOGETHER_NUM, 20);
		queryFriend.WhereContainedIn(FIELD_USER_ID, returnData.friendData.friendIdList);
		// Most recent login first, so the cut below keeps the most recently active friends.
		queryFriend.OrderByDescending(FIELD_LOGIN_TIME);
		queryFriend.FindAsync((List<NCMBObject> partyList, NCMBException e) =>
		{
			//データ検索時にエラーが発生した場合の処理
			if (e != null)
			{
				AccessFailed();
			}
			//データ検索に成功した場合の処理
			else
			{
				// The party list is recreated before the friends are added.
				returnData.party.Init();
				for (int i = 0; i < partyList.Count; i++)
				{
					ReturnData.UserData userData = new ReturnData.UserData();
					userData.userId = Convert.ToString(partyList[i][FIELD_USER_ID]);
					userData.userName = Convert.ToString(partyList[i][FIELD_USER_NAME]);
					userData.nickname = Convert.ToInt32(partyList[i][FIELD_NICKNAME]);
					userData.level = Convert.ToInt32(partyList[i][FIELD_LEVEL]);
					userData.power = Convert.ToInt32(partyList[i][FIELD_POWER]);
					userData.team = Convert.ToInt32(partyList[i][FIELD_TEAM]);
					userData.weapon = Convert.ToString(partyList[i][FIELD_WEAPON]);
					userData.status = Convert.ToString(partyList[i][FIELD_STATUS]);
					userData.loginTime = Convert.ToDateTime(partyList[i][FIELD_LOGIN_TIME]);
					// isFriend marks friend entries for the caller.
					userData.isFriend = true;
					returnData.party.party.Add(userData);
				}
				// Keeps at most PARTY_FRIEND_MAX (7) friends.
				if (returnData.party.party.Count > PARTY_FRIEND_MAX)
				{
					returnData.party.party.RemoveRange(PARTY_FRIEND_MAX, returnData.party.party.Count - PARTY_FRIEND_MAX);
				}
				AccessSuccess();
			}
		});
	}
	private void FindPartyOtherAsync()
	{
		// Places left after the friend step: 3 friends leave 10 - 3 = 7.
		int limit = PARTY_MAX - returnData.party.party.Count;
		List<ReturnData.UserData> friendList = new List<ReturnData.UserData>();
		//サーバーのデータ数を抑える為にクエリを2段階に
		//パーティメンバーとフレンドは除外
		List<string> excludeList = new List<string>();
		// Excludes self, recent party members and friends, since friends came from the friend
		// step.
		excludeList.Add(userId);
		if (partyIdList != null && partyIdList.Count != 0)
		{
			excludeList.AddRange(partyIdList);
		}
		if (returnData.friendData.friendIdList != null && returnData.friendData.friendIdList.Length != 0)
		{
			excludeList.AddRange(returnData.friendData.friendIdList);
		}
		//まずは自分より高いレベルの送信を先に行い
		NCMBQuery<NCMBObject> queryUpLevel = new NCMBQuery<NCMBObject>("UserData");
		queryUpLevel.WhereNotContainedIn(FIELD_USER_ID, excludeList.ToArray());
		queryUpLevel.WhereLessThan(FIELD_TOGETHER_NUM, 20);
		// Higher-level users first, up to 30, then equal or lower levels, up to 30.
		queryUpLevel.WhereGreaterThan(FIELD_LEVEL, argData.findParty.level);
		queryUpLevel.OrderByDescending(FIELD_LEVEL);
		queryUpLevel.AddDescendingOrder(FIELD_LOGIN_TIME);
		queryUpLevel.Limit = PARTY_MAX * 3;
		queryUpLevel.FindAsync((List<NCMBObject> moreList, NCMBException e) =>
		{
			if (e != null)
			{
				AccessFailed();
			}
			else
			{
				for (int i = 0; i < moreList.Count; i++)
				{
					ReturnData.UserData userData = new ReturnData.UserData();
					userData.userId = Convert.ToString(moreList[i][FIELD_USER_ID]);
					userData.userName = Convert.ToString(moreList[i][FIELD_USER_NAME]);
					userData.nickname = Convert.ToInt32(moreList[i][FIELD_NICKNAME]);
					userData.level = Convert.ToInt32(moreList[i][FIELD_LEVEL]);
					userData.power = Convert.ToInt32(moreList[i][FIELD_POWER]);
					userData.team = Convert.ToInt32(moreList[i][FIELD_TEAM]);
					userData.weapon = Convert.ToString(moreList[i][FIELD_WEAPON]);
					userData.status = Convert.ToString(moreList[i][FIELD_STATUS]);
					userData.loginTime = Convert.ToDateTime(moreList[i][FIELD_LOGIN_TIME]);
					// sortData is the level distance: level 25 against an own level of 20 gives 5.
					userData.sortData = (Math.Abs(userData.level - argData.findParty.level));
					userData.isFriend = false;
					friendList.Add(userData);
				}
				//最後に自分のレベルと同じのもしくは低いレベルの送信を行い、リストを送信
				NCMBQuery<NCMBObject> queryLessLevel = new NCMBQuery<NCMBObject>("UserData");
				queryLessLevel.WhereNotContainedIn(FIELD_USER_ID, excludeList.ToArray());
				queryLessLevel.WhereLessThan(FIELD_TOGETHER_NUM, 20);
				queryLessLevel.WhereLessThanOrEqualTo(FIELD_LEVEL, argData.findParty.level);
				queryLessLevel.OrderByDescending(FIELD_LEVEL);
				queryLessLevel.AddDescendingOrder(FIELD_LOGIN_TIME);
				queryLessLevel.Limit = PARTY_MAX * 3;
				queryLessLevel.FindAsync((List<NCMBObject> lessList, NCMBException e2) =>
				{
					if (e2 != null)
					{
						AccessFailed();
					}
					else
					{
						for (int i = 0; i < lessList.Count; i++)
						{
							ReturnData.UserData userData = new ReturnData.UserData();
							userData.userId = Convert.ToString(lessList[i][FIELD_USER_ID]);
							userData.userName = Convert.ToString(lessList[i][FIELD_USER_NAME]);
							userData.nickname = Convert.ToInt32(lessList[i][FIELD_NICKNAME]);
							userData.level = Convert.ToInt32(lessList[i][FIELD_LEVEL]);
							userData.power = Convert.ToInt32(lessList[i][FIELD_POWER]);
							userData.team = Convert.ToInt32(lessList[i][FIELD_TEAM]);
							userData.weapon = Convert.ToString(lessList[i][FIELD_WEAPON]);
							userData.status = Convert.ToString(lessList[i][FIELD_STATUS]);
							userData.colosseumWin = Convert.ToInt32(lessList[i][FIELD_COLOSSEUM_WIN]);
							userData.colosseumLose = Convert.ToInt32(lessList[i][FIELD_COLOSSEUM_LOSE]);
							userData.colosseumData = Convert.ToString(lessList[i][FIELD_COLOSSEUM_DATA]);
							userData.loginTime = Convert.ToDateTime(lessList[i][FIELD_LOGIN_TIME]);
							userData.sortData = (Math.Abs(userData.level - argData.findParty.level));
							friendList.Add(userData);
						}
					}
					//ソート
					for (int i = 0; i < friendList.Count - 1; i++)
					{
						// The same stable ascending bubble sort as in the candidate search.
						for (int j = friendList.Count - 1; j > i; j--)
						{
							ReturnData.UserData v = friendList[j];
							if (v.sortData < friendList[j - 1].sortData)
							{
								ReturnData.UserData tmp = friendList[j];
								friendList[j] = friendList[j - 1];
								friendList[j - 1] = tmp;
							}
						}
					}
					// Keeps the 30 closest before shuffling.
					if (friendList.Count > PARTY_MAX * 3)
					{
						friendList.RemoveRange(PARTY_MAX * 3, friendList.Count - PARTY_MAX * 3);
					}

					//シャッフル
					System.Random random = new System.Random();
					int n = friendList.Count;
					while (n > 1)
					{
						n--;
						int k = random.Next(n + 1);
						ReturnData.UserData tmp = friendList[k];
						friendList[k] = friendList[n];
						friendList[n] = tmp;
					}
					// After the shuffle, cuts to the places that remain.
					if (friendList.Count > limit)
					{
						friendList.RemoveRange(limit, friendList.Count - limit);
					}
					// Appended after the friends.
					returnData.party.party.AddRange(friendList);
					AccessSuccess();
				});
			}
		});
	}
	private void FindRivalAsync()
	{
		//コロシアム検索
		List<ReturnData.UserData> rivalList = new List<ReturnData.UserData>();
		// Excludes self, recent opponents and friends.
		List<string> excludeList = new List<string>();
		excludeList.Add(userId);
		if (colosseumIdList != null && colosseumIdList.Count != 0)
		{
			excludeList.AddRange(colosseumIdList);
		}
		if (returnData.friendData.friendIdList != null && returnData.friendData.friendIdList.Length != 0)
		{
			excludeList.AddRange(returnData.friendData.friendIdList);
		}
		//リストから取得
		NCMBQuery<NCMBObject> more = new NCMBQuery<NCMBObject>("UserData");
		more.WhereNotContainedIn(FIELD_USER_ID, excludeList.ToArray());
		// Rivals must be on another team, have a formation saved and have been challenged fewer
		// than 20 times.
		more.WhereNotEqualTo(FIELD_TEAM, SaveDataManager.TeamCode);
		more.WhereNotEqualTo(FIELD_COLOSSEUM_DATA, string.Empty);
		more.WhereLessThan(FIELD_COLOSSEUM_CHALLENGE_NUM, 20);
		// Splits by own power: stronger users up to 30, then equal or weaker users up to 50.
		more.WhereGreaterThan(FIELD_POWER, userPower);
		more.OrderByDescending(FIELD_LOGIN_TIME);
		more.Limit = PARTY_MAX * 3;
		//データベース検索処理を開始する
		more.FindAsync((List<NCMBObject> moreList, NCMBException e) =>
		{
			if (e != null)
			{
				AccessFailed();
			}
			else
			{
				for (int i = 0; i < moreList.Count; i++)
				{
					ReturnData.UserData userData = new ReturnData.UserData();
					userData.userId = Convert.ToString(moreList[i][FIELD_USER_ID]);
					userData.userName = Convert.ToString(moreList[i][FIELD_USER_NAME]);
					userData.nickname = Convert.ToInt32(moreList[i][FIELD_NICKNAME]);
					userData.level = Convert.ToInt32(moreList[i][FIELD_LEVEL]);
					userData.power = Convert.ToInt32(moreList[i][FIELD_POWER]);
					userData.team = Convert.ToInt32(moreList[i][FIELD_TEAM]);
					userData.weapon = Convert.ToString(moreList[i][FIELD_WEAPON]);
					userData.status = Convert.ToString(moreList[i][FIELD_STATUS]);
					userData.colosseumWin = Convert.ToInt32(moreList[i][FIELD_COLOSSEUM_WIN]);
					userData.colosseumLose = Convert.ToInt32(moreList[i][FIELD_COLOSSEUM_LOSE]);
					userData.colosseumData = Convert.ToString(moreList[i][FIELD_COLOSSEUM_DATA]);
					userData.loginTime = Convert.ToDateTime(moreList[i][FIELD_LOGIN_TIME]);
					// Power distance: a rival with power 820 against an own power of 700 gives
					// 120.
					userData.sortData = (Math.Abs(userData.power - userPower));
					rivalList.Add(userData);
				}
				NCMBQuery<NCMBObject> less = new NCMBQuery<NCMBObject>("UserData");
				less.WhereNotContainedIn(FIELD_USER_ID, excludeList.ToArray());
				less.WhereNotEqualTo(FIELD_TEAM, SaveDataManager.TeamCode);
				less.WhereNotEqualTo(FIELD_COLOSSEUM_DATA, string.Empty);
				less.WhereLessThan(FIELD_COLOSSEUM_CHALLENGE_NUM, 20);
				less.WhereLessThanOrEqualTo(FIELD_POWER, userPower);
				less.OrderByDescending(FIELD_LOGIN_TIME);
				less.Limit = 50;
				//データベース検索処理を開始する
				less.FindAsync((List<NCMBObject> lessList, NCMBException e2) =>
				{
					if (e2 != null)
					{
						AccessFailed();
					}
					else
					{
						for (int i = 0; i < lessList.Count; i++)
						{
							ReturnData.UserData userData = new ReturnData.UserData();
							userData.userId = Convert.ToString(lessList[i][FIELD_USER_ID]);
							userData.userName = Convert.ToString(lessList[i][FIELD_USER_NAME]);
							userData.nickname = Convert.ToInt32(lessList[i][FIELD_NICKNAME]);
							userData.level = Convert.ToInt32(lessList[i][FIELD_LEVEL]);
							userData.power = Convert.ToInt32(lessList[i][FIELD_POWER]);
							userData.team = Convert.ToInt32(lessList[i][FIELD_TEAM]);
							userData.weapon = Convert.ToString(lessList[i][FIELD_WEAPON]);
							userData.status = Convert.ToString(lessList[i][FIELD_STATUS]);
							userData.colosseumWin = Convert.ToInt32(lessList[i][FIELD_COLOSSEUM_WIN]);
							userData.colosseumLose = Convert.ToInt32(lessList[i][FIELD_COLOSSEUM_LOSE]);
							userData.colosseumData = Convert.ToString(lessList[i][FIELD_COLOSSEUM_DATA]);
							userData.loginTime = Convert.ToDateTime(lessList[i][FIELD_LOGIN_TIME]);
							userData.sortData = (Math.Abs(userData.power - userPower));
							rivalList.Add(userData);
						}
					}
					//ソート
					for (int i = 0; i < rivalList.Count - 1; i++)
					{
						// Stable ascending bubble sort by power distance.
						for (int j = rivalList.Count - 1; j > i; j--)
						{
							ReturnData.UserData v = rivalList[j];
							if (v.sortData < rivalList[j - 1].sortData)
							{
								ReturnData.UserData tmp = rivalList[j];
								rivalList[j] = rivalList[j - 1];
								rivalList[j - 1] = tmp;
							}
						}
					}
					// Keeps the 20 closest before the shuffle.
					if (rivalList.Count > 20)
					{
						rivalList.RemoveRange(20, rivalList.Count - 20);
					}
					//シャッフル
					System.Random random = new System.Random();
					int n = rivalList.Count;
					while (n > 1)
					{
						n--;
						int k = random.Next(n + 1);
						ReturnData.UserData tmp = rivalList[k];
						rivalList[k] = rivalList[n];
						rivalList[n] = tmp;
					}
					// Returns up to PARTY_MAX rivals.
					if (rivalList.Count > PARTY_MAX)
					{
						rivalList.RemoveRange(PARTY_MAX, rivalList.Count - PARTY_MAX);
					}
					//返却用データに挿入
					returnData.party.party = rivalList;
					// The rival list replaces returnData.party.party.
					AccessSuccess();
				});
			}
		});
	}
	private void ColosseumWinAsync()
	{
		string winId;
		// The winner is this user when winFlg is set, otherwise the opponent.
		if (argData.colosseumWinLose.winFlg)
		{
			winId = userId;
		}
		else
		{
			winId = argData.colosseumWinLose.userId;
		}
		//検索条件：勝者のID一致する人を探し１件取得
		NCMBQuery<NCMBObject> userQuery = new NCMBQuery<NCMBObject>("UserData");
		userQuery.WhereEqualTo(FIELD_USER_ID, winId);
		userQuery.Limit = 1;
		userQuery.FindAsync(((List<NCMBObject> userList, NCMBException e) =>
		{
			//データ検索時にエラーが発生した場合の処理
			if (e != null)
			{
				AccessFailed();
			}
			//データ検索に失敗した場合（該当ユーザーがいない場合なので実質ありえないはず）
			else if (userList.Count == 0)
			{
				AccessFailed();
			}
			//データ検索に成功した場合の処理
			else
			{
				if (argData.colosseumWinLose.winFlg)
				{
					// When this user won, the local total is set to the read value plus one before
					// the save, and the win counts toward achievements.
					SaveDataManager.ColosseumWinCnt = Convert.ToInt32(userList[0][FIELD_COLOSSEUM_WIN]) + 1;
					SaveDataManager.LocalWinCnt++;
					AchievementManager.AddAchievementData(AchievementManager.Type.ColosseumWin, 1);

				}
				// The win counter is incremented on the winner's record.
				userList[0].Increment(FIELD_COLOSSEUM_WIN, 1);
				// When the opponent won, this step also counts a challenge on the opponent's
				// record. ColosseumLoseAsync does so when this user won, so the opponent's
				// challenge count grows once per battle.
				if (!argData.colosseumWinLose.winFlg)
				{
					userList[0].Increment(FIELD_COLOSSEUM_CHALLENGE_NUM, 1);
				}
				userList[0].SaveAsync(((NCMBException e2) =>
				{
					if (e2 != null)
					{
						AccessFailed();
					}
					else
					{
						// Likewise, the opponent enters colosseumIdList here only when it won and
						// in the lose step otherwise, so each fought opponent is excluded from
						// rival searches for a day.
						if (!argData.colosseumWinLose.winFlg)
						{
							colosseumIdList.Add(winId);
							colosseumTimeList.Add(clock.clockTime);
							PlayerPrefsUtility.SaveList<string>(DEFINE_COLOSSEUM_ID_LIST, colosseumIdList);
							PlayerPrefsUtility.SaveList<DateTime>(DEFINE_COLOSSEUM_TIME_LIST, colosseumTimeList);
						}
						AccessSuccess();
					}
				}));
			}
		}));
	}
	private void ColosseumLoseAsync()
	{
		string loseId;
		// The loser is the opponent when this user won, otherwise this user.
		if (argData.colosseumWinLose.winFlg)
		{
			loseId = argData.colosseumWinLose.userId;
		}
		else
		{
			loseId = userId;
		}
		//検索条件：敗者のID一致する人を探し１件取得
		NCMBQuery<NCMBObject> userQuery = new NCMBQuery<NCMBObject>("UserData");
		userQuery.WhereEqualTo(FIELD_USER_ID, loseId);
		userQuery.Limit = 1;
		userQuery.FindAsync(((List<NCMBObject> userList, NCMBException e) =>
		{
			//データ検索時にエラーが発生した場合の処理
			if (e != null)
			{
				AccessFailed();
			}
			//データ検索に失敗した場合（該当ユーザーがいない場合なので実質ありえないはず）
			else if (userList.Count == 0)
			{
				AccessFailed();
			}
			//データ検索に成功した場合の処理
			else
			{
				if (!argData.colosseumWinLose.winFlg)
				{
					// When this user lost, the local total comes from the read value plus one, and
					// the loss counts toward achievements.
					SaveDataManager.ColosseumLoseCnt = Convert.ToInt32(userList[0][FIELD_COLOSSEUM_LOSE]) + 1;
					SaveDataManager.LocalLoseCnt++;
					AchievementManager.AddAchievementData(AchievementManager.Type.ColosseumLose, 1);

				}
				userList[0].Increment(FIELD_COLOSSEUM_LOSE, 1);
				// When this user won, the loser is the opponent, whose challenge count rises here.
				if (argData.colosseumWinLose.winFlg)
				{
					userList[0].Increment(FIELD_COLOSSEUM_CHALLENGE_NUM, 1);
				}
				userList[0].SaveAsync(((NCMBException e2) =>
				{
					if (e2 != null)
					{
						AccessFailed();
					}
					else
					{
						if (argData.colosseumWinLose.winFlg)
						{
							colosseumIdList.Add(loseId);
							colosseumTimeList.Add(clock.clockTime);
							PlayerPrefsUtility.SaveList<string>(DEFINE_COLOSSEUM_ID_LIST, colosseumIdList);
							PlayerPrefsUtility.SaveList<DateTime>(DEFINE_COLOSSEUM_TIME_LIST, colosseumTimeList);
						}

						// In the COLOSSEUM mode of ColosseumBase the event result steps are
						// appended, and AccessSuccess starts them after this step.
						if(ColosseumBase.instance.mode == ColosseumBase.Mode.COLOSSEUM)
						{
							AccessQueue.Enqueue(ACCESS_KIND.EVENT_SEND_WIN_DATA);
							AccessQueue.Enqueue(ACCESS_KIND.EVENT_SEND_LOSE_DATA);
							AccessQueue.Enqueue(ACCESS_KIND.EVENT_SEND_TEAM_DATA);
						}

						AccessSuccess();
					}
				}));
			}
		}));
	}
	private void ColosseumDataAsync()
	{
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("UserData");
		query.Limit = 1;
		query.WhereEqualTo(FIELD_USER_ID, userId);
		query.OrderByAscending("createDate");
		query.FindAsync((List<NCMBObject> objectList, NCMBException e) =>
		{
			//データ検索時にエラーが発生した場合の処理
			if (e != null)
			{
				AccessFailed();
			}
			//データ検索に失敗した場合（ユーザーが登録されていない場合）の処理
			else if (objectList.Count == 0)
			{
				AccessFailed();
			}
			else
			{
				// Replaces the formation string; rival searches skip users whose value is empty.
				objectList[0][FIELD_COLOSSEUM_DATA] = argData.colosseumData.data;
				objectList[0].SaveAsync((NCMBException e2) =>
				{
					if (e2 != null)
					{
						AccessFailed();
					}
					else
					{
						AccessSuccess();
					}
				});
			}
		});
	}
	/// <summary>
	/// イベントボスのポイント送信
	/// </summary>
	private void EventSendBossPointAsync()
	{
		// Boss points go to the Event3_User table, one row per user, created on first use.
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("Event3_User");
		query.WhereEqualTo(FIELD_USER_ID, userId);
		query.Limit = 1;
		query.FindAsync(((List<NCMBObject> userList, NCMBException e) =>
		{
			if (e != null)
			{
				AccessFailed();
			}
			else
			{
				// Local total: the added points alone for a new row, or stored plus added; 40
				// stored and 15 added give 55.
				int point = argData.eventData.point;
				NCMBObject objectData = null;
				if (userList.Count > 0)
				{
					objectData = userList[0];
					point = (Convert.ToInt32(userList[0][FIELD_POINT]) + argData.eventData.point);
				}
				else
				{
					objectData = new NCMBObject("Event3_User");
				}
				objectData[FIELD_USER_ID] = userId;
				objectData[FIELD_USER_NAME] = userName;
				objectData[FIELD_LEVEL] = PlayerManager.BaseStatus.level;
				objectData[FIELD_NICKNAME] = SaveDataManager.NicknameId;
				objectData[FIELD_TEAM] = SaveDataManager.TeamCode;
				objectData[FIELD_WEAPON] = PlayerManager.instance.GetWeaponDataString();
				// Increment adds on the server side rather than writing the local total.
				objectData.Increment(FIELD_POINT, argData.eventData.point);
				objectData.SaveAsync(((NCMBException e2) =>
				{
					if (e2 != null)
					{
						AccessFailed();
					}
					else
					{
						// The local total is stored only after the save succeeds.
						SaveDataManager.ColosseumEvent5PointCnt = point;
						AccessSuccess();
					}
				}));
			}
		}));

	}
	/// <summary>
	/// イベント勝ちデータ送信
	/// </summary>
	private void EventSendWinDataAsync()
	{
		string winId;
		// Same winner choice as ColosseumWinAsync.
		if (argData.colosseumWinLose.winFlg)
		{
			winId = userId;
		}
		else
		{
			winId = argData.colosseumWinLose.userId;
		}
		// Reads the winner's Event5_User row and creates one when it is missing.
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("Event5_User");
		query.WhereEqualTo(FIELD_USER_ID, winId);
		query.Limit = 1;
		query.FindAsync(((List<NCMBObject> userList, NCMBException e) =>
		{
			if (e != null)
			{
				AccessFailed();
			}
			else
			{
				int point = EVENT_WIN_POINT;
				NCMBObject objectData = null;
				if (userList.Count > 0)
				{
					objectData = userList[0];
					// 12 stored points plus EVENT_WIN_POINT give 17 for the local total.
					point = (Convert.ToInt32(userList[0][FIELD_POINT]) + EVENT_WIN_POINT);
				}
				else
				{
					objectData = new NCMBObject("Event5_User");
				}
				// The row's profile comes from the local player, or from the opponent values
				// ColosseumBattle saved in PlayerPrefs.
				if (winId == userId)
				{
					objectData[FIELD_USER_ID] = userId;
					objectData[FIELD_USER_NAME] = userName;
					objectData[FIELD_LEVEL] = PlayerManager.BaseStatus.level;
					objectData[FIELD_NICKNAME] = SaveDataManager.NicknameId;
					objectData[FIELD_TEAM] = SaveDataManager.TeamCode;
					objectData[FIELD_WEAPON] = PlayerManager.instance.GetWeaponDataString();
				}
				else
				{
					objectData[FIELD_USER_ID] = argData.colosseumWinLose.userId;
					objectData[FIELD_USER_NAME] = PlayerPrefs.GetString(ColosseumBattle.DEFINE_COLOSSEUM_RIVAL_USER_NAME);
					objectData[FIELD_LEVEL] = PlayerPrefs.GetInt(ColosseumBattle.DEFINE_COLOSSEUM_RIVAL_USER_LEVEL);
					objectData[FIELD_NICKNAME] = PlayerPrefs.GetInt(ColosseumBattle.DEFINE_COLOSSEUM_RIVAL_NICK_NAME);
					objectData[FIELD_TEAM] = PlayerPrefs.GetInt(ColosseumBattle.DEFINE_COLOSSEUM_RIVAL_TEAM);
					objectData[FIELD_WEAPON] = PlayerPrefs.GetString(ColosseumBattle.DEFINE_COLOSSEUM_RIVAL_WEAPON);
				}
				// Server-side increment by the win points.
				objectData.Increment(FIELD_POINT, EVENT_WIN_POINT);
				// The local total changes only for this user's own row, and before the save result
				// is known.
				if (winId == userId)
				{
					SaveDataManager.ColosseumEvent5PointCnt = point;
				}
				objectData.SaveAsync(((NCMBException e2) =>
				{
					if (e2 != null)
					{
						AccessFailed();
					}
					else
					{
						AccessSuccess();
					}
				}));
			}
		}));

	}

	private void EventSendLoseDataAsync()
	{
		string loseId;
		// Same loser choice as ColosseumLoseAsync.
		if (argData.colosseumWinLose.winFlg)
		{
			loseId = argData.colosseumWinLose.userId;
		}
		else
		{
			loseId = userId;
		}
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("Event5_User");
		query.WhereEqualTo(FIELD_USER_ID, loseId);
		query.Limit = 1;
		query.FindAsync(((List<NCMBObject> userList, NCMBException e) =>
		{
			if (e != null)
			{
				AccessFailed();
			}
			else
			{
				// Losses also earn points: EVENT_LOSE_POINT (2) is added to the loser's row.
				int point = EVENT_LOSE_POINT;
				NCMBObject objectData = null;
				if (userList.Count > 0)
				{
					objectData = userList[0];
					point = (Convert.ToInt32(userList[0][FIELD_POINT]) + EVENT_LOSE_POINT);
				}
				else
				{
					objectData = new NCMBObject("Event5_User");
				}
				// The profile comes from the same sources as in the win step.
				if (loseId == userId)
				{
					objectData[FIELD_USER_ID] = userId;
					objectData[FIELD_USER_NAME] = userName;
					objectData[FIELD_LEVEL] = PlayerManager.BaseStatus.level;
					objectData[FIELD_NICKNAME] = SaveDataManager.NicknameId;
					objectData[FIELD_TEAM] = SaveDataManager.TeamCode;
					objectData[FIELD_WEAPON] = PlayerManager.instance.GetWeaponDataString();
				}
				else
				{
					objectData[FIELD_USER_ID] = argData.colosseumWinLose.userId;
					objectData[FIELD_USER_NAME] = PlayerPrefs.GetString(ColosseumBattle.DEFINE_COLOSSEUM_RIVAL_USER_NAME);
					objectData[FIELD_LEVEL] = PlayerPrefs.GetInt(ColosseumBattle.DEFINE_COLOSSEUM_RIVAL_USER_LEVEL);
					objectData[FIELD_NICKNAME] = PlayerPrefs.GetInt(ColosseumBattle.DEFINE_COLOSSEUM_RIVAL_NICK_NAME);
					objectData[FIELD_TEAM] = PlayerPrefs.GetInt(ColosseumBattle.DEFINE_COLOSSEUM_RIVAL_TEAM);
					objectData[FIELD_WEAPON] = PlayerPrefs.GetString(ColosseumBattle.DEFINE_COLOSSEUM_RIVAL_WEAPON);
				}
				// Server-side increment by the loss points.
				objectData.Increment(FIELD_POINT, EVENT_LOSE_POINT);
				if (loseId == userId)
				{
					SaveDataManager.ColosseumEvent5PointCnt = point;
				}
				objectData.SaveAsync(((NCMBException e2) =>
				{
					if (e2 != null)
					{
						AccessFailed();
					}
					else
					{
						AccessSuccess();
					}
				}));
			}
		}));

	}

	private void EventSendTeamDataAsync()
	{
		// The first Event5_Team record holds one column per team; if there is no record, the step
		// fails.
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("Event5_Team");
		query.FindAsync((List<NCMBObject> eventList, NCMBException e3) =>
		{
			//データ検索時にエラーが発生した場合の処理
			if (e3 != null)
			{
				AccessFailed();
			}
			//データ検索に失敗した場合（検索結果０の場合）の処理
			else if (eventList.Count == 0)
			{
				AccessFailed();
			}
			//データ検索に成功した場合の処理
			else
			{
				// The winner's team gets 5 and the loser's team 2: a win for team 1 over team 4
				// adds 5 to "team1" and 2 to "team4".
				if (argData.colosseumWinLose.winFlg)
				{
					eventList[0].Increment(FIELD_TEAM + SaveDataManager.TeamCode, EVENT_WIN_POINT);
					eventList[0].Increment(FIELD_TEAM + PlayerPrefs.GetInt(ColosseumBattle.DEFINE_COLOSSEUM_RIVAL_TEAM), EVENT_LOSE_POINT);
				}
				else
				{
					eventList[0].Increment(FIELD_TEAM + SaveDataManager.TeamCode, EVENT_LOSE_POINT);
					eventList[0].Increment(FIELD_TEAM + PlayerPrefs.GetInt(ColosseumBattle.DEFINE_COLOSSEUM_RIVAL_TEAM), EVENT_WIN_POINT);
				}
				eventList[0].SaveAsync((NCMBException e4) =>
				{
					if (e4 != null)
					{
						AccessFailed();
					}
					else
					{
						AccessSuccess();
					}
				});
			}
		});
	}

	/// <summary>
	/// イベントデータ取得
	/// </summary>
	private void EventGetDataAsync()
	{
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("Event5_User");

		// The overall ranking uses event1RankAllNum and a team ranking uses event1RankTeamNum,
		// both from ServerData (300 and 100 until a TIME step changes them).
		if (argData.eventData.team == -1)
		{
			query.Limit = returnData.serverData.event1RankAllNum;
		}
		else
		{
			query.Limit = returnData.serverData.event1RankTeamNum;
		}
		if (argData.eventData.team != -1)
		{
			query.WhereEqualTo(FIELD_TEAM, argData.eventData.team);
		}
		// Users with zero points are left out.
		query.WhereNotEqualTo(FIELD_POINT, 0);
		query.OrderByDescending(FIELD_POINT);
		// Highest points first; among equal points, the earlier update ranks higher.
		query.AddAscendingOrder("updateDate");
		query.FindAsync((List<NCMBObject> objectList, NCMBException e) =>
		{
			//データ検索時にエラーが発生した場合の処理
			if (e != null)
			{
				AccessFailed();
			}
			//データ検索に成功した場合の処理
			else
			{
				returnData.eventData.Init();
				for (int i = 0; i < objectList.Count; i++)
				{
					ReturnData.EventUserData userData = new ReturnData.EventUserData();
					// Rank is the 1-based position in this order.
					userData.num = i + 1;
					userData.userId = Convert.ToString(objectList[i][FIELD_USER_ID]);
					userData.userName = Convert.ToString(objectList[i][FIELD_USER_NAME]);
					userData.level = Convert.ToInt32(objectList[i][FIELD_LEVEL]);
					userData.nickname = Convert.ToInt32(objectList[i][FIELD_NICKNAME]);
					userData.team = Convert.ToInt32(objectList[i][FIELD_TEAM]);
					userData.weapon = Convert.ToString(objectList[i][FIELD_WEAPON]);
					userData.point = Convert.ToInt32(objectList[i][FIELD_POINT]);
					// The own rank is set when the own row falls within the fetched range;
					// EventGetMyNumAsync fills it otherwise.
					if (userData.userId == userId)
					{
						returnData.eventData.num = userData.num;
					}
					returnData.eventData.rankUser.Add(userData);
				}

				AccessSuccess();
			}
		});
	}
	/// <summary>
	/// イベントデータ取得
	/// </summary>
	private void EventGetMyDataAsync()
	{
		// Reads the own Event5_User row; with no row the local point total stays unchanged.
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("Event5_User");
		query.Limit = 1;
		query.WhereEqualTo(FIELD_USER_ID, userId);
		query.AddAscendingOrder("updateDate");
		query.FindAsync((List<NCMBObject> objectList, NCMBException e) =>
		{
			//データ検索時にエラーが発生した場合の処理
			if (e != null)
			{
				AccessFailed();
			}
			//データ検索に成功した場合の処理
			else
			{
				// Clears the ranking in returnData, so in the team-data chain the result holds
				// only the team totals.
				returnData.eventData.Init();
				if (objectList.Count != 0)
				{
					// Refreshes the local total that EventGetMyNumAsync and the send steps use.
					SaveDataManager.ColosseumEvent5PointCnt = Convert.ToInt32(objectList[0][FIELD_POINT]);
				}
				AccessSuccess();
			}
		});
	}
	/// <summary>
	/// 自分の順位取得
	/// </summary>
	private void EventGetMyNumAsync()
	{
		// With no points there is nothing to count, and num stays as EventGetDataAsync left it.
		if (SaveDataManager.ColosseumEvent5PointCnt <= 0)
		{
			AccessSuccess();
			return;
		}
		// A team view of another team also leaves num unchanged.
		if (argData.eventData.team != -1)
		{
			if (argData.eventData.team != SaveDataManager.TeamCode)
			{
				AccessSuccess();
				return;
			}
		}
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("Event5_User");

		if (argData.eventData.team != -1)
		{
			query.WhereEqualTo(FIELD_TEAM, argData.eventData.team);
		}
		// Counts users in scope with more points than the own total.
		query.WhereGreaterThan(FIELD_POINT, SaveDataManager.ColosseumEvent5PointCnt);
		query.OrderByDescending(FIELD_POINT);
		query.AddAscendingOrder("updateDate");
		// Counts only; no rows are fetched.
		query.CountAsync((int count, NCMBException e) =>
		{
			//データ検索時にエラーが発生した場合の処理
			if (e != null)
			{
				AccessFailed();
			}
			//データ検索に成功した場合の処理
			else
			{
				// Above 1000, the rank is reported as -1.
				if(count > 1000)
				{
					count = -1;
				}
				// Fills num only when the ranking fetch did not find the own row. Four users with
				// more points give rank 5, and users tied with this one share its rank.
				if (returnData.eventData.num == -1)
				{
					returnData.eventData.num = (count == -1) ? -1 : count + 1;
				}
				AccessSuccess();
			}
		});
	}
	/// <summary>
	/// イベントチームデータ取得
	/// </summary>
	private void EventGetTeamDataAsync()
	{
		// Reads the single team record.
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("Event5_Team");
		query.Limit = 1;
		query.FindAsync((List<NCMBObject> objectList, NCMBException e) =>
		{
			//データ検索時にエラーが発生した場合の処理
			if (e != null)
			{
				AccessFailed();
			}
			//データ検索に失敗した場合（検索結果０の場合）の処理
			else if (objectList.Count == 0)
			{
				AccessFailed();
			}
			else
			{
				returnData.eventTeamData.Init();
				// teamData has six slots, filled from "team0" to "team5".
				for (int i = 0; i < returnData.eventTeamData.teamData.Length; i++)
				{
					returnData.eventTeamData.teamData[i] = Convert.ToInt32(objectList[0][FIELD_TEAM + i]);
				}

				AccessSuccess();
			}
		});
	}
	/// <summary>
    /// Togetherボタン通信
    /// </summary>
    private void TogetherAsync()
    {
        //最新情報を取るためにもう一度検索
        NCMBQuery<NCMBObject> preQuery = new NCMBQuery<NCMBObject>("UserData");
        // Reads the own record again for a fresh received-request count.
        preQuery.WhereEqualTo(FIELD_USER_ID, userId);
        preQuery.Limit = 1;
        preQuery.FindAsync((List<NCMBObject> userList, NCMBException e) =>
        {
			//データ検索時にエラーが発生した場合の処理
			if (e != null)
            {
                AccessFailed();
            }
            //データ検索に失敗した場合（該当ユーザーがいない場合なので実質ありえないはず）
            else if (userList.Count == 0)
            {
                AccessFailed();
            }
            //データ検索に成功した場合の処理
            else
            {
				friendReceiveNum = ((string[])((System.Collections.ArrayList)userList[0][FIELD_FRIEND_RECEIVE_LIST]).ToArray(typeof(string))).Length;

                // Without a target, the step ends here.
                if(!argData.together.existFlg)
                {
                    AccessSuccess();
                    return;
                }
                NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("UserData");
                query.WhereEqualTo(FIELD_USER_ID, argData.together.userId);
                query.Limit = 1;
                query.FindAsync((List<NCMBObject> togetherList, NCMBException e2) =>
                {
					//データ検索時にエラーが発生した場合の処理
					if (e2 != null)
                    {
                        AccessFailed();
                    }
                    //データ検索に失敗した場合（該当ユーザーがいない場合なので実質ありえないはず）
                    else if (togetherList.Count == 0)
                    {
                        AccessFailed();
                    }
                    //データ検索に成功した場合の処理
                    else
                    {
                        // AddToList keeps duplicates, so the target gets one entry per press,
                        // holding the own name rather than the id; LoginAsync returns and clears
                        // them.
                        togetherList[0].AddToList(FIELD_TOGETHER_LIST, idCheck(userName));
                        // Party searches skip the target once this reaches 20.
                        togetherList[0].Increment(FIELD_TOGETHER_NUM, 1);
                        togetherList[0].SaveAsync((NCMBException e3) =>
                        {
                            if (e3 != null)
                            {
                                AccessFailed();
                            }
                            else
                            {
                                // The target is then excluded from party searches for two hours.
                                partyIdList.Add(argData.together.userId);
                                partyTimeList.Add(clock.clockTime);
                                PlayerPrefsUtility.SaveList<string>(DEFINE_PARTY_ID_LIST, partyIdList);
                                PlayerPrefsUtility.SaveList<DateTime>(DEFINE_PARTY_TIME_LIST, partyTimeList);
                                AccessSuccess();
                            }
                        });
                    }
                });
            }
        });
    }
    /// <summary>
    /// 一緒に遊んでくれ！
    /// </summary>
    void CheerAsync()
    {
        // Refusals are not failures: the chain succeeds with one flag set.
        returnData.cheer.Init();
        // A user cannot cheer their own name.
        if (userName == argData.cheer.userName)
        {
            returnData.cheer.errorMyUserName = true;
            AccessSuccess();
            return;
        }
        // A name already in the local cheer list is refused.
        for (int i = 0; i < cheerList.Count; i++)
        {
            if (cheerList[i] == argData.cheer.userName)
            {
                returnData.cheer.errorAlready = true;
                AccessSuccess();
                return;
            }
        }
        // Finds the target by exact user name; no match sets errorNotFound.
        NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("UserData");
        query.WhereEqualTo(FIELD_USER_NAME, argData.cheer.userName);
        query.Limit = 1;
        query.FindAsync((List<NCMBObject> userList, NCMBException e) =>
        {
			//データ検索時にエラーが発生した場合の処理
			if (e != null)
            {
                AccessFailed();
            }
            else if (userList.Count == 0)
            {
				//ユーザーが見つからず
				returnData.cheer.errorNotFound = true;
                AccessSuccess();
            }
            else
            {
                // Adds the own name to the target's cheer list, which the target's next login
                // returns.
                userList[0].AddToList(FIELD_CHEER_LIST, idCheck(userName));
                userList[0].SaveAsync((NCMBException e2) =>
                {
                    if (e2 != null)
                    {
                        AccessFailed();
                    }
                    else
                    {
                        //成功しました
                        cheerList.Add(argData.cheer.userName);
                        PlayerPrefsUtility.SaveList<string>(DEFINE_CHEER_LIST,cheerList);
                        // Daily count and its day; TimeAsync resets the count on a new day.
                        cheerNum++;
                        cheerTime = clock.clockTime;
                        PlayerPrefs.SetInt(DEFINE_CHEER_NUM, cheerNum);
                        PlayerPrefs.SetString(DEFINE_CHEER_TIME, cheerTime.ToString());
                        AccessSuccess();
                    }
                });
            }
        });
    }

    void GreetAsync()
    {
        NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("UserData");
        query.WhereEqualTo(FIELD_USER_ID, argData.greet.userId);
        query.Limit = 1;
        query.FindAsync((List<NCMBObject> userList, NCMBException e) =>
        {
			//データ検索時にエラーが発生した場合の処理
			if (e != null)
            {
                AccessFailed();
            }
            else if (userList.Count == 0)
            {
                AccessFailed();
            }
            else
            {
                // Increments the target's greet counter, which LoginAsync returns and resets.
                userList[0].Increment(FIELD_GREET, 1);
                userList[0].SaveAsync((NCMBException e2) =>
                {
                    if (e2 != null)
                    {
                        AccessFailed();
                    }
                    else
                    {
                        // Recorded locally, so FriendGetListAsync marks the friend greeted until
                        // TimeAsync drops the entry on another day.
                        greetIdList.Add(argData.greet.userId);
                        greetTimeList.Add(clock.clockTime);
                        PlayerPrefsUtility.SaveList<string>(DEFINE_GREET_ID_LIST, greetIdList);
                        PlayerPrefsUtility.SaveList<DateTime>(DEFINE_GREET_TIME_LIST, greetTimeList);
                        AccessSuccess();
                    }
                });
            }
        });
    }

    private void GetOrbAsync()
    {
        NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("UserData");
        query.Limit = 1;
        query.WhereEqualTo(FIELD_USER_ID, userId);
        query.OrderByAscending("createDate");
        query.FindAsync((List<NCMBObject> objectList, NCMBException e) =>
        {
            //データ検索時にエラーが発生した場合の処理
            if (e != null)
            {
                AccessFailed();
            }
            //データ検索に失敗した場合（ユーザーが登録されていない場合）の処理
            else if (objectList.Count == 0)
            {
                AccessFailed();
            }
            else
            {
                returnData.orb.Init();
                // Reads the orb count from the oldest own record; the record is then saved back
                // before success.
                returnData.orb.orb = Convert.ToInt32(objectList[0][FIELD_ORB]);
                objectList[0].SaveAsync((NCMBException e2) =>
                {
                    if (e2 != null)
                    {
                        AccessFailed();
                    }
                    else
                    {
                        AccessSuccess();
                    }
                });
            }
        });
    }
    private void SetOrbAsync()
    {
        NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("UserData");
        query.Limit = 1;
        query.WhereEqualTo(FIELD_USER_ID, userId);
        query.OrderByAscending("createDate");
        query.FindAsync((List<NCMBObject> objectList, NCMBException e) =>
        {
            //データ検索時にエラーが発生した場合の処理
            if (e != null)
            {
                AccessFailed();
            }
            //データ検索に失敗した場合（ユーザーが登録されていない場合）の処理
            else if (objectList.Count == 0)
            {
                AccessFailed();
            }
            else
            {
                // Overwrites the stored orb count with the given value.
                objectList[0][FIELD_ORB] = argData.orb.orb;
                objectList[0].SaveAsync((NCMBException e2) =>
                {
                    if (e2 != null)
                    {
                        AccessFailed();
                    }
                    else
                    {
                        AccessSuccess();
                    }
                });
            }
        });
    }
    private void DummyAsync()
    {
        StartCoroutine(_DummyAsync());
    }
    private IEnumerator _DummyAsync()
    {
        // Waits argData.dummy.time seconds, one by default, then succeeds without server contact.
        yield return new WaitForSeconds(argData.dummy.time);
        AccessSuccess();
    }
	/// <summary>
	/// プレゼント取得
	/// </summary>
	private void PresentGetListAsync()
	{
		// Reads PresentData records without a condition; filtering happens on the client.
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("PresentData");
		query.FindAsync((List<NCMBObject> presentList, NCMBException e) =>
		{
			//データ検索時にエラーが発生した場合の処理
			if (e != null)
			{
				AccessFailed();
			}
			else
			{
				returnData.presentData.Init();
				for (int i = 0; i < presentList.Count; i++)
				{
					ReturnData.Present p = new ReturnData.Present();
					p.date = Convert.ToString(presentList[i][FIELD_PRESENT_DATE]);
					p.code = Convert.ToInt32(presentList[i][FIELD_PRESENT_CODE]);
					p.number = Convert.ToInt32(presentList[i][FIELD_PRESENT_NUM]);
					p.target = Convert.ToString(presentList[i][FIELD_PRESENT_TARGET]);
					p.message = Convert.ToString(presentList[i][FIELD_PRESENT_MESSAGE]);
					// A present is kept when it targets everyone or this user's id.
					if (p.target == "all" || p.target == userId)
					{
						returnData.presentData.present.Add(p);
					}
				}
				// presentNum counts only the kept presents.
				returnData.presentData.presentNum = returnData.presentData.present.Count;
				AccessSuccess();
			}
		});
	}
	/// <summary>
	/// プレゼント作成
	/// </summary>
	private void SetPresentAsync()
	{
		// Each call creates one new record.
		NCMBObject objectData = new NCMBObject("PresentData");
		objectData[FIELD_PRESENT_DATE] = PRESENT_DATE;
		objectData[FIELD_PRESENT_CODE] = PRESENT_CODE;
		// The number column is written as text; PresentGetListAsync converts it back with
		// Convert.ToInt32.
		objectData[FIELD_PRESENT_NUM] = PRESENT_NUM.ToString();
		objectData[FIELD_PRESENT_TARGET] = PRESENT_TARGET;
		objectData[FIELD_PRESENT_MESSAGE] = PRESENT_MESSAGE;
		objectData.SaveAsync((NCMBException e) =>
		{
			if(e != null)
			{
				AccessFailed();
			}
			else
			{
				AccessSuccess();
			}
		}
		);

	}
	#endregion
	#endregion
}
#endregion
