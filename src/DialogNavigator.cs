/*
 * Drives a guide-character dialog that steps through rows of navigator data. Open picks the first
 * row for a scene and places the dialog, then SetCurrentData slides and fades the character in,
 * sets either the team-coloured head or a navigator face, places the optional mask and arrow, runs
 * the row's extra action and starts a coroutine that types the text out. OnClickClose either moves
 * on to the looked-up following row, re-running SetCurrentData without the slide, or plays the
 * exit tweens and calls act_close. The shared is_wait flag, cleared by TaskManager delays, drops
 * clicks while transitions play. DoInit must prepare the smile animations that DoUpdate advances
 * each frame.
 */
using System;
using CommonLib;
using System.Collections;
using UnityEngine;

public class DialogNavigator : DialogBase
{
    public GameObject obj_dummy;
    public UIWidget obj_navigator;

    public GameObject obj_message_window;
    public UILabel label_message;

    public UISprite sp_face_fix;
    public UISprite sp_face_fix_pattern;

    /// <summary>
    /// Sprites switched on together for the animated Smile face and switched off for every other
    /// face.
    /// </summary>
    public UISprite[] array_sp_smile;
    public SimpleAnim anim_face_smile;
    public SimpleAnim anim_mouth_smile;

    public UISprite sp_fade;

    public UITexture tex_head;
    public GameObject root_head;
    public GameObject root_navi;

    public UITexture tex_mask;
    public GameObject obj_arrow;

    /// <summary>
    /// Row currently shown; OnClickClose replaces it with the row looked up from its scene and id.
    /// </summary>
    ExcelData_Navigator.NavigatorData current_data = null;
    /// <summary>
    /// Face of the row shown last, so a Smile row that follows a Smile row keeps its face animation
    /// running instead of restarting it.
    /// </summary>
    ExcelData_Navigator.FaceType prev_face = ExcelData_Navigator.FaceType.None;
    /// <summary>
    /// True while an enter, advance or exit transition runs; OnClickClose returns at once while it
    /// is set.
    /// </summary>
    bool is_wait = false;
    /// <summary>
    /// Set only when Open gets SceneType.Init; it clears is_wait at once and shows the fixed face
    /// layers on top of the Smile sprites.
    /// </summary>
    bool is_init = false;

    String current_text = "";
    /// <summary>
    /// Handle of the running TextWriter, kept so a new row can stop the previous typing before
    /// starting its own.
    /// </summary>
    Coroutine co_text_writer = null;

    /// <summary>
    /// Local X of the character when on screen; out_x is the off-screen X it slides in from and
    /// back out to.
    /// </summary>
    readonly float in_x = 353;
    readonly float out_x = 500;

    readonly Vector3 pos_face_fix_normal = new Vector3(-20, 104, 0);
    readonly Vector3 pos_face_fix_pattern = new Vector3(-25, 95, 0);
    readonly Vector2 size_face_fix_normal = new Vector3(204, 182);
    readonly Vector2 size_face_fix_pattern = new Vector3(184, 150);

    readonly Vector3 pos_quest_root = new Vector3(0, 347, 0);
    readonly Vector3 pos_home_root = new Vector3(0, 0, 0);
    readonly Vector3 pos_navi_message_window = new Vector3(-186, 71, 0);

    /// <summary>
    /// Indexed by PlayerManager.TeamCode, like the two tables below; each holds six entries, so a
    /// team code outside 0–5 throws IndexOutOfRangeException in SetCurrentData.
    /// </summary>
    readonly Rect[] ARRAY_UV =
    {
        new Rect(0, 0.40f, 1, 1),
        new Rect(0, 0.37f, 1, 1),
        new Rect(0, 0.38f, 1, 1),
        new Rect(0, 0.41f, 1, 1),
        new Rect(0, 0.385f, 1, 1),
        new Rect(0, 0.46f, 1, 1),
    };

    /// <summary>
    /// Message window position per team code: the first three codes place it at x -196, the last
    /// three at x 204.
    /// </summary>
    readonly Vector3[] ARRAY_POS_MESSAGE_WINDOW =
    {
        new Vector3(-196, -199, 0),
        new Vector3(-196, -199, 0),
        new Vector3(-196, -199, 0),
        new Vector3(204, -199, 0),
        new Vector3(204, -199, 0),
        new Vector3(204, -199, 0),
    };

