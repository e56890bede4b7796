/*
 * Runs the battle aiming UI. TargetCursor drifts a target sprite inside a fixed rectangle and
 * turns its closeness to the centre into an attack multiplier. WeaknessPoint shows weak-point
 * markers over the enemy and, for bosses, turns the cursor's distance to the first marker into a
 * multiplier. Set starts a round, and Update moves and bounces the cursor each frame, with altered
 * motion under confusion or paralysis. Pressing the target or the blank area hides both widgets,
 * closes the markers and starts the player's attack or miss. For non-boss enemies, WeakPointMag
 * returns the value IsCheckHitArea last stored, which is 1 until it has run.
 */
#pragma warning disable 168, 219, 414
using System.Linq;
using System;
using UnityEngine;
using static ExcelData_Item;
using CommonLib;
using Random = UnityEngine.Random;

/// <summary>
/// ターゲットカーソル
/// </summary>
public class TargetCursor : MonoBehaviour
{
    /// <summary>
    /// The clamped normalised distance range MINDIS..MAXDIS maps linearly onto the multipliers
    /// MAX_MAG..MIN_MAG.
    /// </summary>
    private const float MINDIS = 0.5f;

    private const float MAXDIS = 1.2f;

    private const float MAX_MAG = 1f;
    private const float MIN_MAG = 0.5f;

    private const float MOVE_SPEED = 800f;

    private const float SPEED_SCALE_DEF = 1f;
    private const float SPEED_SCALE_CONFUSION = 1.2f;
    private const float SPEED_SCALE_PARALYSIS = 1.3f;

    private const int TARGET_TEX_SIZE = 256;
    private const float TARGET_SCALE_DEF = 1f;

    private const float STOP_TIME = 0.5f;

    public GameObject obj_tex_target;
    public GameObject obj_sp_blank;

    public UISprite sp_target;

    public PressToCall call_blank;
    public PressToCall call_target;

    //移動スピード調整
    private float move_speed_offset = 0f;
    //ターゲットカーソルの大きさ
    private float target_scale_offset = 0f;

    //動く範囲
    private Rect rect_move = new Rect(-425, 850, 850, 850);
    /// <summary>
    /// In both rectangles x is the left edge and y the top edge, with height measured downward.
    /// That puts x between -425 and 425 and y between 850 and 0, so the centre is (0, 425).
    /// </summary>
    private Rect rect_setting = new Rect(-425, 850, 850, 850);
    //アニメーション差分
    Vector2 base_pos = Vector2.zero;
    Vector2 base_vec = Vector2.zero;
    Vector2 vec_move = Vector2.zero;
    Vector2 offset_pos = Vector2.zero;

    //動くイベントまでのカウント
    private float event_time_cnt = 0;
    /// <summary>
    /// Seconds between paralysis stops; ReMove rerolls it between 0.5 and 4 after each stop.
    /// </summary>
    private float event_interaval = 3f;

    /// <summary>
    /// Degrees added to the heading on each confused frame, scaled by rotate_lerp; rerolled within
    /// ±15 on every wall bounce.
    /// </summary>
    private float rotate_speed = 5f;

    private float rotate_lerp;

    /// <summary>
    /// Velocity multiplier: Set resets it to 1, and only the ailment branches in Update raise it;
    /// it is not lowered again until the next Set.
    /// </summary>
    private float base_speed;

    private float cursor_center = 1f;
    bool isStop = false;

    string current_guid;

    public Rect RectMove { get { return rect_move; } }

    public float Cursor_Center { get { return cursor_center; } }


    public void Set(bool _isboss = false, int _lv = 0)
    {
        // The weapon is stored so that Update can recolour the cursor when the current weapon
        // changes mid-aim.
        current_guid = PlayerManager.CurrentWeaponGuid;

        // The start point is random inside rect_setting, with the y range running from the top
        // edge down by the height.
        obj_tex_target.transform.SetLocalPosition(Random.Range(rect_setting.x, rect_setting.x + rect_setting.width), Random.Range(rect_setting.y, rect_setting.y - rect_setting.height), 0);
        base_pos = new Vector3(obj_tex_target.transform.localPosition.x, obj_tex_target.transform.localPosition.y, 0);

        obj_tex_target.SetActive(true);
        obj_sp_blank.SetActive(true);

        move_speed_offset = Singleton<SkillManager>.Instance.GetTargetCursorSpeed();
        target_scale_offset = Singleton<SkillManager>.Instance.GetTargetCursorSize();

        float size = (float)TARGET_SCALE_DEF + target_scale_offset;
        // The edge length is 256 times (1 + skill size offset), truncated; for example, an offset
        // of 0.2 gives 307.2, which becomes 307.
        int temp = (int)((float)TARGET_TEX_SIZE * size);
        sp_target.SetDimensions(temp, temp);

        base_speed = 1f;

        // Each axis speed is drawn separately from 800 to 1280 plus the skill speed offset, then
        // randomly negated below, giving one of four diagonal directions.
        float rand = Random.Range(MOVE_SPEED, 1280f) + move_speed_offset;
        float rand_base = Random.Range(MOVE_SPEED, 1280f) + move_speed_offset;
        vec_move = new Vector2(rand, rand_base);

        // Called after current_guid is set, because the sprite follows that weapon's element.
        SetTargetColor();
        sp_target.alpha = 1f;

        rotate_lerp = 1f;
        isStop = false;

        if (Random.Range(0, 2) == 0) {
            vec_move.x = -vec_move.x;
        }
        if (Random.Range(0, 2) == 0) {
            vec_move.y = -vec_move.y;
        }
    }

