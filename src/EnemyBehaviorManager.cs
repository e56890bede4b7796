/*
 * Chooses and plays out the enemy's action for one battle turn. AttackOfBrunch rolls one of the
 * enemy's three action slots, or forces a charge release while power is stored, and checks that
 * action's own condition. It then starts a coroutine for the special action, or falls through to
 * the dodge check and a normal attack. Each coroutine animates the enemy with iTween, writes to
 * the battle log, and applies damage or an effect. Each one ends by calling BattleManager's
 * ActionEnemyAttackEnd or RunAwayEnd. Shared state lives in EnemyManager (Ran_Percent, HP, scales,
 * root objects) and BattleManager (cooltime, power charge, rage and recovery flags).
 */
using UnityEngine;
using CommonLib;
using System.Collections;

public class EnemyBehaviorManager : Singleton< EnemyBehaviorManager >
{
	/// <summary>
	/// Ailment attacks need EnemyManager.Ran_Percent below 0.3. The same constant is also used as a
	/// 0.3-second wait in several coroutines, so changing the chance changes that timing too.
	/// </summary>
	public const float STATUS_AILMENT_PER = 0.3f;
	/// <summary>
	/// Chance used by IsMysteryStep. It also serves as a 0.4-second wait and tween time in many
	/// coroutines below.
	/// </summary>
	public const float MYSTERY_STEP_PER   = 0.4f;
	/// <summary>
	/// Chance used by IsTurnWait. It is also reused as a 0.2-second wait and tween time.
	/// </summary>
	public const float WAIT_TURN_PER      = 0.2f;
	/// <summary>
	/// TOW_ATTACK gives a second hit when Random.value is below this value, so about half of those
	/// turns.
	/// </summary>
	public const float TOW_ATTACK_PER     = 0.5f;
	/// <summary>
	/// IsMPAbsorption succeeds when Random.value is below this value and the player still has MP.
	/// </summary>
	public const float MP_ABSORPTION_PER  = 0.5f;

	/// <summary>
	/// Added to an ailment's index to form the value passed to SetCoolTime after an ailment attack
	/// lands. IsAilmentAttack refuses any ailment while Cooltime_Count is above zero.
	/// </summary>
	const int STATUS_COOLTIME_OFFSET = 2;

	#region  ステータス異常
	// ステータス異常行動
    public bool IsAilmentBehavior()
    {
		//眠り
		if(EnemyManager.Instance.IsStatusAilment(BattleManager.StatusAilment.Sleep))
		{
			// Sleep always costs the enemy its turn. Because the checks form an else-if chain,
			// only the first ailment found is handled; for example, a sleeping and blind enemy
			// never gets its blindness roll.
			Window_Log.Add(EnemyManager.Data.name+ StringTable.BATTLE_PLAYER_SLEEP_STATE);
			//敵のターンを終了する
			BattleManager.instance.ActionEnemyAttackEnd();
			return true;
		}
		else if(EnemyManager.instance.IsStatusAilment(BattleManager.StatusAilment.Paralysis))
		{
			// When the paralysis roll fails, the turn is lost. When it succeeds, the method falls
			// to return false and the enemy acts normally; confusion and blindness are not checked
			// in that case.
			if(!BattleCalc.IsParalysisHit())
			{
				Window_Log.Add(EnemyManager.Data.name + StringTable.BATTLE_PLAYER_NOTHIT);
				//敵のターンを終了する
				BattleManager.instance.ActionEnemyAttackEnd();
				return true;
			}
		}
		//混乱攻撃
		else if(EnemyManager.instance.IsStatusAilment(BattleManager.StatusAilment.Confusion))
		{
			// SetRandomVal refreshes EnemyManager's random value before the self-attack roll
			// below.
			Window_Log.Add(EnemyManager.Data.name + StringTable.BATTLE_PLAYER_CONFUSION_STATE);

			//行動する確率（パーセント）
			EnemyManager.instance.SetRandomVal();

			if(BattleCalc.IsAttackMe())
			{
				Window_Log.Add(EnemyManager.Data.name + StringTable.BATTLE_PLAYER_ATTACKME);
				// The enemy takes a tenth of the player's base atk, floored; for example, atk 57
				// deals 5.
				EnemyManager.Instance.SetDamage(Mathf.FloorToInt(PlayerManager.BaseStatus.atk/10f));
                // The shake runs as its own coroutine, and the turn is ended right away without
                // waiting for it.
                StartCoroutine(EnemyManager.Instance._Shake());
                //敵のターンを終了する
                BattleManager.instance.ActionEnemyAttackEnd();
				return true;
			}
		
		}
		else if(EnemyManager.instance.IsStatusAilment(BattleManager.StatusAilment.Blindness))
		{
			// _EnemyMiss ends the turn itself after its animation, so only true is returned here.
			if(BattleCalc.IsBlightnessHit()){
				StartCoroutine(_EnemyMiss());
				return true;
			}
		}
		// false means no ailment used up the turn.
		return false;
    }
	#endregion

	// Mp吸収行動
	public bool IsMPAbsorption()
	{
		// Both conditions must hold: MP above zero and a roll under MP_ABSORPTION_PER.
		if(PlayerManager.MpCurrent > 0 && Random.value < MP_ABSORPTION_PER){
			return true;
		}
		return false;
	}
	//暴走行動
	public bool IsRages()
	{
		// True only while current HP is below half of max HP and BattleManager.IsRages is not yet
		// set. For example, with Hp_Max 100, Hp_Current must be below 50.
		return EnemyManager.instance.Hp_Current < (int)( EnemyManager.instance.Hp_Max/ 2) && !BattleManager.instance.IsRages;
	}


