/*
 * Keeps count of pieces during setup: SetNum is how many placements are left, out of 5, and there
 * is a stock of each weapon, 2 apiece. It writes each cell's weapon into Setting.Layout, with cell
 * Number n stored at index n - 1 and Hand marking an empty cell. The drag pieces report every
 * placement, removal, move and swap through SetWeapon, which updates the counts, the labels and
 * the Layout together.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColosseumPieceSelect : MonoBehaviour
{
    private const float ICON_OFFSET_Y = 70f;

    public ColosseumDragPiece DragPiecePrefab;

    private ColosseumDragPiece DragPiece;

    public List<ColosseumDragPiece> DragPieceList;

    public bool isDrag;

    [SerializeField]
    private UILabel SetNumLabel;
    [SerializeField]
    private UILabel SwordNumLabel;
    [SerializeField]
    private UILabel AxeNumLabel;
    [SerializeField]
    private UILabel SpearNumLabel;
    [SerializeField]
    private UILabel ShieldNumLabel;

    public int SetNum;
    private int SwordNum;
    private int AxeNum;
    private int SpearNum;
    private int ShieldNum;

    public void Init()
    {
        SetNum = 5;

        SwordNum = 2;
        AxeNum = 2;
        SpearNum = 2;
        ShieldNum = 2;

        SetNumLabel.text = "残り配置可能数：" + SetNum;

        SwordNumLabel.text = "×" + SwordNum;
        AxeNumLabel.text = "×" + AxeNum;
        SpearNumLabel.text = "×" + SpearNum;
        ShieldNumLabel.text = "×" + ShieldNum;

        // Every piece is sent home first, so the search below sees all of them as free.
        for(int i = 0; i < DragPieceList.Count; i++)
        {
            DragPieceList[i].Init();
        }

        // Rebuilds the board from the saved Layout: each slot that is not Hand takes the first
        // free piece with the same weapon, and Init(i) then marks that piece as placed so it is
        // not picked again. For example, three filled slots bring SetNum from 5 down to 2. If no
        // free piece matches, Num stays 0 and the first piece in the list is used.
        for (int i = 0; i < CommonLib.Singleton<ColosseumBase>.Instance.Setting.Layout.Length; i++)
        {
            if (CommonLib.Singleton<ColosseumBase>.Instance.Setting.Layout[i] == ColosseumBase.Weapon.Hand) continue;

            int Num = 0;
            for (int j = 0; j < DragPieceList.Count; j++)
            {
                if (DragPieceList[j].NowGlid == null && DragPieceList[j].weapon == CommonLib.Singleton<ColosseumBase>.Instance.Setting.Layout[i])
                {
                    Num = j;
                    break;
                }
            }
            DragPieceList[Num].Init(i);
        }
    }

    /// <summary>
    /// Sets the counts back like Init does, but leaves Layout as it is and sends every piece home.
    /// </summary>
    public void Reset()
    {
        SetNum = 5;

        SwordNum = 2;
        AxeNum = 2;
        SpearNum = 2;
        ShieldNum = 2;

        SetNumLabel.text = "残り配置可能数：" + SetNum;

        SwordNumLabel.text = "×" + SwordNum;
        AxeNumLabel.text = "×" + AxeNum;
        SpearNumLabel.text = "×" + SpearNum;
        ShieldNumLabel.text = "×" + ShieldNum;
        
        for (int i = 0; i < DragPieceList.Count; i++)
        {
            DragPieceList[i].Reset();
        }
    }

    public void DoUpdate()
    {
        for (int i = 0; i < DragPieceList.Count; i++)
        {
            DragPieceList[i].DoUpdate();
        }

        if (DragPiece != null)
        {
            DragPiece.DoUpdate();
        }
    }

    /// <summary>
    /// Gives back one placement and one of the given weapon, and marks the cell's slot as Hand.
    /// </summary>
    public void SetHand(ColosseumBase.Weapon _weapon, ColosseumSelectGlid _glid)
    {
        SetNum++;
        if (_weapon == ColosseumBase.Weapon.Sword)
        {
            SwordNum++;
            SwordNumLabel.text = "×" + SwordNum;
        }
        else if (_weapon == ColosseumBase.Weapon.Axe)
        {
            AxeNum++;
            AxeNumLabel.text = "×" + AxeNum;
        }
        else if (_weapon == ColosseumBase.Weapon.Spear)
        {
            SpearNum++;
            SpearNumLabel.text = "×" + SpearNum;
        }
        else if (_weapon == ColosseumBase.Weapon.Shield)
        {
            ShieldNum++;
            ShieldNumLabel.text = "×" + ShieldNum;
        }

        SetNumLabel.text = "残り配置可能数：" + SetNum;
        CommonLib.Singleton<ColosseumBase>.Instance.Setting.Layout[_glid.Number - 1] = ColosseumBase.Weapon.Hand;
    }

    /// <summary>
    /// Cases: from the bench to a cell takes one of _weapon, and one placement when _check is set.
    /// From a cell to the bench gives back the cell's weapon, and one placement when _check is set.
    /// From a cell to a cell, with _check set, gives back the old weapon and takes _weapon, so
    /// moving a Sword from cell 2 to cell 5 leaves the counts as they were. Bench to bench does
    /// nothing.
    /// </summary>
    public void SetWeapon(ColosseumSelectGlid _before_glid, ColosseumSelectGlid _now_glid, ColosseumBase.Weapon _weapon, bool _check = true)
    {
        if (_before_glid == null)
        {
            if (_now_glid == null)
            {

            }
            else
            {
                if (_check) SetNum--;
                if (_weapon == ColosseumBase.Weapon.Sword)
                {
                    SwordNum--;
                }
                if (_weapon == ColosseumBase.Weapon.Axe)
                {
                    AxeNum--;
                }
                if (_weapon == ColosseumBase.Weapon.Spear)
                {
                    SpearNum--;
                }
                if (_weapon == ColosseumBase.Weapon.Shield)
                {
                    ShieldNum--;
                }
            }
        }
        else
        {
            if (_now_glid == null)
            {
                if(_check) SetNum++;
                // The old cell's own weapon field is read, not _weapon, so this must run before
                // the cell is cleared.
                if (_before_glid.weapon == ColosseumBase.Weapon.Sword)
                {
                    SwordNum++;
                }
                if (_before_glid.weapon == ColosseumBase.Weapon.Axe)
                {
                    AxeNum++;
                }
                if (_before_glid.weapon == ColosseumBase.Weapon.Spear)
                {
                    SpearNum++;
                }
                if (_before_glid.weapon == ColosseumBase.Weapon.Shield)
                {
                    ShieldNum++;
                }
            }
            else
            {
                if (_check)
                {
                    if (_before_glid.weapon == ColosseumBase.Weapon.Sword)
                    {
                        SwordNum++;
                    }
                    if (_before_glid.weapon == ColosseumBase.Weapon.Axe)
                    {
                        AxeNum++;
                    }
                    if (_before_glid.weapon == ColosseumBase.Weapon.Spear)
                    {
                        SpearNum++;
                    }
                    if (_before_glid.weapon == ColosseumBase.Weapon.Shield)
                    {
                        ShieldNum++;
                    }
                    if (_weapon == ColosseumBase.Weapon.Sword)
                    {
                        SwordNum--;
                    }
                    if (_weapon == ColosseumBase.Weapon.Axe)
                    {
                        AxeNum--;
                    }
                    if (_weapon == ColosseumBase.Weapon.Spear)
                    {
                        SpearNum--;
                    }
                    if (_weapon == ColosseumBase.Weapon.Shield)
                    {
                        ShieldNum--;
                    }
                }
            }
        }

        SwordNumLabel.text = "×" + SwordNum;
        AxeNumLabel.text = "×" + AxeNum;
        SpearNumLabel.text = "×" + SpearNum;
        ShieldNumLabel.text = "×" + ShieldNum;
        SetNumLabel.text = "残り配置可能数：" + SetNum;

        // With _check false the old slot is left alone, because a swap has already put another
        // weapon there.
        if (_check) if (_before_glid != null) CommonLib.Singleton<ColosseumBase>.Instance.Setting.Layout[_before_glid.Number - 1] = ColosseumBase.Weapon.Hand;
        if (_now_glid != null) CommonLib.Singleton<ColosseumBase>.Instance.Setting.Layout[_now_glid.Number - 1] = _weapon;
    }
}