    /// <summary>
    /// 攻撃判定
    /// </summary>
    public bool IsCheckHitArea()
    {
        // xB and xC define the line through (0.5, 1) and (1.2, 0.5): xB is about -0.714 and xC
        // about 1.357.
        float xB = -((MAX_MAG - MIN_MAG) / (MAXDIS - MINDIS));
        float xC = MAX_MAG - (MINDIS * xB);

        // Position is normalised against half the rectangle: x over 425, and y's offset from 425
        // over 425. The centre therefore gives 0 and each edge midpoint gives 1.
        float xLerpEditor = Mathf.Abs(obj_tex_target.LocalPos().x / (rect_move.width / 2f));

        float yLerpEditor = Mathf.Abs(obj_tex_target.LocalPos().y - rect_move.height / 2f) / (rect_move.height / 2f);

        float distance = Vector2.Distance(Vector2.zero, new Vector2(xLerpEditor, yLerpEditor));
        // The centre gives distance 0, clamped to 0.5, so cursor_center is 1.0. A corner gives
        // about 1.414, clamped to 1.2, so 0.5. Anything within 0.5 of the centre scores the full
        // 1.0.
        distance = Mathf.Clamp(distance, MINDIS, MAXDIS);

        cursor_center = distance * xB + xC;
        Debug.Log("ターゲットカーソルが中央か（攻撃の倍率）=>" + cursor_center * 100 + "%");
        // The method returns true in every case; its effect is the value left in cursor_center.
        return true;
    }

    public void Close()
    {
        obj_tex_target.SetActive(false);
        obj_sp_blank.SetActive(false);
        Singleton<UiMainGame>.Instance.weak_point.Close();
    }

    /// <summary>
    /// 画像押したら
    /// </summary>
    public void OnClickTarget()
    {
        obj_tex_target.SetActive(false);
        obj_sp_blank.SetActive(false);
        Singleton<UiMainGame>.Instance.weak_point.Close();

        // With the special gauge full and a skill selected, the deathblow layout is shown and the
        // attack waits 0.3 s. Otherwise the attack goes through the same delayed call with zero
        // wait.
        float wait_time = 0f;
        if (PlayerManager.IsWeaponSpMax && UiMainGame.IsSkillSelect) {
            wait_time = 0.3f;
            Singleton<UiMainGame>.Instance.ShowLayoutDeathblow();
        }
        TaskManager.WaitAfterExec(wait_time, delegate
            {
                Singleton<BattleManager>.Instance.ActionPlayerAttack();
            });
    }

    public void OnClickBlank()
    {
        obj_tex_target.SetActive(false);
        obj_sp_blank.SetActive(false);
        Singleton<UiMainGame>.Instance.weak_point.Close();
        Singleton<BattleManager>.Instance.ActionPlayerAttackMiss();
    }

    private void SetTargetColor()
    {
        Item._Data item_data = ItemManager.GetItemData(current_guid);

        // Elements not listed keep the previous sprite name.
        switch (item_data.ItemData.element) {
            case Element.NORMAL:
                sp_target.spriteName = "target_icon_normal";
                break;
            case Element.FIRE:
                sp_target.spriteName = "target_icon_fire";
                break;
            case Element.WATER:
                sp_target.spriteName = "target_icon_water";
                break;
            case Element.WIND:
                sp_target.spriteName = "target_icon_wind";
                break;
            case Element.DARK:
                sp_target.spriteName = "target_icon_dark";
                break;
            case Element.LIGHT:
                sp_target.spriteName = "target_icon_light";
                break;
        }
    }
    public float GetFriendCursorCenter()
    {
        // Friend attacks use a random multiplier over the same 0.5 to 1 range the cursor formula
        // can produce.
        return Random.Range(0.5f, 1f);
    }

