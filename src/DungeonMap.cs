using UnityEngine;
using System.Collections.Generic;
using CommonLib;

/// <summary>
/// ダンジョン作成クラス
/// Builds a floor map from the area data: one event per step (eventList; the player enters step
/// n on the (n+1)-th move) and the enemy met there (enemyInfoList). MainGameManager walks the
/// list, PlayerManager and EnemyManager read it, and the suspension save keeps both lists.
///
/// Layouts by area type:
/// - most areas: enemies, ore and coins on the way, maybe a bend; WARNING (the boss door) on
///   the step before the last, and the boss (BOSS, or BOSS_DMG_FIELD in the dragon event) last.
///   The boss's enemy is set up at the WARNING step, so both steps carry its info.
/// - SEARCH: T junctions every third step with one right side; the last step is the treasure.
///   A wrong turn is rewritten by MainGameManager to an empty step and a TREASURE_FALSE chest.
/// - EVENT_4 (the tram): enemies, arrow traps and a fork on the rails, ESCAPE out of the
///   building, then WARNING and the boss.
///
/// The field objects of the steps ahead are placed under MainGameManager.RootDynamic along the
/// way the camera walks (CAMERA_MOVE_UNIT a step), one block up to the next T junction; a turn
/// builds the block for the new way.
/// </summary>
public class DungeonMap : MonoBehaviour
{
	/// <summary>
	/// 各ステップのイベント　※中断データに名前で保存される
	/// </summary>
	public enum EventType
	{
		NONE = 0,			// 何もない
		ENEMY,				// 敵
		GET_ITEM,			// 採掘物（鉱石・壺）
		GET_GOLD,			// コイン
		MAP_BEND,			// 曲がり角（直進も左右も可）
		MAP_T,				// T字路（左右のみ）　※レイアウト用
		MAP_T_LEFT,			// T字路　左が正しい道
		MAP_T_RIGHT,		// T字路　右が正しい道
		TREASURE_TRUE,		// 最深部の財宝
		TREASURE_FALSE,		// 道を間違えた先の宝箱
		WARNING,			// ボスの気配（扉の前）
		BOSS,				// ボス
		BOSS_DMG_FIELD,		// ボス（フィールドダメージあり）
		ESCAPE,				// 建物から出る（トロッコ）
		HIT_TRAP,			// 矢の罠（トロッコ）
	}

	public enum AnimType
	{
		DOOR,				// ボス扉が開く
	}

	/// <summary>
	/// そのステップで出会う敵　※中断データに保存される
	/// </summary>
	[System.Serializable]
	public class DungeonEnemyInfo
	{
		public int enemyId = 0;		// ExcelData_Enemyのid（0:いない）
		public int enemyLv = 0;
		public int dropItemID = 0;	// 倒した時に落とすアイテム（0:ゴールド）
	}

	private const int MIN_FLOOR = 2;				// 扉とボス
	private const int T_INTERVAL = 3;				// 探索のT字路の間隔
	private const int TRAP_PER_FLOOR = 5;			// トロッコの罠（何ステップに1つ）
	private const float FIELD_OBJ_DIST = 10f;		// カメラから採掘物までの距離
	private const float FIELD_OBJ_SIDE = 1.5f;		// 採掘物の横のぶれ
	private const float TRAM_TURN_WAIT = 0.5f;		// トロッコが曲がるまで
	private const float TREASURE_GOLD_RATE = 10f;	// 財宝のゴールド（ボスのゴールドの倍率）
	private const int TREASURE_ITEM_ID = 50000;		// 財宝（TreasureChestが特別扱いするid）

	// 空きステップのイベントの重み（なし・採掘物・コイン）
	private static readonly float[] FIELD_WEIGHT = new float[] { 40f, 30f, 30f };
	// コインの種類の重み（ドロップと同じ並び）
	private static readonly string[] COIN_NAME = new string[] { "coinGetEffect_Few", "coinGetEffect_Medium", "coinGetEffect_Many", "coinBag" };
	private static readonly int[] COIN_WEIGHT = new int[] { 60, 20, 15, 5 };
	// 採掘物の種類の重み
	private static readonly string[] ITEM_OBJ_NAME = new string[] { "crystal", "crystal_big", "pot" };
	private static readonly int[] ITEM_OBJ_WEIGHT = new int[] { 60, 15, 25 };