    readonly Vector3[] ARRAY_POS_HEAD =
    {
        new Vector3(-184, -34, 0),
        new Vector3(-6, -34, 0),
        new Vector3(97, -34, 0),
        new Vector3(-401, -34, 0),
        new Vector3(-839, -34, 0),
        new Vector3(-447, -34, 0),
    };

    public void Open(ExcelData_Navigator.SceneType _scene)
    {
        // Intro, battle and deathblow tutorials raise the root to pos_quest_root and double
        // obj_dummy's Y scale; the other tutorial scenes use the home position with scale 1.
        switch (_scene)
        {
            case ExcelData_Navigator.SceneType.TutorialIntro:
            case ExcelData_Navigator.SceneType.TutorialBattle:
            case ExcelData_Navigator.SceneType.TutorialDeathblow:
                {
                    transform.SetLocalPosition(pos_quest_root);
                    obj_dummy.transform.SetLocalScaleY(2);

                    current_data = DatabaseManager.Navigator.GetNavigatorDataAtSceneIdx(_scene);
                }
                break;

            case ExcelData_Navigator.SceneType.TutorialHome:
            case ExcelData_Navigator.SceneType.TutorialQuest:
            case ExcelData_Navigator.SceneType.TutorialItem:
            case ExcelData_Navigator.SceneType.TutorialShop:
            case ExcelData_Navigator.SceneType.TutorialGacha:
            case ExcelData_Navigator.SceneType.TutorialEtc:
            case ExcelData_Navigator.SceneType.TutorialColosseum:
            case ExcelData_Navigator.SceneType.TutorialBar:
            case ExcelData_Navigator.SceneType.TutorialLegionBranch:
                {
                    transform.SetLocalPosition(pos_home_root);
                    obj_dummy.transform.SetLocalScaleY(1);
                    current_data = DatabaseManager.Navigator.GetNavigatorDataAtSceneIdx(_scene);
                }
                break;

            default:
                {
                    transform.SetLocalPosition(pos_home_root);
                    obj_dummy.transform.SetLocalScaleY(1);

                    // Scenes other than the listed tutorials are looked up with
                    // GetNavigatorDataAtScene rather than GetNavigatorDataAtSceneIdx.
                    current_data = DatabaseManager.Navigator.GetNavigatorDataAtScene(_scene);
                }
                break;
        }

        // Reset on every open so an earlier Init open does not carry its immediate unlock into
        // this one.
        is_init = false;
        if (_scene == ExcelData_Navigator.SceneType.Init)
        {
            // The Init scene swaps in the Smile face row and queues OnClickClose after 0.1 s; that
            // call is not dropped because SetCurrentData clears is_wait at once when is_init is
            // set.
            current_data = DatabaseManager.Navigator.GetNavigatorDataAtFace(ExcelData_Navigator.FaceType.Smile);
            TaskManager.WaitAfterExec(0.1f, () =>
            OnClickClose());
            is_init = true;
        }

        // Matching prev_face to the first row means a Smile first row does not reset
        // anim_face_smile when it is first shown.
        prev_face = current_data.face;

        SetCurrentData();
    }