	/// <summary>
	/// 攻撃行動
	/// </summary>
	public void AttackOfBrunch()
	{
		// Raised to 2 only by a successful TOW_ATTACK roll; _Attack uses it as the number of main
		// hits.
		int attack_count = 1;

		// Passes -1 before any branch runs; the ailment branches later pass their own value once
		// their attack is started.
		BattleManager.instance.SetCoolTime(-1);

		// Random.Range with int bounds excludes the upper bound, so this yields 0, 1 or 2, each
		// equally likely.
		int _random = Random.Range(0, 3);

		// The switch below covers all three results, so this default is always replaced by one of
		// the enemy's action slots.
		var type = ExcelData_Enemy.ActionType.NORMAL;
		switch (_random)
		{
		case 0:			type = EnemyManager.Data.act_type_1;	break;
		case 1:			type = EnemyManager.Data.act_type_2;	break;
		case 2:			type = EnemyManager.Data.act_type_3;	break;
		}
			
		// Stored power overrides the rolled slot, so the turn after charging always takes the
		// CHAGE_POWER branch and releases it.
		if(BattleManager.instance.Power_Charge > 0) type = ExcelData_Enemy.ActionType.CHAGE_POWER;
		
		// Branches that return have started a coroutine that will end the turn. Branches that
		// break, and any type with no case here, go on to the dodge check and a normal attack. A
		// failed condition therefore turns into a normal attack.
		switch (type)
		{
		case ExcelData_Enemy.ActionType.ITEM_DROP:			//手土産を置いて逃げる
			StartCoroutine(_PresentRunAway());

			// SetRandomVal refreshes the random value, and the achievement counter goes up by one
			// for each gift drop.
			EnemyManager.Instance.SetRandomVal();
			AchievementManager.AddAchievementData(AchievementManager.Type.Munimuni, 1);

			return;
		case ExcelData_Enemy.ActionType.RECOVERY:			//HpRecoveryで回復して機会を窺う
			StartCoroutine(_RecoveryRunAway());
			return;
		case ExcelData_Enemy.ActionType.POISON_ATTACK:		//毒攻撃
			// If the ailment cannot be applied, the break sends the turn to a normal attack
			// instead.
			if(IsAilmentAttack(BattleManager.StatusAilment.Poison)){
				StartCoroutine(_AttackPoison());
				// The cooltime is the ailment's index plus 2, so each ailment gives its own
				// cooltime value.
				int index = BattleManager.GetStatusAilmentIndex(BattleManager.StatusAilment.Poison) + STATUS_COOLTIME_OFFSET;
				BattleManager.instance.SetCoolTime(index);
				return;
			}

			break;
		case ExcelData_Enemy.ActionType.PARALYSIS:		//麻痺攻撃
			if(IsAilmentAttack(BattleManager.StatusAilment.Paralysis)){
				StartCoroutine(_AttackParalysis());
				int index = BattleManager.GetStatusAilmentIndex(BattleManager.StatusAilment.Paralysis) + STATUS_COOLTIME_OFFSET;
				BattleManager.instance.SetCoolTime(index);
				return;
			}
			break;
		case ExcelData_Enemy.ActionType.SLEEP:		//睡眠攻撃
			if(IsAilmentAttack(BattleManager.StatusAilment.Sleep)){
				StartCoroutine(_AttackSleep());
				int index = BattleManager.GetStatusAilmentIndex(BattleManager.StatusAilment.Sleep) + STATUS_COOLTIME_OFFSET;
				BattleManager.instance.SetCoolTime(index);
				return;
			}
			break;
		case ExcelData_Enemy.ActionType.CONFUSION:		//混乱攻撃
			if(IsAilmentAttack(BattleManager.StatusAilment.Confusion)){
				StartCoroutine(_AttackConfusion());
				int index = BattleManager.GetStatusAilmentIndex(BattleManager.StatusAilment.Confusion) + STATUS_COOLTIME_OFFSET;
				BattleManager.instance.SetCoolTime(index);
				return;
			}
			break;
		case ExcelData_Enemy.ActionType.BLIGHTNESS:		//盲目攻撃
            Debug.Log("test");
			if(IsAilmentAttack(BattleManager.StatusAilment.Blindness)){
				StartCoroutine(_AttackBlightness());
				int index = BattleManager.GetStatusAilmentIndex(BattleManager.StatusAilment.Blindness) + STATUS_COOLTIME_OFFSET;
				BattleManager.instance.SetCoolTime(index);
				return;
			}
			break;
		case ExcelData_Enemy.ActionType.TOW_ATTACK:		//二回攻撃
			// The log line is written before the hits, and _Attack later splits damage across the
			// two hits.
			if(Random.value < TOW_ATTACK_PER){
				Window_Log.Add(StringTable.BATTLE_ENEMY_CONTINUATION.Replace("<enemy>",EnemyManager.Data.name));
				attack_count = 2;
			}
			break;
		case ExcelData_Enemy.ActionType.CHAGE_POWER:		//溜め攻撃
            {
				// Only used when nothing is stored yet: a fresh charge starts when Random.value is
				// above 0.5.
				float prob = 0.5f;// 発動確率
				bool is_release = BattleManager.instance.Power_Charge > 0;
                // A release always happens when power is stored. Otherwise the charge roll
                // decides, and a failed roll falls through to a normal attack.
                if (is_release || (!is_release && Random.value > prob))
                {
                    StartCoroutine(Enemy_Power_Charge(is_release));
                    return;
                }
                else break;
            }
		// 特殊ゲージ減少
		case ExcelData_Enemy.ActionType.SPECIAL_DOWN:
			// When IsMysteryStep succeeds (under 0.4), this breaks to a normal attack; the gauge
			// drain runs on the other rolls. IsMysteryStep also refreshes Ran_Percent, which the
			// dodge check below then reads.
			if(IsMysteryStep()) break;
            StartCoroutine(_SpecialGageDown());
                return;
		// 行動待機
		case ExcelData_Enemy.ActionType.TURN_WAIT:
			// The wait happens only on a roll under 0.2; otherwise the turn becomes a normal
			// attack, using the refreshed Ran_Percent.
			if(!IsTurnWait()) break;		
            StartCoroutine(_WaitTurn());
                return;
		// 自己回復
		case ExcelData_Enemy.ActionType.SELF_RECOVERY:
			// Self recovery is allowed only below half HP and while BattleManager.IsRecovery is
			// not set.
			if(!IsSelfRecovery()) break;
            StartCoroutine(_SelfRecovery());
                return;
        case ExcelData_Enemy.ActionType.WEPON_SEAL:
            // If the player's weapon is already sealed, the enemy attacks normally instead.
            if(CommonLib.Singleton<PlayerManager>.instance.IsWeponSeal()) break;
            StartCoroutine(_WeponSeal());
            return;
        case ExcelData_Enemy.ActionType.MP_ABSORPTION:
            if(!IsMPAbsorption()) break;
            StartCoroutine(_AbsorptionMP());
            return;
        case ExcelData_Enemy.ActionType.BLESS_FIRE:
            // The effect attacks have no condition; _EffectAttack handles their motion, hit timing
            // and damage split.
            StartCoroutine(_EffectAttack(BattleEnemyEffect.EffectType.BlessFire));
            return;
		case ExcelData_Enemy.ActionType.RAGES:
			if(!IsRages()) break;
            StartCoroutine(_Rages());
            return;
        case ExcelData_Enemy.ActionType.WIND_FLY:
            StartCoroutine(_EffectAttack(BattleEnemyEffect.EffectType.Griffon));
            return;
        case ExcelData_Enemy.ActionType.CUT:
            StartCoroutine(_EffectAttack(BattleEnemyEffect.EffectType.Knight));
            return;
        case ExcelData_Enemy.ActionType.CUT_WIND:
            StartCoroutine(_EffectAttack(BattleEnemyEffect.EffectType.GriffonRider));
            return;
		case ExcelData_Enemy.ActionType.COUNTER:
			// Looks up the equipped weapon by guid, then its base item record by item_id, to
			// compare its mat and atk.
			var itemData = ItemManager.GetItemData(PlayerManager.CurrentWeaponGuid);
			var data = DatabaseManager.Item.GetItemDataAtId(itemData.item_id);
			// The counter fires only for a weapon whose mat is lower than its atk. Otherwise,
			// including equal values, the turn becomes a normal attack.
			if(data.mat < data.atk)
			{	// 魔法攻撃が物理攻撃より低い場合
				StartCoroutine(EnemyPhysicalCounter());
				return;
			}
			break;
		}

		// 回避率 % RandomVal   回避率 > RandomVal
		if( (EnemyManager.Data.dex/100f) < EnemyManager.instance.Ran_Percent){
			// The random value is refreshed only on the miss path, so the next check does not
			// reuse the value that just caused a miss.
			EnemyManager.instance.SetRandomVal();
				StartCoroutine(_EnemyMiss());
		}else{

			float attack_mag = 1f;
            int aliveCnt = 0;
            // Counts the enemy parts that are still alive. They attack after the main body in
            // _Attack, so the main hit is scaled down for each one.
            if (EnemyManager.Data.partsCnt > 0)
            {
                aliveCnt = 0;
                for (int i = 0; i < EnemyManager.Data.partsCnt; i++)
                {
                    if (!EnemyManager.Data.parts_is_dead[i]) aliveCnt++;
                }
            }
            // For example, partsCnt 3 with one dead gives aliveCnt 2 and a multiplier of 1/3. An
            // enemy without parts keeps 1.
            attack_mag = 1 / (float)(aliveCnt + 1);
            Debug.Log("MAG" + attack_mag);
			StartCoroutine(_Attack(attack_count, attack_mag));
		}

	}


