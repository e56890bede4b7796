/*
 * One reward tile for a boss-level milestone stored in rewardPoint. Init dims the tile when the
 * milestone is not reached or already claimed, and shows the done mark when it is claimed. Claims
 * persist in PlayerPrefs under a key made of a fixed prefix plus rewardPoint. ClickGetReward picks
 * the reward by rewardPoint and grants orbs, consumable items or equipment. Done then records the
 * claim. accessFlg blocks repeat taps while a grant is in progress.
 */
using UnityEngine;
using CommonLib;

public class EventBossItem : MonoBehaviour {

    public int rewardPoint;

    [SerializeField]
    private string label_item;

    [SerializeField]
    private GameObject fade;
    [SerializeField]
    private GameObject done;

    private bool rewardFlg;
   
    private bool accessFlg = false;
    public DialogEventPage eventPage;

    //全部セーブしよう
    private string DEFINE_EVENT3_REWARD = "DEFINE_EVENT3_REWARD";

    /// <summary>
    /// point is the saved boss level and is decremented to match the graph's (level - 1). At level
    /// 31, point becomes 30, so a tile with rewardPoint 30 stays undimmed and one with 40 is
    /// dimmed.
    /// </summary>
    public void Init(int point)
    {
        fade.SetActive(false);
        done.SetActive(false);

        // SetPoint
        point--;

        if(PlayerPrefs.GetInt(DEFINE_EVENT3_REWARD + rewardPoint, 0) == 0)
        {
            rewardFlg = false;
        }
        else
        {
            rewardFlg = true;
        }

        if (rewardFlg)
        {
            fade.SetActive(true);
            done.SetActive(true);
        }
        else
        {
            if (point < rewardPoint)
            {
                fade.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Writes the claim flag and saves both PlayerPrefs and SaveDataManager, so the tile stays
    /// claimed after a restart.
    /// </summary>
    public void Done()
    {

        PlayerPrefs.SetInt(DEFINE_EVENT3_REWARD + rewardPoint, 1);
        rewardFlg = true;

        fade.SetActive(true);
        done.SetActive(true);

        PlayerPrefs.Save();
        Singleton<SaveDataManager>.Instance.Save();

    }


    /// <summary>
    /// Returns early if this tile is already claimed or a grant is pending.
    /// </summary>
    public void ClickGetReward()
    {
        if (rewardFlg)
            return;

        if (accessFlg)
            return;

        accessFlg = true;

        string message_dialog =  label_item + StringTable.LAYOUT_LEGION_BRANCH_ITEM_GET ;
        // Get
        int orb = 0;
        int item_id = 0;
        int item_cnt = 0;
        int equip_cnt = 0;

        // Any rewardPoint without a branch here leaves all four amounts at zero, so none of the
        // grant blocks below runs.
        if(rewardPoint == 10)
        {
            orb = 100;

            item_id = 0;
            item_cnt = 0;
            equip_cnt = 0;
        }
        else if (rewardPoint == 20)
        {
            orb = 0;

            item_id = 8001;
            item_cnt = 3;
            equip_cnt = 0;
        }
        else if (rewardPoint == 30)
        {
            orb = 300;

            item_id = 0;
            item_cnt = 0;
            equip_cnt = 0;
        }
        else if (rewardPoint == 40)
        {
            orb = 0;

            item_id = 8001;
            item_cnt = 5;
            equip_cnt = 0;
        }
        else if (rewardPoint == 50)
        {
            orb = 0;

            item_id = 6020;
            item_cnt = 3;
            equip_cnt = 0;
        }
        else if (rewardPoint == 60)
        {
            orb = 600;

            item_id = 0;
            item_cnt = 0;
            equip_cnt = 0;
        }
        else if (rewardPoint == 70)
        {
            orb = 0;

            item_id = 8003;
            item_cnt = 1;
            equip_cnt = 0;
        }
        else if (rewardPoint == 80)
        {
            orb = 0;

            item_id = 8004;
            item_cnt = 1;
            equip_cnt = 0;
        }
        else if (rewardPoint == 90)
        {
            orb = 900;

            item_id = 0;
            item_cnt = 0;
            equip_cnt = 0;
        }
        else if (rewardPoint == 100)
        {
            orb = 0;

            item_id = 170;
            item_cnt = 0;
            equip_cnt = 1;
        }

        // orbが多い時にバグらないよう制限
        if(orb > 1000)
        {
            orb = 0;
        }

        // The backdrop is shown here and faded out by eventPage.DialogClose from the message
        // callbacks.
        eventPage.DialogOpen();

        // Sends the new orb total to the server. On success the local Orb goes up and a message
        // appears; the claim is recorded and accessFlg cleared only when that message closes. On
        // failure the title scene loads and no claim is recorded.
        if (orb > 0)
        {


            DialogManager dm = Singleton<DialogManager>.Instance;
            dm.ChainSet(true);
            dm.StartConnect(_data => {

                if (!_data.success){
                    CommonLib.Singleton<Layout_Etc>.Instance.LoadTitleScene();
                    accessFlg = false;
                    return;
                }

                SaveDataManager.Orb += orb;

                DialogManager dm2 = CommonLib.Singleton<DialogManager>.Instance;
                dm2.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, message_dialog,
                    () => {
                        Done();
                        accessFlg = false;
                        eventPage.DialogClose();
                    }, null, null);

            }).CallSetOrb(SaveDataManager.Orb + orb);
            
        }

        if (item_cnt > 0)
        {

            // If current plus new items would exceed the slot limit, a shortage message offers
            // close, shop or sell-items. The method returns without granting or recording the
            // claim, so the tile can be tapped again.
            if (SaveDataManager.ItemConsumeSlotCurrent + item_cnt > SaveDataManager.ItemConsumeSlotMax)
            {
                DialogManager dm = CommonLib.Singleton<DialogManager>.Instance;
                dm.IsOpen = false;

                dm.OpenCommonMessage(DialogCommonMessage.Type.Slot_Select,
                    StringTable.SHOTAGE_ITEM_CONSUME_SLOT,
                    () =>
                    {

                        eventPage.DialogClose();
                    },
                    () =>
                    {
                        // ショップ
                        CommonLib.Singleton<Scene_Home>.Instance.OnClickShop();
                        eventPage.DialogClose();
                        eventPage.OnClickClose();
                    },
                        () =>
                        {
                            // アイテムを売る
                            CommonLib.Singleton<Scene_Home>.Instance.OnClickItem();
                            eventPage.DialogClose();
                            eventPage.OnClickClose();
                        });
                accessFlg = false;
                return;
            }
            else
            {
                Debug.Log("item_id:" + item_id);
                ExcelData_Item.ItemData item_data = DatabaseManager.Item.GetItemDataAtId(item_id);
                // Items are added one at a time, and the claim is recorded right away instead of
                // waiting for the message to close.
                for (int i = 0; i < item_cnt; ++i)
                {
                    Debug.Log("item_data.id:" + item_data.id);
                    ItemManager.Add(item_data.id);
                }

                DialogManager dm = CommonLib.Singleton<DialogManager>.Instance;
                dm.IsOpen = false;
                dm.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close,
                    message_dialog,
                    () =>
                    {
                        eventPage.DialogClose();
                    },null,null);

                Done();
                accessFlg = false;
            }
        }
        // Uses the same capacity check against the equipment slots; here item_id is the equipment
        // granted.
        if (equip_cnt > 0)
        {
            // 装備スロット
            if (SaveDataManager.ItemEquipSlotCurrent + equip_cnt > SaveDataManager.ItemEquipSlotMax)
            {
                DialogManager dm = CommonLib.Singleton<DialogManager>.Instance;
                dm.IsOpen = false;

                dm.OpenCommonMessage(DialogCommonMessage.Type.Slot_Select,
                    StringTable.SHOTAGE_ITEM_EQUIP_SLOT,
                    () =>
                    {
                        eventPage.DialogClose();
                    },
                    () =>
                    {
                        // ショップ
                        CommonLib.Singleton<Scene_Home>.Instance.OnClickShop();
                        eventPage.DialogClose();
                        eventPage.OnClickClose();
                    },
                        () =>
                        {
                            // アイテムを売る
                            CommonLib.Singleton<Scene_Home>.Instance.OnClickItem();
                            eventPage.DialogClose();
                            eventPage.OnClickClose();
                        });
                accessFlg = false;
                return;
            }
            else
            {
                ExcelData_Item.ItemData item_data = DatabaseManager.Item.GetItemDataAtId(item_id);
                for (int i = 0; i < equip_cnt; ++i)
                {
                    ItemManager.Add(item_data.id);
                }

                Done();
                accessFlg = false;


                CommonLib.Singleton<DialogManager>.Instance.IsOpen = false;
                CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close,
                    message_dialog,
                    () =>
                    {
                        eventPage.DialogClose();
                    },null,null);
            }
        }
    }

}