    /// <summary>
    /// is_sprite_move is true when opening, sliding the character in from out_x and fading it from
    /// 0, and false when advancing, where alpha is set back to 1 so the fade is a no-op.
    /// </summary>
    void SetCurrentData(bool is_sprite_move = true)
    {
        is_wait = true;

        // 배경 밝기
        TweenAlpha ta_bg = TweenAlpha.Begin(sp_fade.gameObject, WindowDefine.COMMON_DIALOG_SPPED, 0.5f);
        ta_bg.ignoreTimeScale = false;

        if (is_sprite_move == true)
        {
            obj_navigator.transform.SetLocalPositionX(out_x);

            // The slide takes 0.8 of the dialog duration with EaseInOut and keeps the character's
            // current Y.
            TweenPosition tp = TweenPosition.Begin(obj_navigator.gameObject, WindowDefine.COMMON_DIALOG_SPPED * 0.8f, new Vector3(in_x, obj_navigator.transform.localPosition.y, 0));
            tp.ignoreTimeScale = false;
            tp.method = UITweener.Method.EaseInOut;
        }

        // 알파 애니
        obj_navigator.alpha = 0;

        float f = WindowDefine.COMMON_DIALOG_SPPED;
        if (is_sprite_move == false)
            obj_navigator.alpha = 1f;

        TweenAlpha ta_nav = TweenAlpha.Begin(obj_navigator.gameObject, f, 1f);
        ta_nav.ignoreTimeScale = false;

        // 텍스트
        obj_message_window.transform.SetLocalScaleToZero();
        // The message window starts at scale zero and pops to full size with easeOutBack after
        // half the dialog duration, so it appears while the character is still arriving.
        TaskManager.WaitAfterExec(WindowDefine.COMMON_DIALOG_SPPED * 0.5f, () =>
        {
            iTween.ScaleTo(obj_message_window,
                iTween.Hash("x", 1f, "y", 1f, "time", WindowDefine.COMMON_DIALOG_SPPED, "easetype", iTween.EaseType.easeOutBack)
            );
        });

        // Outside Init, clicks stay blocked for one dialog duration, the length of the fade.
        if (is_init == true)
            is_wait = false;
        else
            TaskManager.WaitAfterExec(WindowDefine.COMMON_DIALOG_SPPED, () =>
            {
                is_wait = false;
            });

        // TextWriter starts synchronously below and empties the label before its first yield, so
        // the typed text replaces this assignment at once.
        label_message.text = current_data.text.Replace("<player>", PlayerManager.Name);

        root_head.SetActive(current_data.char_type == ExcelData_Navigator.CharType.Head);
        root_navi.SetActive(current_data.char_type == ExcelData_Navigator.CharType.Navi);

        switch (current_data.char_type)
        {
            case ExcelData_Navigator.CharType.Head:
                {
                    // Clearing the old head texture before UnloadUnusedAssets lets Unity release
                    // it before the next team head is loaded.
                    if (tex_head.mainTexture != null)
                    {
                        tex_head.mainTexture = null;
                        Resources.UnloadUnusedAssets();
                    }

                    String path = "Image/Enemy/";

                    // The team code picks the texture path and also indexes ARRAY_UV,
                    // ARRAY_POS_HEAD and ARRAY_POS_MESSAGE_WINDOW; a code that matches no case
                    // leaves the bare folder path.
                    int idx = PlayerManager.TeamCode;
                    switch ((PlayerTeam.Type)idx)
                    {
                        case PlayerTeam.Type.Red:
                            path += "Head_red";
                            break;
                        case PlayerTeam.Type.Blue:
                            path += "Head_blue";
                            break;
                        case PlayerTeam.Type.Green:
                            path += "Head_green";
                            break;
                        case PlayerTeam.Type.Purple:
                            path += "Head_purple";
                            break;
                        case PlayerTeam.Type.Yellow:
                            path += "Head_yellow";
                            break;
                        case PlayerTeam.Type.Mono:
                            path += "Head_black";
                            break;
                    }

                    tex_head.mainTexture = Resources.Load(path) as Texture2D;
                    tex_head.uvRect = ARRAY_UV[idx];

                    // 포지션
                    root_head.transform.SetLocalPosition(ARRAY_POS_HEAD[idx]);
                    obj_message_window.transform.SetLocalPosition(ARRAY_POS_MESSAGE_WINDOW[idx]);
                }
                break;

            case ExcelData_Navigator.CharType.Navi:
                {
                    // The pattern sprite starts hidden; only Joy (rolls 2 and 3) and the Init
                    // Smile turn it on.
                    sp_face_fix_pattern.enabled = false;

                    switch (current_data.face)
                    {
                        case ExcelData_Navigator.FaceType.Smile:
                            {
                                sp_face_fix.enabled = false;

                                foreach (var sp in array_sp_smile)
                                    sp.enabled = true;

                                // The face animation restarts only when the face changed since the
                                // last row, but the mouth animation below restarts on every row.
                                if (prev_face != current_data.face)
                                    anim_face_smile.Reset();

                                if (is_init == true)
                                {
                                    sp_face_fix.enabled = true;
                                    sp_face_fix_pattern.enabled = true;
                                }

                                anim_mouth_smile.Reset();
                            }
                            break;

                        case ExcelData_Navigator.FaceType.Joy:
                            {
                                // Random.Range with int arguments excludes the upper bound, so
                                // rand is 1, 2 or 3: 1 uses the fixed sprite navigator_joy1, and 2
                                // or 3 use the pattern sprite navigator_joy2 or navigator_joy3.
                                int rand = UnityEngine.Random.Range(1, 4);
                                if (rand == 1)
                                {
                                    sp_face_fix.enabled = true;
                                    sp_face_fix.spriteName = "navigator_joy" + rand;
                                }
                                else
                                {
                                    sp_face_fix.enabled = false;
                                    sp_face_fix_pattern.enabled = true;
                                    sp_face_fix_pattern.spriteName = "navigator_joy" + rand;
                                }

                                foreach (var sp in array_sp_smile)
                                    sp.enabled = false;
                            }
                            break;

                        case ExcelData_Navigator.FaceType.Shy:
                            {
                                sp_face_fix.enabled = true;
                                sp_face_fix.spriteName = "navigator_shy";

                                foreach (var sp in array_sp_smile)
                                    sp.enabled = false;
                            }
                            break;

                        case ExcelData_Navigator.FaceType.Sorrow:
                            {
                                sp_face_fix.enabled = true;
                                sp_face_fix.spriteName = "navigator_sorrow";

                                foreach (var sp in array_sp_smile)
                                    sp.enabled = false;
                            }
                            break;

                        case ExcelData_Navigator.FaceType.Anger:
                            {
                                sp_face_fix.enabled = true;
                                sp_face_fix.spriteName = "navigator_anger";

                                foreach (var sp in array_sp_smile)
                                    sp.enabled = false;
                            }
                            break;
                    }

                    obj_message_window.transform.SetLocalPosition(pos_navi_message_window);
                }
                break;
        }

        prev_face = current_data.face;

        // Mask and arrow are hidden first so a row without them does not keep the previous row's
        // overlay.
        tex_mask.enabled = false;
        obj_arrow.SetActive(false);

        if (current_data.is_mask == true)
        {
            tex_mask.enabled = true;
            // The mask sits at z -1 and the arrow at z -2; the row's size values are applied as
            // the mask's local scale.
            tex_mask.transform.SetLocalPosition(new Vector3(current_data.pos_mask_x, current_data.pos_mask_y, -1));
            tex_mask.transform.SetLocalScale(new Vector3(current_data.size_mask_x, current_data.size_mask_y, 0));
        }

        if (current_data.is_arrow == true)
        {
            obj_arrow.SetActive(true);
            obj_arrow.transform.SetLocalPosition(new Vector3(current_data.pos_arrow_x, current_data.pos_arrow_y, -2));
            // A flipped arrow is turned 180 degrees about Z, so it points the opposite way.
            obj_arrow.transform.SetLocalRotationZ(current_data.is_arrow_flip == false ? 0 : 180);
        }

        // The row's extra action runs each time the row is shown: SpGaugeMax calls AddWeaponSpMax
        // on PlayerManager and refreshes the weapon set window, and DeathblowButton fires the main
        // game's skill click.
        switch (current_data.ex_calc)
        {
            case ExcelData_Navigator.ExCalc.None:
                break;

            case ExcelData_Navigator.ExCalc.SpGaugeMax:
                CommonLib.Singleton<PlayerManager>.Instance.AddWeaponSpMax();
                CommonLib.Singleton<Window_WeaponSet>.Instance.RefreshData();
                break;

            case ExcelData_Navigator.ExCalc.DeathblowButton:
                CommonLib.Singleton<UiMainGame>.Instance.OnClickSkill();
                break;
        }

        current_text = current_data.text.Replace("<player>", PlayerManager.Name);
        // Stopping the previous writer keeps two coroutines from typing into the label at once
        // when rows change quickly.
        if (co_text_writer != null)
            StopCoroutine(co_text_writer);
        co_text_writer = StartCoroutine(TextWriter(current_text));
    }