	/// <summary>
	/// 状態異常の判定
	/// </summary>
	/// <returns><c>true</c>, if ailment attack was islmented, <c>false</c> otherwise.</returns>
	/// <param name="_add_ailment">Add ailment.</param>
	public bool IsAilmentAttack(BattleManager.StatusAilment _add_ailment)
	{
		Debug.Log("状態異常にかかっているか" + PlayerManager.instance.IsStatusAilment(_add_ailment));
		// All three must hold: the player does not already have this ailment, the cooltime is
		// spent, and Ran_Percent is below 0.3. Ran_Percent is not refreshed here, so a refused
		// attack leaves the same value for the dodge check in AttackOfBrunch.
		bool flag = !PlayerManager.instance.IsStatusAilment(_add_ailment)
			&& BattleManager.instance.Cooltime_Count <= 0 
			&& EnemyManager.instance.Ran_Percent < STATUS_AILMENT_PER;
		Debug.Log("攻撃するか" + flag);
		return flag;

	}

	/// <summary>
	/// みすてりーすてっぷ 文中表現
	/// </summary>
	/// <returns><c>true</c>, if mystery step was islmented, <c>false</c> otherwise.</returns>
	public bool IsMysteryStep()
	{
		// The random value is refreshed before comparing, so each call rolls a new value. That new
		// value is also what the dodge check reads afterwards.
		EnemyManager.instance.SetRandomVal();
		return EnemyManager.instance.Ran_Percent < MYSTERY_STEP_PER;
	}
	/// <summary>
	/// Hpの残量から回復するかどうか
	/// </summary>
	/// <returns><c>true</c>, if self recovery was islmented, <c>false</c> otherwise.</returns>
	public bool IsSelfRecovery()
	{
		// Like IsRages, this needs HP below half of max, for example below 50 of 100. It also
		// requires BattleManager.IsRecovery to be unset.
		return EnemyManager.instance.Hp_Current < (int)(EnemyManager.instance.Hp_Max / 2)
			&& !BattleManager.instance.IsRecovery;
	}
	/// <summary>
	/// 待機するかどうか
	/// </summary>
	/// <returns><c>true</c>, if turn wait was islmented, <c>false</c> otherwise.</returns>
	public bool IsTurnWait()
	{
		// The random value is refreshed first; the wait needs a result under 0.2.
		EnemyManager.instance.SetRandomVal();
		return EnemyManager.instance.Ran_Percent < WAIT_TURN_PER;
	}

    #region 特殊行動
	//お餅とかを残して逃げる
	IEnumerator _PresentRunAway() {
		// Stops running tweens so the rise below does not fight an earlier scale or move.
		iTween.Stop(EnemyManager.instance.obj_root_enemy.gameObject);

		// WAIT_TURN_PER is used here as a 0.2-second pause, not as a chance.
		yield return new WaitForSeconds(WAIT_TURN_PER);
		Window_Log.Add(EnemyManager.Data.name + StringTable.BATTLE_PRESENT_GIVE);

		yield return new WaitForSeconds(0.5f);
		var pos = EnemyManager.instance.obj_root_enemy.LocalPos();
		// Raises the enemy 20 local units over 0.5 seconds to show it leaving.
		iTween.MoveTo(EnemyManager.instance.obj_root_enemy, iTween.Hash(
			"islocal",   true,
			"y",        pos.y + 20f,
			"time",      0.5f,
			"easetype",  iTween.EaseType.easeInOutQuint));
		EnemyManager.instance.SetEscape();
		yield return new WaitForSeconds(MYSTERY_STEP_PER);

        // The drop is set before RunAwayEnd so it exists when the battle ends as a run-away.
        Singleton<MainGameManager>.Instance.SetDrop();
		BattleManager.instance.RunAwayEnd();
	}
	// 相手の行動スキップ
	IEnumerator _WaitTurn() {

		// Tweens the scale back to ScaleEnemy over one second, which clears any leftover squash
		// from an earlier animation.
		iTween.ScaleTo(EnemyManager.instance.obj_root_enemy.gameObject,
			iTween.Hash("x",  EnemyManager.instance.ScaleEnemy * 1.0f,
				"y",  EnemyManager.instance.ScaleEnemy * 1.0f,
				"easetype",	iTween.EaseType.linear,
				"time", 1.0f));

		yield return new WaitForSeconds(WAIT_TURN_PER);
		Window_Log.Add(StringTable.BATTLE_ENEMY_TURN_WAIT.Replace("<enemy>",EnemyManager.Data.name));

		yield return new WaitForSeconds(0.8f);
		// Ends the turn after about one second, with no damage or effect.
		BattleManager.Instance.ActionEnemyAttackEnd();
	}

