/*
 * Steps a UISprite through a list of named frames, holding each frame for its switch_time seconds,
 * with DoUpdate called by whatever runs the task. Without looping it stops on the last frame. With
 * looping and a non-zero interval range, it waits a random time after the last frame before going
 * back to the first. Reset and DoInit set the starting state, and the two random-delay options
 * shift the first frame's timing.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimpleAnim : CommonLib.BaseTask {

    [System.Serializable]
    public struct AnimData {
        public string sp_name;
        public float switch_time;
    };
    public List<AnimData> list_anim;

    public bool is_loop = false;
    public float loop_interval_min = 0.0f;
    public float loop_interval_max = 0.0f;
    bool is_loop_interval = false;
    float interval_time = 0.0f;

    public bool is_random_delay = false;
    public bool is_random_delay_start = false;

    public UISprite sp_anim = null;

    int anim_idx = 0;
    float anim_time = 0.0f;
    bool is_end = false;

    public void Reset () {
        is_loop_interval = false;
        interval_time = 0.0f;
        anim_idx = 0;
        anim_time = 0.0f;
        is_end = false;

        //初期位置に戻す
        if(list_anim.Count > 0) {
            sp_anim.spriteName = list_anim[0].sp_name;
        }

        if(is_random_delay_start) {
            // A negative start makes the first frame last up to one second longer.
            anim_time -= Random.Range(0.0f, 1.0f);
        }
    }

    public override void DoInit () {

        // list_anim is indexed here without a count check, so the list must not be empty.
        sp_anim.spriteName = list_anim[anim_idx].sp_name;

        if(is_random_delay) {
            // Starts partway into the first frame, shortening it by up to its switch_time.
            anim_time += Random.Range(0, list_anim[anim_idx].switch_time);
        }
    }

    public override void DoUpdate () {

        //intervalを挿入？
        if(is_loop_interval) {
            interval_time -= Time.deltaTime;
            if(interval_time <= 0.0f) {
                anim_idx %= list_anim.Count;
                sp_anim.spriteName = list_anim[anim_idx].sp_name;
                is_loop_interval = false;
            } else {
                return;
            }
        }
        if(is_end) return;

        anim_time += Time.deltaTime;
        if(anim_time >= list_anim[anim_idx].switch_time) {
            anim_idx++;
            if(!is_loop && anim_idx == list_anim.Count) {
                is_end = true;
            } else {
                //interval
                if(anim_idx == list_anim.Count) {
                    // The sprite stays on the last frame for a random time between
                    // loop_interval_min and loop_interval_max. The return skips both the wrap to
                    // frame 0 and the timer reset.
                    if(loop_interval_min > 0.0f || loop_interval_max > 0.0f) {
                        is_loop_interval = true;
                        interval_time = Random.Range(loop_interval_min, loop_interval_max);
                        return;
                    }
                }

                anim_idx %= list_anim.Count;
                sp_anim.spriteName = list_anim[anim_idx].sp_name;
            }
            anim_time = 0.0f;
        }

    }

}
