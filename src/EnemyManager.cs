/*
 * Drives the single battle enemy on screen. SetData reads the current step's enemy from the
 * dungeon map, computes its stats, loads textures and materials for the body and its attached
 * parts, and fades it in. SetDamage and SetRecovery change hp_current and refresh the enemy HP
 * slider after short delays, and PartsDeadCheck breaks parts as HP drops. SetDead plays either the
 * boss or the normal defeat sequence and requests drops. Status ailments are held as a flag set
 * plus per-ailment turn counters. Much of the visible work runs later through iTween, TaskManager
 * delays and coroutines, while DoUpdate runs the idle motion and the slide-down after every part
 * has broken.
 */
using UnityEngine;
using CommonLib;
using static ExcelData_Enemy;
using static ExcelData_Skill;
using static ExcelData_Item;
using System.Linq;
using System.Collections;

/// <summary>
/// エネミーに関する総括クラス
/// </summary>
public class EnemyManager : Singleton<EnemyManager>
{
	//===================================================↓エネミーの挙動に関するパラメータ
	private const float SHAKE_ENEMY_POW = 0.2f;
	//===================================================↑エネミーの挙動に関するパラメータ

	public const float ENEMY_POS_OFFSET = 1.2f;//敵画像とかの位置オフセット。ボスパートは ボスのオフセット-1

	public BattleEnemyEffect battle_enemy_effect = null;
	/// <summary>
	/// Main enemy quad. SetData replaces its material with the boss or normal material, then sets
	/// texture, mask, color and render queue on it.
	/// </summary>
	public MeshRenderer mesh_renderder_enemy = null;
	public GameObject obj_root_enemy = null;
	public MeshRenderer mesh_renderder_shadow = null;
	public GameObject obj_root_shadow = null;
	public GameObject obj_splash_ef = null;

	/// <summary>
	/// Roots for the attached parts. Loops index this array and the matching renderer array by part
	/// number, so the part count from data must stay within their length of three.
	/// </summary>
	[SerializeField]
	public GameObject[] obj_sub_root_enemy = new GameObject[3];
	public MeshRenderer[] mesh_renderer_enemy_sub = new MeshRenderer[3];
	public Texture[] tex_weakness_point = new Texture[6];

	/// <summary>
	/// Remaining turns for each ailment, indexed by GetStatusAilmentIndex. AddStatusAilment fills
	/// an entry, CureStatusAilment zeroes it, and SetData reallocates the array for each new enemy.
	/// </summary>
	public int[] ailment_cnt = new int[BattleManager.GetStatusAilmentIndex(BattleManager.StatusAilment.All)];
	/// <summary>
	/// Reallocated to five zeros by SetData at every encounter.
	/// </summary>
	public int[] debuff_cnt = new int[5];

	/// <summary>
	/// Local position applied to this object once in DoInit.
	/// </summary>
	private Vector3 DEF_POS = new Vector3(0, 0, 0);

	/// <summary>
	/// Bit set of current ailments. AddStatusAilment ORs a flag in, CureStatusAilment masks flags
	/// out, and IsStatusAilment tests against it.
	/// </summary>
	private BattleManager.StatusAilment status_ailment = 0;
	private int hp_max = 0;
	private int hp_current = 0;
	private int before_enemy_index = 0;
	private int enemy_lv = 0;
	/// <summary>
	/// Base scale from the enemy data. EnemyStandbyMove multiplies its breathing wave by this
	/// value.
	/// </summary>
	private float scale_enemy = 1.0f;
	/// <summary>
	/// The initial length comes from PartsMax.CNT, but SetData reallocates it to the current part
	/// count.
	/// </summary>
	private float[] scale_enemy_sub = new float[(int)BattleEnemyData.PartsMax.CNT]{ 0, 0, 0, 0, 0 };

	/// <summary>
	/// Created once in DoInit and refilled by Set in each SetData call, so the same object (also
	/// exposed as Data) is reused across encounters.
	/// </summary>
	private BattleEnemyData enemy_data = null;

	//RandomValue
	private float ran_percent = 0;
	/// <summary>
	/// One random roll per ailment, refreshed by SetRandomVal and compared in SetDamage when
	/// deciding whether a hit inflicts an ailment.
	/// </summary>
	private float[] ran_status_ailment = new float[BattleManager.GetStatusAilmentIndex(BattleManager.StatusAilment.All)];

	/// <summary>
	/// Step counter shared by _Shake. A second _Shake call resets it to 0, which lengthens the
	/// shake already running.
	/// </summary>
	private int shake_cnt = 0;
	/// <summary>
	/// Set while _Shake runs, so overlapping hits do not start parallel shakes.
	/// </summary>
	private bool is_shake = false;
	/// <summary>
	/// Set by _PartsDeadShake once every part is broken; DoUpdate then slides the body toward
	/// offset_pos_move and clears the flag.
	/// </summary>
	private bool is_move = false;

	/// <summary>
	/// Rebuilt by each PartsDeadCheck call and marks only the parts broken in that call. It stays
	/// null until the first call.
	/// </summary>
	private bool[] is_dead_dis;

	//============================================================

	/// <summary>
	/// 最大HP を返す
	/// </summary>
	public int Hp_Max { get { return hp_max; } }

	/// <summary>
	/// 残りHP を返す
	/// </summary>
	public int Hp_Current { get { return hp_current; } }

	/// <summary>
	/// 敵レベルを返す
	/// </summary>
	public int Enemy_Lv { get { return enemy_lv; } }

	/// <summary>
	/// 敵サイズを返す
	/// </summary>
	public float ScaleEnemy { get { return scale_enemy; } }

	/// <summary>
	/// 敵パーツサイズを返す
	/// </summary>
	public float[] ScaleEnemySub { get { return scale_enemy_sub; } }

	/// <summary>
	/// 敵のデータを取得
	/// </summary>
	public BattleEnemyData EnemyData { get { return enemy_data; } }

	/// <summary>
	/// 確率値を取得
	/// </summary>
	public float Ran_Percent { get { return ran_percent; } }

	//============================================================

	/// <summary>
	/// エネミーを取得する
	/// </summary>
	public static BattleEnemyData Data { get { return Singleton<EnemyManager>.instance.enemy_data; } }
	/// <summary>
	/// HP is clamped at 0 whenever damage is applied, so this becomes true exactly when HP reaches
	/// 0.
	/// </summary>
	public static bool IsCurrentDead { get { return Singleton<EnemyManager>.instance.hp_current <= 0; } }

	public static void SetArea(ExcelData_DungeonArea.DungeonAreaData _area_data)
	{
	}

	/// <summary>
	/// レンダーキュー設定
	/// </summary>
	public void SetRenderQueue(int _num)
	{
		// The shadow sits five queue slots below the enemy, so it is drawn first and appears
		// underneath.
		mesh_renderder_enemy.material.renderQueue = _num;
		mesh_renderder_shadow.material.renderQueue = _num - 5;
	}

