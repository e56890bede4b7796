/*
 * Fills one side's HUD: name plate, win and loss counts, emblem, flag, HP bars and, in boss mode,
 * a bonus plate. Init reads playerData through myFlg and sets the labels; in boss mode the rival
 * shows the boss name, level and event tag instead. InitMove and EndMove play the entry and exit
 * tweens. Damage lowers the shared battle hp after a delay, snaps Hp to the new ratio and lets
 * HpBack trail behind through an iTween callback. For the boss it also stores hp in PlayerPrefs
 * and adds to the result's damage points.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColosseumPlayerUI : MonoBehaviour {
	private	ColosseumBattle.PlayerData	playerData;
	public	UISlider			Hp;
	public	UISlider			HpBack;
	public	UILabel				userNameLabel;
	public	UILabel				nickNameLabel;
	public	UILabel				winLabel;
	public	UILabel				loseLabel;
	public	UISprite			emblemSprite;
	public	ColosseumFlag		flag;
	
	[SerializeField]public	GameObject	NamePlate;
	[SerializeField]public	GameObject	NamePlateBase;
	
	public	GameObject			BonusPlate;
	public	UILabel				bonusLabel;

    [SerializeField]public bool myFlg = true;

	public void Init() {
		if(myFlg) {
			playerData = CommonLib.Singleton<ColosseumBase>.Instance.Battle.MyData;
		}
		else {
			playerData = CommonLib.Singleton<ColosseumBase>.Instance.Battle.RivalData;
		}
		
		Hp.value		= 1.0f;
		HpBack.value	= 1.0f; 
		
		// In boss mode the rival's name comes from BOSS_NAME plus a stored level, which defaults
		// to 1.
		if(!myFlg && CommonLib.Singleton<ColosseumBase>.Instance.mode == ColosseumBase.Mode.BOSS){
			userNameLabel.text		= ColosseumBase.BOSS_NAME + " LV" + PlayerPrefs.GetInt(ColosseumBattle.DEFINE_COLOSSEUM_EVENT3_BOSS_LEVEL, 1);
			nickNameLabel.text 		= "[F0BD35FF]イベントボス[-]";
			emblemSprite.spriteName = "corps_symbol_07";
		}
		else{
			userNameLabel.text 		= playerData.userName;
			nickNameLabel.text 		= DatabaseManager.NickName.GetDataAtId(playerData.nickname).Name;
			winLabel.text			= playerData.win.ToString() + " 勝";
			loseLabel.text			= playerData.lose.ToString() + " 敗";
			// Emblem names are built from team + 1; for example, team 0 gives "corps_symbol_01".
			emblemSprite.spriteName = "corps_symbol_0" + (playerData.team + 1);
		}
		
		// Boss mode blanks both counts on either side and centers the emblem; otherwise the emblem
		// sits at x -115.
		if(CommonLib.Singleton<ColosseumBase>.Instance.mode == ColosseumBase.Mode.BOSS){
			winLabel.text  = string.Empty;
			loseLabel.text = string.Empty;
			emblemSprite.transform.localPosition = new Vector3(0f,emblemSprite.transform.localPosition.y,emblemSprite.transform.localPosition.z);
		}
		else{
			emblemSprite.transform.localPosition = new Vector3( -115f,emblemSprite.transform.localPosition.y,emblemSprite.transform.localPosition.z);
		}
		
		flag.Init();
		flag.Change(playerData.team );
		
		// The plate starts collapsed at NamePlateBase so InitMove can grow it and move it to the
		// origin.
		NamePlate.transform.localScale = new Vector3(0,0,1);
		NamePlate.transform.localPosition = NamePlateBase.transform.localPosition;
		
		if(CommonLib.Singleton<ColosseumBase>.Instance.mode == ColosseumBase.Mode.BOSS){
			if(BonusPlate != null){
				
				// The plate starts flat in y; InitMove expands it only if it is still active.
				BonusPlate.transform.localScale = new Vector3(1,0,1);
				
				if(myFlg){
					string bonusTimeString = "タイムボーナス中！攻撃力UP";
					string bonusWeponString = "イベント武器発動！攻撃力UP";
					string bonusString = bonusTimeString + "\n" + bonusWeponString;
					
					// With both bonuses the plate shows both lines, with one it shows only that
					// line, and with neither it is hidden. Only the local side ever shows it.
					if(CommonLib.Singleton<ColosseumBase>.Instance.bonusTime && CommonLib.Singleton<ColosseumBase>.Instance.eventWeaponNum > 0){
						BonusPlate.SetActive(true);
						bonusLabel.text = bonusString;
					}else if(CommonLib.Singleton<ColosseumBase>.Instance.bonusTime){
						BonusPlate.SetActive(true);
						bonusLabel.text = bonusTimeString;
					}else if(CommonLib.Singleton<ColosseumBase>.Instance.eventWeaponNum > 0){
						BonusPlate.SetActive(true);
						bonusLabel.text = bonusWeponString;
					}else{
						BonusPlate.SetActive(false);
					}
				}else{
					BonusPlate.SetActive(false);
				}
			}
		}else{
			if(BonusPlate != null){
				BonusPlate.SetActive(false);
			}
		}
		
	}
	public void InitMove() {
		iTween.MoveTo(NamePlate, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "islocal", true,"EaseType",iTween.EaseType.easeOutBack));
		iTween.ScaleTo(NamePlate, iTween.Hash("x", 1, "y", 1, "time", 0.3f, "islocal", true,"EaseType",iTween.EaseType.easeOutBack));
		if(BonusPlate != null && BonusPlate.activeSelf == true){
			iTween.ScaleTo(BonusPlate, iTween.Hash("y", 1, "time", 0.3f, "islocal", true, "EaseType", iTween.EaseType.easeOutBack));
		}
        CommonLib.Singleton<ColosseumAudio>.Instance.PlaySe(AudioManager.SE.AttackHitPlayer, 1, 0f);
        // Boss teams skip the flag's entry and exit tweens.
        if (playerData.team != (int)ColosseumPlayerAnime.CharaKind.Boss) { flag.InitMove(); }
	}
    
	public void EndMove() {
        if (playerData.team != (int)ColosseumPlayerAnime.CharaKind.Boss) { flag.EndMove(); }
	}
    //	プレイヤーがダメージを受けた
	public void Damage( float _damage ) {
		StartCoroutine(_Damage(_damage));
	}
	private System.Collections.IEnumerator _Damage( float _damage ) {
		
		yield return new WaitForSeconds(0.5f);
		
		// _damage is a fraction of 100 hp; for example, 0.25 removes 25. Zero or less only
		// refreshes the bars.
		if(_damage > 0f) {
			if(myFlg) {
				CommonLib.Singleton<ColosseumBase>.Instance.Battle.MyData.hp  -= _damage * 100;
			}
			else {
				CommonLib.Singleton<ColosseumBase>.Instance.Battle.RivalData.hp  -= _damage * 100;
			}
		}
		if(myFlg) {
			Hp.value = CommonLib.Singleton<ColosseumBase>.Instance.Battle.MyData.hp / CommonLib.Singleton<ColosseumBase>.Instance.Battle.MyData.maxHp;
		}
		else {
			// For the boss, the hp, its percent from BossHPPer and the accumulated damage points
			// are saved; for example, 0.25 adds 25 points.
			if(CommonLib.Singleton<ColosseumBase>.Instance.mode == ColosseumBase.Mode.BOSS)
			{
				PlayerPrefs.SetFloat(ColosseumBattle.DEFINE_COLOSSEUM_EVENT3_BOSS_HP   ,CommonLib.Singleton<ColosseumBase>.Instance.Battle.RivalData.hp);
				PlayerPrefs.SetFloat(ColosseumBattle.DEFINE_COLOSSEUM_EVENT3_BOSS_HP_PER,(float)BossHPPer());
				CommonLib.Singleton<ColosseumBase>.Instance.Battle.Result.damagePoint += (int)(_damage * 100);
			}
			
			Hp.value = CommonLib.Singleton<ColosseumBase>.Instance.Battle.RivalData.hp / CommonLib.Singleton<ColosseumBase>.Instance.Battle.RivalData.maxHp;
		}
		
		yield return new WaitForSeconds(0.2f);
		// HpBack eases from its old value down to Hp over 0.8 s. iTween calls ValueChange by name
		// on each update, so that method must keep its name and float parameter.
		iTween.ValueTo( this.gameObject, iTween.Hash( "from", HpBack.value, "to", Hp.value, "time", 0.8f , "onupdate", "ValueChange", "easeType", iTween.EaseType.easeOutExpo));
	}
	
	//BOSS用のメソッド

	public int BossHPPer(){
		float curHP     = CommonLib.Singleton<ColosseumBase>.Instance.Battle.RivalData.hp;
		float maxHP     = CommonLib.Singleton<ColosseumBase>.Instance.Battle.RivalData.maxHp;
		float sendHPPer = 100f;
		
		// A non-positive hp is treated as full, giving 100, and hp above max is clamped. The int
		// cast truncates, so hp 2599 of 10000 gives 25.
		if(curHP <= 0){
			curHP = maxHP;
		}
		
		if(curHP > maxHP){
			curHP = maxHP;
		}
		
		sendHPPer = curHP / maxHP * 100f;
		
		return (int)sendHPPer;
	}
	
	/// <summary>
	/// Sets both bars straight to the rival's current hp ratio, with no trailing tween.
	/// </summary>
	public void InitBossHp(){
		Hp.value = CommonLib.Singleton<ColosseumBase>.Instance.Battle.RivalData.hp / CommonLib.Singleton<ColosseumBase>.Instance.Battle.RivalData.maxHp;
		HpBack.value = Hp.value; 
	}
	
	private void ValueChange( float _value) {
		HpBack.value = _value;
	}
}