	public EventType[] eventList;
	public DungeonEnemyInfo[] enemyInfoList;

	public GameObject trap_obj;				// 矢の罠
	public Animator anim_door;				// ボス扉
	public GameObject obj_deathblow_fade;	// 必殺技中の暗転
	public GameObject obj_rails_inside;		// トロッコのレール（建物の中）
	public GameObject obj_rails_outside;	// トロッコのレール（外）

	private ExcelData_DungeonArea.DungeonAreaData area_data;
	private bool is_restored = false;		// 中断データのリストを受け取った
	private int element_idx = 0;

	// 置いたオブジェクト
	private class FieldObj
	{
		public int step;
		public GameObject obj;
	}
	private List<FieldObj> list_field_obj = new List<FieldObj>();
	private List<GameObject> list_block = new List<GameObject>();

	// トロッコの曲がり
	private int bend_dir = 0;
	private float bend_wait = 0;

	/// <summary>
	/// 着いたステップの置き物を確認する（CheckEventでtrue、再開直後はfalse）
	/// </summary>
	public bool IsTapCheck { get; set; }

	/// <summary>
	/// ダンジョンの属性（鉱石id・破壊エフェクトの索引 0:火 1:水 2:風 3:闇 4:光）
	/// </summary>
	public int ElementIdx { get { return element_idx; } }

	#region 作成
	/// <summary>
	/// エリアからダンジョンを作る
	/// </summary>
	/// <param name="_is_enter">中断からの再開（SetEventList/SetEnemyListで戻したリストを使う）</param>
	public void Create( ExcelData_DungeonArea.DungeonAreaData _area_data, bool _is_enter )
	{
		Clear();
		area_data = _area_data;
		element_idx = GetElementIdx();

		if( !_is_enter || !is_restored || eventList == null || eventList.Length == 0 ) {
			MakeEventList();
		}
		is_restored = false;

		// 罠はDynamicに置いておく
		trap_obj.transform.SetParent( MainGameManager.RootDynamic.transform, false );
		trap_obj.transform.localPosition = Vector3.zero;

		// 今いる所から先を置く
		int step = MainGameManager.DungeonStepNum;
		BuildBlock( step + 1, new Vector3( 0, 0, ( step + 1 ) * MainGameManager.CAMERA_MOVE_UNIT ), 0, 0 );
	}

	/// <summary>
	/// 中断データのイベント
	/// </summary>
	public void SetEventList( EventType[] _list )
	{
		eventList = _list;
		is_restored = true;
	}

	/// <summary>
	/// 中断データの敵
	/// </summary>
	public void SetEnemyList( DungeonEnemyInfo[] _list )
	{
		enemyInfoList = _list;
	}

	/// <summary>
	/// 置いた物を消す
	/// </summary>
	public void Clear()
	{
		foreach( FieldObj field_obj in list_field_obj ) {
			if( field_obj.obj != null ) {
				Destroy( field_obj.obj );
			}
		}
		list_field_obj.Clear();
		foreach( GameObject block in list_block ) {
			if( block != null ) {
				Destroy( block );
			}
		}
		list_block.Clear();

		bend_dir = 0;
		IsTapCheck = false;
		SetDeathblowFade( false );
	}