    /// <summary>
    /// Advancing uses two delays: SetCurrentData(false) runs after one duration, once the window
    /// has shrunk, and is_wait clears after two, matching SetCurrentData's own one-duration lock.
    /// </summary>
    public void OnClickClose()
    {
        if (is_wait == true)
            return;

        // The exit below runs when the row is marked as the end or when no row is found for the
        // current scene and id.
        if (current_data.is_end == false)
        {
            current_data = DatabaseManager.Navigator.GetNavigatorDataAtSceneIdx(current_data.scene, current_data.id);

            iTween.ScaleTo(obj_message_window,
                iTween.Hash("x", 0f, "y", 0f, "time", WindowDefine.COMMON_DIALOG_SPPED, "easetype", iTween.EaseType.easeInBack)
            );

            if (current_data != null)
            {
                is_wait = true;
                TaskManager.WaitAfterExec(WindowDefine.COMMON_DIALOG_SPPED, () =>
                {
                    SetCurrentData(false);
                });

                TaskManager.WaitAfterExec(WindowDefine.COMMON_DIALOG_SPPED * 2f, () =>
                {
                    is_wait = false;
                });

                // Returning here skips the exit tweens, so the character stays on screen between
                // rows.
                return;
            }
        }

        // 배경 밝기
        is_wait = true;
        TweenAlpha ta_bg = TweenAlpha.Begin(sp_fade.gameObject, WindowDefine.COMMON_DIALOG_SPPED, 0f);
        ta_bg.ignoreTimeScale = false;

        // 스프라이트
        TweenPosition tp = TweenPosition.Begin(obj_navigator.gameObject, WindowDefine.COMMON_DIALOG_SPPED, new Vector3(out_x, obj_navigator.transform.localPosition.y, 0));
        tp.ignoreTimeScale = false;

        // 알파
        TweenAlpha ta_nav = TweenAlpha.Begin(obj_navigator.gameObject, WindowDefine.COMMON_DIALOG_SPPED, 0f);
        ta_nav.ignoreTimeScale = false;

        iTween.ScaleTo(obj_message_window,
                iTween.Hash("x", 0f, "y", 0f, "time", WindowDefine.COMMON_DIALOG_SPPED, "easetype", iTween.EaseType.easeInBack)
            );

        // After the fade, slide and shrink finish, the object is deactivated and act_close is
        // called; is_wait stays true until the next Open.
        TaskManager.WaitAfterExec(WindowDefine.COMMON_DIALOG_SPPED, () =>
        {
            gameObject.SetActive(false);
            act_close();
        });

        // Open assigns prev_face again from its first row before SetCurrentData runs.
        prev_face = ExcelData_Navigator.FaceType.None;
    }

