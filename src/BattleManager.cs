/*
 * Runs one turn-based battle as a singleton state machine. An encounter leads to StartTurn, which
 * decides whether the enemy or the player acts first. Each action then schedules the next one
 * through timed callbacks, not through DoUpdate, whose switch does nothing for any state. The
 * player's attack (a normal multi-hit attack or the SP deathblow) hands off to ActionFriendAttack,
 * which either lets the friend join in or goes straight to the enemy attack. ActionEnemyAttackEnd
 * applies counter and poison damage, counts down debuffs and ailments and calls PlayerManager's
 * LastAction, and ActionPlayerLastActionEnd picks the next step. The state field and the
 * per-battle counters that StartTurn resets are shared by all of these delayed steps, so a state
 * change often lands well after the call that scheduled it.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// バトル用の処理を管理する
/// </summary>
public class BattleManager : CommonLib.Singleton<BattleManager> {

	//状態異常
	[System.Serializable]
	[System.Flags]
	public enum StatusAilment{
		/// <summary>
		/// Each ailment is one bit, so several can be held together and tested with masks. All
		/// (255) sets the eight low bits, which covers the seven named ailments in bits 0 to 6.
		/// </summary>
		None = 0,
		Blindness = 1 << 0,
		Paralysis = 1 << 1,
		Sleep = 1 << 2,
		Confusion = 1 << 3,
		Poison = 1 << 4,
		Curse = 1 << 5,
		Berserk = 1 << 6,
		All = 255,
	}
	/// <summary>
	/// 状態異常から配列番号を取得する
	/// </summary>
	/// <returns>配列番号.</returns>
	/// <param name="_ailment">状態異常</param>
	public static int GetStatusAilmentIndex( StatusAilment _ailment ){
		// Returns log2 of the flag value plus one, so Blindness (1) gives 1, Sleep (4) gives 3 and
		// Berserk (64) gives 7. Slot 0 is never produced for a single flag. For a combined value
		// the cast truncates, so the highest set bit decides: 3 gives 1.58, which becomes 1, plus
		// one is 2.
		return (int)Mathf.Log((int)_ailment,2)+1;
	}

	//バトルの状態
	public enum State{
		/// <summary>
		/// Members count up from 0 unless a value is set. Turn_Enemy is 4, so Result_Win,
		/// Result_Dead and End follow as 5, 6 and 7, and Turn_Friend is 8, so no two members share
		/// a value.
		/// </summary>
		Standby,
		Wait_Encount,
		Turn_Player,
		Wait_Player,
		Turn_Friend = 8,
		Turn_Enemy = 4,
		Result_Win,
		Result_Dead,
		End
	}
	/// <summary>
	/// Current battle phase. Only this class writes it; other code reads it through IsPlayerTurn
	/// and IsEnd.
	/// </summary>
	private State state = State.Standby;

	/// <summary>
	/// Multiplier used by _CreateEffect when it converts the target position into an effect offset.
	/// </summary>
	private float EFFECT_POS_SCALE = 3.0f;
	/// <summary>
	/// Set to 1 by StartTurn and raised only in the normal branch of ActionPlayerLastActionEnd. It
	/// is fed to DamageAttackUp, so damage bonuses can grow with the number of turns.
	/// </summary>
	private int turn_num = 1;					//攻撃した回数

	//再接近に必要なCT
	private int cooltime_count = 0;
	//溜めゲージ
	private float power_charge = 0;
	//リカバリーを使ったかどうか
	private bool isRecovery = false;
	//怒りを使ったかどうか
	private bool isRages = false;

	//攻撃回数
	private int attack_num = 1;
	/// <summary>
	/// Both counters are reset to 1 in StartTurn. attack_num rises once per player attack action
	/// and friend_attack_num rises once per friend hit; each is passed to AttackTensitionUp for its
	/// own side.
	/// </summary>
	private int friend_attack_num = 1;

	#region プロパティ
	/// <summary>
	/// プレイヤーの行動かどうか
	/// </summary>
	/// <value><c>true</c> if is player turn; otherwise, <c>false</c>.</value>
	public static bool IsPlayerTurn {
		// Static access through the singleton instance; this is true only while the player may
		// choose an action.
		get{ return instance.state == State.Turn_Player; }
	}

	/// <summary>
	/// Becomes true after a win once SetDead's wait is over, after a successful escape, or through
	/// RunAwayEnd.
	/// </summary>
	public static bool IsEnd {
		get{ return instance.state == State.End; }
	}

	/// <summary>
	/// 再エンカウントまでのクールタイム
	/// </summary>
	/// <value>The BA ck_ time.</value>
	public int Cooltime_Count {
		get { return cooltime_count; }
	}
	/// <summary>
	/// 攻撃した回数
	/// </summary>
	/// <value>The turn_ number.</value>
	public int Turn_Num{
		get { return turn_num; }
	}
	/// <summary>
	/// 溜めバーの値
	/// </summary>
	/// <value>The power_ charge.</value>
	public float Power_Charge {
		// Accumulated by SetPowerCharge with no upper bound and cleared by StartTurn and
		// ResetPowerCharge.
		get { return power_charge; }
	}
	/// <summary>
	/// リカバリーを使ったかどうか
	/// </summary>
	/// <value>The is recovery.</value>
	public bool IsRecovery{
		get { return isRecovery; }
	}
	/// <summary>
	/// 怒りを使ったかどうか
	/// </summary>
	/// <value>The is rages.</value>
	public bool IsRages{
		get { return isRages; }
	}
	#endregion

	/// <summary>
	/// エンカウント時の処理
	/// </summary>
	/// <param name="_is_boss">If set to <c>true</c> is boss.</param>
	public void SetEncounter( bool _is_boss = false ){

		// Boss encounters stop after the enemy data is loaded, so StartTurn must be called
		// separately before anyone can act.
		EnemyManager.instance.SetData( _is_boss );
		if( !_is_boss ){
			//通常エンカウントは即戦闘へ
			StartTurn();
		}
	}

	public void SetCoolTime( int _current_time ){
		// Negative input is clamped, so SetCoolTime(-3) stores 0.
		cooltime_count = _current_time;
		if( cooltime_count < 0 ){
			cooltime_count = 0;
		}
	}

	/// <summary>
	/// 溜めにチャージする
	/// </summary>
	public void SetPowerCharge( float _charge_val ){
		// Adds the value as given, so a negative argument lowers the charge.
		power_charge += _charge_val;
	}
	/// <summary>
	/// 溜めをリセットする
	/// </summary>
	public void ResetPowerCharge(){
		power_charge = 0;
	}
	/// <summary>
	/// リカバリーを使用したフラグを立てる
	/// </summary>
	public void Recovery(){
		isRecovery = true;
	}
	/// <summary>
	/// 怒りを使用したフラグを立てる
	/// </summary>
	public void Rages(){
		isRages = true;
	}

	/// <summary>
	/// 各ターンのバトル開始
	/// プレイヤー or モンスター
	/// </summary>
	public void StartTurn(){
		// The enemy strikes first when its spd is above the floor of the player's spd times 1.5
		// and Ran_Percent is below 1.5, or when its first action type is RECOVERY or ITEM_DROP.
		// For example, with a player spd of 20 the threshold is 30, so an enemy spd of 31 passes
		// the first test.
		const float ENEMY_SPD_ult = 1.5f;
		const float ENEMY_SPD_per = 1.5f;

		// Every per-battle counter and flag starts fresh here, so a value from a previous battle
		// does not carry into this one.
		turn_num = 1;
		attack_num = 1;
		friend_attack_num = 1;

		power_charge = 0;
		isRecovery = false;
		isRages = false;

		//プレイヤーと敵、どちらが早いか
        if ((EnemyManager.Data.spd > Mathf.FloorToInt(PlayerManager.EquipStatus.spd * ENEMY_SPD_ult) && EnemyManager.instance.Ran_Percent < ENEMY_SPD_per) ||
			 (EnemyManager.instance.EnemyData.act_type_1 == ExcelData_Enemy.ActionType.RECOVERY || EnemyManager.instance.EnemyData.act_type_1 == ExcelData_Enemy.ActionType.ITEM_DROP))
        {
            Window_Log.Add( EnemyManager.Data.name + StringTable.BATTLE_ENEMY_FIRSTATTACK );

			cooltime_count = 0;
			power_charge = 0;
			isRecovery = false;
			isRages = false;

			// Standby keeps IsPlayerTurn false during the delay, so the player cannot act before
			// the enemy.
			state = State.Standby;

			UiMainGame.instance.CloseTarget();

			// The enemy turn state is set after 0.5 s and the attack follows 0.25 s later, 0.75 s
			// after StartTurn in total.
			TaskManager.WaitAfterExec( 0.5f,() =>{
				state = State.Turn_Enemy;
				StartCoroutine( CommonLib.Method.WaitAfterExec( 0.25f ,() =>{ EnemyManager.Instance.Attack(); } ) );
			});

		}else{
			UiMainGame.instance.SetTarget();
			// With the target shown and the state at Turn_Player, the UI can take the player's
			// command.
			state = State.Turn_Player;
		}
		// Runs in both branches, after the first-strike test above has already read Ran_Percent.
		EnemyManager.instance.SetRandomVal();

	}

	/// <summary>
	/// プレイVERのプレイヤーのオート攻撃
	/// </summary>
	public void ActionPlayerAttack(){
		//攻撃したかどうか
		int totalDmg = 0;
		// Both totalDmg and dmg are captured by the delayed lambdas below. totalDmg adds up the
		// hits and is read later for the MaximumDamage achievement.
		int dmg = 0;

        // The whole action runs 0.1 s after the call, so the state stays unchanged until then.
        TaskManager.WaitAfterExec(0.1f, () =>
        {

            // The SP deathblow runs only when the weapon's SP is full and the skill was chosen in
            // the UI. Resetting both below makes the next attack a normal one.
            if (PlayerManager.IsWeaponSpMax && UiMainGame.IsSkillSelect)
            {
                CommonLib.Singleton<MainGameManager>.Instance.dungeon_map.SetDeathblowFade(true);

                state = State.Wait_Player;
                PlayerManager.instance.ResetCurrentWeaponSp();
                UiMainGame.IsSkillSelect = false;

                //トドメのSPスキルを発動させる
                Item._Data item_data = ItemManager.GetItemData( PlayerManager.CurrentWeaponGuid );

              Window_Log.Add( StringTable.BATTLE_DEATHBLOW_ACTION.Replace( "<player>", PlayerManager.Name ).Replace( "<name>", ItemManager.GetItemData( PlayerManager.CurrentWeaponGuid ).ItemData.skill_name ) );

                float effect_delay = 0;
                // With an enchant, every later step of the deathblow waits an extra 1.5 s so that
                // the enchant effect can play first.
                float enchant_wait = item_data.enchant_id > 0 ? 1.5f : 0;

                EffectDestroyScript effectDestroyScript = _CreateEffect_Deathblow();

                if ( effectDestroyScript == null )
                {
                    // When no deathblow effect is returned, three normal hit effects stand in for
                    // it at 0.35, 0.7 and 1.05 s. Each computes its own damage, and effect_delay
                    // is set to 1.5 s to cover them.
                    effect_delay = 1.5f;

                    StartCoroutine(CommonLib.Method.WaitAfterExec(0.35f, () =>
                    {
                        _CreateEffect(true);

                        dmg = BattleCalc.DamageEnemy(PlayerManager.EquipStatus, EnemyManager.Data, item_data, false, true, 1);
                        dmg = (int)(dmg * SkillManager.instance.SpecialAttackDamageUp());

                        totalDmg += dmg;

                        EnemyManager.Instance.SetDamage(dmg, false, false);


                    }));

                    StartCoroutine(CommonLib.Method.WaitAfterExec(0.7f, () =>
                    {
                        _CreateEffect(true);

                        dmg = BattleCalc.DamageEnemy(PlayerManager.EquipStatus, EnemyManager.Data, item_data, false, true, 1);
                        dmg = (int)(dmg * SkillManager.instance.SpecialAttackDamageUp());

                        totalDmg += dmg;

                        EnemyManager.Instance.SetDamage(dmg, false, false);
                    }));

                    StartCoroutine(CommonLib.Method.WaitAfterExec(1.05f, () =>
                    {
                        _CreateEffect(true);

                        dmg = BattleCalc.DamageEnemy(PlayerManager.EquipStatus, EnemyManager.Data, item_data, false, true, 1);
                        dmg = (int)(dmg * SkillManager.instance.SpecialAttackDamageUp());

                        totalDmg += dmg;

                        EnemyManager.Instance.SetDamage(dmg, false, false);
                    }));
                  
                }
                else
                {
                    Vector3 defPos = EnemyManager.instance.obj_root_enemy.LocalPos();

                    effect_delay = effectDestroyScript.effect_Time;

                    // ダメージ計算
                    dmg = BattleCalc.DamageEnemy(PlayerManager.EquipStatus, EnemyManager.Data, item_data, false, true, 1);
                    // With an effect, damage is computed once and then multiplied by five. It is
                    // split evenly over dmg_Count timed hits using integer division, so 1000 over
                    // 3 hits deals 333 each (999 in all) while totalDmg records 1000.
                    dmg = (int)(dmg * SkillManager.instance.SpecialAttackDamageUp() * SkillManager.instance.BurstRaceSkill(false));	//スキルでの攻撃力の倍率
                    dmg = dmg * 5;

                    totalDmg += dmg;
                    bool is_critial = BattleCalc.IsCritical;      // クリティカル計算
                    for (int i = 0; i < effectDestroyScript.dmg_Count; i++)
                    {
                        // damageDelay[i] is read when each task is scheduled, so every hit lands
                        // at the time the effect gives for it.
                        TaskManager.WaitAfterExec(effectDestroyScript.damageDelay[i], () =>
                        {
                            EnemyManager.Instance.SetDamage(dmg / effectDestroyScript.dmg_Count, false, true);
                        });
                    }
                    // The enemy root is moved back to the position saved before the effect 1 s
                    // after the last hit. This reads damageDelay[dmg_Count - 1], so dmg_Count must
                    // be at least 1.
                    TaskManager.WaitAfterExec(effectDestroyScript.damageDelay[effectDestroyScript.dmg_Count - 1] + 1.0f, () =>
                    {
                        EnemyManager.instance.obj_root_enemy.transform.localPosition = defPos;
                    });

                }

                // The enchant sphere appears 0.4 s after the deathblow effect ends.
                if (item_data.enchant_id > 0)
                {
                    //エンチャントのエフェクトを出す
                    TaskManager.WaitAfterExec( effect_delay + 0.4f, () =>
                    {
                        GameObject go = ( (GameObject)NGUITools.AddChild( UiMainGame.instance.gameObject, Resources.Load( "Effect/Effect_Monster_Shpere" ) as GameObject ) );
                        go.GetComponent<Effect_MonsterSphere>().Set( item_data.enchant_id );
                    } );
                }


                MainGameManager.Instance.ShakeCamera( effect_delay );

                StartCoroutine( CommonLib.Method.WaitAfterExec( effect_delay + enchant_wait,
                    () =>
                    {
                        // The debuff skill check waits until the effect and any enchant have
                        // finished.
                        SkillManager.instance.CheckDebuffSkill();
                    } ) );

                // At effect_delay + 0.55 s every hit has already landed in both paths (the last
                // fallback hit is at 1.05 s against 2.05 s here), so totalDmg is complete when the
                // achievement reads it.
                StartCoroutine(CommonLib.Method.WaitAfterExec(effect_delay + enchant_wait + 0.55f, () =>
                    {
                        CommonLib.Singleton<MainGameManager>.Instance.dungeon_map.SetDeathblowFade(false);

                        PlayerManager.instance.AddWeaponSp( true,1.0f);

                        AchievementManager.AddAchievementData( AchievementManager.Type.MaximumDamage, totalDmg );
                      
                        StartCoroutine(CommonLib.Method.WaitAfterExec(0.05f, () =>
                        {
                            UiMainGame.instance.CloseLayoutDeathblow();

                            if (EnemyManager.IsCurrentDead)
                            {
                                state = State.Result_Win;
                                // SetDead returns how long the death takes, and End is set only
                                // after that wait.
                                StartCoroutine( CommonLib.Method.WaitAfterExec( EnemyManager.Instance.SetDead(), () =>
                                    {
                                        state = State.End;
                                    } ) );
                            }
                            else
                            {
                                // PartsDeadCheck returns an extra wait, which is added to the
                                // delay before the friend acts.
                                float wait = EnemyManager.instance.PartsDeadCheck();

                                 state = State.Turn_Friend;

                                StartCoroutine(CommonLib.Method.WaitAfterExec(0.25f + wait, () =>
                                {
                                    ActionFriendAttack();
                                }));
                            }
                        }));
                    } )
                );
                // The return keeps the normal attack code below from also running for a deathblow.
                return;
            }

            //攻撃エフェクトからダメージ表示までの待機時間
            float ATTACK_WAIT = 0;

            //目つまし攻撃によって miss しているか
            if (PlayerManager.instance.IsStatusAilment(StatusAilment.Blindness) && !BattleCalc.IsBlightnessHit())
            {
                // A miss from blindness uses up the player's action; the friend gets its chance
                // 0.6 s later.
                ActionPlayerAttackMiss();
                state = State.Turn_Friend;
                StartCoroutine(CommonLib.Method.WaitAfterExec(0.6f, () =>
                {
                    ActionFriendAttack();
                }));
            }
            else
            {
                if (PlayerManager.instance.IsStatusAilment(StatusAilment.Confusion))
                {
                    Window_Log.Add(PlayerManager.Name + StringTable.BATTLE_PLAYER_CONFUSION_STATE);
                    // A confused player who does not hit themselves still attacks, but the hits
                    // start 0.6 s later so that the confusion log is read first.
                    ATTACK_WAIT = 0.6f;
                    if (BattleCalc.IsAttackMe())
                    {
                        StartCoroutine(CommonLib.Method.WaitAfterExec(0.6f, () =>
                        {
                            Window_Log.Add(PlayerManager.Name + StringTable.BATTLE_PLAYER_ATTACKME);
                            // Self-damage is a tenth of the base atk, rounded down: atk 57 deals
                            // 5.
                            PlayerManager.instance.SetDamage(Mathf.FloorToInt(PlayerManager.BaseStatus.atk / 10.0f));

                            state = State.Turn_Friend;
                            StartCoroutine(CommonLib.Method.WaitAfterExec(0.6f, () =>
                            {
                                ActionFriendAttack();
                            }));
                        }));
                        return;
                    }
                }
                else if (PlayerManager.instance.IsStatusAilment(StatusAilment.Paralysis) && !BattleCalc.IsParalysisHit())
                {
                    // If paralysis stops the player, only the log and the miss direction run, and
                    // the turn passes to the friend after 0.6 s.
                    ActionPlayerNotMove();
                    ATTACK_WAIT = 0.6f;
                    state = State.Turn_Friend;
                    StartCoroutine(CommonLib.Method.WaitAfterExec(0.6f, () =>
                    {
                        ActionFriendAttack();
                    }));
                    return;
                }

                Window_Log.Add(StringTable.BATTLE_PLAYER_ATTACK.Replace("<player>", PlayerManager.Name));

                //武器のスキルをチェック
                Item._Data item_data = ItemManager.GetItemData(PlayerManager.CurrentWeaponGuid);
                ExcelData_Item.ItemData item_db = DatabaseManager.Item.GetItemDataAtId(item_data.item_id);
                // Wait_Player blocks further input while the hits play out.
                state = State.Wait_Player;

                const float SPD_BORDER = 80;
                float ATTACK_TIME_INTERVAL = 0.3f;

                //攻撃回数を決めます。
                //所有SPDを80＋スキルで増えた回数で割った値を確率とし、N-1回まで攻撃せずに攻撃回数が決まります。

                //スキル効果で、攻撃回数の最大値が上昇
                int attack_cnt = 1;
                // Hit count roll: the chance starts at spd/80 divided by the maximum hit count,
                // capped at 0.95. It jumps to 0.95 while spd/80 is at least the hit number, and
                // halves after each success. Example: spd 100 with a maximum of 3 gives 1.25 and a
                // starting chance of 0.42. For the 2nd hit 1.25 ≥ 1, so the chance is 0.95, then
                // it halves to 0.475 for the 3rd hit. A maximum of 1 skips the loop and gives one
                // hit.
                int item_max_attack_cnt = SkillManager.instance.MaxAttackPlus(item_db.hit);

                float spd_per_val = (float)(PlayerManager.EquipStatus.spd) / SPD_BORDER;
                float MAX_PROB = 0.95f;
                float PROB_PER = 0.5f;
                float spd_per_rand = Mathf.Clamp((float)spd_per_val / item_max_attack_cnt, 0, MAX_PROB);
                for (int i = 1; i < item_max_attack_cnt; i++)
                {
                    if (spd_per_val >= i)
                    {
                        spd_per_rand = MAX_PROB;
                    }
                    if (UnityEngine.Random.value > spd_per_rand)
                    {
                        break;
                    }
                    spd_per_rand *= PROB_PER;
                    attack_cnt++;
                }
                // A skill may adjust the rolled count after the loop; the false argument marks it
                // as the player's attack.
                attack_cnt = SkillManager.instance.AttackCountPlus(attack_cnt, false);

                //攻撃回数によって戦闘時間が変わるので、ディレイをかける
                float attack_end_wait = ATTACK_TIME_INTERVAL * (attack_cnt + 1);
                attack_end_wait += 0.3f;

                //攻撃回数スキルのログを表示する
                SkillManager.instance.SkillDisplay(ExcelData_Skill.LogDisplayTiming.Attack);

                //エフェクト
                //攻撃エフェクトが出てきてからダメージを表示する
                StartCoroutine(CommonLib.Method.WaitAfterExec(ATTACK_WAIT, () =>
                {
                    // The multiplier is computed once per action, before attack_num is raised, so
                    // the first action uses 1.
                    float skillAttackMag = SkillManager.instance.AttackTensitionUp(attack_num, false) * SkillManager.instance.DamageAttackUp(turn_num) * SkillManager.instance.BurstRaceSkill(false) * SkillManager.instance.MaximUp() * SkillManager.instance.ConsumptionAttack();
                    Debug.Log("スキルでの攻撃力の倍率 (×" + skillAttackMag.ToString("F2") + ")");
                    attack_num++;
                    Debug.Log("攻撃回数" + attack_num + "回");

                    for (int i = 0; i < attack_cnt; i++)
                    {
                        // The copy gives each lambda its own hit index instead of the shared loop
                        // variable.
                        int cnt = i;
                        // Hit effects are spaced 0.3 s apart, and each hit's damage lands 0.1 s
                        // after its effect.
                        StartCoroutine(CommonLib.Method.WaitAfterExec(ATTACK_TIME_INTERVAL * (i), () =>
                        {
                            _CreateEffect(true);

                            TaskManager.WaitAfterExec(0.1f, () =>
                            {
                                // ダメージ計算
                                dmg = BattleCalc.DamageEnemy(PlayerManager.EquipStatus, EnemyManager.Data, item_data, false, false, 1);


                                dmg = Mathf.FloorToInt(dmg * skillAttackMag);	//スキルでの攻撃力の倍率
                                // Hit k (counting from 0) is divided by k + 1, so a base of 300
                                // gives 300, 150 and 100 over three hits.
                                dmg = Mathf.FloorToInt(dmg / (cnt + 1));            // 攻撃回数で割り振り計算
                                totalDmg += dmg;

                                // The last argument is true for multi-hit attacks.
                                EnemyManager.instance.SetDamage(dmg, false, attack_cnt > 1);

                                // 武器のSPを上げる
                                PlayerManager.Instance.AddWeaponSp(false, 1.0f / attack_cnt);
                            });

                        }));
                    }
                }));

                // The last hit lands at 0.3 × (attack_cnt − 1) + 0.1 s, before attack_end_wait, so
                // the death check sees the full damage.
                StartCoroutine(CommonLib.Method.WaitAfterExec(attack_end_wait + ATTACK_WAIT, () =>
                {
                    AchievementManager.AddAchievementData(AchievementManager.Type.MaximumDamage, totalDmg);

                    if (EnemyManager.IsCurrentDead)
                    {
                        state = State.Result_Win;
                        StartCoroutine(CommonLib.Method.WaitAfterExec(EnemyManager.Instance.SetDead(), () =>
                        {
                            state = State.End;
                        }));
                    }
                    else
                    {
                        // Turn_Friend is set before PartsDeadCheck runs, and the friend acts after
                        // 0.25 s plus the time PartsDeadCheck returns.
                        state = State.Turn_Friend;

                        float wait = EnemyManager.instance.PartsDeadCheck();  // パーツ破壊感知

                        StartCoroutine(CommonLib.Method.WaitAfterExec(0.25f + wait, () =>
                        {
                            ActionFriendAttack();
                        }));
                    }
                }));

            }
        });
	}

    // 味方の行動
    public void ActionFriendAttack()
    {

        // Without a friend the enemy attacks at once and the state is left as it was.
        if (PlayerManager.FriendData == null)
        {

            EnemyManager.Instance.Attack();
            return;
        }

        // A registered friend joins in half the time and any other helper 30% of the time; they
        // act when Random.value is at or below that rate.
        float friend_rate = PlayerManager.FriendData.IsFriend ? 0.5f : 0.3f;
        if (UnityEngine.Random.value > friend_rate)
        {
            EnemyManager.Instance.Attack();
            return;
        }

        // つられて攻撃
        {
            {
                Window_Log.Add(PlayerManager.FriendData.Name + StringTable.BATTLE_FRIEND_PURSUIT);
            }
        }

        UiMainGame.instance.SetFriendIconAttack();

        ExcelData_Item.ItemData item_db = PlayerManager.FriendData.MainWeapon.ItemData;

        // Wait_Player stays in effect while the friend's hits play.
        state = State.Wait_Player;

        #region 攻撃処理

        const float SPD_BORDER = 80;
        const float ATTACK_TIME_INTERVAL = 0.2f;

        //攻撃回数を決めます。
        //所有SPDを80＋スキルで増えた回数で割った値を確率とし、N-1回まで攻撃せずに攻撃回数が決まります。

        //スキル効果で、攻撃回数の最大値が上昇
        int attack_cnt = 1;
        // Same hit-count roll as the player's, with the friend's weapon hit value as the maximum.
        int item_max_attack_cnt = SkillManager.instance.MaxAttackPlus(item_db.hit);

        float spd_per_val = (float)( PlayerManager.EquipStatus.spd ) / SPD_BORDER;
        const float MAX_PROB = 0.95f;
        const float PROB_PER = 0.5f;
        float spd_per_rand = Mathf.Clamp((float)spd_per_val / item_max_attack_cnt, 0, MAX_PROB);
        for ( int i = 1 ; i < item_max_attack_cnt; i++)
        {
            if ( spd_per_val >= i )
            {
                spd_per_rand = MAX_PROB;
            }
            if ( UnityEngine.Random.value > spd_per_rand )
            {
                break;
            }
            spd_per_rand *= PROB_PER;
            attack_cnt++;
        }
        // The true argument asks for the friend's version of the hit-count skill.
        attack_cnt = SkillManager.instance.AttackCountPlus(attack_cnt, true);


        //攻撃回数によって戦闘時間が変わるので、ディレイをかける
        float ATTACK_WAIT = ATTACK_TIME_INTERVAL * attack_cnt + 1.0f;

        //攻撃回数スキルのログを表示する
        SkillManager.instance.SkillDisplayFriend(ExcelData_Skill.LogDisplayTiming.Attack);

        //スキルによる攻撃力増減
        float skillAttackMag = SkillManager.instance.AttackTensitionUp( friend_attack_num, true ) * SkillManager.instance.BurstRaceSkill(true);
        Debug.Log("スキルでの攻撃力の倍率 (" + skillAttackMag.ToString("F2") + ")");

        for (int i = 0; i < attack_cnt; i++)
        {
            int cnt = i;
            StartCoroutine(CommonLib.Method.WaitAfterExec(ATTACK_TIME_INTERVAL * (i), () =>
            {
                _CreateEffect(false);

                TaskManager.WaitAfterExec(0.1f, () =>
                {
                    // Damage uses the friend's status and main weapon, and true marks it as friend
                    // damage.
                    int dmg = BattleCalc.DamageEnemy(PlayerManager.FriendData.Status, EnemyManager.Data, PlayerManager.FriendData.MainWeapon, true, false, 1);

                    // The friend's damage is scaled by the skill multiplier worked out above.
                    dmg = Mathf.FloorToInt(dmg * skillAttackMag);	//スキルでの攻撃力の倍率
                    dmg = Mathf.FloorToInt(dmg / (cnt + 1));               // 攻撃回数で割り振り計算
                    // Raised once per hit, but only the next friend action sees the new value,
                    // since the multiplier above is already fixed.
                    friend_attack_num++;

                    EnemyManager.instance.SetDamage(dmg, true, attack_cnt > 1);
                });

            }));
        }


        #endregion 攻撃処理


        // After all hits, the battle ends in a win or passes to the enemy 0.1 s after any
        // part-break wait.
        TaskManager.WaitAfterExec(ATTACK_WAIT, () =>
        {
            if (EnemyManager.IsCurrentDead)
            {
                state = State.Result_Win;
                StartCoroutine(CommonLib.Method.WaitAfterExec(EnemyManager.Instance.SetDead(), () =>
                {
                    state = State.End;
                }));
            }
            else
            {
                float wait = EnemyManager.instance.PartsDeadCheck();  // パーツ破壊感知
                state = State.Turn_Enemy;
                StartCoroutine(CommonLib.Method.WaitAfterExec(0.1f + wait, () =>
                {
                    EnemyManager.Instance.Attack();
                }));
            }
        });
    }
    /// <summary>
    /// SP必殺エフェクトの生成
    /// </summary>
    /// <returns>The create effect deathblow.</returns>
    public EffectDestroyScript _CreateEffect_Deathblow()
	{
		// Builds the resource path from the weapon type folder, then a rarity prefix. NORMAL and
		// RARE end in the element name, HIGH_RARE and SUPER_RARE in the item id. For example, a
		// RARE FIRE sword gives Effect/WeaponEffect/Deathblow/Sword/Sword_R_Deathblow_fire.
		Item._Data item_data = ItemManager.GetItemData( PlayerManager.CurrentWeaponGuid );
		ExcelData_Item.ItemData item_Data = DatabaseManager.Item.GetItemDataAtId( item_data.item_id );

		GameObject go = null;
		string path = "Effect/WeaponEffect/Deathblow/";
		//武器の種類によってエフェクトのパスを決める
		switch ( item_Data.type )
		{
		case ExcelData_Item.Type.SWORD:	path += "Sword/Sword_"; break;
		case ExcelData_Item.Type.LARGE_SWORD: path += "LargeSword/LargeSword_"; break;
		case ExcelData_Item.Type.DAGGER: path += "Dagger/Dagger_"; break;
		case ExcelData_Item.Type.SPEAR:	path += "Spear/Spear_"; break;
		case ExcelData_Item.Type.AX: path += "Axe/Axe_"; break;
		case ExcelData_Item.Type.MAGIC: path += "Magic/Magic_"; break;
		case ExcelData_Item.Type.SICKLE: path += "Sickle/Sickle_"; break;
		}

		switch ( item_Data.rarity )
		{
		case ExcelData_Item.Rarity.NORMAL:	path += "N_Deathblow_" + GetElementString( item_Data.element ); break;
		case ExcelData_Item.Rarity.RARE: path += "R_Deathblow_" + GetElementString( item_Data.element ); break;
		case ExcelData_Item.Rarity.HIGH_RARE: path += "HR_Deathblow_" + item_Data.id; break;
		case ExcelData_Item.Rarity.SUPER_RARE: path += "SR_Deathblow_" + item_Data.id; break;
		}

		// A null here makes the method return null, and the caller then uses its three-hit
		// fallback.
		go = EffectManager.Add_3DAtRes( path );
		if( go != null )
		{
			go.transform.SetLocalPositionZ( go.LocalPos().z );
			Vector3 target = UiMainGame.TargetPos;
			switch ( item_Data.rarity )
			{
			// NORMAL has no break and falls through, so it uses the same position as RARE.
			case ExcelData_Item.Rarity.NORMAL:

			case ExcelData_Item.Rarity.RARE:
				go.transform.SetLocalPositionX( 0.0f );
				go.transform.SetLocalPositionY( 6.69f );
				break;
			case ExcelData_Item.Rarity.HIGH_RARE:
				go.transform.SetLocalPositionX( 0.0f );
				go.transform.SetLocalPositionY( 6.4f );
				go.transform.SetLocalPositionZ( 11.82f );
				break;
			case ExcelData_Item.Rarity.SUPER_RARE:
				go.transform.SetLocalPositionX( 0.0f );
				go.transform.SetLocalPositionY( 6.4f );
				go.transform.SetLocalPositionZ( 11.82f );
				break;
			}

			// The caller reads effect_Time, dmg_Count and damageDelay from this component to time
			// the deathblow hits.
			return go.GetComponent<EffectDestroyScript>();
		}
		else
		{
			Debug.Log( "effect not foound path:" + path );
			return null;
		}
	}

	private string GetElementString( ExcelData_Item.Element _element )
	{
		// An element not listed below leaves the string empty, so the path ends right after the
		// rarity part.
		string ret = string.Empty;
		switch ( _element )
		{
		case ExcelData_Item.Element.FIRE: ret = "fire"; break;
		case ExcelData_Item.Element.WATER: ret = "water"; break;
		case ExcelData_Item.Element.WIND: ret = "wind"; break;
		case ExcelData_Item.Element.LIGHT: ret = "light"; break;
			case ExcelData_Item.Element.DARK: ret = "dark" ; break;
        }
		return ret;
	}

	public void _CreateEffect( bool _isplayer = true )	// プレイヤーのなら、true、フレンドのなら、false
	{
		// A player weapon guid is needed even for the friend's effect; without one, no effect is
		// made.
		if( !string.IsNullOrEmpty( PlayerManager.CurrentWeaponGuid ) )
		{
			Item._Data item_data = null;
			if( _isplayer )
			{
				// プレイヤー
				item_data = ItemManager.GetItemData( PlayerManager.CurrentWeaponGuid );
			}
			else
			{
				// フレンド
				item_data = PlayerManager.FriendData.MainWeapon;
			}
			ExcelData_Item.ItemData item_Data = DatabaseManager.Item.GetItemDataAtId( item_data.item_id );

			GameObject go = null;

			// With no item data, go stays null and nothing is placed.
			if( item_Data != null )
			{
				// Path layout is type folder, rarity prefix, then Attack_ and the element. A
				// SUPER_RARE WATER dagger gives
				// Effect/WeaponEffect/NormalAttack/Dagger/Dagger_SR_Attack_water.
				string path = "Effect/WeaponEffect/NormalAttack/";

				//武器の種類によってエフェクトのパスを決める
				switch ( item_Data.type )
				{
				case ExcelData_Item.Type.SWORD:    path += "Sword/Sword_"; break;
				case ExcelData_Item.Type.LARGE_SWORD:      path += "LargeSword/LargeSword_"; break;
				case ExcelData_Item.Type.DAGGER:     path += "Dagger/Dagger_"; break;
				case ExcelData_Item.Type.SPEAR:     path += "Spear/Spear_"; break;
				case ExcelData_Item.Type.AX:         path += "Axe/Axe_"; break;
				case ExcelData_Item.Type.MAGIC:       path += "Magic/Magic_"; break;
				case ExcelData_Item.Type.SICKLE:       path += "Sickle/Sickle_"; break;
				}

				switch ( item_Data.rarity )
				{
				case ExcelData_Item.Rarity.NORMAL:   path += "N_"; break;
				case ExcelData_Item.Rarity.RARE:     path += "R_"; break;
				case ExcelData_Item.Rarity.HIGH_RARE:     path += "HR_"; break;
				case ExcelData_Item.Rarity.SUPER_RARE:     path += "SR_"; break;
				}

				path += "Attack_";

				switch ( item_Data.element )
				{
				case ExcelData_Item.Element.FIRE:		path += "fire"; break;
				case ExcelData_Item.Element.WATER:		path += "water"; break;
				case ExcelData_Item.Element.WIND:		path += "wind"; break;
				case ExcelData_Item.Element.LIGHT:		path += "light"; break;
				case ExcelData_Item.Element.DARK:		path += "dark"; break;
				}

				go = EffectManager.Add_3DAtRes( path );
			}

			if( go != null )
			{
				go.transform.SetLocalPositionZ( go.LocalPos().z );
				Vector3 target = UiMainGame.TargetPos;
				go.transform.SetLocalPositionY( go.LocalPos().y + target.y / UiMainGame.TargetAreaSize.x * EFFECT_POS_SCALE );
				go.transform.SetLocalPositionX( target.x / UiMainGame.TargetAreaSize.y * EFFECT_POS_SCALE );

				// Both branches end by setting X to 0 and Y to 6.69, so the effect ends up at that
				// position whether the player or the friend attacks.
				if( !_isplayer )
				{
					go.transform.SetLocalPositionX( 0.0f );
					go.transform.SetLocalPositionY( 6.69f );

				}
				else
				{
					go.transform.SetLocalPositionX( 0.0f );
					go.transform.SetLocalPositionY( 6.69f );
				}

			}
		}
	}

	/// <summary>
	/// プレイヤーの攻撃が外れた
	/// </summary>
	public void ActionPlayerAttackMiss(){
		//行動した側に向かって当たり判定を進ませる
		EnemyManager.Instance.SetMissDirection();

		// Only the miss direction and the log are handled here; the caller moves the turn to the
		// friend.
		Window_Log.Add( StringTable.BATTLE_PLAYER_MISS );
	}

	public void ActionPlayerNotMove(){
		//行動した側に向かって当たり判定を進ませる
		EnemyManager.Instance.SetMissDirection();
		// Same handling as a miss, but the log names the player as unable to move.
		Window_Log.Add( PlayerManager.Name + StringTable.BATTLE_PLAYER_NOTMOVE );
	}

	/// <summary>
	/// プレイヤーの逃走処理
	/// </summary>
	public void ActionPlayerEscape(){

        // Example: with an EscapePercent of 0 and spd 30 against the enemy's 10, the chance is 0.5
        // + 0.2 + 0.2 = 0.9. With spd 5 against 10, it is halved to 0.25.
        const float ESCAPE_BASE = 0.50f;       // 逃げられる確率の基礎値
		float escape_per = ESCAPE_BASE + PlayerManager.EscapePercent;


		// Bosses refuse the escape with only a log line, and the state is left unchanged.
		if( EnemyManager.Data.isBoss ){
			Window_Log.Add( StringTable.BATTLE_ESCAPE_NOT );
			return;
		}

        // スピードを加味して補正する
		if( PlayerManager.EquipStatus.spd < EnemyManager.Data.spd ){
			escape_per /= 2;
		}

		if( PlayerManager.EquipStatus.spd >= EnemyManager.Data.spd * 2 ){
			escape_per += 0.2f;
		}

		if( PlayerManager.EquipStatus.spd >= EnemyManager.Data.spd * 3 ){
			escape_per += 0.2f;
		}

		Window_Log.Add( StringTable.BATTLE_ESCAPE_TRY );

		UiMainGame.instance.CloseTarget();
		// Standby during the 0.5 s before the roll keeps the player from acting again.
		state = State.Standby;

		TaskManager.WaitAfterExec( 0.5f,() =>{
			// The escape succeeds when the chance is at or above Ran_Percent. On failure the enemy
			// attacks 1 s later.
			if( escape_per >= EnemyManager.instance.Ran_Percent ){
				//逃走成功
				EnemyManager.Instance.SetEscape();
				StartCoroutine( CommonLib.Method.WaitAfterExec( 1.0f, () => {
					// SetRandomVal runs before End is set after a successful escape.
					EnemyManager.instance.SetRandomVal();
					state = State.End;
				} ) );
			}else{
				Window_Log.Add( StringTable.BATTLE_ESCAPE_FAILURE );

				state = State.Turn_Enemy;
				StartCoroutine( CommonLib.Method.WaitAfterExec( 1.0f, () => {
					EnemyManager.Instance.Attack();
				} ) );
			}
		});
	}

	/// <summary>
	/// 敵の攻撃終了後の処理
	/// </summary>
	public void ActionEnemyAttackEnd( bool _isdamage = true ){
		// Runs the follow-up as a coroutine so the waits between the steps below can yield.
		StartCoroutine( _ActionEnemyAttackEnd( _isdamage ) );
	}

	/// <summary>
	/// 敵の攻撃終了後の処理
	/// </summary>
	private IEnumerator _ActionEnemyAttackEnd( bool _isdamage ){

		float scale_enemy = EnemyManager.Data.size;
		// Restores the enemy's scale to its data size, with Z at 1.
		EnemyManager.instance.obj_root_enemy.transform.localScale = new Vector3( scale_enemy, scale_enemy, 1.0f );

		// A counter is only possible when the attack dealt damage and the player is awake.
		if(_isdamage){
			if( !PlayerManager.instance.IsStatusAilment( StatusAilment.Sleep ) ){
				//プレイヤーへ攻撃
				int dmg = BattleCalc.DamagePlayer( PlayerManager.EquipStatus, EnemyManager.Data );

				// カウンターダメージ軽減計算を入れる
				int counter_dmg = SkillManager.instance.CounterDmg( dmg );		// 本来のダメージから見て、どれくらい反射するか

				if ( counter_dmg != 0 )
				{
					//カウンターされた
					Window_Log.Add( PlayerManager.Name + StringTable.BATTLE_COUNTER );
					yield return new WaitForSeconds( 0.2f );
					EnemyManager.instance.SetDamage( counter_dmg, false );
					yield return new WaitForSeconds( 0.5f );

					if ( EnemyManager.IsCurrentDead )
					{
						state = State.Result_Win;
						// If the counter kills the enemy, the coroutine ends here without poison,
						// debuff or ailment steps, and LastAction is not called.
						yield return new WaitForSeconds( EnemyManager.Instance.SetDead() );
						state = State.End;
						yield break;
					}
					else
					{
						float wait = EnemyManager.instance.PartsDeadCheck();
					}
				}
			}
		}

		//毒ダメージ
		if( EnemyManager.instance.IsStatusAilment( StatusAilment.Poison ) ){
			// Poison damage is worked out from the enemy's hp. A poison kill ends the coroutine
			// the same way a counter kill does.
			int poison_dmg = BattleCalc.PoisonDamageCalc( EnemyManager.Data.hp );
			yield return new WaitForSeconds( 0.2f );

			EnemyManager.instance.SetDamage( poison_dmg, false );
			yield return new WaitForSeconds( 0.5f );

			if ( EnemyManager.IsCurrentDead )
			{
				state = State.Result_Win;
				yield return new WaitForSeconds( EnemyManager.Instance.SetDead() );
				state = State.End;
				yield break;
			}
			else
			{
				float wait = EnemyManager.instance.PartsDeadCheck();
			}
		}

		//debuff
		for( int i = 0; i < EnemyManager.instance.debuff_cnt.Length; i++ ){

			//カウント消化
			if( EnemyManager.instance.debuff_cnt[i] > 0 ){
				EnemyManager.instance.debuff_cnt[i]--;
				if( EnemyManager.instance.debuff_cnt[i] == 0 ){
					Window_Log.Add( EnemyManager.Data.name + StringTable.BATTLE_CURE_DEBUFF );
					switch( i ){
					case 0: EnemyManager.Data.offset_atk = 0; break;
					case 1: EnemyManager.Data.offset_def = 0; break;
					case 2: EnemyManager.Data.offset_mat = 0; break;
					case 3: EnemyManager.Data.offset_mdf = 0; break;
					case 4: EnemyManager.Data.offset_spd = 0; break;
					}
				}
			}
		}

		//status ailment
        for(int i = 0; i < EnemyManager.instance.ailment_cnt.Length - 1; i ++ )
        {
            StatusAilment ailment = (StatusAilment)Mathf.Pow(2, i);
            int ailment_no = GetStatusAilmentIndex( ailment );

            //カウント消化
            if ( EnemyManager.instance.IsStatusAilment( ailment ) )
            {

                EnemyManager.instance.ailment_cnt[ailment_no]--;

                // Once the count reaches 0, each later enemy turn lowers it further and rolls the
                // random cure again until it succeeds.
                if ( EnemyManager.instance.ailment_cnt[ailment_no] <= 0 )
                {
                    if ( BattleCalc.IsCureRandom( ailment_no ) )
                    {
                        EnemyManager.instance.CureStatusAilment( ailment, false);
                    }
                }
            }
        }

		// Runs only if no counter or poison killed the enemy.
		CommonLib.Singleton<PlayerManager>.instance.LastAction();
	}

	/// <summary>
	/// プレイヤーLastActionの終了
	/// </summary>
	public void ActionPlayerLastActionEnd(){
		//死んでたら、ゲームオーバー処理
		if( PlayerManager.IsDead ){
			// Game over shows after 1 s, and Result_Dead is set at the same moment.
			StartCoroutine( CommonLib.Method.WaitAfterExec( 1.0f, () => {
				UiMainGame.instance.SetGameOverLayout();
				state = State.Result_Dead;
			} ) );
			//sleep
		}else if( PlayerManager.instance.IsStatusAilment( StatusAilment.Sleep ) ){
			Window_Log.Add( PlayerManager.Name + StringTable.BATTLE_PLAYER_SLEEP_STATE );
			// A sleeping player loses the turn; the enemy attacks again 1 s later and turn_num is
			// not raised.
			state = State.Turn_Enemy;
			StartCoroutine( CommonLib.Method.WaitAfterExec( 1.0f, () => {
				EnemyManager.Instance.Attack();
			} ) );
			//berseruk
		}else if( PlayerManager.instance.IsStatusAilment( StatusAilment.Berserk ) ){
			Window_Log.Add( PlayerManager.Name + StringTable.BATTLE_PLAYER_BERSERK_STATE	);
			// A berserk player attacks on their own 1.5 s later without the target UI, and the
			// state is left as it was until then.
			StartCoroutine( CommonLib.Method.WaitAfterExec( 1.5f, () => {
				ActionPlayerAttack();
			} ) );
			//通常ターン
		}else{
			// Only a normal turn counts toward turn_num, which is the value DamageAttackUp reads.
			turn_num++;
			UiMainGame.instance.SetTarget();
			state = State.Turn_Player;
		}
		// Runs after every branch, including death.
		EnemyManager.instance.SetRandomVal();
	}

	/// <summary>
	/// 逃げるショットを撃ったので、終了へないす
	/// </summary>
	public void RunAwayEnd()
	{
		// Ends the battle at once, without the delays or checks used elsewhere.
		state = State.End;
	}


	/// <summary>
	/// プレイヤーのアイテム使用終了
	/// </summary>
	public void ActionPlayerItemUse(){
		// Using an item ends the player's turn; the enemy attacks 1 s later, and the friend does
		// not act.
		state = State.Turn_Enemy;
		UiMainGame.instance.CloseTarget();
		StartCoroutine( CommonLib.Method.WaitAfterExec( 1.0f, () => {
			EnemyManager.Instance.Attack();
		} ) );
	}

	/// <summary>
	/// バトルの状態をを開始前にかえす
	/// </summary>
	public void ResetData(){
		state = State.Standby;
	}

	/// <summary>
	/// Update
	/// </summary>
	public override void DoUpdate (){

		// Every case is empty; all state changes happen in the scheduled callbacks.
		switch( state ){
		case State.Standby:    break;
		case State.Wait_Encount:    break;
		case State.Turn_Player:    break;
		case State.Wait_Player:    break;
		case State.Turn_Enemy:    break;
		case State.Result_Win:    break;
		case State.Result_Dead:    break;
		case State.End:    break;
		}
	}

	public override void DoInit ()
	{
		// Initialisation only sets the state. The counters keep their last values until StartTurn
		// resets them.
		state = State.Standby;
	}

	#region debug

	/// <summary>
	/// デバッグ：プレイヤー死亡
	/// </summary>
	public void DebugDeadPlayer(){
		// The assignments run back to back, so only Result_Dead remains; the game-over layout
		// follows 0.7 s later.
		state = BattleManager.State.Standby;
		state = BattleManager.State.Wait_Player;
		state = BattleManager.State.Result_Dead;
		StartCoroutine( CommonLib.Method.WaitAfterExec( 0.7f, () => {
			UiMainGame.instance.SetGameOverLayout();
		} ) );
	}

	/// <summary>
	/// デバッグ：モンスター死亡
	/// </summary>
	public void DebugDeadEnemy(){
		UiMainGame.instance.CloseTarget();
		state = BattleManager.State.Standby;
		state = BattleManager.State.Wait_Player;
		state = BattleManager.State.Result_Win;
		// As with a real win, End is set only after the wait that SetDead returns.
		StartCoroutine( CommonLib.Method.WaitAfterExec( EnemyManager.Instance.SetDead(), () => {
			state = State.End;
		} ) );
	}

	#endregion
}
