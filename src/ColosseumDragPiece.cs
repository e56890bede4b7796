/*
 * Makes one weapon piece draggable between a bench spot (BasePos) and the cells of the setting
 * grid. It keeps the piece's current cell (NowGlid) and the cell it last stood on (BeforeGlid),
 * and passes every change to PieceSelect.SetWeapon, which updates the counts and the Layout. When
 * a piece is dropped on a cell that is already taken, the other piece is sent to this piece's old
 * cell through Move. PieceSelect drives DoUpdate every frame, and NGUI calls OnPress when the
 * piece is pressed or released.
 */
using UnityEngine;
using CommonLib;

public class ColosseumDragPiece : MonoBehaviour
{
    private const float ICON_OFFSET_Y = 70f;

    [SerializeField]
    private ColosseumDragPiece DragPiece;
    [SerializeField]
    private UISprite PieceSprite;
    [SerializeField]
    private GameObject BasePos;

    public ColosseumBase.Weapon weapon;

    private bool isDrag;

    public ColosseumSelectGlid NowGlid;
    public ColosseumSelectGlid BeforeGlid;

    /// <summary>
    /// A see-through copy that stays on the old cell while a placed piece is dragged; it is
    /// destroyed on release.
    /// </summary>
    private GameObject dammyObject;

    /// <summary>
    /// A cooldown that blocks new presses while the 0.3 s move tweens finish; DoUpdate counts it
    /// down.
    /// </summary>
    private float intervalTime;

    [SerializeField]
    private ColosseumPieceSelect PieceSelect;

    /// <summary>
    /// Places the piece straight onto cell index without a tween. Passing a null BeforeGlid makes
    /// SetWeapon count it as a new placement, which takes one from SetNum and one from this
    /// weapon's stock.
    /// </summary>
    public void Init(int index)
    {
        isDrag = false;

        NowGlid = CommonLib.Singleton<ColosseumBase>.Instance.Setting.SelectTable.glidList[index];
        BeforeGlid = null;
        CommonLib.Singleton<ColosseumBase>.Instance.Setting.PieceSelect.SetWeapon(BeforeGlid, NowGlid, weapon);
        BeforeGlid = NowGlid;

        NowGlid.SetPiece(weapon, DragPiece);

        this.transform.position = new Vector3(NowGlid.Piece.transform.position.x, NowGlid.Piece.transform.position.y, this.gameObject.transform.position.z);

        // Pieces are scaled and layered by cell number: cells below 4 use 1.152 and depth 2, cells
        // 4 to 6 use 1.296 and depth 3, and cells 7 and up use 1.440 and depth 4. For example,
        // cell 5 gives 1.296 at depth 3.
        float scale = 1.152f;
        PieceSprite.depth = 2;

        if (NowGlid.Number >= 4 && NowGlid.Number <= 6)
        {
            scale = 1.296f;
            PieceSprite.depth = 3;
        }
        if (NowGlid.Number >= 7)
        {
            scale = 1.440f;
            PieceSprite.depth = 4;
        }

        this.transform.localScale = new Vector3(scale, scale, scale);
    }

    /// <summary>
    /// Puts the piece back on its bench spot at once and forgets its cells, without touching any
    /// counts.
    /// </summary>
    public void Init()
    {
        NowGlid = null;
        BeforeGlid = null;

        this.transform.position = new Vector3(BasePos.transform.position.x, BasePos.transform.position.y, this.gameObject.transform.position.z);

        this.transform.localScale = new Vector3(1.152f, 1.152f, 1f);
        PieceSprite.depth = 2;
    }

    /// <summary>
    /// Unlike Init, this moves the piece home with a tween through ToBasePos and also ends any drag
    /// that is in progress.
    /// </summary>
    public void Reset()
    {
        isDrag = false;
        NowGlid = null;
        BeforeGlid = null;
        ToBasePos();
    }

    public void DoUpdate()
    {
        if (isDrag)
        {
            Positioning();
        }

        if(intervalTime > 0f)
        {
            intervalTime -= Time.deltaTime;
        }
    }