	// 逃走
	IEnumerator _AttackRunAway() {
		iTween.Stop(EnemyManager.instance.obj_root_enemy.gameObject);

		// Snaps to 90% size and tweens to 110% in 0.1 seconds for a quick lunge, then the next
		// step resets to ScaleEnemy.
		EnemyManager.instance.obj_root_enemy.transform.SetLocalScale(new Vector3(EnemyManager.instance.ScaleEnemy * 0.9f, EnemyManager.instance.ScaleEnemy * 0.9f, 1));
		iTween.ScaleTo(EnemyManager.instance.obj_root_enemy.gameObject,
			iTween.Hash("x",  EnemyManager.instance.ScaleEnemy * 1.1f,
				"y",  EnemyManager.instance.ScaleEnemy * 1.1f,
				"easetype",	iTween.EaseType.easeOutCubic,
				"time", 0.1f));

		yield return new WaitForSeconds(0.15f);

		EnemyManager.instance.obj_root_enemy.transform.SetLocalScale(new Vector3(EnemyManager.instance.ScaleEnemy, EnemyManager.instance.ScaleEnemy, 1));
		// Damage is computed before the pause and applied after it. It goes straight to SetDamage
		// with no multiplier, so PlayerDamage's skill displays do not run here.
		int dmg = BattleCalc.DamagePlayer(PlayerManager.EquipStatus, EnemyManager.Data);
		yield return new WaitForSeconds(0.15f);
		PlayerManager.Instance.SetDamage(dmg);

		// After the hit, the enemy rises and is marked escaped, then RunAwayEnd finishes the
		// battle.
		yield return new WaitForSeconds(MYSTERY_STEP_PER);
		var pos = EnemyManager.instance.obj_root_enemy.LocalPos();
		iTween.MoveTo(EnemyManager.instance.obj_root_enemy, iTween.Hash(
			"islocal",   true,
			"y",        pos.y + 20f,
			"time",      0.5f,
			"easetype",  iTween.EaseType.easeInOutQuint));
		EnemyManager.instance.SetEscape();
		yield return new WaitForSeconds(0.5f);
		Window_Log.Add(EnemyManager.Data.name + StringTable.BATTLE_ENEMY_ESCAPE);

		yield return new WaitForSeconds(WAIT_TURN_PER);
		BattleManager.instance.RunAwayEnd();
	}
	// 回復して逃げる
	IEnumerator _RecoveryRunAway() {

		// Share of the player's equipped max HP passed to SetRecovery below.
		const float CURE_HP_PERCENT = 0.2f;
		iTween.Stop(EnemyManager.instance.obj_root_enemy.gameObject);

		EnemyManager.instance.obj_root_enemy.transform.SetLocalScale(new Vector3(EnemyManager.instance.ScaleEnemy * 0.9f, EnemyManager.instance.ScaleEnemy * 0.9f, 1));
		iTween.ScaleTo(EnemyManager.instance.obj_root_enemy.gameObject,
			iTween.Hash("x",  EnemyManager.instance.ScaleEnemy * 1.1f,
				"y",  EnemyManager.instance.ScaleEnemy * 1.1f,
				"easetype",	iTween.EaseType.easeOutCubic,
				"time", 0.1f));

		yield return new WaitForSeconds(0.15f);

		EnemyManager.instance.obj_root_enemy.transform.SetLocalScale(new Vector3(EnemyManager.instance.ScaleEnemy, EnemyManager.instance.ScaleEnemy, 1));
		// Floors 20% of the player's equipped HP; for example, hp 123 gives 24.
		int cure = Mathf.FloorToInt(PlayerManager.EquipStatus.hp * CURE_HP_PERCENT);
		yield return new WaitForSeconds(0.15f);
		// The amount goes to the player's SetRecovery, not the enemy's, before the enemy escapes.
		PlayerManager.instance.SetRecovery(cure, 0);

		yield return new WaitForSeconds(MYSTERY_STEP_PER);
		var pos = EnemyManager.instance.obj_root_enemy.LocalPos();
		iTween.MoveTo(EnemyManager.instance.obj_root_enemy, iTween.Hash(
			"islocal",   true,
			"y",        pos.y + 20f,
			"time",      0.5f,
			"easetype",  iTween.EaseType.easeInOutQuint));
		EnemyManager.Instance.SetEscape();
		yield return new WaitForSeconds(0.5f);
		Window_Log.Add(EnemyManager.Data.name + StringTable.BATTLE_ENEMY_RECOVERY);

		yield return new WaitForSeconds(WAIT_TURN_PER);
		BattleManager.instance.RunAwayEnd();
	}

	//相手の行動ミス
	IEnumerator _EnemyMiss() {

		// Plays the same squash-and-stretch as a normal attack, then shows a miss instead of
		// dealing damage.
		iTween.Stop(EnemyManager.instance.obj_root_enemy.gameObject);

		EnemyManager.instance.obj_root_enemy.transform.SetLocalScale(new Vector3(EnemyManager.instance.ScaleEnemy * 0.9f, EnemyManager.instance.ScaleEnemy * 0.9f, 1));
		iTween.ScaleTo(EnemyManager.instance.obj_root_enemy.gameObject,
			iTween.Hash("x",  EnemyManager.instance.ScaleEnemy * 1.1f,
				"y",  EnemyManager.instance.ScaleEnemy * 1.1f,
				"easetype",	iTween.EaseType.easeOutCubic,
				"time", 0.1f));

		yield return new WaitForSeconds(0.15f);

		AudioManager.Instance.PlaySe(AudioManager.SE.Miss);
		//ミスとダメージ
		// 位置（座標系 UI）
		Vector3 pos_hp_gauge = new Vector3(-95.0f,-255.0f,0.0f);

		GameObject obj = EffectManager.Add_UI(EffectManager.Type.Damage_Font, pos_hp_gauge);

		Effect_DamageFont damage = obj.GetComponent<Effect_DamageFont>();
		damage.SetMiss();

		// Restores the normal scale in case the 110% tween left the enemy enlarged.
		EnemyManager.instance.obj_root_enemy.transform.SetLocalScale(new Vector3(EnemyManager.instance.ScaleEnemy, EnemyManager.instance.ScaleEnemy, 1));

		Window_Log.Add(EnemyManager.Data.name + StringTable.BATTLE_PLAYER_NOTHIT);
		yield return new WaitForSeconds(0.5f);
		BattleManager.Instance.ActionEnemyAttackEnd();
	}

	/// <summary>
	/// _attack_num is the number of main-body hits, and _attack_mag is the damage multiplier from
	/// the alive-part count in AttackOfBrunch.
	/// </summary>
	IEnumerator _Attack(int _attack_num = 1, float _attack_mag = 1) {

		AudioManager.Instance.PlaySe(AudioManager.SE.AttakInEnemy);
        // Each main hit replays the lunge, and hit i deals mag/(i+1). For example, a double attack
        // with mag 1 deals 1.0 and then 0.5 of normal damage.
        for (int i = 0; i < _attack_num; i++)
        {
            iTween.Stop(EnemyManager.instance.obj_root_enemy.gameObject);

            EnemyManager.instance.obj_root_enemy.transform.SetLocalScale(new Vector3(EnemyManager.instance.ScaleEnemy * 0.9f, EnemyManager.instance.ScaleEnemy * 0.9f, 1));
            iTween.ScaleTo(EnemyManager.instance.obj_root_enemy.gameObject,
                iTween.Hash("x", EnemyManager.instance.ScaleEnemy * 1.1f,
                    "y", EnemyManager.instance.ScaleEnemy * 1.1f,
                    "easetype", iTween.EaseType.easeOutCubic,
                    "time", 0.1f));

            yield return new WaitForSeconds(0.15f);

            EnemyManager.instance.obj_root_enemy.transform.SetLocalScale(new Vector3(EnemyManager.instance.ScaleEnemy, EnemyManager.instance.ScaleEnemy, 1));
            yield return new WaitForSeconds(0.15f);

            PlayerDamage(_attack_mag / (i+1), false);
        }

        yield return new WaitForSeconds(STATUS_AILMENT_PER);

        // Each alive part then lunges and hits for mag/(i+partsCnt). For example, with two alive
        // parts and mag 1/3, part 0 deals 1/6 and part 1 deals 1/9. parts_is_dead,
        // obj_sub_root_enemy and ScaleEnemySub must each hold at least partsCnt entries.
        for (int i = 0; i < EnemyManager.Data.partsCnt; i++)
        {
            if (EnemyManager.Data.parts_is_dead[i]) continue;
            EnemyManager.instance.obj_sub_root_enemy[i].transform.SetLocalScale(new Vector3(EnemyManager.instance.ScaleEnemySub[i] * 0.9f, EnemyManager.instance.ScaleEnemySub[i] * 0.9f, 1));
            iTween.ScaleTo(EnemyManager.instance.obj_sub_root_enemy[i].gameObject,
                iTween.Hash("x", EnemyManager.instance.ScaleEnemySub[i] * 1.1f,
                    "y", EnemyManager.instance.ScaleEnemySub[i] * 1.1f,
                    "easetype", iTween.EaseType.easeOutCubic,
                    "time", 0.1f));

            yield return new WaitForSeconds(0.15f);
            PlayerDamage(_attack_mag / (i+ EnemyManager.Data.partsCnt), false);
            EnemyManager.instance.obj_sub_root_enemy[i].transform.SetLocalScale(new Vector3(EnemyManager.instance.ScaleEnemySub[i] * 1.0f, EnemyManager.instance.ScaleEnemySub[i] * 1.0f, 1));
            yield return new WaitForSeconds(0.1f);
        }

		// Passes true, as the counter and charge-release paths also do after dealing damage.
		BattleManager.Instance.ActionEnemyAttackEnd(true);
	}

