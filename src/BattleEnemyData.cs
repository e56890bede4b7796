/*
 * Holds one battle enemy's stats and display data: Set copies a master sheet row, then CalcStatus
 * turns those raw values into battle stats for a level. Set must run before each CalcStatus, since
 * CalcStatus overwrites hp, atk, def, mat, mdf, spd, exp and jewel with derived values and divides
 * exp_mag and jewel_mag by 100 in place. isBoss is not touched by Set and must be set before
 * CalcStatus to get boss scaling.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleEnemyData
{
	public const float EXP_MAG = 1.06f;	// EXP増加量
	public const float JWEL_MAG = 28f;	// Jwel増加量

	// パーツ最大数
	public enum PartsMax { CNT = 5 }

	private const float POISON_ATTACK_PER = 0.5f;		//	毒により自分を攻撃する確率
	private const float PARALYSIS_ATTACK_PER = 0.5f;		//	麻痺により自分を攻撃する確率
	
	// 永続
	public int id;
	public string name;
	public string texture;
	public ExcelData_Enemy.Element element;

	// 個別か？(ステータスシートから取得)
	public int hp_per;			// HP%補正
	public int hp;				// HP
	public int atk;				// 攻撃力		> LV * 3
	public int def;				// 防御力		> LV * 3
	public int mat;				// 魔法攻撃力	> LV * 3
	public int mdf;				// 魔法防御力	> LV * 3
	public int spd;				// 素早さ		> LV * 2
	public int dex;				// 器用さ		> LV * 2
	public int critical;		// 致命傷の倍数	> (LV / 4)%

	// 個別データ(パラメータ算出)
	public int exp;				// 経験値 = (17 * 1.06f ^ (LV -1))
	public int jewel;			// Jewel  = LV * 5 * 28
	/// <summary>
	/// Set loads these as percents; CalcStatus turns them into factors, so 100 means 1.0.
	/// </summary>
	public float exp_mag;		// 経験値	増加補正
	public float jewel_mag;		// Jewel	増加補正
	public float size;					// 敵サイズ
	public float size_move;					// 敵サイズ
	public float offset_pos;				// 敵位置調整
	public float offset_pos_move;				// 敵位置調整
	public float shadow_size;			// 影サイズ
	public Vector2 offset_shadow;		// 影位置オフセット
	public Vector2 leftBottomPer;		// きえるときかざる
	public Vector2 rightTopPer;			// きえるときかざる
	public bool isBoss;							// ボスか？

	
	// パーツ情報
	public ExcelData_Enemy.PartsInfo[] parts;	// パーツ情報
	public bool[] parts_is_dead;				// パーツは破壊された？
	public int partsCnt;						// パーツ個数

	// 戦闘時に固有（状態異常や死んだとき）で変化する状態の値
	public int offset_atk;		// [状態異常]攻撃力
	public int offset_def;		// [状態異常]防御力
	public int offset_mat;		// [状態異常]魔法攻撃力
	public int offset_mdf;		// [状態異常]魔法防御力
	public int offset_spd;		// [状態異常]素早さ


	// ドロップアイテム予定諸々
	public List<ExcelData_Enemy.DropData> list_drop;	// ドロップリスト（drop_id[基本1]付与予定の抽選時に決めれば良いid値）
	public List<int> list_dropfield_id;				// フィールド→ドロップID
	public ExcelData_Enemy.Race race;						// 種族

	// 特攻情報
	public ExcelData_Enemy.Special sp_1;
	public ExcelData_Enemy.Special sp_2;
	public ExcelData_Enemy.Special sp_3;

	// 行動パターン
	public ExcelData_Enemy.ActionType act_type_1;
	public ExcelData_Enemy.ActionType act_type_2;
	public ExcelData_Enemy.ActionType act_type_3;

	// 戦力分類
	public ExcelData_Enemy.UnitType unit_type;
	
	public BattleEnemyData()
	{
		list_drop = new List<ExcelData_Enemy.DropData>();
	}

	// 敵のデータを取得し、固定値を一度だけ設定する
	public void Set( ExcelData_Enemy.EnemyData _data )
	{
		id = _data.id;
		name = _data.name;
		texture = _data.texture;
		hp_per = _data.hp;
		atk = _data.atk;
		def = _data.def;
		mat = _data.mat;
		mdf = _data.mdf;
		spd = _data.spd;
		dex = _data.dex;
		critical = _data.critical;
		
		exp_mag = _data.exp;
		jewel_mag = _data.jewel;
		element = _data.element;//属性
		size = _data.size;
		size_move = _data.size_move;
		offset_shadow = new Vector2( _data.offset_shadow_x, _data.offset_shadow_y );
		shadow_size = _data.shadow_size;
		leftBottomPer = new Vector2( _data.pos_left, _data.pos_top );
		rightTopPer = new Vector2( _data.pos_right, _data.pos_bottom );
		
		offset_pos = _data.offset_img;
		offset_pos_move = _data.offset_img_move;
		
		list_drop.Clear();
		// list_dropfield_id and parts are assigned by reference, so they share the sheet's list
		// and array; list_drop is only cleared.
		list_dropfield_id = _data.list_dropfield_id;
		parts = _data.parts;
		partsCnt = _data.parts_cnt;
		
		sp_1 = _data.sp_1;
		sp_2 = _data.sp_2;
		sp_3 = _data.sp_3;

		act_type_1 = _data.act_type_1;
		act_type_2 = _data.act_type_2;
		act_type_3 = _data.act_type_3;
		
		unit_type = _data.unit_type;
		race = _data.race;
	}

	// エネミーのステータスを計算する処理
	// _lv[in]：エネミーレベル
	public void CalcStatus( int _lv = 1 )
	{
		// EXPの計算方法
		const int BASE_STATUS_VAL	= 100;	// ステータスベース
		const int BASE_EXP_VAL		= 17;	// 経験値ベース
		const int BASE_JEM_VAL		= 5;	// ジェムベース
		const float STATUS_MULT		= 2.5f;	// ステータスの乗数
		const float EXP_MULT		= 20f;	// 経験値乗数
		const float BOSS_MULT		= 3.5f;	// ボス補正
		int	boss_atkmat_up			= 0;	// ボス補正用(レベル帯別でステータスに足す)
		
		// Boss bonus tiers: level 75 and up adds 15 to atk and mat, 50 to 74 adds 10, 35 to 49
		// adds 5, lower adds 0.
		if( _lv >= 75 ){
			boss_atkmat_up = 15;
		}else if( _lv >= 50 ){
			boss_atkmat_up = 10;
		}else if( _lv >= 35 ){
			boss_atkmat_up = 5;
		}
		
		// Example at level 10 with hp_per 150: 9 * 20 + 100 = 280, then 420 for a normal enemy, or
		// 980 then 1470 for a boss.
		hp	= (int)( ( _lv -1 ) * EXP_MULT ) + BASE_STATUS_VAL;
		
		// ボスにする場合はHPを3.5倍、攻撃力と魔法攻撃力をレベル帯別に加算
		if( isBoss )
		{
			hp	= (int)(hp * (float)BOSS_MULT );
			atk		+= boss_atkmat_up;
			mat		+= boss_atkmat_up;
		}
		
		hp	= (int)(hp * ( hp_per / 100f ) );
		// Sheet stat plus level - 1 is clamped to 0..999, scaled by 2.5 and truncated, then 100 is
		// added: sheet atk 20 at level 10 gives 72 + 100 = 172. dex and critical are not
		// recomputed.
		atk		= (int)(Mathf.Clamp( _lv -1 +atk,	0, 999 ) *	STATUS_MULT) + BASE_STATUS_VAL;
		def		= (int)(Mathf.Clamp( _lv -1 +def,	0, 999 ) *	STATUS_MULT) + BASE_STATUS_VAL;
		mat		= (int)(Mathf.Clamp( _lv -1 +mat,	0, 999 ) *	STATUS_MULT) + BASE_STATUS_VAL;
		mdf		= (int)(Mathf.Clamp( _lv -1 +mdf,	0, 999 ) *	STATUS_MULT) + BASE_STATUS_VAL;
		spd		= (int)(Mathf.Clamp( _lv -1 +spd,	0, 999 ) *	STATUS_MULT) + BASE_STATUS_VAL;
		
		// 経験値はレベルごとに1.06倍していく
		float	exp_wk	= BASE_EXP_VAL;
		// Level 1 runs no iterations and keeps 17; level 10 gives 17 * 1.06^9, about 28.7, floored
		// to 28 before exp_mag.
		for( int idx = 1 ; idx < _lv ; ++idx )
		{
			exp_wk *= EXP_MAG;
		}
		exp	= Mathf.FloorToInt( exp_wk );
		exp_mag		/= 100f;
		exp		= (int)(exp	*	exp_mag);
		
		// Jewelは LV * 5 * 28 で設定する
		jewel	= (int)( _lv *	BASE_JEM_VAL *	JWEL_MAG );
		jewel_mag	/= 100f;
		jewel	= (int)(jewel * jewel_mag);
		
		// 各パーツ不能フラグ初期化
		parts_is_dead = new bool[ partsCnt ];
		for( int idx = 0 ; idx < parts_is_dead.Length ; ++idx )
		{
			parts_is_dead[ idx ] = false;
		}
	}

}
