/*
 * Static battle math: DamagePlayer and DamageEnemy turn attacker and defender stats into damage
 * through a fixed chain of steps (base difference, multipliers, random spread, critical roll,
 * floor), while small helpers roll ailment and status chances with Random.value. The damage
 * methods leave results in static state: is_critical and is_weakness are set true on a hit and
 * cleared by the first read of IsCritical or IsWeakness, and WeaknessElement keeps the element of
 * the last weakness hit.
 */
using UnityEngine;

public class BattleCalc
{
	private const float BASE_DAMAGE_OFFSET = 0.5f;					// 基礎ダメージへの補正
	private const float ENEMY_DAMAGE_OFFSET = 0.75f;				// 敵の攻撃補正値
	private const float SATISFACTION_PERCENT = 0.06f;				// クリティカル会心率
	private const float SATISFACTION_POWER = 1.5f;					// クリティカル倍率
	private const float POISON_DMG_PERCENT = 0.03f;					// 毒による最大HPへのダメージ割合
	private const float FIELD_OBSS_DMG_PERCENT = 0.05f;			// フィールドボスの与ダメージ補正
	private const float PARALYSIS_HIT_PERCENT = 0.5f;				// 麻痺により当たらない確率
	private const float PARALYSIS_ATTACK_PERCENT = 0.7f;		// 麻痺中に行動できる確率
	private const float CONFUSION_PERCENT = 0.3f;						// 混乱により自分を攻撃する確率
	private const float BLIGHTNESS_HIT_PERCENT = 0.2f;			// 暗闇により当たらない確率

	// 属性
	public static ExcelData_Item.Element WeaknessElement;						// 弱点とする属性（一番最後に攻撃した属性

	// 状態異常情報
	public class AilmentInfo
	{
		public int cure_turn;					// 回復まで[ターン]
		public float cure_percent;		// 確率清掃[?]
		public bool isbattleend_cure;	// 戦闘終了治癒[?]
		
		public AilmentInfo( int _cure_time, float _cure_per, bool _isbattle_cure )
		{
			cure_turn = _cure_time;
			cure_percent = _cure_per;
			isbattleend_cure = _isbattle_cure;
		}
	}
	/// <summary>
	/// Indexed by ailment number: entry 0 has no cure turns and a zero cure chance, entries 1 to 6
	/// last 4 turns with a 0.5 cure chance, and entry 7 lasts 5 turns and is also cleared at battle
	/// end. An index outside 0 to 7 throws IndexOutOfRangeException in the helpers below.
	/// </summary>
	public static AilmentInfo[] ailment_info = new AilmentInfo[]
	{
		new AilmentInfo(0, 0, false),
		new AilmentInfo(4, 0.5f, false),
		new AilmentInfo(4, 0.5f, false),
		new AilmentInfo(4, 0.5f, false),
		new AilmentInfo(4, 0.5f, false),
		new AilmentInfo(4, 0.5f, false),
		new AilmentInfo(4, 0.5f, false),
		new AilmentInfo(5, 0.5f, true),
	};

	// クリティカルヒット
	private static bool is_critical = false;
	/// <summary>
	/// Read-and-clear flag: after a damage roll sets is_critical, the first read returns true and
	/// resets it, so a second read returns false until the next critical.
	/// </summary>
	public static bool IsCritical
	{
		get
		{
			if( is_critical )
			{
				is_critical = !is_critical;
				return true;
			}
			return false;
		}
	}

	// 弱点をついた
	private static bool is_weakness = false;
	/// <summary>
	/// Same read-and-clear rule as IsCritical, for the flag set by a weakness hit in DamageEnemy.
	/// </summary>
	public static bool IsWeakness
	{
		get
		{
			if( is_weakness )
			{
				is_weakness = !is_weakness;
				return true;
			}
			return false;
		}
	}

	//状態異常治癒ターン取得
	//状態異常番号
	public static int GetAilmentCureTurn(int _ailment_no)
	{
		//数値のみ状態異常治癒ターンを返す。
		return ailment_info[_ailment_no].cure_turn;
	}


	// 状態異常治癒[?]
	public static bool IsCureRandom(int _ailment_no)
	{
		// Random.value lies in 0..1, so a cure_percent of 0.5 succeeds on about half the calls,
		// and entry 0, with 0, never succeeds.
		if (Random.value < ailment_info[_ailment_no].cure_percent)
		{
			return true;
		}
		return false;
	}

	// 戦闘終了時に状態異常治癒するか[?]
	//状態異常番号
	public static bool isBattleEndRelease(int _ailment_no)
	{
		return ailment_info[_ailment_no].isbattleend_cure;
	}