	// イベントと敵の並びを作る
	private void MakeEventList()
	{
		int floor = Mathf.Max( area_data.floor, MIN_FLOOR );
		eventList = new EventType[ floor ];
		enemyInfoList = new DungeonEnemyInfo[ floor ];
		for( int i = 0; i < floor; i++ ) {
			eventList[ i ] = EventType.NONE;
			enemyInfoList[ i ] = new DungeonEnemyInfo();
		}

		bool is_search = area_data.type == ExcelData_DungeonArea.Type.SEARCH;
		bool is_tram = area_data.type == ExcelData_DungeonArea.Type.EVENT_4;

		// 決まった所
		if( is_search ) {
			eventList[ floor - 1 ] = EventType.TREASURE_TRUE;
			// 間違えた時に2つ先まで書き換えるので最後の3つには置かない
			for( int i = T_INTERVAL - 1; i <= floor - 3; i += T_INTERVAL ) {
				eventList[ i ] = Random.Range( 0, 2 ) == 0 ? EventType.MAP_T_LEFT : EventType.MAP_T_RIGHT;
			}
		}
		else {
			bool is_dmg_field = area_data.type == ExcelData_DungeonArea.Type.EVENT_2;
			eventList[ floor - 1 ] = is_dmg_field ? EventType.BOSS_DMG_FIELD : EventType.BOSS;
			eventList[ floor - 2 ] = EventType.WARNING;
			DungeonEnemyInfo boss = MakeEnemyInfo( GetBossEnemy() );
			enemyInfoList[ floor - 2 ] = boss;
			enemyInfoList[ floor - 1 ] = boss;

			if( is_tram && floor >= 4 ) {
				eventList[ floor - 3 ] = EventType.ESCAPE;
			}
		}

		// 敵（スキルで増減）
		List<int> list_free = GetFreeSteps();
		int enemy_cnt = Mathf.Clamp( Mathf.RoundToInt( area_data.enemy_num * Singleton<SkillManager>.Instance.GetEnemyEncountRate() ), 0, list_free.Count );
		for( int i = 0; i < enemy_cnt; i++ ) {
			int step = TakeRandom( list_free );
			eventList[ step ] = EventType.ENEMY;
			enemyInfoList[ step ] = MakeEnemyInfo( GetNormalEnemy() );
		}

		if( is_tram ) {
			// 矢の罠と分かれ道
			int trap_cnt = Mathf.Min( floor / TRAP_PER_FLOOR, list_free.Count );
			for( int i = 0; i < trap_cnt; i++ ) {
				eventList[ TakeRandom( list_free ) ] = EventType.HIT_TRAP;
			}
			if( list_free.Count > 0 ) {
				eventList[ TakeRandom( list_free ) ] = EventType.MAP_BEND;
			}
			return;
		}

		// 残りは採掘物とコイン（スキルで増減）
		float[] weight = new float[] {
			FIELD_WEIGHT[ 0 ],
			FIELD_WEIGHT[ 1 ] * Singleton<SkillManager>.Instance.GetItemEncountRate(),
			FIELD_WEIGHT[ 2 ] * Singleton<SkillManager>.Instance.GetGoldEncountRate(),
		};
		foreach( int step in list_free ) {
			switch( SystemCalc.GetRandomIndex( weight ) ) {
			case 1:	eventList[ step ] = EventType.GET_ITEM;	break;
			case 2:	eventList[ step ] = EventType.GET_GOLD;	break;
			}
		}

		// 探索以外は何もない所が曲がり角になることがある（1つまで）
		if( !is_search ) {
			List<int> list_none = new List<int>();
			foreach( int step in list_free ) {
				if( eventList[ step ] == EventType.NONE ) {
					list_none.Add( step );
				}
			}
			if( list_none.Count > 0 && Random.Range( 0, 2 ) == 0 ) {
				eventList[ TakeRandom( list_none ) ] = EventType.MAP_BEND;
			}
		}
	}

	// 何もないステップ
	private List<int> GetFreeSteps()
	{
		List<int> list = new List<int>();
		for( int i = 0; i < eventList.Length; i++ ) {
			if( eventList[ i ] == EventType.NONE ) {
				list.Add( i );
			}
		}
		return list;
	}

	private static int TakeRandom( List<int> _list )
	{
		int idx = Random.Range( 0, _list.Count );
		int value = _list[ idx ];
		_list.RemoveAt( idx );
		return value;
	}