	/// <summary>
	/// ボス待機時
	/// </summary>
	public void SetBossStandby()
	{
		// While the boss waits, both body and shadow use queue 2999 instead of the 3205/3200 pair
		// that SetData assigns.
		mesh_renderder_enemy.material.renderQueue = 2999;
		mesh_renderder_shadow.material.renderQueue = 2999;
		if (MainGameManager.AreaData.model_type == ExcelData_DungeonArea.ModelType.RIVER)
		{
			obj_splash_ef.SetActive(false);
		}

		// Tram areas (EVENT_4) take their positions from TramGetMovedPos and are pushed 50 units
		// past the normal offset. Other areas use GetMovedPos at 55 units past it.
		if (MainGameManager.AreaData.type == ExcelData_DungeonArea.Type.EVENT_4)
		{
			// 退避
			transform.SetLocalPosition(MainGameManager.instance.TramGetMovedPos(ENEMY_POS_OFFSET + 50));
			transform.SetLocalRotationY(MainGameManager.CameraRot);
		}
		else
		{
			transform.SetLocalPosition(Singleton<MainGameManager>.Instance.GetMovedPos(ENEMY_POS_OFFSET + 55));
		}
		// Black with hidden alpha, a silhouette state. BossApear later tweens r, g and b back to
		// 1.
		mesh_renderder_enemy.material.color = ColorTable.DisableAlpha_Black;

		for (int i = 0; i < EnemyData.partsCnt; i++)
		{
			mesh_renderer_enemy_sub[i].material.color = ColorTable.DisableAlpha_Black;
		}
	}

	/// <summary>
	/// 合体パーツのデッドチェック
	/// </summary>
	public float PartsDeadCheck()
	{
		// Counts parts that are still unbroken. With none left, there is nothing to break and 0
		// tells the caller not to wait.
		int max_parts = 0;
		for (int i = 0; i < Data.parts_is_dead.Length; i++)
		{
			if (!Data.parts_is_dead[i])
			{
				max_parts++;
			}
		}
		if (max_parts <= 0)return 0.0f;

		int dead_cnt = 0;
		// Health is split into one more share than there are parts, so the parts break one
		// share at a time and the core keeps the last share. Example: hp_max 400 with 3 parts
		// gives hp_parts 100; breaking starts below 300, and at hp_current 150 one part counts as
		// alive, so 2 break now.
		int hp_parts = hp_max / (Data.parts_is_dead.Length + 1);
		// Breaking starts only once HP falls below the total share held by the live parts.
		if(hp_parts * max_parts > hp_current)
		{
			//デッド数算出
			int alive_parts = Mathf.FloorToInt((float)hp_current / (float)hp_parts);
			// Example: 2 live parts, hp_parts 100, hp_current 150. alive_parts is 1, so dead_cnt
			// is 1.
			dead_cnt = max_parts - alive_parts;
		}

		// Allocated before the early return, so OnChangeDisValueSub and _PartsDeadShake never see
		// marks left over from an earlier call.
		is_dead_dis = new bool[EnemyData.partsCnt];
		if (dead_cnt == 0)return 0.0f;

		//デッドと判定されたら
		for (int i = 0; i < EnemyData.partsCnt; i++)
		{
			// Breaks parts in index order, skipping parts that are already broken, until dead_cnt
			// is used up.
			if (dead_cnt <= 0)break;
			if (Data.parts_is_dead[i])continue;

			is_dead_dis[i] = true;
			Data.parts_is_dead[i] = true;

			dead_cnt--;
		}


		// The shake loop runs until the part root is deactivated 1.5 seconds later.
		StartCoroutine(_PartsDeadShake());
		// iTween calls OnChangeDisValueSub by name every frame, driving the dissolve value from
		// 1.2 (the offset constant reused as the start value) down to 0 over 1.4 seconds.
		iTween.ValueTo(gameObject, iTween.Hash(
			"from", EnemyManager.ENEMY_POS_OFFSET,
			"to", 0.0f,
			"time", 1.4f,
			"onupdate", "OnChangeDisValueSub"
		));


		for (int cnt = 0; cnt < is_dead_dis.Length; cnt++)
		{
			if (!is_dead_dis[cnt])continue;

			// Dropping green and blue to 0 leaves a red tint on each breaking part.
			iTween.ColorTo(mesh_renderer_enemy_sub[cnt].gameObject, iTween.Hash(
				"g", 0.0f,
				"b", 0.0f,
				"time", 1.25f
			));

			// Copies the loop index so each delayed callback hides its own part rather than the
			// final value of cnt.
			int idx = cnt;
			TaskManager.WaitAfterExec(1.5f,
				delegate()
				{
					obj_sub_root_enemy[idx].SetActive(false);
				}
			);
		}

		// Matches the 1.4-second dissolve so the caller can wait until it finishes.
		return 1.4f;
	}


	/// <summary>
	/// ボスエネミー演出
	/// </summary>
	public void BossApear()
	{
		// Waits for the door animation before the reveal, except in tram areas, where the reveal
		// starts at once.
		float preScoreWait = MainGameManager.DOOR_ANM_WAIT;
		if (MainGameManager.AreaData.type == ExcelData_DungeonArea.Type.EVENT_4)
		{
			preScoreWait = 0;
		}
		Debug.Log(preScoreWait);

		TaskManager.WaitAfterExec(preScoreWait,
			delegate()
			{
				if (MainGameManager.AreaData.model_type == ExcelData_DungeonArea.ModelType.RIVER)
				{
					obj_splash_ef.SetActive(true);
				}

				if (MainGameManager.AreaData.type == ExcelData_DungeonArea.Type.EVENT_4)
				{
					// In tram areas the boss slides in from its standby spot 50 units out to the
					// normal offset, easing past the target and back.
					Vector3 pos = MainGameManager.instance.TramGetMovedPos(ENEMY_POS_OFFSET);
					iTween.MoveTo(gameObject, iTween.Hash(
						"x", pos.x,
						"z", pos.z,
						"time", 0.8f,
						"islocal", true,
						"easetype", iTween.EaseType.easeInOutBack
					));
				}

				// Restores the full RGB that SetBossStandby turned black. Alpha is left as it is.
				iTween.ColorTo(mesh_renderder_enemy.gameObject, iTween.Hash(
					"r", 1.0f,
					"g", 1.0f,
					"b", 1.0f,
					"time", MainGameManager.CAMERA_MOVE_WAIT
				));

				for (int i = 0; i < EnemyData.partsCnt; i++)
				{
					iTween.ColorTo(mesh_renderer_enemy_sub[i].gameObject, iTween.Hash(
						"r", 1.0f,
						"g", 1.0f,
						"b", 1.0f,
						"time", MainGameManager.CAMERA_MOVE_WAIT
					));
				}

				// The boss's enemy UI and encounter log are shown here, after the color fade,
				// because SetData skips both for bosses.
				TaskManager.WaitAfterExec(MainGameManager.CAMERA_MOVE_WAIT,
					delegate()
					{
						UiMainGame.RootEnemy.SetActive(true);
						Window_Log.Add(enemy_data.name + StringTable.BATTLE_ENCOUNT_ENEMY);
					}
				);

			}
		);
	}

