/*
 * Shows one attack effect for a character. Process records the character kind and starts the
 * coroutine for that kind. Most coroutines ask the ColosseumAudio singleton to play a sound after
 * a delay, then wait that same delay themselves, so the effect object turns on about when the
 * sound starts. The object is Effect[(int)Chara]; it stays active for a fixed time and is then
 * switched off. The boss kind chooses among three variants using the two serialized flags.
 */
using System.Collections;
using CommonLib;
using UnityEngine;

public class ColosseumAnimeEffect : MonoBehaviour
{
	/// <summary>
	/// Set by Process and used as the index into Effect. The coroutines read it again after each
	/// wait, so a later Process call with a different kind changes which element a still-running
	/// coroutine switches off.
	/// </summary>
	private ColosseumPlayerAnime.CharaKind Chara;
	[SerializeField]
	private GameObject[] Effect;
	[SerializeField]
	private bool specialFlg;
	[SerializeField]
	private bool guardFlg;

	public void Process(ColosseumPlayerAnime.CharaKind _chara)
	{
		this.Chara = _chara;
		ColosseumPlayerAnime.CharaKind chara = this.Chara;
		// There is no default case: any other kind still updates Chara but starts no coroutine.
		switch (chara)
		{
		case ColosseumPlayerAnime.CharaKind.SwordsMan:
			this.SwordsMan();
			break;
		case ColosseumPlayerAnime.CharaKind.Lancer:
			this.Lancer();
			break;
		case ColosseumPlayerAnime.CharaKind.Dwarf:
			this.Dwarf();
			break;
		case ColosseumPlayerAnime.CharaKind.Elf:
			this.Elf();
			break;
		case ColosseumPlayerAnime.CharaKind.Therianthrope:
			this.Therianthrope();
			break;
		case ColosseumPlayerAnime.CharaKind.Ghost:
			this.Ghost();
			break;
		case ColosseumPlayerAnime.CharaKind.Boss:
			if (this.specialFlg)
			{
				this.BossSpecial();
			}
			else if (this.guardFlg)
			{
				this.BossGuard();
			}
			else
			{
				this.Boss();
			}
			break;
		}
	}

	public void SwordsMan()
	{
		base.StartCoroutine(this._SwordsMan());
	}

	private IEnumerator _SwordsMan()
	{
		Singleton<ColosseumAudio>.Instance.PlaySe(AudioManager.SE.AttackSword, -1, 0.3f);
		// Matches the 0.3 s delay handed to PlaySe, so the effect appears with the sound. The
		// other coroutines pair their two delays the same way, for example 0.35 s for Lancer and
		// 0.28 s for Therianthrope.
		yield return new WaitForSeconds(0.3f);
		this.Effect[(int)this.Chara].SetActive(true);
		// The effect stays visible for 1.5 s before it is switched off.
		yield return new WaitForSeconds(1.5f);
		this.Effect[(int)this.Chara].SetActive(false);
		yield break;
	}

	public void Lancer()
	{
		base.StartCoroutine(this._Lancer());
	}

	private IEnumerator _Lancer()
	{
		Singleton<ColosseumAudio>.Instance.PlaySe(AudioManager.SE.AttackSpear, -1, 0.35f);
		yield return new WaitForSeconds(0.35f);
		this.Effect[(int)this.Chara].SetActive(true);
		yield return new WaitForSeconds(1.5f);
		this.Effect[(int)this.Chara].SetActive(false);
		yield break;
	}

	public void Dwarf()
	{
		base.StartCoroutine(this._Dwarf());
	}

	private IEnumerator _Dwarf()
	{
		Singleton<ColosseumAudio>.Instance.PlaySe(AudioManager.SE.AttackAxe, -1, 0.3f);
		yield return new WaitForSeconds(0.3f);
		this.Effect[(int)this.Chara].SetActive(true);
		yield return new WaitForSeconds(1.5f);
		this.Effect[(int)this.Chara].SetActive(false);
		yield break;
	}

	public void Elf()
	{
		base.StartCoroutine(this._Elf());
	}

	private IEnumerator _Elf()
	{
		Singleton<ColosseumAudio>.Instance.PlaySe(AudioManager.SE.AttackDagger, -1, 0.3f);
		yield return new WaitForSeconds(0.3f);
		this.Effect[(int)this.Chara].SetActive(true);
		// Elf's effect shows for 1 s, shorter than the 1.5 s used by the other kinds.
		yield return new WaitForSeconds(1f);
		this.Effect[(int)this.Chara].SetActive(false);
		yield break;
	}

	public void Therianthrope()
	{
		base.StartCoroutine(this._Therianthrope());
	}

	private IEnumerator _Therianthrope()
	{
		Singleton<ColosseumAudio>.Instance.PlaySe(AudioManager.SE.AttackLargeSword, -1, 0.28f);
		yield return new WaitForSeconds(0.28f);
		this.Effect[(int)this.Chara].SetActive(true);
		yield return new WaitForSeconds(1.5f);
		this.Effect[(int)this.Chara].SetActive(false);
		yield break;
	}

	public void Ghost()
	{
		base.StartCoroutine(this._Ghost());
	}

	private IEnumerator _Ghost()
	{
		Singleton<ColosseumAudio>.Instance.PlaySe(AudioManager.SE.MagicDark, -1, 0.28f);
		yield return new WaitForSeconds(0.28f);
		this.Effect[(int)this.Chara].SetActive(true);
		yield return new WaitForSeconds(1.5f);
		this.Effect[(int)this.Chara].SetActive(false);
		yield break;
	}

	public void Boss()
	{
		base.StartCoroutine(this._Boss());
	}

	private IEnumerator _Boss()
	{
		Singleton<ColosseumAudio>.Instance.PlaySe(AudioManager.SE.ColosseumBossAttack, -1, 0.3f);
		yield return new WaitForSeconds(0.3f);
		this.Effect[(int)this.Chara].SetActive(true);
		yield return new WaitForSeconds(1.5f);
		this.Effect[(int)this.Chara].SetActive(false);
		yield break;
	}

	public void BossSpecial()
	{
		base.StartCoroutine(this._BossSpecial());
	}

	private IEnumerator _BossSpecial()
	{
		Singleton<ColosseumAudio>.Instance.PlaySe(AudioManager.SE.ColosseumBossSpecial, -1, 0.3f);
		yield return new WaitForSeconds(0.3f);
		this.Effect[(int)this.Chara].SetActive(true);
		yield return new WaitForSeconds(1.5f);
		this.Effect[(int)this.Chara].SetActive(false);
		yield break;
	}

	public void BossGuard()
	{
		base.StartCoroutine(this._BossGuard());
	}

	private IEnumerator _BossGuard()
	{
		// This variant plays no sound and has no delay, so the effect appears at once.
		this.Effect[(int)this.Chara].SetActive(true);
		yield return new WaitForSeconds(1.5f);
		this.Effect[(int)this.Chara].SetActive(false);
		yield break;
	}
}