	// ボスは敵リストの最後、道中の敵はそれより前
	private ExcelData_DungeonArea.EnemyData GetBossEnemy()
	{
		return area_data.list_enemy[ area_data.list_enemy.Count - 1 ];
	}
	private ExcelData_DungeonArea.EnemyData GetNormalEnemy()
	{
		int cnt = Mathf.Max( area_data.list_enemy.Count - 1, 1 );
		return area_data.list_enemy[ Random.Range( 0, cnt ) ];
	}

	private DungeonEnemyInfo MakeEnemyInfo( ExcelData_DungeonArea.EnemyData _enemy )
	{
		DungeonEnemyInfo info = new DungeonEnemyInfo();
		info.enemyId = _enemy.id;
		info.enemyLv = _enemy.lv;
		info.dropItemID = DecideDrop( _enemy );
		return info;
	}

	/// <summary>
	/// ドロップを先に決める　敵のドロップとフィールドドロップを順に抽選、当たらなければ0（ゴールド）
	/// モン魂はスキルで確率が上がる（0.5なら1.5倍）
	/// </summary>
	private int DecideDrop( ExcelData_DungeonArea.EnemyData _enemy )
	{
		ExcelData_Enemy.EnemyData data = DatabaseManager.Enemy.GetEnemyDataAtId( _enemy.id );
		if( data == null ) {
			return 0;
		}
		List<ExcelData_Enemy.DropData> list = new List<ExcelData_Enemy.DropData>( data.list_drop );
		foreach( int drop_id in data.list_dropfield_id ) {
			list.AddRange( DatabaseManager.DropField.GetDropFieldId( _enemy.lv, drop_id ) );
		}

		float monster_rate = 1f + Singleton<SkillManager>.Instance.MondamaRateAdd();
		foreach( ExcelData_Enemy.DropData drop in list ) {
			float rate = drop.rate_drop;
			if( DatabaseManager.Item.GetItemDataAtId( drop.item_id ).type == ExcelData_Item.Type.MONSTER ) {
				rate *= monster_rate;
			}
			if( Random.value < rate ) {
				return drop.item_id;
			}
		}
		return 0;
	}

	// ボスの属性（火〜光を0〜4）
	private int GetElementIdx()
	{
		if( area_data.list_enemy.Count == 0 ) {
			return 0;
		}
		ExcelData_Enemy.EnemyData data = DatabaseManager.Enemy.GetEnemyDataAtId( GetBossEnemy().id );
		if( data == null ) {
			return 0;
		}
		return Mathf.Clamp( (int)data.element - 1, 0, 4 );
	}
	#endregion

	#region 置き物
	/// <summary>
	/// 曲がった先のブロックを作る（T字路はワープ：後ろのブロックも消す）
	/// </summary>
	public void UpdateRootObjBlock( int _block_idx, bool _is_warp )
	{
		int step = MainGameManager.DungeonStepNum;

		// まだ着いていない所の置き物は前の向きのままなので消す。ワープなら後ろも全部
		for( int i = list_field_obj.Count - 1; i >= 0; i-- ) {
			if( _is_warp || list_field_obj[ i ].step > step ) {
				if( list_field_obj[ i ].obj != null ) {
					Destroy( list_field_obj[ i ].obj );
				}
				list_field_obj.RemoveAt( i );
			}
		}
		// 曲がり角なら今のブロックは残す（角の向こうに見える）
		int keep = _is_warp ? 0 : 1;
		while( list_block.Count > keep ) {
			if( list_block[ 0 ] != null ) {
				Destroy( list_block[ 0 ] );
			}
			list_block.RemoveAt( 0 );
		}

		BuildBlock( step + 1, MainGameManager.ObjRootCamera.transform.localPosition, MainGameManager.CameraRot, _block_idx );
	}