    IEnumerator EnemyPhysicalCounter()
    {
        iTween.Stop(EnemyManager.instance.obj_root_enemy.gameObject);

        // Shakes the enemy while the counter message shows, before the wind-up.
        iTween.ShakePosition(EnemyManager.instance.obj_root_enemy.gameObject,iTween.Hash("x",0.1f,"time",0.8f));

        Window_Log.Add(StringTable.BATTLE_ENEMY_PHYSICS_COUNTER.Replace("<enemy>",EnemyManager.Data.name));

        yield return new WaitForSeconds(STATUS_AILMENT_PER);
        // Shrinks to 90% as a wind-up, then the bounce tweens below bring it back to normal scale.
        iTween.ScaleTo(EnemyManager.instance.obj_root_enemy.gameObject, iTween.Hash(
                "x", EnemyManager.instance.ScaleEnemy * 0.9f,
                "y", EnemyManager.instance.ScaleEnemy * 0.9f,
                "easetype", iTween.EaseType.easeInOutQuint,
                "time", STATUS_AILMENT_PER));

        yield return new WaitForSeconds(0.6f);

        iTween.ShakeScale(EnemyManager.instance.obj_root_enemy.gameObject,
            iTween.Hash("x", EnemyManager.instance.ScaleEnemy * 0.5f,
                "y", EnemyManager.instance.ScaleEnemy * 0.5f,
                "easetype", iTween.EaseType.easeOutBounce,
                "time", MYSTERY_STEP_PER));
        iTween.ScaleTo(EnemyManager.instance.obj_root_enemy.gameObject,
            iTween.Hash("x", EnemyManager.instance.ScaleEnemy * 1.0f,
                "y", EnemyManager.instance.ScaleEnemy * 1.0f,
                "easetype", iTween.EaseType.easeOutBounce,
                "time", MYSTERY_STEP_PER));

        // The counter hits for four times normal damage, with atk and mat not swapped.
        PlayerDamage(4, false);

        yield return new WaitForSeconds(MYSTERY_STEP_PER);
        BattleManager.instance.ActionEnemyAttackEnd(true);
	}

	IEnumerator Enemy_Power_Charge(bool isRelease = false)
    {
		// isRelease is true only when BattleManager already holds a charge, as checked in
		// AttackOfBrunch.
		if(isRelease)
		{
            iTween.ScaleTo(EnemyManager.instance.obj_root_enemy.gameObject, iTween.Hash(
                "x", EnemyManager.instance.ScaleEnemy * 0.9f,
                "y", EnemyManager.instance.ScaleEnemy * 0.9f,
                "easetype", iTween.EaseType.easeInOutQuint,
                "time", STATUS_AILMENT_PER));

            yield return new WaitForSeconds(0.6f);
			Window_Log.Add(StringTable.BATTLE_ENEMY_POWER_RELEASE.Replace("<enemy>",EnemyManager.Data.name));
			iTween.ShakeScale(EnemyManager.instance.obj_root_enemy.gameObject,
				iTween.Hash("x",	EnemyManager.instance.ScaleEnemy * 0.5f,
					"y",		EnemyManager.instance.ScaleEnemy * 0.5f,
					"easetype",	iTween.EaseType.easeOutBounce,
					"time", 	MYSTERY_STEP_PER));
            iTween.ScaleTo(EnemyManager.instance.obj_root_enemy.gameObject,
                iTween.Hash("x", EnemyManager.instance.ScaleEnemy * 1.0f,
                    "y", EnemyManager.instance.ScaleEnemy * 1.0f,
                    "easetype", iTween.EaseType.easeOutBounce,
                    "time", MYSTERY_STEP_PER));

            // The stored charge is the damage multiplier. It is read before ResetPowerCharge
            // clears it, so this order must stay.
            PlayerDamage(BattleManager.instance.Power_Charge, false);
            BattleManager.instance.ResetPowerCharge();
            yield return new WaitForSeconds(MYSTERY_STEP_PER);
            BattleManager.Instance.ActionEnemyAttackEnd(true);
		}else{
            AudioManager.Instance.PlaySe(AudioManager.SE.AttakInEnemy);

            // Stores a charge of 2.5. On the next turn AttackOfBrunch sees Power_Charge above zero
            // and forces the release branch.
            BattleManager.instance.SetPowerCharge(2.5f);

            Window_Log.Add(StringTable.BATTLE_ENEMY_POWER_CHARGE.Replace("<enemy>",EnemyManager.Data.name));
			iTween.ScaleTo(EnemyManager.instance.obj_root_enemy.gameObject, iTween.Hash(
                "x", EnemyManager.instance.ScaleEnemy * 0.9f,
                "y", EnemyManager.instance.ScaleEnemy * 0.9f,
                "easetype", iTween.EaseType.easeInOutQuint,
                "time", STATUS_AILMENT_PER));

            yield return new WaitForSeconds(0.5f);
            iTween.ScaleTo(EnemyManager.instance.obj_root_enemy.gameObject,
                iTween.Hash("x", EnemyManager.instance.ScaleEnemy * 1.0f,
                    "y", EnemyManager.instance.ScaleEnemy * 1.0f,
                    "easetype", iTween.EaseType.linear,
                    "time", STATUS_AILMENT_PER));
            yield return new WaitForSeconds(MYSTERY_STEP_PER);
            // Charging deals no damage and ends the turn without the true argument used by the
            // damaging paths.
            BattleManager.Instance.ActionEnemyAttackEnd();
		}
    }

	/// <summary>
	/// プレイヤーにダメージを与える
	/// </summary>
	/// <param name="_attack_mag">Attack mag.</param>
	/// <param name="_is_attack_type_change">If set to <c>true</c> is attack type change.</param>
	public void PlayerDamage(float _attack_mag, bool _is_attack_type_change)
	{
		// Works on EnemyManager.Data directly; the optional swap below changes atk and mat on it
		// before the damage calculation.
		var enemyData = EnemyManager.Data;
		if(_is_attack_type_change)
		{	// 攻撃物理防御を入れ替える
			// Swaps atk and mat so BattleCalc.DamagePlayer uses the enemy's magic attack in the
			// atk slot. Only the BlessFire effect path requests this.
			int tempAtk = enemyData.atk;
			enemyData.atk = enemyData.mat;
			enemyData.mat = tempAtk;
		}
		int dmg = BattleCalc.DamagePlayer(PlayerManager.EquipStatus, enemyData);
        // Scales and truncates; for example, 37 damage with mag 0.5 gives 18.5, which becomes 18.
        dmg = (int)((float)dmg * _attack_mag);

		CommonLib.Singleton<PlayerManager>.Instance.SetDamage(dmg);

        // Skill log displays for the Damage timing run after each hit, for the player's skills and
        // then the friend's.
        SkillManager.instance.SkillDisplay(ExcelData_Skill.LogDisplayTiming.Damage);
        SkillManager.instance.SkillDisplayFriend(ExcelData_Skill.LogDisplayTiming.Damage);
    }

