/*
 * Drives one fighter's on-screen character in the colosseum battle; myFlg picks whether that is
 * the local player or the rival. Init must run first. It binds playerData from the shared battle
 * singleton, loads the team's animator controller, scales the character in from zero width, and
 * places boss or ghost characters. Animation then sends each AnimeKind to an animator trigger. For
 * attack, special and damage it also starts coroutines that add iTween moves, shakes, color and
 * sound on top. Those coroutines read playerData, so they depend on Init having run.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColosseumPlayerAnime : MonoBehaviour {
	/// <summary>
	/// Values are compared with playerData.team and used as indices into the battle's animator
	/// controller list.
	/// </summary>
	public enum CharaKind
	{
		SwordsMan	= 0,
		Lancer		,
		Dwarf		,
		Elf			,
		Therianthrope,
		Ghost,
		Boss,
		Max			,
	};
	private	ColosseumBattle.PlayerData	playerData;
	public	Animator		Chara;
    public  UI2DSprite      Sprite;
    public  GameObject      AttackPos;
    public  ColosseumAnimeEffect AnimeEffect;
	public	ColosseumAnimeEffect AnimeSpecialEffect;
    public  ColosseumAnimeEffect  AnimeGuardEffect;
    public  ColosseumMessage    Message;
	public GameObject pivot;
	public ColosseumBossAura bossAura;

    /// <summary>
    /// Indexed by AnimeKind, so the order must match that enum; Special (5) maps to the "attack"
    /// trigger name.
    /// </summary>
    private string[]    AnimeName = new string[]{"normal","attack","guard","damage","lose","attack"};
	
	public	enum	AnimeKind
	{
		Normal	= 0,
		Attack	,
		Guard	,
		Damage	,
		Lose	,
		Special	
	};
	
    /// <summary>
    /// True binds the local player's data and faces the character with a -1 x scale. False binds
    /// the rival and keeps +1.
    /// </summary>
    [SerializeField]private bool myFlg = true;
	
	// Use this for initialization
	public void Init() {
		if( myFlg == true ) {
			playerData = CommonLib.Singleton<ColosseumBase>.Instance.Battle.MyData;
		}
		else {
			playerData = CommonLib.Singleton<ColosseumBase>.Instance.Battle.RivalData;
		}
		
		SetAnimeChara();
        Message.Init();
        // A zero x scale followed by the 0.05 s tween to -1 or 1 pops the character in and sets
        // which way it faces.
        Chara.transform.localScale = new Vector3(0, 1, 1);
            
        if (myFlg)
        {
            iTween.ScaleTo(Chara.gameObject, iTween.Hash("x", -1f, "time", 0.05f, "islocal", true,"EaseType",iTween.EaseType.easeOutQuad));
        }
        else
        {
            iTween.ScaleTo(Chara.gameObject, iTween.Hash("x", 1f, "time", 0.05f, "islocal", true,"EaseType",iTween.EaseType.easeOutQuad));
        }
		
		// A boss is lifted 20 units on the pivot; the else branch puts every other team back at 0.
		if(playerData.team == (int)CharaKind.Boss)
		{
			pivot.transform.localPosition = new Vector3(0f,20f,0f);
		}
		else
		{
			pivot.transform.localPosition = new Vector3(0f,0f,0f);
		}
		// The aura is optional. It is initialised whenever it is assigned, but only popped for the
		// boss.
		if(bossAura != null)
		{
			bossAura.Init();
			if(playerData.team == (int)CharaKind.Boss)
			{
				bossAura.Pop();
			}
		}
	}
	
	//	キャラのアニメーターを取得する
	private void SetAnimeChara() {
		// team is used directly as the list index, so it must be within controllerList's range.
		Chara.runtimeAnimatorController = CommonLib.Singleton<ColosseumBase>.Instance.Battle.Anime.controllerList[playerData.team];
		Chara.gameObject.transform.localPosition = new Vector3(0f,0f,0f);
		// Ghosts start 10 units up and bob between there and y 30 in an endless 1.5 s ping-pong
		// tween.
		if(playerData.team == (int)CharaKind.Ghost) {
			Chara.gameObject.transform.localPosition = new Vector3(0f,10f,0f);
			iTween.MoveTo(Chara.gameObject, iTween.Hash("y", 30, "time", 1.5f, "islocal", true,"loopType", "pingPong","EaseType",iTween.EaseType.easeInOutQuad));
		}
	}
	
	//	攻撃アニメーション
	public void Animation( AnimeKind kind, float _damage = 0.0f) {
		if(kind == AnimeKind.Normal) {
			Chara.SetTrigger(AnimeName[(int)kind]);
		}
		else if(kind == AnimeKind.Attack) {
			Chara.SetTrigger(AnimeName[(int)kind]);
			AttackAnime();
			AnimeEffect.Process((CharaKind)playerData.team);
		}
		else if(kind == AnimeKind.Special) {
			SpecialAnime();
		}
		else if(kind == AnimeKind.Guard) {
			Chara.SetTrigger(AnimeName[(int)kind]);
            if (playerData.team == (int)CharaKind.Boss)
            {
                AnimeGuardEffect.Process((CharaKind)playerData.team);
            }
		}
		else if(kind == AnimeKind.Damage) {
			DamageAnime(_damage);
		}
		else if(kind == AnimeKind.Lose) {
			Chara.SetTrigger(AnimeName[(int)kind]);
            // The ghost's looping bob is stopped first; otherwise it would keep competing with the
            // 1.5 s drop to y -150.
            if (playerData.team == (int)CharaKind.Ghost) {
                iTween.Stop(Chara.gameObject, "move");
                iTween.MoveTo(Chara.gameObject, iTween.Hash("y", -150, "time", 1.5f, "islocal", true,"EaseType",iTween.EaseType.easeInOutQuad));
            }
		}
	}
	//	攻撃アニメーション
	public void AttackAnime() {
		StartCoroutine(_AttackAnime());
	}
	private System.Collections.IEnumerator _AttackAnime() {
        // Elf and Ghost skip the dash. For other teams the timeline is: wait 0.1 s, move to
        // AttackPos x in 0.15 s, hold until about 0.7 s, then return to x 0 in 0.1 s.
        if (playerData.team != (int)CharaKind.Elf && playerData.team != (int)CharaKind.Ghost)
        {
            yield return new WaitForSeconds(0.1f);
            iTween.MoveTo(Chara.gameObject, iTween.Hash("x", AttackPos.transform.localPosition.x, "time", 0.15f, "islocal", true));
            yield return new WaitForSeconds(0.6f);
            iTween.MoveTo(Chara.gameObject, iTween.Hash("x", 0, "time", 0.1f, "islocal", true));
        }
	}

    //===== 色変えて振るえる =====
    public void SpecialAnime() {
        StartCoroutine(_SpecialAnime());
	}
	private System.Collections.IEnumerator _SpecialAnime() {
        // For Elf and Ghost nothing happens at all. Other teams shake in red with a sound for 0.5
        // s. The shake then stops, the special trigger and effect fire, and the character dashes
        // to AttackPos. After 0.6 s it turns white again and returns.
        if (playerData.team != (int)CharaKind.Elf && playerData.team != (int)CharaKind.Ghost)
        {
            yield return new WaitForSeconds(0.1f);
            iTween.ShakePosition(Chara.gameObject, iTween.Hash("x", 20, "y", 20, "time", 2.0f, "islocal", true));
            Sprite.color = Color.red;
            CommonLib.Singleton<ColosseumAudio>.Instance.PlaySe(AudioManager.SE.Status);
            yield return new WaitForSeconds(0.5f);
            iTween.Stop(Chara.gameObject, "shake");
            Chara.SetTrigger(AnimeName[(int)AnimeKind.Special]);
            AnimeSpecialEffect.Process((CharaKind)playerData.team);
            iTween.MoveTo(Chara.gameObject, iTween.Hash("x", AttackPos.transform.localPosition.x, "time", 0.15f, "islocal", true));
            yield return new WaitForSeconds(0.6f);
            Sprite.color = Color.white;
            iTween.MoveTo(Chara.gameObject, iTween.Hash("x", 0, "time", 0.1f, "islocal", true));
        }
	}

	//	ダメージ判定
	public void DamageAnime( float _damage ) {
		StartCoroutine(_DamageAnime(_damage));
	}
	private System.Collections.IEnumerator _DamageAnime( float _damage) {
		
		// The 0.5 s wait matches the delay before ColosseumPlayerUI updates the HP bar. Damage
		// above zero shakes hard (30) for 0.3 s; zero or less gives only a light shake (5).
		yield return new WaitForSeconds(0.5f);
		if(_damage > 0) {
			iTween.ShakePosition(Chara.gameObject, iTween.Hash("x", 30, "y", 30, "time", 0.3f, "islocal", true));
            // The shield sound plays only when this player's layout slot for the current round is
            // Shield.
            if (playerData.layout[CommonLib.Singleton<ColosseumBase>.Instance.Battle.round] == ColosseumBase.Weapon.Shield)
            {
                CommonLib.Singleton<ColosseumAudio>.Instance.PlaySe(AudioManager.SE.ColosseumShield);
            }
		}
		else {
			iTween.ShakePosition(Chara.gameObject, iTween.Hash("x", 5, "y", 5, "time", 0.3f, "islocal", true));
		}
		yield return null;
	}
}