    public float GetCursorCenter()
    {
        return cursor_center;
    }

    void Update()
    {
        if (!obj_tex_target.activeSelf) {
            return;
        }

        if (string.Compare(current_guid, PlayerManager.CurrentWeaponGuid) != 0) {
            current_guid = PlayerManager.CurrentWeaponGuid;
            SetTargetColor();
        }

        if (!isStop) {
            // Movement is skipped while a paralysis stop plays, because the tween positions the
            // sprite through GetVal during that time.
            obj_tex_target.transform.SetLocalPositionX(obj_tex_target.LocalPos().x + Calc.TimeDelta(vec_move.x * base_speed));
            obj_tex_target.transform.SetLocalPositionY(obj_tex_target.LocalPos().y + Calc.TimeDelta(vec_move.y * base_speed));
        }

        if (Singleton<PlayerManager>.Instance.IsStatusAilment(BattleManager.StatusAilment.Confusion)) {
            base_speed = SPEED_SCALE_CONFUSION;

            // Under confusion, the heading is turned by rotate_speed × rotate_lerp degrees and
            // then averaged with the old direction by summing and renormalising the two unit
            // vectors. The net turn is about half that angle, and the speed m is kept.
            float m = vec_move.magnitude;
            Vector2 n = vec_move.normalized;
            float angle = Mathf.Atan2(n.y, n.x) * Mathf.Rad2Deg + rotate_speed * rotate_lerp;
            Vector2 blendedDir = new Vector2(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad));
            Vector2 o = ((blendedDir + n).normalized) * m;
            vec_move = o;

            // PingPong swings between 0 and 1, adding 0.5 gives 0.5 to 1.5, and the clamp caps it
            // at 1, so the turn strength stays between half and full.
            float rotateLerp = Mathf.PingPong(event_time_cnt, 1f) + 0.5f;
            rotate_lerp = Mathf.Clamp(rotateLerp, 0.5f, 1f); ;
        }
        else if (Singleton<PlayerManager>.Instance.IsStatusAilment(BattleManager.StatusAilment.Paralysis)) {
            base_speed = SPEED_SCALE_PARALYSIS;

            // Under paralysis, once event_interaval seconds pass, motion freezes and the velocity
            // and position are saved. A 0.25 s elastic tween then lifts the sprite toward 300
            // units through GetVal, after which Turn drops it back and ReMove resumes motion.
            if (event_time_cnt > event_interaval) {

                Debug.Log("VecMove    " + vec_move);
                base_vec = vec_move;
                offset_pos = Vector2.zero;
                base_pos = new Vector2(obj_tex_target.LocalPos().x, obj_tex_target.LocalPos().y);
                isStop = true;
                event_time_cnt = 0f;
                iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "onUpdate", "GetVal", "oncomplete", "Turn", "easetype", iTween.EaseType.easeInElastic, "time", 0.25f));
            }
        }
        // The counter runs in every state and is reset only when a paralysis stop starts.
        event_time_cnt += Time.deltaTime;

        // Four edge checks clamp the sprite back inside rect_move and reflect the matching
        // velocity component; each hit also rerolls the confusion turn rate.
        if (obj_tex_target.LocalPos().x < rect_move.x) {
            SetRotateSpeed();

            obj_tex_target.transform.SetLocalPositionX(rect_move.x);
            vec_move.x = -vec_move.x;
        }

        if (obj_tex_target.LocalPos().x > rect_move.x + rect_move.width) {
            SetRotateSpeed();

            obj_tex_target.transform.SetLocalPositionX(rect_move.x + rect_move.width);
            vec_move.x = -vec_move.x;
        }

        if (obj_tex_target.LocalPos().y > rect_move.y) {
            SetRotateSpeed();

            obj_tex_target.transform.SetLocalPositionY(rect_move.y);
            vec_move.y = -vec_move.y;
        }

        if (obj_tex_target.LocalPos().y < rect_move.y - rect_move.height) {
            SetRotateSpeed();

            obj_tex_target.transform.SetLocalPositionY(rect_move.y - rect_move.height);
            vec_move.y = -vec_move.y;
        }

        // Same mapping as IsCheckHitArea, recomputed every frame into the public fields below
        // without touching cursor_center.
        float xB = -((MAX_MAG - MIN_MAG) / (MAXDIS - MINDIS));
        float xC = MAX_MAG - (MINDIS * xB);

        xLerpEditor = Mathf.Abs(obj_tex_target.LocalPos().x / (rect_move.width / 2f));

        yLerpEditor = Mathf.Abs(obj_tex_target.LocalPos().y - rect_move.height / 2f) / (rect_move.height / 2f);
        distance = Vector2.Distance(Vector2.zero, new Vector2(xLerpEditor, yLerpEditor));
        distance = Mathf.Clamp(distance, MINDIS, MAXDIS);
        targetM = distance * xB + xC;
    }


    public float xLerpEditor = 0;
    public float yLerpEditor = 0;

    public float distance = 0;
    public float targetM = 0;

    void Awake()
    {
        obj_tex_target.SetActive(false);
        obj_sp_blank.SetActive(false);
        Singleton<UiMainGame>.Instance.weak_point.Close();

        // The press callbacks are wired once here, while both cursor objects start hidden until
        // Set shows them.
        call_blank.act_press = OnClickBlank;
        call_target.act_press = OnClickTarget;
    }

    private void SetCursorPosition()
    {
        // Picks a random base_pos inside rect_move, using the same top-down y range as Set.
        base_pos = new Vector3(Random.Range(rect_move.x, rect_move.x + rect_move.width), Random.Range(rect_move.y, rect_move.y - rect_move.height), 0);
    }

    private void GetVal(float _value)
    {
        // _value is the tween value from 0 to 1, so the sprite rises up to 300 units above
        // base_pos; elastic easing can overshoot that range.
        float offset_pos_y = 300 * _value;
        offset_pos = new Vector2(0, offset_pos_y);
        obj_tex_target.transform.SetLocalPositionX(base_pos.x + offset_pos.x);
        obj_tex_target.transform.SetLocalPositionY(base_pos.y + offset_pos.y);
    }
    private void SetRotateSpeed()
    {
        float value = 15f;
        rotate_speed = Random.Range(-value, value);
    }

    private void Turn()
    {
        // The reverse tween from 1 to 0 returns the sprite to base_pos, and its completion calls
        // ReMove.
        iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "onUpdate", "GetVal", "oncomplete", "ReMove", "easetype", iTween.EaseType.easeOutElastic, "time", 0.25f));
    }

    private void ReMove()
    {
        // Resumes with the saved velocity, with each axis randomly negated, and picks a new
        // interval before the next stop.
        isStop = false;
        if (Random.Range(0, 2) == 0) {
            base_vec.x = -base_vec.x;
        }
        if (Random.Range(0, 2) == 0) {
            base_vec.y = -base_vec.y;
        }
        vec_move = base_vec;

        event_interaval = Random.Range(0.5f, 4f);
    }
}

