/*
 * Holds one other player's profile from a quest row and derives that player's battle stats from
 * it. SetData must run first: it copies the row, parses the base stats from a slash-separated
 * string and builds the main weapon from the first weapon entry. SetCurrentWeapon and
 * GetFriendItemData then read the array_weapon_data and status_base it filled. Status exposes
 * status_equip, which is rebuilt each time as a fresh copy of status_base plus the selected
 * weapon's level bonuses, then passed through CalcTogetherScale with the friend flag.
 */
#pragma warning disable 168, 219, 414
using System;
using System.Web;
using System.Security.Cryptography;
using CommonLib;


[System.Serializable]
public class FriendData
{
    private int level;
    private int team_idx;

    private string player_name;
    private string nickname;

    private string [] array_weapon_data;

    private bool is_friend;
    private string user_id;

    /// <summary>
    /// status_base holds only the parsed stats and is never modified afterwards; status_equip is
    /// derived from it, so switching weapons never stacks bonuses.
    /// </summary>
    private Status_Player status_base;
    private Status_Player status_equip;

    private Item._Data item_main_weapon;


    /// <summary>チーム番号</summary>
    public int TeamIdx { get { return team_idx; } }
    /// <summary>レベル</summary>
    public int Level { get { return level; } }
    /// <summary>プレイヤー名</summary>
    public string Name { get { return player_name; } }
    /// <summary>タイトル名</summary>
    public string Nickname { get { return nickname; } }
    /// <summary>ステータス</summary>
    public Status_Player Status { get { return status_equip; } }
    /// <summary>装備武器データ</summary>
    public string[] ArrayWeaponData { get { return array_weapon_data; } }
    /// <summary>メイン武器</summary>
    public Item._Data MainWeapon { get { return item_main_weapon; } }

    /// <summary>フレンドかどうか</summary>
    public bool IsFriend { get { return is_friend; } }
    /// <summary>ユーザーID</summary>
    public string UserId { get { return user_id; } }



    /// <summary>
    /// クエスト成功データをセット
    /// </summary>
    public void SetData(Quest_Friend_Row _row)
    {
        level = _row.Level;
        team_idx = _row.TeamIdx;
        player_name = _row.UserName;
        nickname = _row.Nickname;
        array_weapon_data = _row.ArrayWeaponData;
        is_friend = _row.IsFriend;
        user_id = _row.UserId;

        // StatusData is one slash-separated string, and each stat sits at the index given by its
        // NetworkDataDefine constant; int.Parse throws if a field is not numeric, and indexing
        // throws if fields are missing.
        var status = _row.StatusData.Split('/');

        status_base = new Status_Player();
        status_base.atk = int.Parse(status[NetworkDataDefine.STATUS_DATA_ATK]);
        status_base.def = int.Parse(status[NetworkDataDefine.STATUS_DATA_DEF]);
        status_base.mat = int.Parse(status[NetworkDataDefine.STATUS_DATA_MAT]);
        status_base.mdf = int.Parse(status[NetworkDataDefine.STATUS_DATA_MDF]);
        status_base.spd = int.Parse(status[NetworkDataDefine.STATUS_DATA_SPD]);

        status_equip = new Status_Player(status_base);

        // Only the first weapon entry becomes the starting main weapon; its fields are also
        // slash-separated and indexed by the WEAPON_DATA constants.
        var arr_weapon = array_weapon_data[0].Split('/');

        item_main_weapon = new Item._Data();

        // The ID is accepted only when it is non-empty and the item database knows it; otherwise
        // the weapon becomes item 1 at level 1 with enchant -1, and add_limit keeps its default.
        if (string.IsNullOrEmpty(arr_weapon[NetworkDataDefine.WEAPON_DATA_ID]) == false
        && DatabaseManager.Item.IsExistsAtId(int.Parse(arr_weapon[NetworkDataDefine.WEAPON_DATA_ID])) == true)
        {
            item_main_weapon.item_id = int.Parse(arr_weapon[NetworkDataDefine.WEAPON_DATA_ID]);
            item_main_weapon.level = int.Parse(arr_weapon[NetworkDataDefine.WEAPON_DATA_LEVEL]);
            item_main_weapon.enchant_id = int.Parse(arr_weapon[NetworkDataDefine.WEAPON_DATA_ENCHANT_ID]);
            item_main_weapon.add_limit = int.Parse(arr_weapon[NetworkDataDefine.WEAPON_DATA_ADD_LIMIT]);
        }
        else
        {
            // ここに来た場合は、武器のIDが不正
            item_main_weapon.item_id = 1;
            item_main_weapon.level = 1;
            item_main_weapon.enchant_id = -1;
        }

        // Each stat gains the weapon's level-based value for that stat; for example, base atk 120
        // with a weapon bonus of 30 gives 150 before scaling.
        status_equip.atk += item_main_weapon.GetLevelCalcValue(Item.CalcState.ATK);
        status_equip.def += item_main_weapon.GetLevelCalcValue(Item.CalcState.DEF);
        status_equip.mat += item_main_weapon.GetLevelCalcValue(Item.CalcState.MAT);
        status_equip.mdf += item_main_weapon.GetLevelCalcValue(Item.CalcState.MDF);
        status_equip.spd += item_main_weapon.GetLevelCalcValue(Item.CalcState.SPD);

        // Scaling comes last, after every weapon bonus has been added, and depends on whether the
        // owner is a friend.
        status_equip.CalcTogetherScale(is_friend);
    }