	IEnumerator _SpecialGageDown(){
		// Saves the starting local positions so the enemy and its shadow can sway and return to
		// the same spot.
		Vector3 pos = EnemyManager.instance.obj_root_enemy.gameObject.LocalPos();
		Vector3 shadowPos = EnemyManager.instance.obj_root_shadow.gameObject.LocalPos();

		float dis = 1.2f;

		// Moves the enemy and shadow together: right 1.2 units, then left 1.2 units, then back to
		// the start.
		iTween.MoveTo(EnemyManager.instance.obj_root_enemy.gameObject, iTween.Hash("x", pos.x + dis, "time", WAIT_TURN_PER, "easetype", iTween.EaseType.easeInOutExpo, "islocal", true));
		iTween.MoveTo(EnemyManager.instance.obj_root_shadow, iTween.Hash("x", shadowPos.x + dis, "time", WAIT_TURN_PER, "easetype", iTween.EaseType.easeInOutExpo, "islocal", true));

		Window_Log.Add(StringTable.BATTLE_ENEMY_MYSTERY_DANCE.Replace("<enemy>",EnemyManager.Data.name));

		yield return new WaitForSeconds(WAIT_TURN_PER);

		iTween.MoveTo(EnemyManager.instance.obj_root_enemy.gameObject, iTween.Hash("x", pos.x -dis, "time", MYSTERY_STEP_PER, "easetype", iTween.EaseType.easeInOutExpo, "islocal", true));
		iTween.MoveTo(EnemyManager.instance.obj_root_shadow, iTween.Hash("x", shadowPos.x -dis, "time", MYSTERY_STEP_PER, "easetype", iTween.EaseType.easeInOutExpo, "islocal", true));

		yield return new WaitForSeconds(MYSTERY_STEP_PER);

		iTween.MoveTo(EnemyManager.instance.obj_root_enemy.gameObject, iTween.Hash("x", pos.x, "time", WAIT_TURN_PER, "easetype", iTween.EaseType.easeInOutExpo, "islocal", true));
		iTween.MoveTo(EnemyManager.instance.obj_root_shadow, iTween.Hash("x", shadowPos.x, "time", WAIT_TURN_PER, "easetype", iTween.EaseType.easeInOutExpo, "islocal", true));

		// Reduces the weapon special gauge through DownWeponSp(1f, true) once the sway has
		// returned to center.
		PlayerManager.instance.DownWeponSp(1f, true);

		yield return new WaitForSeconds(MYSTERY_STEP_PER);

		Window_Log.Add(StringTable.BATTLE_DOWN_SP_GAGE);

		BattleManager.instance.ActionEnemyAttackEnd();
	}

	IEnumerator _Rages()
	{
		// Stops tweens, then shakes for 1.5 seconds before the rampage loop.
		iTween.Stop(EnemyManager.instance.obj_root_enemy.gameObject);
		yield return new WaitForSeconds(0.5f);
		Window_Log.Add(StringTable.BATTLE_ENEMY_RAGES.Replace("<enemy>",EnemyManager.Data.name));
		// Saves the position before the rampage, so the enemy can be snapped back after seven
		// elastic moves.
		Vector3 enemy_defaultPos = EnemyManager.instance.obj_root_enemy.transform.localPosition;

		float shakeWaitTime = 1.5f;

		AudioManager.Instance.PlaySe(AudioManager.SE.Wall);

		iTween.ShakeRotation(EnemyManager.instance.obj_root_enemy.gameObject,
				iTween.Hash("z", 3.0f, "time", shakeWaitTime));
		yield return new WaitForSeconds(shakeWaitTime);


		// Seven lunges spread over 2 seconds: each step waits about 0.286 seconds before lunging
		// and then half of that before returning.
		int ragesCnt = 7;
		float ragesTime = 2.0f;
		float x = 0;
		float y = 0;
		float dis = 2f;

		Vector2 dir = Vector2.zero;
		Vector3 anchorPos = EnemyManager.Instance.obj_root_enemy.LocalPos();

		for(int i = 0; i < ragesCnt; ++i)
		{
			yield return new WaitForSeconds(ragesTime / ragesCnt);
			// y = 1 - |x| keeps each lunge on the upper edge of a diamond. For example, x -0.4
			// gives y 0.6, and with dis 2 the offset is (-0.8, 1.2).
			x = Random.Range(-1f, 1f);
			y = 1f - Mathf.Abs(x);
			dir = new Vector2(x, y);

			iTween.MoveTo(
				EnemyManager.instance.obj_root_enemy.gameObject,
				iTween.Hash(
					"x", (anchorPos + new Vector3(dir.x, dir.y) * dis).x,
					"y", (anchorPos + new Vector3(dir.x, dir.y) * dis).y,
					"easetype", iTween.EaseType.easeOutElastic,
					"islocal", true,
					"time", ragesTime / ragesCnt / 2
				));

			var removedPer = 0.5f;
			// Rampage hits use half the dex: dex 40 gives 0.2, so a lunge misses when Ran_Percent
			// is above 0.2. This loop refreshes the value only after a miss.
			if (EnemyManager.Data.dex/100f * removedPer < EnemyManager.instance.Ran_Percent) {
				EnemyManager.instance.SetRandomVal();
				Vector3 pos_hp_gauge = new Vector3(-95.0f,-255.0f,0.0f);
				GameObject obj = EffectManager.Add_UI(EffectManager.Type.Damage_Font, pos_hp_gauge);
				Effect_DamageFont damage = obj.GetComponent<Effect_DamageFont>();
				damage.SetMiss();
				AudioManager.Instance.PlaySe(AudioManager.SE.Miss);
			}else{
				// Each landed lunge deals ten times normal damage.
				PlayerDamage(10, false);
			}

			yield return new WaitForSeconds(ragesTime / ragesCnt / 2);

			iTween.MoveTo(
				EnemyManager.instance.obj_root_enemy.gameObject,
				iTween.Hash(
					"x", anchorPos.x,
					"y", anchorPos.y,
					"easetype", iTween.EaseType.easeOutCirc,
					"islocal", true,
					"time", ragesTime / ragesCnt / 2
				));
		}


		// Called once after all seven lunges.
		BattleManager.instance.Rages();

		// Snaps back to the saved position, since the last return tween may not have finished.
		EnemyManager.instance.obj_root_enemy.transform.SetLocalPosition(enemy_defaultPos);
		yield return new WaitForSeconds(MYSTERY_STEP_PER);
		BattleManager.Instance.ActionEnemyAttackEnd();
	}

	IEnumerator _SelfRecovery()
    {
        yield return new WaitForSeconds(0.5f);
        Window_Log.Add(StringTable.BATTLE_ENEMY_SELF_RECOVERY.Replace("<enemy>",EnemyManager.Data.name));
        yield return new WaitForSeconds(STATUS_AILMENT_PER);
        // Passes the enemy data's hp value to EnemyManager.SetRecovery.
        EnemyManager.instance.SetRecovery(EnemyManager.Data.hp);
        yield return new WaitForSeconds(STATUS_AILMENT_PER);
        BattleManager.Instance.ActionEnemyAttackEnd();
    }

	IEnumerator _AbsorptionMP(){
		const float MP_PER = 0.1f;
		yield return new WaitForSeconds(0.5f);

		Window_Log.Add(StringTable.BATTLE_ENEMY_ABSORPTION_MP.Replace("<enemy>",EnemyManager.Data.name));
		// Takes 10% of the player's base MP, truncated; for example, mp 45 gives 4. This amount
		// goes to SetMpExpend, and the enemy gains nothing here.
		PlayerManager.instance.SetMpExpend((int)(PlayerManager.BaseStatus.mp * MP_PER));
		yield return new WaitForSeconds(STATUS_AILMENT_PER);

		BattleManager.Instance.ActionEnemyAttackEnd();
    }