	/// <summary>
	/// 今回のランダムなデータを取得する
	/// </summary>
	public void SetData(bool _is_boss = false)
	{
		// Stops tweens still running on the previous enemy before its objects are reused. This
		// loop reads partsCnt before enemy_data is refilled below, so it uses the previous enemy's
		// count.
		iTween.Stop(obj_root_enemy);
		for (int i = 0; i < EnemyData.partsCnt; i++)
		{
			iTween.Stop(obj_sub_root_enemy[i]);
		}

		//エネミーステータスリセット
		ailment_cnt = new int[BattleManager.GetStatusAilmentIndex(BattleManager.StatusAilment.All)];
		debuff_cnt = new int[5];

		//消されるステータス異常保存
		var tmp_ailment = new int[BattleManager.GetStatusAilmentIndex(BattleManager.StatusAilment.All)];
		// Keeps the player's counter only at indices where isBattleEndRelease returns true. Every
		// other index is written as 0 into a fresh array.
		for (int i = 0; i < tmp_ailment.Length; i++)
		{
			tmp_ailment[i] = (!BattleCalc.isBattleEndRelease(i) ? 0 : Singleton<PlayerManager>.instance.ailment_cnt[i]);
		}
		Singleton<PlayerManager>.instance.ailment_cnt = new int[BattleManager.GetStatusAilmentIndex(BattleManager.StatusAilment.All)];
		for (int i = 0; i < tmp_ailment.Length; i++)
		{
			Singleton<PlayerManager>.instance.ailment_cnt[i] = tmp_ailment[i];
		}
		//エネミー情報取得
		var dungeon_enemy_status =
			Singleton<MainGameManager>.instance.dungeon_map.enemyInfoList[MainGameManager.instance.step_num];
		Debug.Log("ID" + dungeon_enemy_status.enemyId);
		// step_num picks the entry of the dungeon map's enemy list for this step, and its enemyId
		// selects the master record.
		ExcelData_Enemy.EnemyData enemy_data_orig =
			DatabaseManager.Enemy.GetEnemyDataAtId(dungeon_enemy_status.enemyId);
		enemy_lv = dungeon_enemy_status.enemyLv;

		// Copies the master record into the persistent enemy_data before the level and boss flag
		// are applied.
		enemy_data.Set(enemy_data_orig);
		enemy_data.isBoss = _is_boss;

		//行動パターンのセット
		enemy_data.act_type_1 = enemy_data_orig.act_type_1;

		//パーツの種類があるなら
		int partsNum = enemy_data_orig.parts_cnt;
		Debug.Log("<color=blue>パーツの数</color>" + partsNum);
		// Each part is its own enemy record, looked up by partsId, used here for its texture.
		var enemy_parts_data = new ExcelData_Enemy.EnemyData[partsNum];
		for (int i = 0; i < partsNum; i++)
		{
			enemy_parts_data[i] = DatabaseManager.Enemy.GetEnemyDataAtId(enemy_data_orig.parts[i].partsId);
		}

		// In the tutorial, isBoss is cleared while CalcStatus runs and restored afterward. A
		// tutorial boss therefore gets non-boss stats but still behaves as a boss elsewhere.
		bool b_isBoss = false;
		if (MainGameManager.AreaData.type == ExcelData_DungeonArea.Type.TUTORIAL)
		{
			b_isBoss = enemy_data.isBoss;
			enemy_data.isBoss = false;
		}

		enemy_data.CalcStatus(enemy_lv);

		if (MainGameManager.AreaData.type == ExcelData_DungeonArea.Type.TUTORIAL)
		{
			enemy_data.isBoss = b_isBoss;
		}

		// Every enemy texture has a companion asset named with a Mask suffix, which goes into the
		// material's _Mask slot.
		Texture2D image = Resources.Load("Image/Enemy/" + enemy_data.texture) as Texture2D;
		Texture2D image_mask = Resources.Load("Image/Enemy/" + enemy_data.texture + "Mask") as Texture2D;

		Texture2D[] image_sub = new Texture2D[enemy_data_orig.parts_cnt];
		Texture2D[] image_sub_mask = new Texture2D[enemy_data_orig.parts_cnt];

		// X is reset to 0 and Y comes from the data, which undoes any shake or slide from the
		// previous enemy.
		scale_enemy = enemy_data.size;
		obj_root_enemy.transform.SetLocalScale(new Vector3(scale_enemy, scale_enemy, 1.0f));
		obj_root_enemy.transform.SetLocalPositionX(0);
		obj_root_enemy.transform.SetLocalPositionY(enemy_data.offset_pos);

		scale_enemy_sub = new float[partsNum];
		for (int i = 0; i < partsNum; i++)
		{
			scale_enemy_sub[i] = enemy_data_orig.parts[i].partsScale;
			image_sub[i] = Resources.Load("Image/Enemy/" + enemy_parts_data[i].texture) as Texture2D;
			image_sub_mask[i] = Resources.Load("Image/Enemy/" + enemy_parts_data[i].texture + "Mask") as Texture2D;
			// Part roots get a uniform X/Y scale and a local position from the master record's
			// part entry, with Z fixed at 0.
			obj_sub_root_enemy[i].transform.SetLocalScale(new Vector3(enemy_data_orig.parts[i].partsScale, enemy_data_orig.parts[i].partsScale, 1.0f));
			obj_sub_root_enemy[i].transform.SetLocalPosition(enemy_data_orig.parts[i].partsPosX, enemy_data_orig.parts[i].partsPosY, 0);
		}

		//ボスかそうでないかで描画モード分け
		if (_is_boss)
		{
			// Bosses and parts share the boss material, and normal enemies use the quad material.
			// This choice must come before the texture and color settings below, which apply to
			// the new material.
			mesh_renderder_enemy.material = Resources.Load("Material/Mat_BossEnemy") as Material;

			for (int i = 0; i < partsNum; i++)
			{
				mesh_renderer_enemy_sub[i].material = Resources.Load("Material/Mat_BossEnemy") as Material;
			}
		}
		else
		{
			mesh_renderder_enemy.material = Resources.Load("Material/Mat_EnemyQuad") as Material;

			for (int i = 0; i < partsNum; i++)
			{
				mesh_renderer_enemy_sub[i].material = Resources.Load("Material/Mat_EnemyQuad") as Material;
			}
		}

		mesh_renderder_enemy.material.mainTexture = image;
		// Starts transparent. The alpha tweens further down fade it in.
		mesh_renderder_enemy.material.color = ColorTable.DisableAlpha;
		// Queue 3205 for the enemy and its parts and 3200 for the shadow keeps the shadow drawn
		// beneath them.
		mesh_renderder_enemy.material.renderQueue = 3205;
		mesh_renderder_enemy.material.SetTexture("_Mask", image_mask);

		for (int i = 0; i < partsNum; i++)
		{
			mesh_renderer_enemy_sub[i].material.mainTexture = image_sub[i];
			mesh_renderer_enemy_sub[i].material.color = ColorTable.DisableAlpha;
			mesh_renderer_enemy_sub[i].material.renderQueue = 3205;
			mesh_renderer_enemy_sub[i].material.SetTexture("_Mask", image_sub_mask[i]);
		}

		mesh_renderder_shadow.material.color = ColorTable.DisableAlpha_Black;
		mesh_renderder_shadow.material.renderQueue = 3200;

		//本来の位置に戻す
		if (MainGameManager.AreaData.type != ExcelData_DungeonArea.Type.EVENT_4)
		{
			// Outside tram areas, a boss is parked 50 units beyond the normal offset, out of the
			// way until BossApear. A normal enemy is placed at the offset itself.
			transform.SetLocalPosition(Singleton<MainGameManager>.Instance.GetMovedPos(_is_boss ? ENEMY_POS_OFFSET + 50 : ENEMY_POS_OFFSET));
			transform.SetLocalRotationY(MainGameManager.CameraRot);
		}
		else
		{
			transform.SetLocalPosition(MainGameManager.instance.TramGetMovedPos(ENEMY_POS_OFFSET));
			transform.SetLocalRotationY(MainGameManager.CameraRot);
		}


		// The shadow's X and Z offsets come from the data's offset_shadow pair. Z is added to the
		// same position offset as the body.
		obj_root_shadow.transform.SetLocalPositionX(enemy_data.offset_shadow.x);
		obj_root_shadow.transform.SetLocalPositionZ(ENEMY_POS_OFFSET + enemy_data.offset_shadow.y);
		obj_root_shadow.transform.SetLocalScale(new Vector3(enemy_data.shadow_size, enemy_data.shadow_size, enemy_data.shadow_size));

		//敵情報セットした後に出現演出
		iTween.ColorTo(mesh_renderder_enemy.gameObject, iTween.Hash(
			"a", 1.0f,
			"time", SHAKE_ENEMY_POW
		));

		// The 0.2 constant is reused here as the fade-in duration.
		iTween.ColorTo(mesh_renderder_shadow.gameObject, iTween.Hash(
			"a", 1.0f,
			"time", SHAKE_ENEMY_POW
		));

		for (int i = 0; i < EnemyData.partsCnt; i++)
		{
			iTween.ColorTo(mesh_renderer_enemy_sub[i].gameObject, iTween.Hash(
				"a", 1.0f,
				"time", SHAKE_ENEMY_POW
			));
		}

		//-------------------------------------------------------
		//ステータス初期化

		hp_max = enemy_data.hp;
		// Each encounter starts at full HP.
		hp_current = hp_max;

		Singleton<UiMainGame>.Instance.SetEnemyData(enemy_lv, enemy_data_orig);
		// For bosses the enemy UI stays hidden and the encounter log is deferred to BossApear.
		UiMainGame.RootEnemy.SetActive(!_is_boss);
		if (!_is_boss)
		{
			Window_Log.Add(enemy_data.name + StringTable.BATTLE_ENCOUNT_ENEMY);
		}

		// Clears every flag and counter. All matches no case in the switch there, so nothing is
		// logged.
		CureStatusAilment(BattleManager.StatusAilment.All);

		// Resets the enemy info panel and the skill stat offsets. The five offsets on Data are
		// then zeroed as well.
		Singleton<UiMainGame>.Instance.ResetEnemyDataInfo();
		Singleton<SkillManager>.instance.ClearSkillOffsetStatus();


		//戦闘に関するものを初期化
		Data.offset_atk = 0;
		Data.offset_def = 0;
		Data.offset_mat = 0;
		Data.offset_mdf = 0;
		Data.offset_spd = 0;

		// Rivers show the splash effect in place of the ground shadow.
		obj_splash_ef.SetActive(MainGameManager.AreaData.model_type == ExcelData_DungeonArea.ModelType.RIVER);
		mesh_renderder_shadow.gameObject.SetActive(MainGameManager.AreaData.model_type != ExcelData_DungeonArea.ModelType.RIVER);
		// Only the first partsNum part roots are active. The rest are hidden so they do not show
		// stale images.
		for (int i = 0; i < 3; i++)
		{
			obj_sub_root_enemy[i].SetActive(i < partsNum);
		}
		obj_root_enemy.SetActive(true);
		obj_root_shadow.SetActive(true);
	}

