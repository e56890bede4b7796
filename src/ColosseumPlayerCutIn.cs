/*
 * Shows one side's weapon cut-in. A team-colored frame slides in and the weapon sprite spins into
 * place, then both slide back out and hide. Init binds playerData through myFlg, then colors and
 * hides both pieces. Weapon must be set before Process, which reads it through SetWeapon to pick
 * the sprite and aura name; End reverses the slide. CheckAura compares Weapon with the opposite
 * cut-in's Weapon, reached through the battle singleton, to tell whether this side has the
 * advantage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ColosseumPlayerCutIn : MonoBehaviour {
	[SerializeField]public UISprite Frame;
	[SerializeField]public UISprite WeaponSprite;
	[SerializeField]public GameObject WeaponPos;
	[SerializeField]public GameObject WaitPos;
	public	ColosseumBattle.PlayerData	playerData;
	/// <summary>
	/// Read by SetWeapon when Process runs, and by the opposing cut-in's CheckAura.
	/// </summary>
	public	ColosseumBase.Weapon		Weapon;
	public	ColosseumEffectAura			EffectAura;
	[SerializeField]private bool myFlg = true;
		
	public	void	Init() {
		if( myFlg ) {
			playerData = CommonLib.Singleton<ColosseumBase>.Instance.Battle.MyData;
		}
		else {
			playerData = CommonLib.Singleton<ColosseumBase>.Instance.Battle.RivalData;
		}

        // A team beyond the end of the FrameColor array falls back to the Dwarf color. For
        // example, with 6 colors, Boss (6) gets FrameColor[2].
        if (CommonLib.Singleton<ColosseumBase>.Instance.Battle.CutIn.FrameColor.Length <= playerData.team)
        {
            Frame.color = CommonLib.Singleton<ColosseumBase>.Instance.Battle.CutIn.FrameColor[(int)ColosseumPlayerAnime.CharaKind.Dwarf];
        }
        else
        {
            Frame.color = CommonLib.Singleton<ColosseumBase>.Instance.Battle.CutIn.FrameColor[playerData.team];
        }
		// Both pieces stay hidden until Process shows them.
		Frame.gameObject.SetActive(false);
		WeaponSprite.gameObject.SetActive(false);
		
		EffectAura.Init();
	}
	private	void	SetWeapon() {
		// A weapon with no matching branch leaves the sprite name empty, and the same empty string
		// goes to the aura.
		string	str = string.Empty;
		if(Weapon == ColosseumBase.Weapon.Sword	) {
			str = "weapon_sword";
		}
		if(Weapon == ColosseumBase.Weapon.Axe	) {
			str = "weapon_axe";
		}
		if(Weapon == ColosseumBase.Weapon.Spear	) {
			str = "weapon_spear";
		}
		if(Weapon == ColosseumBase.Weapon.Shield	) {
			str = "weapon_shield";
		}
		if(Weapon == ColosseumBase.Weapon.Hand	) {
			str = "weapon_hand";
		}
		if(Weapon == ColosseumBase.Weapon.Special	) {
			str = "weapon_special";
		}
		WeaponSprite.spriteName = str;
		EffectAura.SetWeaponString(str);
	}
	//	攻め手に有利になるか返答する
	public bool CheckAura() {
		// flg starts false and is only ever set to true. Any pairing not listed below returns
		// false, including every Hand attack.
		bool		flg = false;
		ColosseumBase.Weapon		enemyWeapon ;
		if(myFlg) {
			enemyWeapon = CommonLib.Singleton<ColosseumBase>.Instance.Battle.CutIn.Rival.Weapon;	
		}
		else {
			enemyWeapon = CommonLib.Singleton<ColosseumBase>.Instance.Battle.CutIn.My.Weapon;
		}
		if(Weapon == ColosseumBase.Weapon.Sword) {
			if(enemyWeapon == ColosseumBase.Weapon.Axe || enemyWeapon == ColosseumBase.Weapon.Hand) {
				flg = true;
			}
		}
		if(Weapon == ColosseumBase.Weapon.Axe) {
			if(enemyWeapon == ColosseumBase.Weapon.Spear || enemyWeapon == ColosseumBase.Weapon.Hand) {
				flg = true;
			}
		}
		if(Weapon == ColosseumBase.Weapon.Spear) {
			if(enemyWeapon == ColosseumBase.Weapon.Sword || enemyWeapon == ColosseumBase.Weapon.Hand) {
				flg = true;
			}
		}
        // Special wins against everything except Shield, including another Special.
        if (Weapon == ColosseumBase.Weapon.Special && enemyWeapon != ColosseumBase.Weapon.Shield) {
				flg = true;
		}
		
        // Shield wins against Sword, Axe, Spear and Special, but not against Hand or another
        // Shield.
        if (Weapon == ColosseumBase.Weapon.Shield)
        {
            if (enemyWeapon == ColosseumBase.Weapon.Sword)
            {
                flg = true;
            }
            if (enemyWeapon == ColosseumBase.Weapon.Axe)
            {
                flg = true;
            }
            if (enemyWeapon == ColosseumBase.Weapon.Spear)
            {
                flg = true;
            }
            if (enemyWeapon == ColosseumBase.Weapon.Special)
            {
                flg = true;
            }
        }
		
		return flg;
	}
	public void Process() {
		StartCoroutine(_Process());
	}
	private System.Collections.IEnumerator _Process() {
		// Both pieces start from WaitPos, so each run replays the same slide wherever End left
		// them.
		Frame.transform.localPosition = WaitPos.transform.localPosition;
		WeaponSprite.transform.localPosition = WaitPos.transform.localPosition;
		Frame.gameObject.SetActive(true);
		WeaponSprite.gameObject.SetActive(true);
		SetWeapon();
		iTween.MoveTo(Frame.gameObject, iTween.Hash("x", 0, "time", 0.2f, "islocal", true,"EaseType",iTween.EaseType.easeOutQuad));
		if(myFlg) {
			// The weapon is pre-turned by 180 degrees. The RotateAdd below turns it back by the
			// same amount while it flies, so it ends in its starting orientation. The sign differs
			// per side so the spin is mirrored.
			WeaponSprite.transform.Rotate(0f,0f,-180f);
		}
		else {
			WeaponSprite.transform.Rotate(0f,0f,+180f);
		}
		yield return new WaitForSeconds(0.1f);
		iTween.MoveTo(WeaponSprite.gameObject, iTween.Hash("x", WeaponPos.transform.localPosition.x, "time", 0.2f, "islocal", true,"EaseType",iTween.EaseType.linear));
		if(myFlg) {
			iTween.RotateAdd(WeaponSprite.gameObject, iTween.Hash("z", -180, "time", 0.2f, "islocal", true,"EaseType",iTween.EaseType.linear));
		}
		else {
			iTween.RotateAdd(WeaponSprite.gameObject, iTween.Hash("z", +180, "time", 0.2f, "islocal", true,"EaseType",iTween.EaseType.linear));
		}
		
		// Waits out the 0.2 s flight, then eases the weapon back to x 0 over 0.5 s.
		yield return new WaitForSeconds(0.2f);
		
		iTween.MoveTo(WeaponSprite.gameObject, iTween.Hash("x", 0, "time", 0.5f, "islocal", true,"EaseType",iTween.EaseType.easeOutQuad));
		
	}
	public void End() {
		StartCoroutine(_End());
	}
	private System.Collections.IEnumerator _End() {
		iTween.MoveTo(Frame.gameObject, iTween.Hash("x", WaitPos.transform.localPosition.x, "time", 0.2f, "islocal", true,"EaseType",iTween.EaseType.linear));
		iTween.MoveTo(WeaponSprite.gameObject, iTween.Hash("x", WaitPos.transform.localPosition.x, "time", 0.2f, "islocal", true,"EaseType",iTween.EaseType.linear));
		// Hiding waits for the 0.2 s slide-out to finish.
		yield return new WaitForSeconds(0.2f);
		Frame.gameObject.SetActive(false);
		WeaponSprite.gameObject.SetActive(false);
	}
}