	// 各状態異常のダメージ計算
	// 毒（最大HPの3パーセントをダメージ）
	//毒攻撃ダメージ計算
	//プレイヤー現在HP
	public static int PoisonDamageCalc(int _max_hp)
	{
		//プレイヤー現在HPの３％返す。

		return (int)(_max_hp * (POISON_DMG_PERCENT));
	}

	//遺跡強制戦闘ダメージ計算
	//敵のHPを参照しダメージを返す。
	public static int FieldBossDamageCalc( int _enemy_max_hp )
	{
		// Five percent of the enemy's max HP, truncated: 1000 gives 50, and anything below 20
		// gives 0.
		return (int)(_enemy_max_hp * (FIELD_OBSS_DMG_PERCENT));
	}

	// 麻痺（半分の確率で攻撃が外れる）とか
	public static bool IsParalysisHit()
	{
		// True on draws below 0.5; IsAwake, IsAttackMe and IsBlightnessHit follow the same pattern
		// with 0.7, 0.3 and 0.2.
		if (Random.value < PARALYSIS_HIT_PERCENT)
		{
			return true;
		}
		return false;
	}

	// 7割で自分の攻撃が当たるようになる
	public static bool IsAwake()
	{
		if (Random.value < PARALYSIS_ATTACK_PERCENT)
		{
			return true;
		}
		return false;
	}

	// 3割で自分を攻撃
	public static bool IsAttackMe()
	{
		if (Random.value < CONFUSION_PERCENT)
		{
			return true;
		}
		return false;
	}

	// 2割で攻撃が当たらない
	public static bool IsBlightnessHit()
	{
		if (Random.value < BLIGHTNESS_HIT_PERCENT)
		{
			return true;
		}
		return false;
	}

	// 敵からのダメージ計算
	// バトルエネミーダメージ
	//_player_data	[in]プレイヤー情報
	//_enemy_data	[in/out]敵情報（状態を変化が必要になるバトルエネミーひひい）
	// 戻り値		ダメージ量
	public static int DamagePlayer(Status_Player _player_data , BattleEnemyData _enemy_data )
	{
		string test_dump = "【敵→自分 ダメージの推移ログ】\n";

		int dmg = 0;
		// 物理攻撃か魔法攻撃か決める
		if( _enemy_data.atk >= _enemy_data.mat )
		{
			// 物理攻撃力 ー （防御力 * 0.75f）
			dmg = _enemy_data.atk + _enemy_data.offset_atk - Mathf.FloorToInt( _player_data.def * ENEMY_DAMAGE_OFFSET );
			// Physical when atk is at least mat, so ties go physical; only the chosen stat's
			// offset is added, and defence is scaled by 0.75 and floored. Example: atk 200, offset
			// 0, def 100 gives 200 - 75 = 125.
			test_dump += "dmg(物理攻撃)" + dmg + "\n";
		}
		else
		{
			// 魔法攻撃力 ー （魔法防御 * 0.75f）
			dmg = _enemy_data.mat + _enemy_data.offset_mat - Mathf.FloorToInt( _player_data.mdf * ENEMY_DAMAGE_OFFSET );
			test_dump += "dmg(魔法攻撃)" + dmg + "\n";
		}

		// 乱数は攻撃力/64から攻撃力/32の間のダメージを加算する。
		int rand = Random.Range(
			Mathf.CeilToInt(_enemy_data.atk / 64),
			Mathf.CeilToInt(_enemy_data.atk / 32)
		);
		// atk / 64 and atk / 32 are integer divisions and the int Random.Range excludes its max,
		// so atk 200 adds 3 to 5, giving 128 to 130 in the example above.
		dmg += rand;
		test_dump += "dmg(乱数)" + dmg + "\n";
		if( Random.value < SATISFACTION_PERCENT )				// クリティカルヒットの補正
		{
			dmg *= 1;
			is_critical = true;
		}
		test_dump += "dmg(クリティカル)" + dmg + "\n";
		
		// ダメージ値が低すぎる場合は最低値を保証する
		if( _enemy_data.isBoss )
		{
			// Low results are replaced, not raised: a boss hit under 20 becomes 15 to 22 and any
			// other hit under 10 becomes 8 to 15, so even a negative difference lands in those
			// ranges.
			if( dmg < 20 )
			{
				dmg = UnityEngine.Random.Range( 15, 23 ); 
			}
		}
		else
		{
			if( dmg < 10 )
			{
				dmg = UnityEngine.Random.Range( 8, 16 ); 
			}
		}

		return dmg;
	}