	//呪いドラゴン生成用
	int no = 0;
	/// <summary>
	/// Steps through sheet 0's enemy list, wrapping at its count. Because no is incremented before
	/// use, the first call shows index 1. Only the image, scale and shadow change; the local
	/// enemy_data hides the field, so stats and HP are left alone.
	/// </summary>
	public void SetImageChange()
	{

		no++;
		if (no >= DatabaseManager.Enemy.GetEnemyCntInSheet(0))
		{
			no = 0;
		}
		ExcelData_Enemy.EnemyData enemy_data = DatabaseManager.Enemy.cell_list[0].list_enemy_data[no];

		Texture2D image;
		image = Resources.Load("Image/Enemy/" + enemy_data.texture) as Texture2D;

		scale_enemy = enemy_data.size;
		obj_root_enemy.transform.SetLocalScale(new Vector3(scale_enemy, scale_enemy, 1.0f));
		obj_root_enemy.transform.SetLocalPositionY(enemy_data.offset_img);
		mesh_renderder_enemy.material.mainTexture = image;
		obj_root_shadow.transform.SetLocalPositionX(enemy_data.offset_shadow_x);
		obj_root_shadow.transform.SetLocalPositionZ(ENEMY_POS_OFFSET + enemy_data.offset_shadow_y);
		obj_root_shadow.transform.SetLocalScale(new Vector3(enemy_data.shadow_size, enemy_data.shadow_size, enemy_data.shadow_size));
	}