/// <summary>
/// weakmakerの管理
/// </summary>
public class WeaknessPoint : MonoBehaviour
{
    private const float CENTER_MAG = 3f;
    private const float DIRECTION_TIME = 0.3f;

    /// <summary>ウィークポイント位置のオフセット</summary>
    private const float WEAK_OFFSET_DISTANCE = 60f;
    private const float MAKER_ALPHA = 0.8f;
    /// <summary>敵属性の状態</summary>
    private string[] WEAKNESS_SP_NAME = {
        "weakness_non",
        "weakness_fire",
        "weakness_water",
        "weakness_wind",
        "weakness_dark",
        "weakness_light",
    };

    public ParticleSystem weakEffect;

    //ウィークポイント生成数
    private int makerNum;

    //6強点分のウィークポイント管理
    public UISprite[] sp_weakness = new UISprite [6];

    //それぞれの位置
    private Vector3[] offset_pos = new Vector3[6];

    //エフェクト再生
    private bool isEffectPlay = false;

    private const int CHECK_NUM = 6;

    private Vector3[] enemy_tex_vertex;

    Texture2D enemy_mask_tex;

    GameObject enemy_root;

    /// <summary>
    /// ターゲットマーカーセット
    /// </summary>
    public void SetWeaknessTarget(int _maker_num, ExcelData_Enemy.Element _enemy_element,GameObject _enemy_obj)
    {
        makerNum = _maker_num;
        enemy_root = _enemy_obj;

        for (int i = 0; i < _maker_num; i++) {
            // A per-iteration copy is needed because the delayed delegate captures the variable;
            // capturing the for-loop variable directly would see its final value when the delegate
            // runs.
            int one_tmp = i;
            // Marker n appears 0.5 × n seconds after the call; three markers appear at 0, 0.5 and
            // 1 s.
            TaskManager.WaitAfterExec(0.5f * one_tmp, delegate
                {
                    // The sprite name is indexed by the enemy element cast to int, so
                    // WEAKNESS_SP_NAME must follow that enum's order for values 0 to 5.
                    sp_weakness[one_tmp].spriteName = WEAKNESS_SP_NAME[(int)_enemy_element];
                    sp_weakness[one_tmp].gameObject.SetActive(true);
                    sp_weakness[one_tmp].color = new Color(1, 1, 1, 0);
                    // Each marker fades in to alpha 0.8, shrinks from scale 5 to 0.6 and rotates
                    // from 90° to 0° over 0.3 s.
                    TweenColor.Begin(sp_weakness[one_tmp].gameObject, DIRECTION_TIME, new Color(1, 1, 1, MAKER_ALPHA));
                    sp_weakness[one_tmp].transform.localScale = new Vector3(5, 5);
                    TweenScale.Begin(sp_weakness[one_tmp].gameObject, DIRECTION_TIME, new Vector3(0.6f, 0.6f, 0.6f));
                    sp_weakness[one_tmp].transform.SetLocalRotationZ(90);
                    TweenRotation.Begin(sp_weakness[one_tmp].gameObject, DIRECTION_TIME, Quaternion.Euler(0, 0, 0));

                    // The offset is drawn between the enemy data's leftBottomPer and rightTopPer
                    // corners, and Update later scales it by enemy size.
                    offset_pos[one_tmp] = new Vector3(Random.Range(EnemyManager.Data.leftBottomPer.x, EnemyManager.Data.rightTopPer.x), Random.Range(EnemyManager.Data.leftBottomPer.y, EnemyManager.Data.rightTopPer.y));
                });
        }
    }

