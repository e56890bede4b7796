/*
 * Represents one numbered cell that holds either no weapon (Hand) or a dragged piece. SetPiece
 * stores the weapon and piece, then tweens the number sprite's scale: back to full size when the
 * cell is emptied, down to zero when a weapon is placed, followed by a brief effect flash.
 */
using System.Collections;

using UnityEngine;

public class ColosseumSelectGlid : MonoBehaviour
{
    public int Number = 0;

    public ColosseumBase.Weapon weapon = ColosseumBase.Weapon.Hand;

    public ColosseumDragPiece nowDragPiece = null;

    public UISprite NumSprite;

    public GameObject Piece;

    [SerializeField]
    private GameObject EffectWeapon = null;

    public void Init()
    {
        EffectWeapon.SetActive(false);
        NumSprite.transform.localScale = Vector3.one;

        nowDragPiece = null;
    }

    public void Reset()
    {
        SetPiece(ColosseumBase.Weapon.Hand, null);
    }

    public void SetPiece(ColosseumBase.Weapon _weapon, ColosseumDragPiece _piece)
    {
        weapon = _weapon;
        nowDragPiece = _piece;

        // Hand marks an empty cell, so the number is shown again.
        if (weapon == ColosseumBase.Weapon.Hand)
        {
            iTween.ScaleTo(NumSprite.gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.1f, "islocal", true, "EaseType", iTween.EaseType.linear));
        }
        else
        {
            iTween.ScaleTo(NumSprite.gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.1f, "islocal", true, "EaseType", iTween.EaseType.linear));
            StartCoroutine(_SetPiece());
        }
    }

    private IEnumerator _SetPiece()
    {
        // Waits out the 0.1s shrink tween first, then shows the effect for 1.3s.
        yield return new WaitForSeconds(0.1f);

        EffectWeapon.SetActive(true);

        yield return new WaitForSeconds(1.3f);

        EffectWeapon.SetActive(false);
    }
}