	/// <summary>
	/// ダメージを与える
	/// </summary>
	public void SetDamage(int _dmg = 0, bool _isfriend = false, bool isdmg_shake = false)
	{
		// Both branches wait 0.15 seconds, roll for an ailment, subtract the damage and shake,
		// then update the UI 0.1 seconds later. The friendly branch asks GetAddAilment with true,
		// skips absorption, and always shows the damage font in its shake style.
		if (_isfriend)
		{
			//フレンドリィダメージ処理

			StartCoroutine(
				CommonLib.Method.WaitAfterExec(0.15f, () =>
				{
					//ダメージをくらうと特定の状態異常になるかを判定する
					BattleManager.StatusAilment ailment = Singleton<SkillManager>.instance.GetAddAilment(true);
					// The ailment lands only if IsAddAilment accepts the roll stored for that
					// ailment by the last SetRandomVal.
					if (ailment != 0 && Singleton<SkillManager>.instance.IsAddAilment(ran_status_ailment[BattleManager.GetStatusAilmentIndex(ailment)]))
					{
						AddStatusAilment(ailment);
					}

					hp_current -= _dmg;
					// HP never goes negative. Example: 20 HP minus 35 damage leaves 0, and
					// IsCurrentDead becomes true.
					hp_current = (hp_current < 0) ? 0 : hp_current;

					// プレイヤーのシェイク攻撃射程内のシェイク
					StartCoroutine(_Shake());

					StartCoroutine(
						CommonLib.Method.WaitAfterExec(0.1f, () =>
						{
							// Slider value is current/max. Example: 30 of 120 HP gives 0.25.
							UiMainGame.SliderEnemyHp.value = (float)hp_current / (float)hp_max;
							GameObject obj = EffectManager.Add_UI(EffectManager.Type.Damage_Font, UiMainGame.RootEnemy.LocalPos());
							Effect_DamageFont obj_effect = obj.GetComponent<Effect_DamageFont>();
							obj_effect.Set(_dmg.ToString(), true);

							Window_Log.Add(StringTable.BATTLE_ENEMY_DAMAGE_1 + _dmg.ToString() + StringTable.BATTLE_ENEMY_DAMAGE_2);
						})
					);
				}
				)
			);
		}
		else
		{
			StartCoroutine(
				CommonLib.Method.WaitAfterExec(0.15f, () =>
				{
					//ダメージをくらうと特定の状態異常になるかを判定する
					BattleManager.StatusAilment ailment = Singleton<SkillManager>.instance.GetAddAilment();
					// The same roll check as the friendly branch, but with GetAddAilment called
					// without the friendly flag.
					if (ailment != 0 && Singleton<SkillManager>.instance.IsAddAilment(ran_status_ailment[BattleManager.GetStatusAilmentIndex(ailment)]))
					{
						AddStatusAilment(ailment);
					}

					// 自分へダメージが入る系の処理
					Singleton<SkillManager>.instance.AbsorptionSkill(_dmg);

					// AbsorptionSkill has already received the full _dmg, before this clamp.
					hp_current -= _dmg;
					hp_current = (hp_current < 0) ? 0 : hp_current;

					// プレイヤーのシェイク攻撃射程内のシェイク
					StartCoroutine(_Shake());

					StartCoroutine(
						CommonLib.Method.WaitAfterExec(0.1f, () =>
						{
							UiMainGame.SliderEnemyHp.value = (float)hp_current / (float)hp_max;
							GameObject obj = EffectManager.Add_UI(EffectManager.Type.Damage_Font, UiMainGame.RootEnemy.LocalPos());
							Effect_DamageFont obj_effect = obj.GetComponent<Effect_DamageFont>();
							obj_effect.Set(_dmg.ToString(), isdmg_shake);

							// When the enemy is poisoned, every non-friendly hit is logged with
							// the poison message, whatever its source.
							if (IsStatusAilment(BattleManager.StatusAilment.Poison))
							{
								Window_Log.Add(Data.name + StringTable.BATTLE_PLAYER_POISON + _dmg.ToString("0") + StringTable.BATTLE_PLAYER_DAMAGE);
							}
							else
							{
								Window_Log.Add(StringTable.BATTLE_ENEMY_DAMAGE_1 + _dmg.ToString() + StringTable.BATTLE_ENEMY_DAMAGE_2);
							}
						})
					);
				}
				)
			);
		}
	}

	/// <summary>
	/// 回複する
	/// </summary>
	public void SetRecovery(int _add_hp)
	{
		// Example: 90 of 100 HP healed by 30 gives 100. The popup still shows 30, the amount asked
		// for.
		hp_current = Mathf.Clamp(hp_current + _add_hp, 0, hp_max);

		Singleton<AudioManager>.instance.PlaySe(AudioManager.SE.Heal);

		// Fixed UI positions: the number at the origin and the heal effect offset to (35, -65).
		Vector3 pos_1 = new Vector3(0, 0, 0);
		Vector3 pos_2 = new Vector3(35, -65, 0);
		GameObject obj = EffectManager.Add_UI(EffectManager.Type.Damage_Font, pos_1);
		Effect_DamageFont obj_effect = obj.GetComponent<Effect_DamageFont>();

		obj_effect.Set(_add_hp.ToString(), false, Effect_DamageFont.SpriteType.Recovery);
		EffectManager.Add_UI(EffectManager.Type.Player_Recovery_HP, pos_2);

		Singleton<BattleManager>.instance.Recovery();

		// The slider refresh trails by 0.1 seconds, as it does in SetDamage.
		StartCoroutine(
			CommonLib.Method.WaitAfterExec(0.1f, () =>
			{
				UiMainGame.SliderEnemyHp.value = (float)hp_current / (float)hp_max;
			})
		);
	}

	/// <summary>
	/// ミスりした
	/// </summary>
	public void SetMissDirection()
	{
		// The miss popup appears at the enemy UI root, where damage numbers also appear.
		GameObject obj = EffectManager.Add_UI(EffectManager.Type.Damage_Font, UiMainGame.RootEnemy.LocalPos());
		Effect_DamageFont obj_effect = obj.GetComponent<Effect_DamageFont>();
		obj_effect.SetMiss();

		Singleton<AudioManager>.Instance.PlaySe(AudioManager.SE.Miss);
	}

	/// <summary>
	/// The enemy UI hides at once, while the sprites fade over 0.3 seconds and their roots are
	/// deactivated after the fade.
	/// </summary>
	public void SetEscape()
	{
		iTween.ColorTo(mesh_renderder_enemy.gameObject, iTween.Hash(
			"a", 0.0f,
			"time", 0.3f
		));

		iTween.ColorTo(mesh_renderder_shadow.gameObject, iTween.Hash(
			"a", 0.0f,
			"time", 0.3f
		));
		for (int i = 0; i < EnemyData.partsCnt; i++)
		{
			iTween.ColorTo(mesh_renderer_enemy_sub[i].gameObject, iTween.Hash(
				"a", 0.0f,
				"time", 0.3f
			));
		}
		UiMainGame.RootEnemy.SetActive(false);

		TaskManager.WaitAfterExec(0.3f,
			delegate()
			{
				obj_root_enemy.SetActive(false);
				obj_root_shadow.SetActive(false);
			}
		);
	}