	// _start_stepから次のT字路（含む）まで、_base_pos（_start_stepの1つ手前）から_rotの向きに置く
	private void BuildBlock( int _start_step, Vector3 _base_pos, int _rot, int _block_idx )
	{
		if( area_data.type == ExcelData_DungeonArea.Type.EVENT_4 ) {
			// トロッコは景色が流れるだけ　クリスタルはSetCrystalで置く
			return;
		}

		Quaternion rot = Quaternion.Euler( 0, _rot, 0 );
		Vector3 forward = rot * Vector3.forward;
		Vector3 right = rot * Vector3.right;

		// 通路の模型
		GameObject block = (GameObject)Instantiate( Resources.Load( "Dungeon/Map/" + area_data.model_type.ToString() ), Vector3.zero, Quaternion.identity );
		block.name = "Block_" + _block_idx;
		block.transform.SetParent( MainGameManager.RootMap.transform, false );
		block.transform.localPosition = _base_pos;
		block.transform.localRotation = rot;
		list_block.Add( block );

		for( int step = _start_step; step < eventList.Length; step++ ) {
			Vector3 pos_step = _base_pos + forward * MainGameManager.CAMERA_MOVE_UNIT * ( step - _start_step + 1 );
			Vector3 pos_obj = pos_step + forward * FIELD_OBJ_DIST;

			switch( eventList[ step ] ) {
			case EventType.GET_ITEM:
				AddFieldObj( step, SelectName( ITEM_OBJ_NAME, ITEM_OBJ_WEIGHT ), pos_obj + right * Random.Range( -FIELD_OBJ_SIDE, FIELD_OBJ_SIDE ), _rot );
				break;
			case EventType.GET_GOLD:
				AddFieldObj( step, SelectName( COIN_NAME, COIN_WEIGHT ), pos_obj + right * Random.Range( -FIELD_OBJ_SIDE, FIELD_OBJ_SIDE ), _rot );
				break;
			case EventType.TREASURE_TRUE:
			case EventType.TREASURE_FALSE:
				AddTreasure( step, pos_obj, _rot );
				break;
			case EventType.BOSS:
			case EventType.BOSS_DMG_FIELD:
				// 扉は扉前のステップとボスの間
				anim_door.transform.SetParent( MainGameManager.RootMap.transform, false );
				anim_door.transform.localPosition = pos_step - forward * ( MainGameManager.CAMERA_MOVE_UNIT * 0.5f );
				anim_door.transform.localRotation = rot;
				anim_door.Play( "Close" );
				break;
			}

			// T字路の先は曲がってから作る。間違えた道は宝箱で行き止まり
			if( eventList[ step ] == EventType.MAP_T || eventList[ step ] == EventType.MAP_T_LEFT || eventList[ step ] == EventType.MAP_T_RIGHT
				|| eventList[ step ] == EventType.TREASURE_FALSE ) {
				break;
			}
		}
	}

	private static string SelectName( string[] _names, int[] _weight )
	{
		return _names[ SystemCalc.GetRandomIndex( _weight ) ];
	}

	// 採掘物・コイン（名前でInputManagerが判定する）
	private GameObject AddFieldObj( int _step, string _name, Vector3 _pos, int _rot )
	{
		GameObject obj = (GameObject)Instantiate( Resources.Load( "Dungeon/FieldObject/" + _name ), Vector3.zero, Quaternion.identity );
		obj.name = _name;
		obj.transform.SetParent( MainGameManager.RootDynamic.transform, false );
		obj.transform.localPosition = _pos;
		obj.transform.SetLocalRotationY( _rot );

		CoinAnimationScript coin = obj.GetComponent<CoinAnimationScript>();
		if( coin != null ) {
			coin.DoInit();
		}

		FieldObj field_obj = new FieldObj();
		field_obj.step = _step;
		field_obj.obj = obj;
		list_field_obj.Add( field_obj );
		return obj;
	}