	/// <summary>
	/// 攻撃終了時の消去
	/// </summary>
	public void Close()
    {
        // Arms the hit effect so the next centred boss result in WeakPointMag plays it once.
        isEffectPlay = true;
        for (int i = 0; i < sp_weakness.Length; i++) {
            sp_weakness[i].gameObject.SetActive(false);
        }
    }

    public float WeakPointMag(bool _isFriend = false)
    {
        //タック位置までの距離
        float distance = 0.0f;
        //中央扱いになる距離
        float tap_distance = 0.2f;
        //中央
        float center = 1.3f;
        //ウィークポイントに距離がある場合倍率最低値
        float min = 1f;

        // ボスフラグの確認
        if (EnemyManager.Data.isBoss == false) {
		    // Non-boss enemies use the cursor's centre multiplier instead of weak points.
		    return Singleton<UiMainGame>.Instance.target_cursor.Cursor_Center;
	    }

        // 位置の距離
        distance = Vector3.Distance(sp_weakness[0].transform.position, Singleton<UiMainGame>.Instance.target_cursor.sp_target.transform.position);
        float C = 0.0f;
        // Only the first marker is measured, in world space. A friend gets a random value from 1
        // to 1.3; the player gets 1.3 within 0.2 units and 1 otherwise.
        if (_isFriend == true) {
            C = Random.Range(min, center);
        }
        else {
            C = (distance < tap_distance) ? center : min;
        }

        // The effect and sound play at most once per arming by Close.
        if (C == center && isEffectPlay) {
            weakEffect.Play();
            Singleton<AudioManager>.Instance.PlaySe(AudioManager.SE.Barrier, -1);
            isEffectPlay = false;
        }
        return C;
    }

    void Update()
    {
        if (enemy_root == null) {
            return;
        }

        for (int i = 0; i < makerNum; i++) {
            // An inactive marker ends the whole pass, so later markers are not repositioned that
            // frame; with staggered spawning, markers become active in index order.
            if (!sp_weakness[i].gameObject.activeSelf) {
                return;
            }
            // DIRECTION_TIME is reused here as a spin of 0.3 degrees per frame.
            sp_weakness[i].transform.Rotate(0,0,DIRECTION_TIME);

            // The enemy's world position goes to screen space through the main camera, back to
            // world space through the UI camera, then into the panel's local space.
            Vector3 temp = Camera.main.WorldToScreenPoint(enemy_root.transform.position);
            Vector3 pos = UICamera.mainCamera.ScreenToWorldPoint(temp);
            pos = ScreenManager.PanelRoot.transform.InverseTransformPoint(pos);


            // For example, size 20 gives a 90-unit lift, and an offset of (0.5, -0.2) adds 45 in x
            // and -18 in y.
            pos.y += (EnemyManager.Data.size * 4.5f);

            // 位置の分け
            pos.x += (EnemyManager.Data.size * 4.5f) * offset_pos[i].x;
            pos.y += (EnemyManager.Data.size * 4.5f) * offset_pos[i].y;
            //z軸の加算がいらない場合は削除
            pos.z = 0;
            sp_weakness[i].transform.localPosition = pos;
        }
    }
}
