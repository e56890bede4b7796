/*
 * Provides the handlers for a debug screen that edit player data directly. It can add to or zero
 * the Orb, FP and gold values, add items, set quest and tutorial data, and grant experience. Each
 * handler works through static SaveDataManager properties or through the SaveDataManager,
 * ItemManager and PlayerManager singletons. Most handlers then show a close-only dialog whose
 * callback does nothing. Only the quest-release and ticket handlers call Save explicitly.
 */
using CommonLib;

/// <summary>
/// Debug画面のレイアウト情報
/// </summary>
public class Layout_Debug : Singleton<Layout_Debug>
{
    /// <summary>
    /// 開く際の処理
    /// </summary>
    public void Open()
    {
        // Shows the back button and sets its callback to return to the home screen through
        // OnClickHome.
        Scene_Home.Instance.SetBackButton(true, () =>
        {
            Scene_Home.Instance.OnClickHome();
        });
    }

    /// <summary>
    /// オーブ追加ボタン押下
    /// </summary>
    public void OnClickAddDp()
    {
        // 加算して保存
        SaveDataManager.Orb += 10000;

        // DioalogVMessageを開く
        DialogManager.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, "10000 オーブを追加しました.", () => { }, null, null);
    }

    /// <summary>
    /// FP追加ボタン押下
    /// </summary>
    public void OnClickAddFp()
    {
        // 加算して保存
        SaveDataManager.Fp += 10000;

        // DioalogVMessageを開く
        DialogManager.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, "10000 FPを追加しました.", () => { }, null, null);
    }

    /// <summary>
    /// ゴールド追加ボタン押下
    /// </summary>
    public void OnClickGold()
    {
        // 加算して保存
        SaveDataManager.Gold += 100000;

        // DioalogVMessageを開く
        DialogManager.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, "100000 ゴールドを追加しました.", () => { }, null, null);
    }

    /// <summary>
    /// クエスト制限解除ボタン押下
    /// </summary>
    public void OnClickQuestRelease()
    {
        // Quest data is written once per sheet of the dungeon area table, keyed by the sheet's
        // list_name and an area index.
        ExcelData_DungeonArea dungeonAreaData = DatabaseManager.DungeonArea;

        // 全エリアをセット
        for (int i = 0; i < dungeonAreaData.SheetCnt; i++)
        {
            // The first pass sets index 0 on every sheet, including the last sheet, which the
            // second pass never visits.
            SaveDataManager.Instance.SetQuestData(dungeonAreaData.cell_list[i].list_name, 0);
        }

        // The second pass visits every sheet except the last, so with SheetCnt 4 it covers sheets
        // 0 to 2.
        for (int i = 0; i < dungeonAreaData.SheetCnt - 1; i++)
        {
            // The second-to-last sheet is handled apart from the others, and its final area index
            // is left out.
            if (i == dungeonAreaData.SheetCnt - 2)
            {
                // The loop stops one short of Count, so a sheet with 5 areas gets indices 0 to 3
                // here.
                for (int j = 0; j < dungeonAreaData.cell_list[i].list_dungeon_area_data.Count - 1; j++)
                {
                    SaveDataManager.Instance.SetQuestData(dungeonAreaData.cell_list[i].list_name, j);
                }
            }
            else
            {
                // Every other visited sheet gets each index from 0 to Count-1, which sets index 0
                // again after the first pass.
                for (int j = 0; j < dungeonAreaData.cell_list[i].list_dungeon_area_data.Count; j++)
                {
                    SaveDataManager.Instance.SetQuestData(dungeonAreaData.cell_list[i].list_name, j);
                }
            }

        }

        // データを保存
        SaveDataManager.Instance.Save();

        // Shown only after Save has run, and its callback does nothing.
        DialogManager.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, "クエストを全解放しました.", () => { }, null, null);
    }

    /// <summary>
    /// クエスト制限解除リセットボタン押下
    /// </summary>
    public void OnClickQuestReset()
    {

        // クエスト解放状態を初期化
        SaveDataManager.Instance.ResetQuestData();

        DialogManager.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, "クエスト解放状態を初期化しました.", () => { }, null, null);
    }

    /// <summary>
    /// データリセットボタン押下
    /// </summary>
    public void OnClickReset()
    {
        // データを初期化
        SaveDataManager.Orb = 0;
        SaveDataManager.Fp = 0;
        SaveDataManager.Gold = 0;

        // No Save call follows these three assignments, so whether they persist depends on the
        // SaveDataManager property setters.
        DialogManager.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, "オーブ,FP,ゴールドをリセットしました.", () => { }, null, null);
    }


    /// <summary>
    /// チケットボタン押下
    /// </summary>
    public void OnClickTicket()
    {
        // チケットを追加
        for (int i = 0; i < 5; i++) ItemManager.Add(8001);

        // Saves once after all five ItemManager.Add calls rather than after each one.
        SaveDataManager.Instance.Save();

        // DioalogVMessageを開く
        DialogManager.Instance.OpenCommonMessage(DialogCommonMessage.Type.Simple_Close, "コロシアムチケット5枚を追加しました.", () => { }, null, null);
    }

    /// <summary>
    /// 経験値追加ボタン押下
    /// </summary>
    public void OnClickAddExp()
    {
        // Adds exactly the amount GetNeedExp reports, cast to int, and shows no dialog afterwards.
        PlayerManager.Instance.AddExp((int)PlayerManager.Instance.GetNeedExp());
    }

    /// <summary>
    /// チュートリアルリセットボタン押下
    /// </summary>
    public void OnClickTutorialReset()
    {
        // Sets tutorial slots 0 through 9, ten in all, to 0; any other slots are untouched and no
        // Save call follows.
        SaveDataManager.Instance.SetTutorialData(0, 0);
        SaveDataManager.Instance.SetTutorialData(1, 0);
        SaveDataManager.Instance.SetTutorialData(2, 0);
        SaveDataManager.Instance.SetTutorialData(3, 0);
        SaveDataManager.Instance.SetTutorialData(4, 0);
        SaveDataManager.Instance.SetTutorialData(5, 0);
        SaveDataManager.Instance.SetTutorialData(6, 0);
        SaveDataManager.Instance.SetTutorialData(7, 0);
        SaveDataManager.Instance.SetTutorialData(8, 0);
        SaveDataManager.Instance.SetTutorialData(9, 0);
    }
}