	// 宝箱　最深部は財宝とゴールド、間違えた先は道中の敵のドロップ
	private void AddTreasure( int _step, Vector3 _pos, int _rot )
	{
		GameObject obj = AddFieldObj( _step, "treasureChest", _pos, _rot );
		obj.name = "treasureChest[Treasure]";

		TreasureChest chest = obj.GetComponent<TreasureChest>();
		if( eventList[ _step ] == EventType.TREASURE_TRUE ) {
			ExcelData_DungeonArea.EnemyData boss = GetBossEnemy();
			BattleEnemyData boss_data = new BattleEnemyData();
			boss_data.Set( DatabaseManager.Enemy.GetEnemyDataAtId( boss.id ) );
			boss_data.CalcStatus( boss.lv );
			chest.SetData( TREASURE_ITEM_ID, false, (int)( boss_data.jewel * TREASURE_GOLD_RATE ) );
		}
		else {
			int item_id = 0;
			for( int i = 0; i < area_data.list_enemy.Count && item_id == 0; i++ ) {
				item_id = DecideDrop( GetNormalEnemy() );
			}
			if( item_id == 0 ) {
				// 何も当たらなければ鉱石
				item_id = 7000 + element_idx;
			}
			chest.SetData( item_id, true );
		}
	}

	/// <summary>
	/// 進む前に、今いるステップで取らなかった置き物を片付ける
	/// </summary>
	public void CheckTapObject()
	{
		if( !IsTapCheck ) {
			return;
		}
		IsTapCheck = false;

		int step = MainGameManager.DungeonStepNum;
		for( int i = list_field_obj.Count - 1; i >= 0; i-- ) {
			if( list_field_obj[ i ].step > step ) {
				continue;
			}
			// タップされたコインは自分で消える
			if( list_field_obj[ i ].obj != null && !list_field_obj[ i ].obj.name.EndsWith( "_Treated" ) ) {
				Destroy( list_field_obj[ i ].obj );
			}
			list_field_obj.RemoveAt( i );
		}
	}

	/// <summary>
	/// トロッコの前にクリスタルを置く（取らなければ次のイベントまでに消える）
	/// </summary>
	public void SetCrystal()
	{
		Vector3 pos = Singleton<MainGameManager>.Instance.TramGetMovedPos( FIELD_OBJ_DIST );
		pos.y += 3;
		GameObject obj = AddFieldObj( MainGameManager.DungeonStepNum, "crystal", pos, MainGameManager.CameraRot );
		Destroy( obj, MainGameManager.TRAM_EVENT_INTERVAL );
	}
	#endregion

	#region 演出
	public void PlayAnim( AnimType _type )
	{
		switch( _type ) {
		case AnimType.DOOR:
			anim_door.Play( "Open" );
			break;
		}
	}

	/// <summary>
	/// 必殺技中はダンジョンを暗くする
	/// </summary>
	public void SetDeathblowFade( bool _is_fade )
	{
		obj_deathblow_fade.SetActive( _is_fade );
	}
	#endregion

	#region トロッコ
	/// <summary>
	/// 出発前（トロッコ以外はレールを出さない）
	/// </summary>
	public void TramDungeonReset()
	{
		bool is_tram = area_data != null && area_data.type == ExcelData_DungeonArea.Type.EVENT_4;
		obj_rails_inside.SetActive( is_tram );
		obj_rails_outside.SetActive( false );
		bend_dir = 0;
		bend_wait = 0;
	}

	/// <summary>
	/// 建物の外のレールに変える
	/// </summary>
	public void ChangeRailsSet()
	{
		obj_rails_inside.SetActive( false );
		obj_rails_outside.SetActive( true );
	}

	/// <summary>
	/// 分かれ道で曲がる方向を選ぶ（1:右 -1:左）　少しして曲がり終わると入力待ちに戻る
	/// </summary>
	public void SelectBend( int _dir )
	{
		bend_dir = _dir;
		bend_wait = TRAM_TURN_WAIT;
	}

	/// <summary>
	/// トロッコ中の毎フレーム
	/// </summary>
	public void DoUpdate()
	{
		if( bend_dir == 0 ) {
			return;
		}
		bend_wait -= Time.deltaTime;
		if( bend_wait <= 0 ) {
			int dir = bend_dir;
			bend_dir = 0;
			Singleton<MainGameManager>.Instance.TramStart( dir );
		}
	}
	#endregion
}
