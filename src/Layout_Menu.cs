/*
 * Shows a dialog that scales in, fades in its close button once the open animation ends, and lists
 * current exp, gold and collected items as pages of eight in a scroll view. Open rebuilds the
 * pages every time and stores the page count in root_idx, which OnCenter later compares with the
 * centered page's index to toggle the arrows. IsOpen turns true only after the open delay and
 * false as soon as closing starts.
 */
using UnityEngine;
using CommonLib;

public class Layout_Menu : MonoBehaviour
{
    /// <summary>
    /// Each page lays items out in 4 columns by 2 rows from this local start, one cell apart per
    /// SIZE_ITEM_UNIT.
    /// </summary>
    Vector3 POS_GET_ITEM_UNIT_START = new Vector3(-289.0f, 111f, 0.0f);
    float SIZE_ITEM_UNIT = 194.0f;
    int ROW_CNT = 8;

    public GameObject root_dialog;
    public UIWidget widget_button_close;

    // 재화
    public UILabel label_exp;
    public UILabel label_gold;


    // 획득 그리드
    public GameObject[] array_obj_root;
    public UIScrollView scroll_view;
    public UICenterOnChild onCenter;


    public UIWidget widget_retire_button;
    public BoxCollider col_retire_button; // 튜토리얼 중에는 사용 불가능하도록

    /// <summary>
    /// Number of pages built by the last Open.
    /// </summary>
    int root_idx;
    bool is_open = false;
    public bool IsOpen { get { return is_open; } }

    // 페이드 + 화살표
    public UISprite sp_fade;
    public UISprite sp_arrow_right;
    public UISprite sp_arrow_left;

    // 
    // 행동 정보
    //

    public void Open()
    {
        sp_fade.alpha = WindowDefine.COMMON_OPEN_FADE_ALPHA;

        root_dialog.transform.SetLocalScaleToZero();
        iTween.ScaleTo(root_dialog, iTween.Hash("x", 1.0f, "y", 1.0f, "time", WindowDefine.COMMON_DIALOG_SPPED, "easetype", iTween.EaseType.easeOutBack));

        TweenAlpha tw_alpha = TweenAlpha.Begin(widget_button_close.gameObject, 0.0f, 0.0f);
        tw_alpha.ignoreTimeScale = false;
        // IsOpen stays false until this delayed callback, which runs after the scale-in time.
        TaskManager.WaitAfterExec(WindowDefine.COMMON_DIALOG_SPPED, () =>
        {
            tw_alpha = TweenAlpha.Begin(widget_button_close.gameObject, WindowDefine.DIALOG_CLOSE_BUTTON, 1.0f);
            tw_alpha.ignoreTimeScale = true;
            is_open = true;
        });


        label_exp.text = "" + MainGameManager.CurrentExp;
        label_gold.text = "" + MainGameManager.CurrentGold;
        
        onCenter.onCenter = OnCenter; // 값이 사라짐..

        // 이전 획득 아이템들 파괴
        foreach (GameObject root in array_obj_root)
        {
            foreach (Transform child in root.transform)
            {
                // Only children renamed "get_item" below are removed, so other children of the
                // page roots stay.
                if (string.Compare(child.name, "get_item") == 0)
                    Object.Destroy(child.gameObject);
            }

            root.SetActive(false);
        }

        // Ceiling division, e.g. 17 items gives 17/8 = 2 plus 1 for the remainder, so 3 pages; 0
        // items gives 0 pages. array_obj_root must hold at least that many roots.
        root_idx = MainGameManager.ListCurrentItem.Count / ROW_CNT + (MainGameManager.ListCurrentItem.Count % ROW_CNT <= 0 ? 0 : 1);
        sp_arrow_right.enabled = false;
        sp_arrow_left.enabled = false;

        for (int i = 0; i < root_idx; ++i)
        {
            array_obj_root[i].SetActive(true);
            for (int j = 0; j < ROW_CNT; ++j)
            {
                int idx = i * ROW_CNT + j;

                if (idx >= MainGameManager.ListCurrentItem.Count)
                    break;

                GameObject go = PrefabManager.CreateInstance(array_obj_root[i], PrefabManager.LIST_TEMP_ROW); // 빈 프리팹 생성
                // Column is j%4 and row is j/4, e.g. j = 5 lands at (-289+194, 111-194) = (-95,
                // -83).
                go.transform.SetLocalPosition(
                    POS_GET_ITEM_UNIT_START.x + SIZE_ITEM_UNIT * (j % 4),
                    POS_GET_ITEM_UNIT_START.y - SIZE_ITEM_UNIT * (j / 4),
                    POS_GET_ITEM_UNIT_START.z);
                Inventory_Temp_Row unit = go.GetComponent<Inventory_Temp_Row>();

                unit.SetData(DatabaseManager.Item.GetItemDataAtId(MainGameManager.ListCurrentItem[idx]));
                go.name = "get_item";
            }
        }

        scroll_view.ResetPosition();

        if (MainGameManager.IsTutorialDungeon)
        {
            // Both branches set the button state, because a reopened dialog keeps whatever the
            // last Open left.
            widget_retire_button.alpha = 0.5f;
            col_retire_button.enabled = false;
        }
        else
        {
            widget_retire_button.alpha = 1.0f;
            col_retire_button.enabled = true;
        }

        // Only the right arrow starts on, since ResetPosition shows the first page.
        if(root_idx > 1)
            sp_arrow_right.enabled = true;
    }

    //
    // 닫기 버튼 클릭
    //
    public void OnClick_Close()
    {
        is_open = false;

        widget_button_close.alpha = 0.0f;
        TweenAlpha tw_alpha = TweenAlpha.Begin(sp_fade.gameObject, WindowDefine.DIALOG_CLOSE_BUTTON, 0.0f);
        tw_alpha.ignoreTimeScale = false;
        iTween.ScaleTo(root_dialog, iTween.Hash("x", 0.0f, "y", 0.0f, "time", WindowDefine.COMMON_DIALOG_SPPED, "easetype", iTween.EaseType.easeInBack));

        // Deactivation waits the same time as the scale-down tween.
        TaskManager.WaitAfterExec(WindowDefine.COMMON_DIALOG_SPPED, () =>
        {
            gameObject.SetActive(false);
        });
    }

    //
    // 디버그용 스킬 모두 오픈
    //
    public void OnClickDebugSkill()
    {
        PlayerManager.Instance.AddWeaponSpMax();
        Window_WeaponSet.Instance.RefreshData();
        OnClick_Close();
    }

    public void OnCenter(GameObject go)
    {
        if (go == null)
            return;

        // Page root names must be integer page indices, or Int32.Parse throws.
        int idx = System.Int32.Parse(go.name);
        // With 3 pages, centering page 2 hides the right arrow and shows the left one.
        sp_arrow_right.enabled = (idx < root_idx - 1) ? true : false;
        sp_arrow_left.enabled = (idx > 0) ? true : false;

    }
}
