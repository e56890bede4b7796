/*
 * Handles a dropped item sphere. SetData stores the item id and starts the drop animation.
 * OnClickOpen plays the pickup animation and sound, logs the item name after 0.1 s, calls
 * MainGameManager.OpenTreasure at 1.5 s and destroys the object at 2 s.
 */
using UnityEngine;
using CommonLib;

public class MonsterSphere : MonoBehaviour {

    public Animator anim;

    int item_id;

    public void SetData(int _item_id )
    {
        item_id = _item_id;
        anim.SetBool("spheredrop", true);
    }

    public void OnClickOpen()
    {
        anim.SetBool("sphereget", true);

        Singleton<AudioManager>.Instance.PlaySe(AudioManager.SE.MonsterCapture);

        TaskManager.WaitAfterExec(0.1f, () =>
        {
            Window_Log.Add(StringTable.DUNGEON_FIELD_MONSTER_SPHERE.Replace("<item>", DatabaseManager.Item.GetItemDataAtId(item_id).name), false);
        });

        TaskManager.WaitAfterExec(1.5f, () =>
        {
            Singleton<MainGameManager>.Instance.OpenTreasure();
        });

        TaskManager.WaitAfterExec(2.0f, () =>
        {
            Destroy(gameObject);
        });
    }


}