	IEnumerator _WeponSeal()
    {
        iTween.Stop(EnemyManager.instance.obj_root_enemy.gameObject);
        iTween.ShakeRotation(EnemyManager.instance.obj_root_enemy.gameObject, iTween.Hash("z", 10f, "time", 0.15f));
        yield return new WaitForSeconds(WAIT_TURN_PER);
        Window_Log.Add(StringTable.BATTLE_ENEMY_WONDERSPELL.Replace("<enemy>",EnemyManager.Data.name));
        iTween.Stop(EnemyManager.instance.obj_root_enemy.gameObject);
        // Snaps to 90%, then the two x-only tweens squash the width to 80% and restore it. The
        // second tween waits 0.15 seconds, so it starts after the first.
        EnemyManager.instance.obj_root_enemy.transform.SetLocalScale(new Vector3(EnemyManager.instance.ScaleEnemy * 0.9f, EnemyManager.instance.ScaleEnemy * 0.9f, 1));
        var scale_x = EnemyManager.instance.obj_root_enemy.transform.localScale.x;
        iTween.ScaleTo(EnemyManager.instance.obj_root_enemy.gameObject,
            iTween.Hash("x", EnemyManager.instance.ScaleEnemy * 0.8f,
                "time", 0.15f,
                "easetype", iTween.EaseType.easeOutQuart));
        iTween.ScaleTo(EnemyManager.instance.obj_root_enemy.gameObject,
            iTween.Hash("x", EnemyManager.instance.ScaleEnemy * 1.0f,
                "time", 0.15f,
                "delay", 0.15f,
                "easetype", iTween.EaseType.easeInQuart));
        yield return new WaitForSeconds(STATUS_AILMENT_PER);
        // Seals the player's weapon. After two sounds 0.1 seconds apart, the weapon slot UI is
        // refreshed to show the change.
        PlayerManager.instance.WeponSeal();
        yield return new WaitForSeconds(0.1f);
        AudioManager.instance.PlaySe(AudioManager.SE.WeaponSet);
        yield return new WaitForSeconds(0.1f);
        AudioManager.instance.PlaySe(AudioManager.SE.WeaponSet);
        Window_Log.Add(StringTable.BATTLE_WEAPON_SEAL);
        Window_WeaponSet.instance.RefreshWeaponSlot();

        yield return new WaitForSeconds(STATUS_AILMENT_PER);
        BattleManager.instance.ActionEnemyAttackEnd();
    }

	IEnumerator _EffectAttack(BattleEnemyEffect.EffectType _effect_type)
    {
        // The created effect supplies dmg_Count and the damageDelay times that drive the hit loop
        // below.
        var effect = EnemyManager.instance.battle_enemy_effect.CreateEffect(_effect_type);
		bool isAttackTypeChange = false;
        switch (_effect_type)
        {
        case BattleEnemyEffect.EffectType.BlessFire:
			// BlessFire deals magic-type damage: PlayerDamage swaps atk and mat, and the UI shows
			// MAT until SetDefaultEnemyAttackType runs at the end.
			isAttackTypeChange = true;
			UiMainGame.instance.SetEnemyAttackType(UiMainGame.EnemyAttackType.MAT);
            break;
        case BattleEnemyEffect.EffectType.Griffon:
            Window_Log.Add(StringTable.BATTLE_ENEMY_FLAPS.Replace("<enemy>",EnemyManager.Data.name));
            Vector3 pos = EnemyManager.instance.obj_root_enemy.gameObject.LocalPos();
            Vector3 shadowPos = EnemyManager.instance.obj_root_shadow.gameObject.LocalPos();
            float dis = 1.2f;
            // Griffon sways the enemy and shadow right, left and back with easeInOutBack before
            // the hits start.
            iTween.MoveTo(EnemyManager.instance.obj_root_enemy.gameObject, iTween.Hash("x", pos.x + dis, "time", WAIT_TURN_PER, "easetype", iTween.EaseType.easeInOutBack, "islocal", true));
            iTween.MoveTo(EnemyManager.instance.obj_root_shadow, iTween.Hash("x", shadowPos.x + dis, "time", WAIT_TURN_PER, "easetype", iTween.EaseType.easeInOutBack, "islocal", true));

            yield return new WaitForSeconds(WAIT_TURN_PER);
            iTween.MoveTo(EnemyManager.instance.obj_root_enemy.gameObject, iTween.Hash("x", pos.x - dis, "time", MYSTERY_STEP_PER, "easetype", iTween.EaseType.easeInOutBack, "islocal", true));
            iTween.MoveTo(EnemyManager.instance.obj_root_shadow, iTween.Hash("x", shadowPos.x - dis, "time", MYSTERY_STEP_PER, "easetype", iTween.EaseType.easeInOutBack, "islocal", true));
            yield return new WaitForSeconds(MYSTERY_STEP_PER);
            iTween.MoveTo(EnemyManager.instance.obj_root_enemy.gameObject, iTween.Hash("x", pos.x, "time", WAIT_TURN_PER, "easetype", iTween.EaseType.easeInOutBack, "islocal", true));
            iTween.MoveTo(EnemyManager.instance.obj_root_shadow, iTween.Hash("x", shadowPos.x, "time", WAIT_TURN_PER, "easetype", iTween.EaseType.easeInOutBack, "islocal", true));
            yield return new WaitForSeconds(MYSTERY_STEP_PER);
            break;
        case BattleEnemyEffect.EffectType.Knight:
        case BattleEnemyEffect.EffectType.GriffonRider:
            Window_Log.Add(StringTable.BATTLE_ENEMY_SET_SWORD.Replace("<enemy>",EnemyManager.Data.name));
            Vector3 anchorPos = EnemyManager.instance.obj_root_enemy.gameObject.LocalPos();
            // Knight and GriffonRider step down-left, back, down-right and back in quick
            // 0.1-second moves.
            iTween.MoveTo(EnemyManager.instance.obj_root_enemy.gameObject, iTween.Hash("x", anchorPos.x + -1, "y", anchorPos.y -1, "time", 0.1f, "easetype", iTween.EaseType.easeInOutBack, "islocal", true));
            yield return new WaitForSeconds(0.1f);
            iTween.MoveTo(EnemyManager.instance.obj_root_enemy.gameObject, iTween.Hash("x", anchorPos.x, "y", anchorPos.y, "time", 0.1f, "easetype", iTween.EaseType.easeInOutBack, "islocal", true));
            yield return new WaitForSeconds(WAIT_TURN_PER);
            iTween.MoveTo(EnemyManager.instance.obj_root_enemy.gameObject, iTween.Hash("x", anchorPos.x + 1, "y", anchorPos.y-1, "time", 0.1f, "easetype", iTween.EaseType.easeInOutBack, "islocal", true));
            yield return new WaitForSeconds(0.1f);
            iTween.MoveTo(EnemyManager.instance.obj_root_enemy.gameObject, iTween.Hash("x", anchorPos.x, "y", anchorPos.y, "time", 0.1f, "easetype", iTween.EaseType.easeInOutBack, "islocal", true));
            yield return new WaitForSeconds(0.1f);
            break;
        default:
            break;
        }

		// damageDelay holds times counted from after the motion, so each wait is the gap since the
		// previous time. For example, [0.2, 0.5, 0.9] waits 0.2, 0.3 and 0.4 seconds. It needs at
		// least dmg_Count entries.
		var damageDelays = effect.damageDelay;
		for(int i = 0; i < effect.dmg_Count; i++)
		{
			float before = (i <= 0)? 0f: damageDelays[i - 1];
			yield return new WaitForSeconds(damageDelays[i] - before);
			// Hits split normal damage evenly, so three hits deal 1/3 each. A dmg_Count of zero
			// deals no damage.
			PlayerDamage(1.0f / effect.dmg_Count, isAttackTypeChange);
		}

        yield return new WaitForSeconds(0.8f);
        UiMainGame.instance.SetDefaultEnemyAttackType();
        BattleManager.instance.ActionEnemyAttackEnd();
    }

