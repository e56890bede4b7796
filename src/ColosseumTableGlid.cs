using System.Collections;

using UnityEngine;

/// <summary>
/// One cell of a battle board. Its piece stays face down until the round that uses it, when the
/// cut-in opens it with that round's weapon.
/// </summary>
public class ColosseumTableGlid : MonoBehaviour
{
    public ColosseumBase.Weapon weapon = ColosseumBase.Weapon.Hand;

    public UISprite PieceSprite;

    public GameObject EffectLight;

    [SerializeField]
    private ParticleSystem EffectParticle = null;

    public void Init()
    {
        weapon = ColosseumBase.Weapon.Hand;

        EffectLight.SetActive(false);
        EffectParticle.Stop();

        // 伏せた駒
        PieceSprite.spriteName = "weapon_back";
        PieceSprite.transform.localScale = Vector3.one;
    }

    public void OpenPiece(ColosseumBase.Weapon _weapon)
    {
        weapon = _weapon;
        StartCoroutine(_OpenPiece());
    }

    private IEnumerator _OpenPiece()
    {
        // The piece shrinks flat, shows its weapon and grows back over 0.2 seconds in all.
        iTween.ScaleTo(PieceSprite.gameObject, iTween.Hash("x", 0, "time", 0.1f, "islocal", true, "EaseType", iTween.EaseType.linear));

        yield return new WaitForSeconds(0.1f);

        PieceSprite.spriteName = GetWeaponSprite(weapon);
        iTween.ScaleTo(PieceSprite.gameObject, iTween.Hash("x", 1, "time", 0.1f, "islocal", true, "EaseType", iTween.EaseType.linear));
    }

    /// <summary>
    /// 有利な駒のオーラ
    /// </summary>
    public void ForceParticle()
    {
        EffectParticle.Play();
    }

    private string GetWeaponSprite(ColosseumBase.Weapon _weapon)
    {
        // Same sprite names as the cut-in's weapon.
        switch (_weapon)
        {
            case ColosseumBase.Weapon.Sword: return "weapon_sword";
            case ColosseumBase.Weapon.Axe: return "weapon_axe";
            case ColosseumBase.Weapon.Spear: return "weapon_spear";
            case ColosseumBase.Weapon.Shield: return "weapon_shield";
            case ColosseumBase.Weapon.Special: return "weapon_special";
        }
        return "weapon_hand";
    }
}
