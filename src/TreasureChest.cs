/*
 * Treasure chest whose texture and opening sequence depend on an item id. SetData stores the id
 * and the optional item, gold and experience rewards, and picks a texture by rarity. OnClickOpen
 * schedules a log line, applies the rewards to MainGameManager's static totals at once and starts
 * the _Update coroutine, which scales, opens and finally destroys the chest. Id 50000 takes its
 * own path throughout: no database lookup, the gold texture, a coin bag instead of the item
 * effect, and a longer wait.
 */
using UnityEngine;
using System.Collections;
using CommonLib;
using System;

public class TreasureChest : BaseTask
{

	private ItemUnit item_unit;
    public Animator anim;
    /// <summary>
    /// UI position passed to the item effect in _Update.
    /// </summary>
    static readonly Vector3 POS_ITEM_UNIT = new Vector3(0f, 225f, 0f);
    int item_id;
    bool is_add_item = false;
    int add_gold = 0;
    int add_exp = 0;

    //宝箱の色変更
    public MeshRenderer mesh_renderer_body;
    public MeshRenderer mesh_renderer_cover;

    //引数に宝箱の色を判定する為のアイテムのidが帰ってくる
	public void SetData( int _item_id , bool _is_add_item = false, int _add_gold = 0 , int _add_exp = 0)
	{
        item_id = _item_id;
        is_add_item = _is_add_item;
        add_gold = _add_gold;
        add_exp = _add_exp;
        Texture2D tex = null;
        ExcelData_Item.Rarity _rarity = ExcelData_Item.Rarity.NORMAL;
        // Id 50000 is never looked up in the item database and is treated as super rare.
        if(item_id == 50000)
        {
            _rarity = ExcelData_Item.Rarity.SUPER_RARE;
        }
        else
        {
             _rarity = DatabaseManager.Item.GetItemDataAtId(_item_id).rarity;
        }
        
        // HIGH_RARE and SUPER_RARE share the gold texture; a rarity outside these four cases
        // leaves tex null, and the materials receive null.
        switch (_rarity)
        {
            case ExcelData_Item.Rarity.NORMAL:
                tex = (Texture2D)Resources.Load("Image/TreasureChest_wood_tex");
                break;
            case ExcelData_Item.Rarity.RARE:
                tex = (Texture2D)Resources.Load("Image/TreasureChest_blue_tex");
                break;
            case ExcelData_Item.Rarity.HIGH_RARE:
                tex = (Texture2D)Resources.Load("Image/TreasureChest_gold_tex");
                break;
            case ExcelData_Item.Rarity.SUPER_RARE:
                tex = (Texture2D)Resources.Load("Image/TreasureChest_gold_tex");
                break;
        }

        // Reading .material gives each renderer its own material instance, so the texture change
        // stays on this chest.
        mesh_renderer_body.material.mainTexture = tex;
        mesh_renderer_cover.material.mainTexture = tex;
    }

	public void OnClickOpen()
	{
        if(item_id == 50000 )
        {
            float wait_time = 1.5f;
            // Log entries appear 1.5 s after the tap, while the rewards below are applied
            // immediately.
            TaskManager.WaitAfterExec(wait_time, () =>
            {
                Window_Log.Add(StringTable.QUEST_LOG_TREASURE_GET, false);
            });
        }
        else
        {
            TaskManager.WaitAfterExec(1.5f, () =>
            {
                Window_Log.Add(StringTable.DUNGEON_FIELD_ITEM.Replace("<item>", DatabaseManager.Item.GetItemDataAtId(item_id).name), false);
            });
        }
        
        // Rewards are added at the tap, so the totals already include them while the chest is
        // still animating.
        if (is_add_item)
        {
            MainGameManager.ListCurrentItem.Add(item_id);
        }

        //get item
        if (add_exp > 0)
        {
            MainGameManager.CurrentExp += add_exp;
        }

        if (add_gold > 0)
        {
            MainGameManager.CurrentGold += add_gold;
        }

		Open( item_id );
	}

    public void Open(int _item_id)
    {
        StartCoroutine(this._Update());
    }

    IEnumerator _Update()
    {
        // The chest starts at 0.9 scale and springs back to 1 over 0.3 s.
        transform.SetLocalScale(new Vector3(0.9f, 0.9f, 0.9f));
        Hashtable h = new Hashtable();
        h.Add("scale", new Vector3(1.0f, 1.0f, 1.0f));
        h.Add("time", 0.3f);
        h.Add("easeType", iTween.EaseType.easeOutElastic);
        iTween.ScaleTo(gameObject, h);

        // A zero-second wait still resumes on a later frame.
        yield return new WaitForSeconds(0.0f);

        

        Singleton<AudioManager>.Instance.PlaySe(AudioManager.SE.Door);

        anim.SetBool("ChestOpen", true);

        GameObject coin_obj = null;

        if (item_id == 50000)
        {
            GameObject coin_prefab = (GameObject)Resources.Load("Dungeon/FieldObject/coinBag");
            coin_obj = (GameObject)Instantiate(coin_prefab, Vector3.zero, Quaternion.identity);
            coin_obj.transform.parent = gameObject.transform;
            coin_obj.transform.SetLocalPosition(Vector3.zero);

            coin_obj.transform.SetLocalPositionY(2.5f);
            coin_obj.transform.SetLocalPositionZ(-1.0f);
            coin_obj.transform.SetLocalRotation(0.0f, 0.0f, 0.0f);
            // The coin bag sits above and in front of the chest at zero scale until the reveal
            // grows it.
            coin_obj.transform.SetLocalScaleToZero();
        }

        // Timeline from the start: opening at about 0 s, reward reveal at 0.3 s, ChestDel at 0.8
        // s, OpenTreasure at 1.8 s (2.3 s for 50000), then Destroy 3 s later, at 4.8 s or 5.3 s.
        yield return new WaitForSeconds(0.3f);

        if (item_id != 50000)
        {
            GameObject obj = EffectManager.Add_UI(EffectManager.Type.Get_Item, POS_ITEM_UNIT);
            Effect_GetItem effect_item = obj.GetComponent<Effect_GetItem>();

            effect_item.Set(item_id, POS_ITEM_UNIT);
        }
        else
        {
            // coin_obj is created only on the 50000 path, which is the path this branch runs on.
            Animator animator = coin_obj.GetComponent<Animator>();
            animator.SetBool("GetCoinBag", true);

            iTween.ScaleTo(coin_obj, iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.2f, "easetype", iTween.EaseType.easeOutBack));
        }


        Singleton<AudioManager>.Instance.PlaySe(AudioManager.SE.MonsterCapture);

        yield return new WaitForSeconds(0.5f);
        anim.SetBool("ChestDel", true);

        float other_wait = 1.0f;

        if (item_id == 50000)
        {
            other_wait = 1.5f;
        }
            

        yield return new WaitForSeconds(other_wait);

        //演出終了処理
        Singleton<MainGameManager>.Instance.OpenTreasure();

        // The object stays for 3 s after OpenTreasure before it is destroyed.
        yield return new WaitForSeconds(3.0f);
        

        Destroy(gameObject);
    }

}