    /// <summary>
    /// 現在の武器を選択する
    /// </summary>
    public void SetCurrentWeapon(int _current_idx)
    {
        // 素手の場合
        if (_current_idx >= array_weapon_data.Length - 1) {
            // The last array slot and any index past it count as bare hands (item 0). With four
            // entries, indices 0 to 2 are parsed and 3 or more give no weapon.
            item_main_weapon = new Item._Data();
            item_main_weapon.item_id = 0;
            item_main_weapon.level = 1;
            item_main_weapon.enchant_id = -1;
        }
        else {
            var arr_weapon = array_weapon_data[_current_idx].Split('/');
            item_main_weapon = new Item._Data();

            item_main_weapon.item_id = int.Parse(arr_weapon[NetworkDataDefine.WEAPON_DATA_ID]);
            item_main_weapon.level = int.Parse(arr_weapon[NetworkDataDefine.WEAPON_DATA_LEVEL]);
            item_main_weapon.enchant_id = int.Parse(arr_weapon[NetworkDataDefine.WEAPON_DATA_ENCHANT_ID]);
            item_main_weapon.add_limit = int.Parse(arr_weapon[NetworkDataDefine.WEAPON_DATA_ADD_LIMIT]);
        }

        // Rebuilt from status_base on each call, so the previous weapon's bonuses are gone before
        // the new ones are added.
        status_equip = new Status_Player(status_base);

        status_equip.atk += item_main_weapon.GetLevelCalcValue(Item.CalcState.ATK);
        status_equip.def += item_main_weapon.GetLevelCalcValue(Item.CalcState.DEF);
        status_equip.mat += item_main_weapon.GetLevelCalcValue(Item.CalcState.MAT);
        status_equip.mdf += item_main_weapon.GetLevelCalcValue(Item.CalcState.MDF);
        status_equip.spd += item_main_weapon.GetLevelCalcValue(Item.CalcState.SPD);

        status_equip.CalcTogetherScale(is_friend);
    }


    /// <summary>
    /// 武器を取得する
    /// </summary>
    public Item._Data GetFriendItemData(int _current_idx)
    {
        // There is no bare-hand case here, so the index must name an existing, fully populated
        // entry.
        var arr_weapon = array_weapon_data[_current_idx].Split('/');
        Item._Data _item_data = new Item._Data();

        // The array position doubles as the equip slot: index n is cast straight to
        // PlayerManager.EquipType, so the entry order must follow that enum.
        _item_data.equip_type = (PlayerManager.EquipType)_current_idx;
        _item_data.item_id = int.Parse(arr_weapon[NetworkDataDefine.WEAPON_DATA_ID]);
        _item_data.level = int.Parse(arr_weapon[NetworkDataDefine.WEAPON_DATA_LEVEL]);
        _item_data.enchant_id = int.Parse(arr_weapon[NetworkDataDefine.WEAPON_DATA_ENCHANT_ID]);
        _item_data.add_limit = int.Parse(arr_weapon[NetworkDataDefine.WEAPON_DATA_ADD_LIMIT]);

        return _item_data;
    }
}
