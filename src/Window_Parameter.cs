/*
 * Shows the player's emblem, names and five stat labels, with optional highlighting of stats that
 * have points allocated. It also spawns a flying effect per allocated stat. RefreshData reads the
 * values from PlayerManager and an optional Layout_Alloc. Fx takes row indices 0–4 that select
 * matching entries of two position tables.
 */
using UnityEngine;
using System.Collections.Generic;
using CommonLib;

public class Window_Parameter : MonoBehaviour {
    public UISprite sp_emblem = null;
    public UILabel label_nickname = null;
    public UILabel label_player_name = null;

    public UILabel[] array_label = null;

    // アニメーション用
    private Vector3[] array_pos_start = new Vector3[] {
        new Vector3( 295, 295, 0),
        new Vector3( 295, 165, 0),
        new Vector3( 295, 35, 0),
        new Vector3( 295, -95, 0),
        new Vector3( 295, -225, 0)
    };

    /// <summary>
    /// End points paired by index with array_pos_start. An effect for row r starts at x 295 in a
    /// column spaced 130 apart and ends at x -150 in rows spaced 65 apart.
    /// </summary>
    private Vector3[] array_pos_end = new Vector3[] {
        new Vector3( -150, 245, 0),
        new Vector3( -150, 180, 0),
        new Vector3( -150, 115, 0),
        new Vector3( -150, 50, 0),
        new Vector3( -150, -15, 0)
    };



    /// <summary>
    /// 割り振ったパラメータの演出
    /// </summary>
    public void Fx(List<int> _list)
    {
        // Spawns one effect per list entry, and duplicate indices spawn duplicate effects. An
        // entry outside 0–4 throws IndexOutOfRangeException on the position arrays.
        for( int cnt = 0; cnt < _list.Count; ++cnt)
        {
            // The prefab is loaded from Resources on every iteration and attached as an NGUI child
            // of this window.
            GameObject obj_fx = NGUITools.AddChild( this.gameObject, (GameObject)Resources.Load( "Effect/Effect_Param_Alloc"));
            Effect_Param_Alloc fx = obj_fx.GetComponent< Effect_Param_Alloc>();
            obj_fx.transform.SetLocalPosition( array_pos_start[_list[cnt]]);
            // The same start position is both applied to the transform and passed to Set, so the
            // effect begins where it was placed.
            fx.Set(
                  0.4f,
                  array_pos_start[_list[cnt]],
                  Vector3.zero,
                  array_pos_end[_list[cnt]]
                  );
        }
    }


    /// <summary>
    /// Team codes 0–5 map to emblem sprites corps_symbol_01 to _06; any other code leaves the
    /// current sprite unchanged. With an allocation, each stat whose ArrayAlloc entry is positive
    /// is wrapped in an NGUI colour tag that [-] closes.
    /// </summary>
    public void RefreshData( Layout_Alloc _alloc = null)
    {
        switch( PlayerManager.TeamCode)
        {
        case 0: sp_emblem.spriteName = "corps_symbol_01"; break;
        case 1: sp_emblem.spriteName = "corps_symbol_02"; break;
        case 2: sp_emblem.spriteName = "corps_symbol_03"; break;
        case 3: sp_emblem.spriteName = "corps_symbol_04"; break;
        case 4: sp_emblem.spriteName = "corps_symbol_05"; break;
        case 5: sp_emblem.spriteName = "corps_symbol_06"; break;
        }

        if (_alloc != null) {
            // Label i is matched to stat i by casting i to Layout_Alloc.Status, so array_label and
            // ArrayAlloc each need five entries in that enum order.
            for (int i = 0; i < 5; i++ ) {
                // For example, an entry of 2 at index i gives label i the tagged value, while an
                // entry of 0 gives the plain number.
                if (_alloc.ArrayAlloc[i] > 0)
                {
                    switch((Layout_Alloc.Status)i) {
                    case Layout_Alloc.Status.Atk:
                        array_label[i].text = "[F0BD35FF]" + PlayerManager.DispStatus.atk.ToString() + "[-]";
                        break;

                    case Layout_Alloc.Status.Def:
                        array_label[i].text = "[F0BD35FF]" + PlayerManager.DispStatus.def.ToString() + "[-]";
                        break;

                    case Layout_Alloc.Status.Mat:
                        array_label[i].text = "[F0BD35FF]" + PlayerManager.DispStatus.mat.ToString() + "[-]";
                        break;

                    case Layout_Alloc.Status.Mdf:
                        array_label[i].text = "[F0BD35FF]" + PlayerManager.DispStatus.mdf.ToString() + "[-]";
                        break;

                    case Layout_Alloc.Status.Spd:
                        array_label[i].text = "[F0BD35FF]" + PlayerManager.DispStatus.spd.ToString() + "[-]";
                        break;
                    }
                }
                else {
                    switch ((Layout_Alloc.Status)i)
                    {
                    case Layout_Alloc.Status.Atk:
                        array_label[i].text = PlayerManager.DispStatus.atk.ToString();
                        break;

                    case Layout_Alloc.Status.Def:
                        array_label[i].text = PlayerManager.DispStatus.def.ToString();
                        break;

                    case Layout_Alloc.Status.Mat:
                        array_label[i].text = PlayerManager.DispStatus.mat.ToString();
                        break;

                    case Layout_Alloc.Status.Mdf:
                        array_label[i].text = PlayerManager.DispStatus.mdf.ToString();
                        break;

                    case Layout_Alloc.Status.Spd:
                        array_label[i].text = PlayerManager.DispStatus.spd.ToString();
                        break;
                    }
                }
            }
        }
        else {
            // With no allocation every stat label shows its plain value.
            for (int i = 0; i < 5; i ++) {
                switch ((Layout_Alloc.Status)i ) {
                case Layout_Alloc.Status.Atk:
                    array_label[i].text = PlayerManager.DispStatus.atk.ToString();
                    break;

                case Layout_Alloc.Status.Def:
                    array_label[i].text = PlayerManager.DispStatus.def.ToString();
                    break;

                case Layout_Alloc.Status.Mat:
                    array_label[i].text = PlayerManager.DispStatus.mat.ToString();
                    break;

                case Layout_Alloc.Status.Mdf:
                    array_label[i].text = PlayerManager.DispStatus.mdf.ToString();
                    break;

                case Layout_Alloc.Status.Spd:
                    array_label[i].text = PlayerManager.DispStatus.spd.ToString();
                    break;
                }
            }
        }

				// Names are refreshed on both paths, after the stat labels.
				label_nickname.text			= PlayerManager.Nickname;
        label_player_name.text = PlayerManager.Name;
    }
}
