/*
 * Spawns effect prefabs, either as NGUI children of a UI panel or as 3D instances parented to this
 * manager. Each effect is initialised through its BaseTask and tracked in a list. DoUpdate walks
 * that list every frame, updating live effects. Entries whose objects were destroyed elsewhere
 * compare equal to null under Unity's rules, and are removed during the same pass.
 */
using UnityEngine;
using CommonLib;
using System.Collections.Generic;

public class EffectManager : Singleton<EffectManager>
{
    /// <summary>
    /// Each value indexes array_obj_effect, so the prefab array must list effects in this order;
    /// Add_3DAtRes does not use it.
    /// </summary>
    public enum Type
    {
        TouchMask,
        Damage_Font,
        Dungeon_Opening,
        Get_Item,
        CrystalBreak_Red,
        CrystalBreak_Blue,
        CrystalBreak_Green,
        CrystalBreak_Purple,
        CrystalBreak_Yellow,
        CrystalBreak_Rainbow,
        PotBreak,
        Player_Recovery_HP,
        Player_Recovery_MP,
        Strength_Message

        // どんどん追加
    }

    public GameObject[] array_obj_effect;

    public UIPanel panel_root;

    

    /// <summary>
    /// Reads prefab_pos, which holds the local position of the prefab last loaded by Add_3DAtRes
    /// and is overwritten on each successful call.
    /// </summary>
    public static Vector3 PrefabPos { get { return Singleton<EffectManager>.instance.prefab_pos; } }
    public Vector3 prefab_pos;

    /// <summary>
    /// Holds effects from every Add method; it is created in Awake, so no effect can be added
    /// before then.
    /// </summary>
    List<BaseTask> list_effect = null;

    void Awake()
    {
        base.Awake();

        list_effect = new List<BaseTask>();
    }

    // ＵＩのエフェクトを生成する
    public static GameObject Add_UI(Type _type, Vector3 _pos)
    {
        // NGUITools.AddChild instantiates the prefab under the panel so that panel draws it; _pos
        // is then applied as a local position.
        GameObject obj_effect = NGUITools.AddChild(Singleton<EffectManager>.instance.panel_root.gameObject, Singleton<EffectManager>.instance.array_obj_effect[(int)_type]);
        obj_effect.transform.SetLocalPosition(_pos);

        BaseTask task = obj_effect.GetComponent<BaseTask>();
        task.DoInit();


        Singleton<EffectManager>.instance.list_effect.Add(task);

        return obj_effect;
    }

    // ３Ｄのエフェクト
    public static GameObject Add_3D(Type _type)
    {
        // The prefab's local position is used as a world position here. Assigning transform.parent
        // afterwards keeps that world position.
        GameObject obj_effect = (GameObject)GameObject.Instantiate(Singleton<EffectManager>.instance.array_obj_effect[(int)_type]
            , Singleton<EffectManager>.instance.array_obj_effect[(int)_type].LocalPos()
            , Quaternion.identity);

        obj_effect.transform.parent = Singleton<EffectManager>.instance.gameObject.transform;

        BaseTask task = obj_effect.GetComponent<BaseTask>();
        task.DoInit();

        Singleton<EffectManager>.instance.list_effect.Add(task);

        return obj_effect;
    }

    // ３Ｄのエフェクト
    public static GameObject Add_3DAtRes(string _res_path , float _delay = 0.0f)
    {
        GameObject res_effect = (GameObject)Resources.Load(_res_path);

        // A missing resource returns null without creating anything or changing prefab_pos.
        if (res_effect == null) return null;

        // もどす
        Singleton<EffectManager>.instance.prefab_pos = res_effect.transform.localPosition;

        GameObject obj_effect = (GameObject)GameObject.Instantiate(res_effect
            , res_effect.LocalPos()
            , Quaternion.identity);

        obj_effect.transform.parent = Singleton<EffectManager>.instance.gameObject.transform;

        BaseTask task = obj_effect.GetComponent<BaseTask>();

        Singleton<EffectManager>.instance.list_effect.Add(task);

        task.DoInit();

        return obj_effect;
    }

    // Update is called once per frame
    public override void DoUpdate()
    {
        for(int i = 0; i < list_effect.Count; i++)
        {
            // 途中で消されたエフェクト
            if(list_effect[i] == null)
            {
                // Removing at i shifts the next effect into slot i, so i-- makes the loop visit it
                // again. Example: with [A, null, B], i=1 removes the null, i drops to 0, then the
                // loop raises it to 1 and updates B.
                list_effect.RemoveAt(i);
                i--;
            }
            else
            {
                list_effect[i].DoUpdate();
            }
        }
    }
}