	// 使用アイテムによる敵への基礎ダメージ計算
	// _player_data	[in] プレイヤー情報
	// _enemy_data	[in/out] 敵情報（状態を変化が必要になるバトルエネミーひひい）
	// _item_data	[in] 使用アイテム情報
	// _isFriend	[in] 仲間からの攻撃？
	// _isDeathblow [in] 必殺技？
	// _attack_num	[in] 攻撃回数 倍率計算用
	// [return] ダメージ量
	public static int DamageEnemy(Status_Player _player_data, BattleEnemyData _enemy_data, Item._Data _item_data, bool _isFriend = false, bool _isDeathblow = false, int _attack_num = 1)
	{
		string test_dump = "【自分→敵 ダメージの推移ログ】\n";

		int dmg = 0;
		// 技の消費MPが残りいくつあるかで注目する能力を変化させる
		// 必殺技かどうか
		int mpExpend = CommonLib.Singleton<SkillManager>.Instance.UseMpDown(Mathf.CeilToInt((float)_item_data.ItemData.expend_mp / (float)_attack_num),true);

		if (_isDeathblow)
		{
			mpExpend = 0;
		}

		// Only the player's own magic branch reads this: a non-negative value charges mpExpend
		// through SetMpExpend and keeps full damage, a negative value charges nothing and divides
		// damage by 10.
		int judgeMpValue = PlayerManager.MpCurrent - mpExpend;
		
		// ここで武器レベルがMAXに近いほど威力上昇
		// 0~50％なら通常ダメージ
		// 51~60なら1.2倍
		// 61~80なら1.4倍
		// 81~90なら1.6倍
		// 91~99なら2.0倍
		// 最大なら2.5倍
		
		// 武器レベル
		int level = _item_data.level;
		
		// 魔法が物理より高ければ魔法攻撃
		if (_item_data.ItemData.mat > _item_data.ItemData.atk)
		{
			// 友達の場合はMP判定しない
			if (_isFriend)
			{
				// 味方の魔法攻撃の場合は　魔法攻撃 ー　敵魔法防御力　*　0.5f
				dmg = _player_data.mat - (Mathf.FloorToInt((_enemy_data.mdf + _enemy_data.offset_mdf) * 0.5f));
				dmg = (int)(dmg * ENEMY_DAMAGE_OFFSET);								// 友達の場合はダメージ*0.75f
			}
			else
			{
				// MP判定
				// 決められた消費が以上なら武器補正をなくす
				if (judgeMpValue >= 0)
				{
					// プレイヤーの魔法攻撃の場合は　魔法攻撃 ー　敵魔法防御力　*　0.5f
					dmg = _player_data.mat - (Mathf.FloorToInt((_enemy_data.mdf + _enemy_data.offset_mdf) * 0.5f));
					CommonLib.Singleton<PlayerManager>.Instance.SetMpExpend(mpExpend);			// MP消費
					test_dump += "dmg(魔法攻撃)" + dmg + "\n";
				}
				else
				{
					// プレイヤーの魔法攻撃の場合は　魔法攻撃 ー　敵魔法防御力　*　0.5f
					dmg = _player_data.mat - (Mathf.FloorToInt((_enemy_data.mdf + _enemy_data.offset_mdf) * 0.5f));
					dmg = (int)(dmg / 10);					// ダメージ/10
					test_dump += "dmg(魔法攻撃)" + dmg + "\n";
				}
				
			}
			
		}
		else
		{
			// プレイヤーの物理攻撃の場合は　攻撃力 ー　敵防御力　*　0.5f
			dmg = _player_data.atk - (Mathf.FloorToInt((_enemy_data.def + _enemy_data.offset_def) * 0.5f));
			test_dump += "dmg(物理攻撃)" + dmg + "\n";
		}
		
		// 負の値になることがあるので最低値を保証する。
		if (dmg < 0) dmg = 1;

		// 武器レベルでの補正倍率
		float level_mag = 1.0f;
		// level is divided by GetLevelCap as a float, so a level below the cap picks a bonus
		// from its ratio to the cap, and the 2.5 branch applies at or above the cap.
		if (_item_data.level >= _item_data.GetLevelCap(false))
		{
			// Example with a cap of 50: level 50 gives 2.5, 46 gives 2.0, 41 gives 1.6, 31 gives
			// 1.4, 26 gives 1.2, and 25 stays 1.0 because every ratio test is strictly greater.
			level_mag = 2.5f;
		}
		else if ((float)_item_data.level / _item_data.GetLevelCap(false) > 0.9f)
		{
			level_mag = 2.0f;
		}
		else if ((float)_item_data.level / _item_data.GetLevelCap(false) > 0.8f)
		{
			level_mag = 1.6f;
		}
		else if ((float)_item_data.level / _item_data.GetLevelCap(false) > 0.6f)
		{
			level_mag = 1.4f;
		}
		else if ((float)_item_data.level / _item_data.GetLevelCap(false) > 0.5f)
		{
			level_mag = 1.2f;
		}

		dmg = (int)(dmg * level_mag);
		test_dump += "dmg(武器レベル補正)" + dmg + "\n";


		// 属性による補正
		float element_mag = 1.0f;
		const float ELEMENT_WEAKNESS = 1.4f;		// 弱点倍率
		const float ELEMENT_NOTEXCELLENT	= 0.6f;		// 攻撃無効倍率
		
		// Weakness follows fire over wind, wind over water, water over fire, plus light and dark
		// against each other; the reverse of the three-way cycle gives 0.6, and every other
		// pairing, including the same element, stays 1.0.
		if (_item_data.ItemData.element != ExcelData_Item.Element.NORMAL)
		{
			// アイテムが属性戦撃
			// 敵に対して弱点を攻撃した
			if (
				(_item_data.ItemData.element == ExcelData_Item.Element.FIRE && _enemy_data.element == ExcelData_Enemy.Element.WIND) ||
				(_item_data.ItemData.element == ExcelData_Item.Element.WIND && _enemy_data.element == ExcelData_Enemy.Element.WATER) ||
				(_item_data.ItemData.element == ExcelData_Item.Element.WATER && _enemy_data.element == ExcelData_Enemy.Element.FIRE) ||
				(_item_data.ItemData.element == ExcelData_Item.Element.DARK && _enemy_data.element == ExcelData_Enemy.Element.LIGHT) ||
				(_item_data.ItemData.element == ExcelData_Item.Element.LIGHT && _enemy_data.element == ExcelData_Enemy.Element.DARK)
			)
			{
				// The skill bonus adds to 1.4; is_weakness and WeaknessElement are set only here,
				// so a resisted or neutral hit leaves WeaknessElement at its last value.
				element_mag = ELEMENT_WEAKNESS + CommonLib.Singleton<SkillManager>.Instance.ElementDamageUpSkill(_isFriend);
				is_weakness = true;
				WeaknessElement = _item_data.ItemData.element;		// 警告演出用の保存
				
			}
			else if(
				(_item_data.ItemData.element == ExcelData_Item.Element.WIND && _enemy_data.element == ExcelData_Enemy.Element.FIRE) ||
				(_item_data.ItemData.element == ExcelData_Item.Element.FIRE && _enemy_data.element == ExcelData_Enemy.Element.WATER) ||
				(_item_data.ItemData.element == ExcelData_Item.Element.WATER && _enemy_data.element == ExcelData_Enemy.Element.WIND)
			)
			{
				// 弾かれた処理
				element_mag = ELEMENT_NOTEXCELLENT;
			}
			
		}
		
		dmg = (int)(dmg * element_mag);
		test_dump += "dmg(属性)" + dmg + "\n";

		// ターゲットの頭とか胴とかで倍率変化変化
		float targetMag = CommonLib.Singleton<UiMainGame>.Instance.weak_point.WeakPointMag(_isFriend);
		dmg = (int)(targetMag * dmg);
		test_dump += "dmg(ターゲット倍率)" + dmg + "\n";

		// 乱数は攻撃力/32から攻撃力/16の間のダメージを加算する。
		int rand = UnityEngine.Random.Range(
			Mathf.CeilToInt(_enemy_data.atk / 32),
			Mathf.CeilToInt(_enemy_data.atk / 16)
		);
		// The spread uses the enemy's atk: atk 320 adds 10 to 19.
		dmg += rand; 
		test_dump += "dmg(乱数)" + dmg + "\n";

		// クリティカルヒットの補正
		if (UnityEngine.Random.value < SATISFACTION_PERCENT + CommonLib.Singleton<SkillManager>.Instance.ComplacentPercentUp(_isFriend))	
		{
			// Chance is 0.06 plus the skill bonus; a critical multiplies by 1.5 and truncates, so
			// 101 becomes 151.
			dmg = (int)(SATISFACTION_POWER * dmg);
			is_critical = true;
			test_dump += "dmg(クリティカル)" + dmg + "\n";
		}


		if (!_isFriend) 			UnityEngine.Debug.Log(test_dump);
		// A final negative value becomes 1 to 9; zero is kept.
		if (dmg < 0) dmg = UnityEngine.Random.Range(1, 10);

		return dmg;

	}


}