	/// <summary>
	/// 死んだ時の処理
	/// </summary>
	public float SetDead()
	{
		//シューゴブリンは呪い的なものがあるのでここにおいておく
		//武器ドロップする場合はいらないという判定
		// ディスプレイ戦闘も追加
		if (MainGameManager.AreaData.type == ExcelData_DungeonArea.Type.FIX_WEPON_AX
			|| MainGameManager.AreaData.type == ExcelData_DungeonArea.Type.FIX_WEPON_DAGGER
			|| MainGameManager.AreaData.type == ExcelData_DungeonArea.Type.FIX_WEPON_LARGESWORD
			|| MainGameManager.AreaData.type == ExcelData_DungeonArea.Type.FIX_WEPON_MAGIC
			|| MainGameManager.AreaData.type == ExcelData_DungeonArea.Type.FIX_WEPON_SPEAR
			|| MainGameManager.AreaData.type == ExcelData_DungeonArea.Type.FIX_WEPON_SWORD
			|| MainGameManager.AreaData.type == ExcelData_DungeonArea.Type.FIX_WEAPON_FIRE
			|| MainGameManager.AreaData.type == ExcelData_DungeonArea.Type.FIX_WEAPON_WATER
			|| MainGameManager.AreaData.type == ExcelData_DungeonArea.Type.FIX_WEAPON_WIND
			|| MainGameManager.AreaData.type == ExcelData_DungeonArea.Type.FIX_WEAPON_DARK
			|| MainGameManager.AreaData.type == ExcelData_DungeonArea.Type.FIX_WEAPON_LIGHT
			|| MainGameManager.AreaData.type == ExcelData_DungeonArea.Type.FIX_EQUIP_NORMAL
			|| MainGameManager.AreaData.type == ExcelData_DungeonArea.Type.FIX_EQUIP_RARE)
		{
		}
		else
		{
			// Fixed weapon and equipment areas skip this call. In every other area, defeating the
			// enemy calls CancellationWeponSeal on the player.
			Singleton<PlayerManager>.instance.CancellationWeponSeal();
		}

		Singleton<Window_WeaponSet>.instance.RefreshWeaponSlot();

		// 敵撃破を記録
		AchievementManager.AddAchievementData(AchievementManager.Type.EnemyDefeat, 1);
		// Records the defeat, applies cures tied to killing an enemy, and shows skill logs timed
		// for a defeat.
		Singleton<SkillManager>.instance.CureDefeatEnemy();

		Singleton<SkillManager>.instance.SkillDisplay(LogDisplayTiming.DefeatEnemy);
		Window_Log.Add(enemy_data.name + StringTable.BATTLE_ENEMY_DEAD);

		Singleton<UiMainGame>.instance.weak_point.Close();

		// An active splash means a river area. There the shadow root is hidden straight away
		// instead of fading.
		if (obj_splash_ef.activeSelf)
		{
			obj_root_shadow.SetActive(false);
		}

		if (Data.isBoss)
		{
			// _DeadShake keeps running until the body root is deactivated about 2.35 seconds from
			// now (0.05 + 2.0 + 0.3).
			StartCoroutine(_DeadShake());
			TaskManager.WaitAfterExec(0.05f,
				delegate()
				{
					// OnChangeDisValue runs each frame, moving _DissolveVal from 1.2 to 0 on the
					// body and any unbroken parts over 1.4 seconds.
					iTween.ValueTo(gameObject, iTween.Hash(
						"from", EnemyManager.ENEMY_POS_OFFSET,
						"to", 0.0f,
						"time", 1.4f,
						"onupdate", "OnChangeDisValue"
					));

					// Body and parts turn red while they dissolve, and the shadow fades out over
					// 1.5 seconds.
					iTween.ColorTo(mesh_renderder_enemy.gameObject, iTween.Hash(
						"g", 0.0f,
						"b", 0.0f,
						"time", 1.25f
					));

					iTween.ColorTo(mesh_renderder_shadow.gameObject, iTween.Hash(
						"a", 0.0f,
						"time", 1.5f
					));
                  
                    for (int i = 0; i < EnemyData.partsCnt; i++)
					{
						iTween.ColorTo(mesh_renderer_enemy_sub[i].gameObject, iTween.Hash(
							"g", 0.0f,
							"b", 0.0f,
							"time", 1.25f
						));
					}

					// The enemy UI hides once the 1.5-second shadow fade ends. Drops are requested
					// after 2.0 seconds.
					TaskManager.WaitAfterExec(1.5f,
						delegate()
						{
							UiMainGame.RootEnemy.SetActive(false);
						}
					);



					//少し待つのを自分でやる
					TaskManager.WaitAfterExec(2.0f,
						delegate()
						{
							//ドロップ取得
							Singleton<MainGameManager>.Instance.SetDrop();

							// Roots are deactivated 0.3 seconds after the drop call, which also
							// ends _DeadShake.
							TaskManager.WaitAfterExec(0.3f,
								delegate()
								{
									obj_root_enemy.SetActive(false);
									obj_root_shadow.SetActive(false);
								}
							);
						}
					);
				}
			);

			Singleton<AudioManager>.Instance.PlaySe(AudioManager.SE.DeadBoss);
			// Caller's wait for the boss sequence, longer than the roughly 2.35 seconds until the
			// roots are hidden.
			return 3.0f;
		}
		else
		{
			iTween.ColorTo(mesh_renderder_enemy.gameObject, iTween.Hash(
				"a", 0.0f,
				"time", 0.3f
			));

			iTween.ColorTo(mesh_renderder_shadow.gameObject, iTween.Hash(
				"a", 0.0f,
				"time", 0.3f
			));
			for (int i = 0; i < EnemyData.partsCnt; i++)
			{
				// Broken parts were already hidden by PartsDeadCheck, so they are not faded again.
				if (Data.parts_is_dead[i])continue;
				
				iTween.ColorTo(mesh_renderer_enemy_sub[i].gameObject, iTween.Hash(
					"a", 0.0f,
					"time", 0.3f
				));
			}

			TaskManager.WaitAfterExec(0.3f,
				delegate()
				{
					UiMainGame.RootEnemy.SetActive(false);
				}
			);

			//ドロップ取得
			Singleton<MainGameManager>.Instance.SetDrop();
			// Drops are requested immediately. The roots are hidden once the 0.3-second fade ends.
			TaskManager.WaitAfterExec(0.3f,
				delegate()
				{
					obj_root_enemy.SetActive(false);
					obj_root_shadow.SetActive(false);
				}
			);
			Singleton<AudioManager>.Instance.PlaySe(AudioManager.SE.DeadEnemy);
			// Caller's wait for the normal defeat sequence.
			return 1.0f;
		}
	}

	/// <summary>
	/// iTween onupdate callback, found by name. Broken parts are skipped because their own dissolve
	/// has already run.
	/// </summary>
	private void OnChangeDisValue(float _value)
	{
		mesh_renderder_enemy.material.SetFloat("_DissolveVal", _value);

		for (int i = 0; i < EnemyData.partsCnt; i++)
		{
			if (Data.parts_is_dead[i])continue;
			mesh_renderer_enemy_sub[i].material.SetFloat("_DissolveVal", _value);
		}
	}

	private void OnChangeDisValueSub(float _value)
	{
		// Applies the value only to the parts marked in the latest PartsDeadCheck call.
		for (int i = 0; i < is_dead_dis.Length; i++)
		{
			if (is_dead_dis[i])
			{
				mesh_renderer_enemy_sub[i].material.SetFloat("_DissolveVal", _value);
			}
		}
	}

	/// <summary>
	/// 攻撃するよ
	/// </summary>
	public void Attack()
	{
		// An ailment behavior uses up the turn, so no normal attack happens.
		if (Singleton<EnemyBehaviorManager>.instance.IsAilmentBehavior())
		{
			return;
		}

		Singleton<EnemyBehaviorManager>.instance.AttackOfBrunch();
	}

	/// <summary>
	/// 描画を消す
	/// </summary>
	public void Clear()
	{
		// A zero-time tween hides the sprites at once. The roots are deactivated right after.
		iTween.ColorTo(mesh_renderder_enemy.gameObject, iTween.Hash(
			"a", 0.0f,
			"time", 0.0f
		));

		iTween.ColorTo(mesh_renderder_shadow.gameObject, iTween.Hash(
			"a", 0.0f,
			"time", 0.0f
		));

		for (int i = 0; i < EnemyData.partsCnt; i++)
		{
			iTween.ColorTo(mesh_renderer_enemy_sub[i].gameObject, iTween.Hash(
				"a", 0.0f,
				"time", 0.0f
			));
		}

		obj_root_enemy.SetActive(false);
		obj_root_shadow.SetActive(false);
	}