    private void OnPress(bool isDown)
    {
        if (isDown)
        {
            // Taking a new piece from the bench is refused when no placements are left, but a
            // piece already on the board can still be moved.
            if (PieceSelect.SetNum <= 0 && NowGlid == null)
            {
                CommonLib.Singleton<ColosseumAudio>.Instance.PlaySe(AudioManager.SE.Miss);
                CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(
                    DialogCommonMessage.Type.Simple_Close,
                    StringTable.COLOSSEUM_PIECE_MAX,
                    delegate () { },
                    null,
                    null);
                return;
            }

            if (intervalTime > 0f) return;
            if (isDrag) return;

            isDrag = true;
            CommonLib.Singleton<ColosseumAudio>.Instance.PlaySe(AudioManager.SE.Touch);

            if (NowGlid != null)
            {
                // The copy loses its ColosseumDragPiece component, so it cannot be dragged and
                // does not answer presses.
                dammyObject = (GameObject)Instantiate(this.gameObject, this.gameObject.transform.position, new Quaternion());
                Destroy(dammyObject.GetComponent<ColosseumDragPiece>());
                dammyObject.transform.parent = this.transform.parent;

                dammyObject.transform.localScale = this.transform.localScale;
                dammyObject.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 0.7f);
            }

            iTween.ScaleTo(this.gameObject, iTween.Hash(
                "x", 1.152f,
                "y", 1.152f,
                "time", 0.2f,
                "EaseType", iTween.EaseType.easeOutQuad));

            // Depth 5 draws the dragged piece above the placed pieces, which use depths 2 to 4.
            PieceSprite.depth = 5;
        }
        else if (isDrag)
        {
            isDrag = false;

            if (dammyObject != null) Destroy(dammyObject);

            NowGlid = CommonLib.Singleton<ColosseumBase>.Instance.Setting.SelectTable.CheckNearGlid(this.gameObject);

            //盤面の外
            if (NowGlid == null)
            {
                // Dropped off the board: SetWeapon gives back the placement and the weapon of the
                // old cell, if there was one, and that cell is set back to Hand.
                CommonLib.Singleton<ColosseumBase>.Instance.Setting.PieceSelect.SetWeapon(BeforeGlid, NowGlid, weapon);
                if (BeforeGlid != null) BeforeGlid.SetPiece(ColosseumBase.Weapon.Hand, null);
                BeforeGlid = NowGlid;
                ToBasePos();
                return;
            }

            Debug.Log("NowGlid:" + NowGlid.Number);

            //駒チェンジ

            bool newFlg = true;
            if (NowGlid.nowDragPiece != null)
            {
                // Swap: the piece already on the target goes to this piece's old cell. If this
                // piece came from the bench, that cell is null and the other piece goes home. In
                // that case Move restores the other weapon's stock without changing SetNum, and
                // the call below, made with newFlg false, takes this weapon's stock, so SetNum
                // stays the same.
                NowGlid.nowDragPiece.NowGlid = BeforeGlid;
                NowGlid.nowDragPiece.Move();
                newFlg = false;

                Debug.Log("駒が置かれてる" + Random.Range(0, 100000));
            }

            CommonLib.Singleton<ColosseumBase>.Instance.Setting.PieceSelect.SetWeapon(BeforeGlid, NowGlid, weapon, newFlg);
            NowGlid.SetPiece(weapon, DragPiece);
            // The old cell is only set back to Hand when nothing was swapped into it, and the
            // number check stops it from being cleared when the piece is dropped on the cell it
            // left.
            if(newFlg) if (BeforeGlid != null) if (NowGlid.Number != BeforeGlid.Number) BeforeGlid.SetPiece(ColosseumBase.Weapon.Hand, null);
            BeforeGlid = NowGlid;

            //移動処理
            CommonLib.Singleton<ColosseumAudio>.Instance.PlaySe(AudioManager.SE.ColosseumPiece);

            iTween.MoveTo(this.gameObject, iTween.Hash(
                "x", NowGlid.Piece.transform.position.x,
                "y", NowGlid.Piece.transform.position.y,
                "time", 0.2f,
                "EaseType", iTween.EaseType.easeOutQuad));

            float scale = 1.152f;
            PieceSprite.depth = 2;

            if (NowGlid.Number >= 4 && NowGlid.Number <= 6)
            {
                scale = 1.296f;
                PieceSprite.depth = 3;
            }
            if (NowGlid.Number >= 7)
            {
                scale = 1.440f;
                PieceSprite.depth = 4;
            }

            iTween.ScaleTo(this.gameObject, iTween.Hash(
                "x", scale,
                "y", scale,
                "time", 0.2f,
                "EaseType", iTween.EaseType.easeOutQuad));

            intervalTime = 0.3f;
        }
    }

    /// <summary>
    /// Used for a piece that was moved by a swap. SetWeapon is called with _check false, so SetNum
    /// never changes here and the move simply follows the swap.
    /// </summary>
    public void Move()
    {
        if (NowGlid == null)
        {
            CommonLib.Singleton<ColosseumBase>.Instance.Setting.PieceSelect.SetWeapon(BeforeGlid, NowGlid, weapon, false);
            BeforeGlid = NowGlid;
            ToBasePos();
        }
        else
        {
            CommonLib.Singleton<ColosseumBase>.Instance.Setting.PieceSelect.SetWeapon(BeforeGlid, NowGlid, weapon, false);
            NowGlid.SetPiece(weapon, DragPiece);
            BeforeGlid = NowGlid;

            //移動処理
            CommonLib.Singleton<ColosseumAudio>.Instance.PlaySe(AudioManager.SE.ColosseumPiece);

            iTween.MoveTo(this.gameObject, iTween.Hash(
                "x", NowGlid.Piece.transform.position.x,
                "y", NowGlid.Piece.transform.position.y,
                "time", 0.2f,
                "EaseType", iTween.EaseType.easeOutQuad));

            float scale = 1.152f;
            PieceSprite.depth = 2;

            if (NowGlid.Number >= 4 && NowGlid.Number <= 6)
            {
                scale = 1.296f;
                PieceSprite.depth = 3;
            }
            if (NowGlid.Number >= 7)
            {
                scale = 1.440f;
                PieceSprite.depth = 4;
            }

            iTween.ScaleTo(this.gameObject, iTween.Hash(
                "x", scale,
                "y", scale,
                "time", 0.2f,
                "EaseType", iTween.EaseType.easeOutQuad));

            intervalTime = 0.3f;
        }
    }

    private void Positioning()
    {
        // Turns the pointer into PanelRoot local space and lifts the piece 70 units, so it shows
        // above the touch point instead of under the finger.
        Vector3 pos = UICamera.currentCamera.ScreenToWorldPoint(Input.mousePosition);
        Vector3 localPos = ScreenManager.PanelRoot.transform.InverseTransformPoint(pos);
        localPos.z = 0;

        localPos.y = localPos.y + ICON_OFFSET_Y;

        this.transform.localPosition = localPos;
    }

    /// <summary>
    /// Clears both cells before the tween, so the piece counts as not placed straight away, and
    /// starts the 0.3 s press cooldown.
    /// </summary>
    private void ToBasePos()
    {
        NowGlid = null;
        BeforeGlid = null;

        iTween.MoveTo(this.gameObject, iTween.Hash(
            "x", BasePos.transform.position.x,
            "y", BasePos.transform.position.y,
            "time", 0.2f,
            "EaseType", iTween.EaseType.easeOutQuad));

        iTween.ScaleTo(this.gameObject, iTween.Hash(
            "x", 1.152f,
            "y", 1.152f,
            "time", 0.2f,
            "EaseType", iTween.EaseType.easeOutQuad));

        PieceSprite.depth = 2;
        intervalTime = 0.3f;
    }
}