    public override void DoUpdate()
    {
        // Only the Smile face has per-frame animation; the other faces are static sprites.
        if (current_data != null && current_data.char_type == ExcelData_Navigator.CharType.Navi)
        {
            switch (current_data.face)
            {
                case ExcelData_Navigator.FaceType.Smile:
                    anim_face_smile.DoUpdate();
                    anim_mouth_smile.DoUpdate();
                    break;

                case ExcelData_Navigator.FaceType.Joy:
                    break;

                case ExcelData_Navigator.FaceType.Shy:
                    break;

                case ExcelData_Navigator.FaceType.Sorrow:
                    break;

                case ExcelData_Navigator.FaceType.Anger:
                    break;
            }
        }
    }

    /// <summary>
    /// Prepares both smile animations that DoUpdate advances and SetCurrentData resets.
    /// </summary>
    public override void DoInit()
    {
        anim_face_smile.DoInit();
        anim_mouth_smile.DoInit();
    }

    /// <summary>
    /// Reveals one character per frame after a short delay; a "[-]" or "[RRGGBB]" colour tag is
    /// appended whole in the same step as the character after it. Example: "[FF0000]Hi[-]!" shows
    /// "[FF0000]H", then "[FF0000]Hi", then "[FF0000]Hi[-]!".
    /// </summary>
    IEnumerator TextWriter(String text)
    {
        int len = 0;

        var sb = new System.Text.StringBuilder();
        label_message.text = String.Empty;

        // Only six uppercase hex digits in brackets count as a colour tag; lowercase hex is typed
        // out as plain characters.
        const string pattern = @"^\[[0-9A-F]{6}\]$";
        System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(pattern);

        yield return new WaitForSeconds(WindowDefine.COMMON_DIALOG_SPPED * 0.25f);

        while (len < text.Length)
        {
            String txt;

            // The length checks are strict, so a tag must be followed by at least one more
            // character. A tag that ends the text, such as a final "[-]", is typed one character
            // at a time.
            if ((txt = text.Substring(len, 1)) == "[")
            {
                if ((len + 3) < text.Length)
                {
                    txt = text.Substring(len, 3);
                    if (txt == "[-]")
                    {
                        sb.Append(txt);
                        len += 3;
                    }
                    else
                    {
                        if ((len + 8) < text.Length)
                        {
                            txt = text.Substring(len, 8);
                            if (r.IsMatch(txt))
                            {
                                sb.Append(txt);
                                len += 8;
                            }
                        }
                    }
                }

                // Consuming a tag can reach the end of the text, and the break avoids a Substring
                // past the end.
                if (len >= text.Length)
                    break;
            }


            // Only one tag is consumed per step, so a tag that immediately follows another has its
            // "[" appended as a plain character.
            sb.Append(text.Substring(len, 1));
            label_message.text = sb.ToString();
            len++;
            yield return null;
        }

        yield return null;
    }

    // Back Key가 눌렸을 때
    public override bool DoBack()
    {
        // The back key follows the same path as a click, including the is_wait check, and this
        // method always returns true.
        OnClickClose();
        return true;
    }
}