	/// <summary>
	/// フレンドリィからの攻撃された時のミス処理
	/// </summary>
	public void AttackMiss()
	{
		// The miss popup, the log line and the end of the enemy attack with false all happen one
		// second later.
		StartCoroutine(
			CommonLib.Method.WaitAfterExec(1.0f,
				() =>
				{
					SetMissDirection();
					Window_Log.Add(Data.name + StringTable.BATTLE_PLAYER_NOTHIT);

					Singleton<BattleManager>.instance.ActionEnemyAttackEnd(false);
				}
			)
		);
	}


	/// <summary>
	/// 状態異常を治す
	/// </summary>
	public void CureStatusAilment(BattleManager.StatusAilment _cure_ailment, bool _isdisplaylog = false)
	{
		// Clears every flag in the mask. Flags that are not set stay cleared.
		status_ailment &= ~_cure_ailment;

		//cureailmentある場合はcnt0にする
		for (int i = 0; i < Singleton<EnemyManager>.instance.ailment_cnt.Length - 1; i++)
		{
			// Index i maps to flag bit 2^i. Example: i = 2 gives 4. The loop covers indices 0
			// through Length-2, and each counter whose flag is in the mask goes to 0.
			var ailement = (BattleManager.StatusAilment)Mathf.Pow(2, i);
			if ((_cure_ailment & ailement) == ailement)
			{
				ailment_cnt[i] = 0;
			}
		}

		//_cure_ailmentがが既に掛かっているステータス異常
		switch (_cure_ailment)
		{
			// A log line is written only when the argument is exactly one of these four single
			// flags, whether or not the enemy had it. Combined masks and Confusion log nothing.
			case BattleManager.StatusAilment.Paralysis:
				Window_Log.Add(Data.name + StringTable.BATTLE_CURE_PARALYSIS);
				break;

			case BattleManager.StatusAilment.Poison:
				Window_Log.Add(Data.name + StringTable.BATTLE_CURE_POISON);
				break;

			case BattleManager.StatusAilment.Sleep:
				Window_Log.Add(Data.name + StringTable.BATTLE_CURE_SLEEP);
				break;

			case BattleManager.StatusAilment.Blindness:
				Window_Log.Add(Data.name + StringTable.BATTLE_CURE_BLINDNESS);
				break;
		}
	}

	/// <summary>
	/// 状態異常にする
	/// </summary>
	public void AddStatusAilment(BattleManager.StatusAilment _add_ailment)
	{
		//すでに掛かっているならアクティブを変えずに終了
		if (IsStatusAilment(_add_ailment))
		{
			// The ailment is already active, so only an "already" line is logged and the turn
			// counter is not reset.
			switch (_add_ailment)
			{
				case BattleManager.StatusAilment.Poison:
					Window_Log.Add(Data.name + StringTable.BATTLE_ALREADY_POISON);
					break;

				case BattleManager.StatusAilment.Sleep:
					Window_Log.Add(Data.name + StringTable.BATTLE_ALREADY_SLEEP);
					break;

				case BattleManager.StatusAilment.Paralysis:
					Window_Log.Add(Data.name + StringTable.BATTLE_ALREADY_PARALYSIS);
					break;

				case BattleManager.StatusAilment.Confusion:
					Window_Log.Add(Data.name + StringTable.BATTLE_ALREADY_CONFUSION);
					break;

				case BattleManager.StatusAilment.Blindness:
					Window_Log.Add(Data.name + StringTable.BATTLE_ALREADY_BLINDNESS);
					break;
			}
			return;
		}

		switch (_add_ailment)
		{
			case BattleManager.StatusAilment.Poison:
				Window_Log.Add(Data.name + StringTable.BATTLE_PLAYER_ADDPOISON);
				break;

			case BattleManager.StatusAilment.Sleep:
				// Sleep first clears Confusion and Poison. That Poison cure call logs its cure
				// line even when the enemy was not poisoned.
				CureStatusAilment(BattleManager.StatusAilment.Confusion);
				CureStatusAilment(BattleManager.StatusAilment.Poison);
				Window_Log.Add(Data.name + StringTable.BATTLE_PLAYER_ADDSLEEP);
				break;

			case BattleManager.StatusAilment.Paralysis:
				Window_Log.Add(Data.name + StringTable.BATTLE_PLAYER_ADDPARALYSIS);
				break;

			case BattleManager.StatusAilment.Confusion:
				Window_Log.Add(Data.name + StringTable.BATTLE_PLAYER_ADDCONFUSION);
				break;

			case BattleManager.StatusAilment.Blindness:
				Window_Log.Add(Data.name + StringTable.BATTLE_PLAYER_ADDBLINDNESS);
				break;
		}
		// The counter is set to the cure turn from BattleCalc, then the flag is raised.
		ailment_cnt[BattleManager.GetStatusAilmentIndex(_add_ailment)] =
			BattleCalc.GetAilmentCureTurn(BattleManager.GetStatusAilmentIndex(_add_ailment));
		status_ailment |= _add_ailment;
	}

	/// <summary>
	/// 指定された状態異常になっているか確認
	/// </summary>
	public bool IsStatusAilment(BattleManager.StatusAilment _get_ailment)
	{
		// All requested bits must be set. Example: with flags 0101, asking 0001 gives true and
		// asking 0011 gives false. Asking 0 always gives true.
		return ((status_ailment & _get_ailment) == _get_ailment);
	}

	/// <summary>
	/// 部位破壊シェイク
	/// </summary>
	public IEnumerator _PartsDeadShake()
	{
		// Each part broken in the last check jitters by up to 0.2 on X and Y every 0.015 seconds
		// until its root is deactivated, then goes back to its saved position.
		for (int i = 0; i < is_dead_dis.Length; i++)
		{
			if (!is_dead_dis[i])continue;

			var pos_def = obj_sub_root_enemy[i].transform.localPosition;

			while (obj_sub_root_enemy[i].activeSelf)
			{
				obj_sub_root_enemy[i].transform.SetLocalPosition(
					pos_def.x + UnityEngine.Random.Range(-SHAKE_ENEMY_POW, SHAKE_ENEMY_POW),
					pos_def.y + UnityEngine.Random.Range(-SHAKE_ENEMY_POW, SHAKE_ENEMY_POW),
					pos_def.z);
				yield return new WaitForSeconds(0.015f);
			}
			obj_sub_root_enemy[i].transform.localPosition = pos_def;
		}

		//パーツが残っている時
		if (EnemyData.partsCnt > 0)
		{
			// Counts every broken part, including ones broken in earlier calls.
			int deadCnt = 0;
			for (int i = 0; i < EnemyData.partsCnt; i++)
			{
				if (Data.parts_is_dead[i])
				{
					deadCnt++;
				}
			}
			// Once every part is broken, is_move makes DoUpdate lower the body to offset_pos_move.
			if (deadCnt == EnemyData.partsCnt)
			{
				//下にずらす
				is_move = true;
			}
		}
	}

	/// <summary>
	/// 死んだ時のシェイク処理
	/// </summary>
	public IEnumerator _DeadShake()
	{
		// Jitters the body until its root is deactivated, then restores the saved position so a
		// reused root starts from the right place.
		var pos_def = obj_root_enemy.transform.localPosition;

		while (obj_root_enemy.activeSelf)
		{
			obj_root_enemy.transform.SetLocalPosition(
				pos_def.x + UnityEngine.Random.Range(-SHAKE_ENEMY_POW, SHAKE_ENEMY_POW), 
				pos_def.y + UnityEngine.Random.Range(-SHAKE_ENEMY_POW, SHAKE_ENEMY_POW), 
				pos_def.z);
			yield return new WaitForSeconds(0.015f);
		}
		obj_root_enemy.transform.localPosition = pos_def;
	}