	IEnumerator _AttackPoison()
    {
        AudioManager.Instance.PlaySe(AudioManager.SE.AttakInEnemy);
        iTween.Stop(EnemyManager.instance.obj_root_enemy.gameObject);
        EnemyManager.instance.obj_root_enemy.transform.SetLocalScale(new Vector3(EnemyManager.instance.ScaleEnemy * 0.9f, EnemyManager.instance.ScaleEnemy * 0.9f, 1));
        // Tilts to 10 degrees and back; the second tween's 0.15-second delay makes it run after
        // the first.
        iTween.RotateTo(EnemyManager.instance.obj_root_enemy.gameObject, iTween.Hash(
            "z", 10f,
            "time", 0.15f,
            "easetype", iTween.EaseType.easeOutQuart));
        iTween.RotateTo(EnemyManager.instance.obj_root_enemy.gameObject, iTween.Hash(
            "z", 0f,
            "time", 0.15f,
            "delay", 0.15f,
            "easetype", iTween.EaseType.easeInQuart));
        yield return new WaitForSeconds(0.15f);
        // The ailment is applied 0.15 seconds in, halfway through the tilt, and the turn ends 0.4
        // seconds later.
        PlayerManager.instance.AddStatusAilment(BattleManager.StatusAilment.Poison);
        yield return new WaitForSeconds(MYSTERY_STEP_PER);
        BattleManager.instance.ActionEnemyAttackEnd();
    }

	IEnumerator _AttackParalysis()
    {
        AudioManager.Instance.PlaySe(AudioManager.SE.AttakInEnemy);
        EnemyManager.instance.obj_root_enemy.transform.SetLocalScale(new Vector3(EnemyManager.instance.ScaleEnemy * 0.9f, EnemyManager.instance.ScaleEnemy * 0.9f, 1));
        // Same pattern as poison with a -30 degree tilt, but running tweens are not stopped first.
        iTween.RotateTo(EnemyManager.instance.obj_root_enemy.gameObject, iTween.Hash(
            "z", -30f,
            "time", 0.15f,
            "easetype", iTween.EaseType.easeOutQuart));
        iTween.RotateTo(EnemyManager.instance.obj_root_enemy.gameObject, iTween.Hash(
            "z", 0f,
            "time", 0.15f,
            "delay", 0.15f,
            "easetype", iTween.EaseType.easeInQuart));
        yield return new WaitForSeconds(0.15f);
        PlayerManager.instance.AddStatusAilment(BattleManager.StatusAilment.Paralysis);
        yield return new WaitForSeconds(MYSTERY_STEP_PER);
        BattleManager.instance.ActionEnemyAttackEnd();
    }

	IEnumerator _AttackSleep()
    {
        Debug.Log("眠り攻撃");
        AudioManager.Instance.PlaySe(AudioManager.SE.AttakInEnemy);
        iTween.Stop(EnemyManager.instance.obj_root_enemy.gameObject);
        EnemyManager.instance.obj_root_enemy.transform.SetLocalScale(new Vector3(EnemyManager.instance.ScaleEnemy * 0.9f, EnemyManager.instance.ScaleEnemy * 0.9f, 1));
        var scale_x = EnemyManager.instance.obj_root_enemy.transform.localScale.x;
        // The x-only squash and restore matches _WeponSeal's motion before sleep is applied.
        iTween.ScaleTo(EnemyManager.instance.obj_root_enemy.gameObject,
            iTween.Hash("x", EnemyManager.instance.ScaleEnemy * 0.8f,
                "time", 0.15f,
                "easetype", iTween.EaseType.easeOutQuart));
        iTween.ScaleTo(EnemyManager.instance.obj_root_enemy.gameObject,
            iTween.Hash("x", EnemyManager.instance.ScaleEnemy * 1.0f,
                "time", 0.15f,
                "delay", 0.15f,
                "easetype", iTween.EaseType.easeInQuart));
        yield return new WaitForSeconds(0.15f);
        PlayerManager.instance.AddStatusAilment(BattleManager.StatusAilment.Sleep);
        yield return new WaitForSeconds(MYSTERY_STEP_PER);
        BattleManager.instance.ActionEnemyAttackEnd();
    }

	IEnumerator _AttackConfusion()
    {
        Debug.Log("混乱攻撃");
        iTween.Stop(EnemyManager.instance.obj_root_enemy.gameObject);
        EnemyManager.instance.obj_root_enemy.transform.SetLocalScale(new Vector3(EnemyManager.instance.ScaleEnemy * 0.9f, EnemyManager.instance.ScaleEnemy * 0.9f, 1));
        // Reads the world y because MoveTo without islocal moves in world space; the enemy hops up
        // 1 unit and back.
        var pos_y = EnemyManager.instance.obj_root_enemy.transform.position.y;
        iTween.MoveTo(EnemyManager.instance.obj_root_enemy.gameObject, iTween.Hash(
                "y", pos_y + 1,
                "time", 0.15f,
                "easetype", iTween.EaseType.easeOutQuart));
        iTween.MoveTo(EnemyManager.instance.obj_root_enemy.gameObject, iTween.Hash(
                "y", pos_y,
                "time", 0.15f,
                "delay", 0.15f,
                "easetype", iTween.EaseType.easeInQuart));
        yield return new WaitForSeconds(0.15f);
        PlayerManager.instance.AddStatusAilment(BattleManager.StatusAilment.Confusion);
        yield return new WaitForSeconds(MYSTERY_STEP_PER);
        BattleManager.instance.ActionEnemyAttackEnd();
    }

	IEnumerator _AttackBlightness()
    {
        iTween.Stop(EnemyManager.instance.obj_root_enemy.gameObject);
        AudioManager.Instance.PlaySe(AudioManager.SE.AttakInEnemy);
        EnemyManager.instance.obj_root_enemy.transform.SetLocalScale(new Vector3(EnemyManager.instance.ScaleEnemy * 0.9f, EnemyManager.instance.ScaleEnemy * 0.9f, 1));
        // Uses the paralysis motion, a -30 degree tilt and back, before applying blindness.
        iTween.RotateTo(EnemyManager.instance.obj_root_enemy.gameObject, iTween.Hash("z", -30f, "time", 0.15f, "easetype", iTween.EaseType.easeOutQuart));
        iTween.RotateTo(EnemyManager.instance.obj_root_enemy.gameObject, iTween.Hash("z", 0f, "time", 0.15f, "delay", 0.15f, "easetype", iTween.EaseType.easeInQuart));
        yield return new WaitForSeconds(0.15f);
        PlayerManager.instance.AddStatusAilment(BattleManager.StatusAilment.Blindness);
        yield return new WaitForSeconds(MYSTERY_STEP_PER);
        BattleManager.instance.ActionEnemyAttackEnd();
    }
    #endregion
}