	/// <summary>
	/// 敵キャラをシェイク
	/// </summary>
	public IEnumerator _Shake()
	{
		// A second call while a shake runs only restarts the step count, which makes the running
		// shake longer.
		if (is_shake)
		{
			shake_cnt = 0;
			yield break;
		}
		is_shake = true;

		//-------------------ASSIGN-------------------
		Vector3 default_pos = obj_root_enemy.transform.localPosition;
		// Seven steps of at least 0.015 seconds each, about 0.1 seconds in all, with each step
		// waiting at least one frame.
		int SHAKE_COUNT = 7;

		//-------------------EXEC-------------------
		shake_cnt = 0;
		while (shake_cnt < SHAKE_COUNT)
		{
			obj_root_enemy.transform.SetLocalPosition(
				default_pos.x + UnityEngine.Random.Range(-SHAKE_ENEMY_POW, SHAKE_ENEMY_POW),
				default_pos.y + UnityEngine.Random.Range(-SHAKE_ENEMY_POW, SHAKE_ENEMY_POW),
				default_pos.z
				);
			yield return new WaitForSeconds(0.015f);

			shake_cnt++;
		}
		obj_root_enemy.transform.localPosition = default_pos;

		// An enemy with no parts ends here, after clearing the flag so the next hit can shake
		// again.
		if (EnemyData.partsCnt <= 0)
		{
			is_shake = false;
			yield break;
		}

		for (int i = 0; i < EnemyData.partsCnt; i++)
		{
			// Unbroken parts shake one after another, with a 0.1-second pause before each, after
			// the body.
			if (Data.parts_is_dead[i])continue;

			yield return new WaitForSeconds(0.1f);

			//-------------------ASSIGN-------------------
			default_pos = obj_sub_root_enemy[i].transform.localPosition;

			//-------------------EXEC-------------------
			shake_cnt = 0;
			while (shake_cnt < SHAKE_COUNT)
			{
				obj_sub_root_enemy[i].transform.SetLocalPosition(
				default_pos.x + UnityEngine.Random.Range(-SHAKE_ENEMY_POW, SHAKE_ENEMY_POW),
				default_pos.y + UnityEngine.Random.Range(-SHAKE_ENEMY_POW, SHAKE_ENEMY_POW),
				default_pos.z
				);
				yield return new WaitForSeconds(0.015f);

				shake_cnt++;
			}
			obj_sub_root_enemy[i].transform.localPosition = default_pos;
		}

		is_shake = false;
	}

	/// <summary>
	/// ランダムな確率値を取得する
	/// </summary>
	public void SetRandomVal()
	{
		// Random.value lies in [0, 1]. These rolls are reused for every hit until the next call.
		ran_percent = UnityEngine.Random.value;
		for (int i = 0; i < ran_status_ailment.Length; i++)
		{
			ran_status_ailment[i] = UnityEngine.Random.value;
		}
	}

	/// <summary>
	/// バトル画面の待機中の動き
	/// </summary>
	public void EnemyStandbyMove()
	{
		switch(EnemyData.unit_type)
		{
		case UnitType.STAND:
			float amplitude_ratio = 0.07f;
			float frequency = ENEMY_POS_OFFSET;//敵の位置オフセット影響するので共通化

			float beforeScale = scale_enemy * (1 + amplitude_ratio);
			Vector2 direction = new Vector2(0.5f, 1.0f);

			// PingPong makes x go 0→2→0. sin·cos equals sin(2x)/2, so dis runs from about -0.026
			// to 0.035.
			float dis_radian = Mathf.PingPong(Time.time * frequency, 2);
			float dis = Mathf.Sin(dis_radian) * Mathf.Cos(dis_radian) * amplitude_ratio;

			// X stretches by half of dis and Y by all of it. Example: dis 0.035 gives a scale of
			// (1.0175, 1.035, 1) before multiplying by scale_enemy.
			Vector3 scale_obj = new Vector3(dis * direction.x, dis * direction.y) + Vector3.one;
			//compareが小さいほど綺麗な波になるけど、ロードの重さを鑑みてこの値
			if (Mathf.Abs(obj_root_enemy.transform.localScale.x - (scale_obj * scale_enemy).x) <= (beforeScale - scale_enemy) * 0.03f)
			{
				// Written only when the current X scale is within scale_enemy × 0.0021 of the
				// target. Example: at scale 1 the window is 0.0021, so a freshly set scale is
				// taken up when the wave passes near it.
				obj_root_enemy.transform.localScale = scale_obj * scale_enemy;
			}
			break;

		case UnitType.FLY:
			float height_fly = 0.005f;//ラべの見た目的に高さだけで十分

			float speed_fly = 1.0f;
			// Each frame adds up to 0.005 world units on Y, following cos of time. Part i is
			// phase-shifted by 0.2 × (i+1) so the parts bob out of step.
			obj_root_enemy.transform.position += new Vector3(0, Mathf.Cos(Time.time * speed_fly) * height_fly);

			for (int i = 0; i < EnemyData.partsCnt; i++)
			{
				int num_parts = i+1;
				obj_sub_root_enemy[i].transform.position += new Vector3(0, Mathf.Cos(Time.time + SHAKE_ENEMY_POW * (num_parts) * speed_fly) * height_fly);
			}
			break;
		}
	}

	//==========更新機能実装部。ここはInstanceが作成された時に初めて実行されます=============
	public override void DoInit()
	{
		// enemy_data must exist before SetData, which fills it with Set.
		enemy_data = new BattleEnemyData();

		transform.SetLocalPosition(DEF_POS);

		obj_root_enemy.SetActive(false);
		obj_root_shadow.SetActive(false);
	}

	//==========更新機能実装部。ここはUpdate文で呼ばれています=============
	public override void DoUpdate()
	{
		//待機中はちょっとのちょっとずつのスケーリング
		if (!BattleManager.IsEnd)
		{
			// The idle motion stops once the battle has ended.
			EnemyStandbyMove();
		}

		if (is_move)
		{
			float speed = 7.0f;

			Vector3 scratch_pos_now = obj_root_enemy.transform.localPosition;
			Vector3 scratch_pos_to = new Vector3(obj_root_enemy.transform.localPosition.x, Data.offset_pos_move, 0);

			Vector3 scratch_direction = (scratch_pos_to - scratch_pos_now).normalized;
			float scratch_distance = Vector3.Distance(scratch_pos_now, scratch_pos_to);

			// Each frame the body covers distance × 7 × deltaTime toward the target. Example: at
			// 60 fps that is about 11.7% of the remaining gap, an easing approach.
			obj_root_enemy.transform.localPosition += scratch_direction * scratch_distance * speed * Time.deltaTime;

			// Stops when within 0.1 units, so the body settles close to the target but not exactly
			// on it.
			if (scratch_distance < 0.1f)
			{
				is_move = false;
			}
		}
	}

}
