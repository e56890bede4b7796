/*
 * Runs a nine-round weapon duel between the player and either a rival or a boss. Init builds both
 * PlayerData records from saved data, pulls the rival's strength toward the player's, resets every
 * view and opens the intro. StartProcess, RoundProcess and CutInProcess open their own view when
 * passed true; when passed false, each moves on to the next stage: round, then cut-in, then the
 * Battle coroutine. Battle lets the player attack and then the rival, checking for a defeat after
 * each, then opens the next round until round index 8 has been played. The round field and the two
 * attack wait times are shared between Battle and _Attack.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CommonLib;
using UnityEngine;

public class ColosseumBattle : MonoBehaviour
{
	private enum State
	{
		Start,
		Battle,
		Result
	}

	/// <summary>
	/// One side's stats. The layout array holds one weapon per round, indexed by the round field.
	/// </summary>
	public struct PlayerData
	{
		public string userId;

		public string userName;

		public int nickname;

		public int team;

		public int win;

		public int lose;

		public int power;

		public float strength;

		public float maxHp;

		public float hp;

		public ColosseumBase.Weapon[] layout;

		/// <summary>
		/// flg true loads the player's own data; false loads the rival, or the boss in BOSS mode.
		/// The mode must already be set on ColosseumBase.
		/// </summary>
		public void Init(bool flg)
		{
			// Nine slots, matching round indexes 0 through 8.
			this.layout = new ColosseumBase.Weapon[9];
			if (flg)
			{
				this.userId = PlayerPrefs.GetString("DEFINE_USER_ID");
				this.userName = SaveDataManager.UserName;
				this.nickname = SaveDataManager.NicknameId;
				this.team = SaveDataManager.TeamCode;
				this.win = SaveDataManager.ColosseumWinCnt;
				this.lose = SaveDataManager.ColosseumLoseCnt;
				this.power = Singleton<PlayerManager>.Instance.GetTotalPower();
				this.strength = this.CalcStrength(this.power);
				this.maxHp = 100f;
				this.hp = 100f;
				if (Singleton<ColosseumBase>.Instance.mode == ColosseumBase.Mode.BOSS)
				{
					string savedLayout = PlayerPrefs.GetString(ColosseumSetting.DEFINE_LAYOUT_EVENT3, string.Empty);
					if (savedLayout == null || savedLayout == string.Empty)
					{
						for (int i = 0; i < this.layout.Length; i++)
						{
							// Random.Range with int arguments excludes the upper bound, so a
							// random layout only holds Hand through Shield and never Special.
							this.layout[i] = (ColosseumBase.Weapon)UnityEngine.Random.Range(0, 5);
						}
					}
					else
					{
						// The saved string must hold at least nine comma-separated integers, read
						// in slot order.
						string[] values = savedLayout.Split(new char[]
						{
							','
						});
						for (int j = 0; j < this.layout.Length; j++)
						{
							this.layout[j] = (ColosseumBase.Weapon)int.Parse(values[j]);
						}
					}
				}
				else if (SaveDataManager.ColosseumData == null || SaveDataManager.ColosseumData == string.Empty || SaveDataManager.ColosseumData == "none")
				{
					for (int k = 0; k < this.layout.Length; k++)
					{
						this.layout[k] = (ColosseumBase.Weapon)UnityEngine.Random.Range(0, 5);
					}
				}
				else
				{
					string[] values = SaveDataManager.ColosseumData.Split(new char[]
					{
						','
					});
					for (int l = 0; l < this.layout.Length; l++)
					{
						this.layout[l] = (ColosseumBase.Weapon)int.Parse(values[l]);
					}
				}
			}
			else
			{
				this.userId = PlayerPrefs.GetString(ColosseumBattle.DEFINE_COLOSSEUM_RIVAL_USER_ID);
				this.userName = PlayerPrefs.GetString(ColosseumBattle.DEFINE_COLOSSEUM_RIVAL_USER_NAME);
				this.nickname = PlayerPrefs.GetInt(ColosseumBattle.DEFINE_COLOSSEUM_RIVAL_NICK_NAME);
				if (Singleton<ColosseumBase>.Instance.mode == ColosseumBase.Mode.BOSS)
				{
					this.team = 6;
					// maxHp must be set before BossHP runs, because BossHP clamps against it.
					this.maxHp = this.BossMaxHP();
					this.hp = this.BossHP();
					this.power = this.BossPower();
				}
				else
				{
					this.team = PlayerPrefs.GetInt(ColosseumBattle.DEFINE_COLOSSEUM_RIVAL_TEAM);
					this.maxHp = 100f;
					this.hp = 100f;
					this.power = PlayerPrefs.GetInt(ColosseumBattle.DEFINE_COLOSSEUM_RIVAL_POWER);
				}
				this.win = PlayerPrefs.GetInt(ColosseumBattle.DEFINE_COLOSSEUM_RIVAL_WIN);
				this.lose = PlayerPrefs.GetInt(ColosseumBattle.DEFINE_COLOSSEUM_RIVAL_LOSE);
				// Init overwrites this value after both sides are loaded, replacing it with an
				// average of the two strengths.
				this.strength = this.CalcStrength(this.power);
				if (Singleton<ColosseumBase>.Instance.mode == ColosseumBase.Mode.BOSS)
				{
					this.layout = this.BossLayout();
				}
				else if (PlayerPrefs.GetString(ColosseumBattle.DEFINE_COLOSSEUM_RIVAL_DATA, string.Empty) == null || PlayerPrefs.GetString(ColosseumBattle.DEFINE_COLOSSEUM_RIVAL_DATA, string.Empty) == string.Empty)
				{
					for (int m = 0; m < this.layout.Length; m++)
					{
						this.layout[m] = (ColosseumBase.Weapon)UnityEngine.Random.Range(0, 5);
					}
				}
				else
				{
					string[] values = PlayerPrefs.GetString(ColosseumBattle.DEFINE_COLOSSEUM_RIVAL_DATA, string.Empty).Split(new char[]
					{
						','
					});
					for (int n = 0; n < this.layout.Length; n++)
					{
						this.layout[n] = (ColosseumBase.Weapon)int.Parse(values[n]);
					}
				}
			}
		}

		public float CalcStrength(int _power)
		{
			// Example: a power of 2500 gives a strength of 2.5.
			return _power * 0.001f;
		}

		public int BossPower()
		{
			// Scales the player's total power by 1% for each level the boss stands above the
			// player. Example: a gap of 20 with power 1000 gives 1000 + 1000 × 0.2 = 1200. A
			// negative gap lowers the boss's power instead.
			int levelGap = PlayerPrefs.GetInt(ColosseumBattle.DEFINE_COLOSSEUM_EVENT3_BOSS_LEVEL) - PlayerManager.BaseStatus.level;
			float totalPower = Singleton<PlayerManager>.Instance.GetTotalPower();
			return (int)(totalPower + totalPower * (levelGap * 0.01f));
		}

		public float BossMaxHP()
		{
			return this.CalcHp();
		}

		public float BossHP()
		{
			// A stored value of 0 or less is replaced with a fresh full HP for the current level,
			// and any stored value above maxHp is capped.
			float hp = PlayerPrefs.GetFloat(ColosseumBattle.DEFINE_COLOSSEUM_EVENT3_BOSS_HP, 0f);
			if (hp <= 0f)
			{
				hp = this.CalcHp();
			}
			if (hp > this.maxHp)
			{
				hp = this.maxHp;
			}
			return hp;
		}

		public float CalcHp()
		{
			int level = PlayerPrefs.GetInt(ColosseumBattle.DEFINE_COLOSSEUM_EVENT3_BOSS_LEVEL, 1);
			// Example: level 11 gives 100 + 10 × 3 = 130. When no level is stored, the level is 1
			// and HP is 100.
			return 100 + (level - 1) * 3;
		}

		public ColosseumBase.Weapon[] BossLayout()
		{
			// Layout of boss
			int[] weaponCounts = new int[]
			{
				0,
				2,
				2,
				2,
				1,
				1
			};
			// slotCount is how many of the nine slots get a weapon; the remaining slots stay 0
			// (Hand).
			int slotCount = 5;
			// slotWeapons is indexed by slot and holds weapon values. Slots that are never drawn
			// keep 0.
			int[] slotWeapons = new int[9];
			bool[] hasWeapon = new bool[9];
			int level = PlayerPrefs.GetInt(ColosseumBattle.DEFINE_COLOSSEUM_EVENT3_BOSS_LEVEL, 1);
			// roll falls in 0..99; oneSpecialChance and twoSpecialChance set the chance that the
			// count for weapon 5 (Special) becomes 1 or 2, e.g. level 15: 0..40 gives 1, 41..60 gives
			// 2, else 0.
			int roll = UnityEngine.Random.Range(0, 100);
			int oneSpecialChance = 50;
			int twoSpecialChance = 10;
			if (level < 10)
			{
				oneSpecialChance = 30;
				twoSpecialChance = 5;
				slotCount = 5;
			}
			else if (level < 20)
			{
				oneSpecialChance = 40;
				twoSpecialChance = 20;
				slotCount = 5;
			}
			else if (level < 30)
			{
				oneSpecialChance = 50;
				twoSpecialChance = 30;
				slotCount = 5;
			}
			else if (level < 40)
			{
				oneSpecialChance = 50;
				twoSpecialChance = 50;
				slotCount = 5;
			}
			else if (level < 50)
			{
				oneSpecialChance = 50;
				twoSpecialChance = 50;
				slotCount = 5;
			}
			else if (level < 60)
			{
				oneSpecialChance = 50;
				twoSpecialChance = 50;
				slotCount = 5;
			}
			else if (level < 70)
			{
				oneSpecialChance = 0;
				twoSpecialChance = 100;
				slotCount = 6;
			}
			else if (level < 80)
			{
				oneSpecialChance = 0;
				twoSpecialChance = 100;
				slotCount = 6;
			}
			else if (level < 90)
			{
				oneSpecialChance = 0;
				twoSpecialChance = 100;
				slotCount = 6;
			}
			else if (level < 100)
			{
				oneSpecialChance = 0;
				twoSpecialChance = 100;
				slotCount = 6;
			}
			else
			{
				oneSpecialChance = 0;
				twoSpecialChance = 100;
				slotCount = 7;
			}
			// From level 60 up, oneSpecialChance is 0, yet a roll of 0 still gives one Special.
			// Every other roll from 1 to 99 falls within 0 + 100 and gives two.
			if (roll <= oneSpecialChance)
			{
				weaponCounts[5] = 1;
			}
			else if (roll <= oneSpecialChance + twoSpecialChance)
			{
				weaponCounts[5] = 2;
			}
			else
			{
				weaponCounts[5] = 0;
			}
			// Fisher-Yates shuffle; the first slotCount entries choose which slots get a weapon.
			int[] order = new int[]
			{
				0,
				1,
				2,
				3,
				4,
				5,
				6,
				7,
				8
			};
			// The shuffle uses its own System.Random instance, so seeding UnityEngine.Random does
			// not fix which slots are chosen.
			System.Random random = new System.Random();
			int last = order.Length;
			while (last > 1)
			{
				last--;
				int pick = random.Next(last + 1);
				int swap = order[pick];
				order[pick] = order[last];
				order[last] = swap;
			}
			for (int i = 0; i < slotCount; i++)
			{
				hasWeapon[order[i]] = true;
			}
			for (int j = 0; j < hasWeapon.Length; j++)
			{
				if (hasWeapon[j])
				{
					// Draws weapon kinds 1 to 5 from the remaining counts in weaponCounts. Seven slots
					// at level 100 and above need every count, so the counts must sum to at least
					// slotCount.
					int tries = 0;
					while (j < 1000)
					{
						int kind = UnityEngine.Random.Range(1, weaponCounts.Length);
						if (weaponCounts[kind] != 0)
						{
							slotWeapons[j] = kind;
							hasWeapon[j] = false;
							weaponCounts[kind]--;
							break;
						}
						tries++;
					}
				}
			}
			ColosseumBase.Weapon[] layout = new ColosseumBase.Weapon[slotWeapons.Length];
			for (int k = 0; k < slotWeapons.Length; k++)
			{
				layout[k] = (ColosseumBase.Weapon)slotWeapons[k];
			}
			return layout;
		}
	}

	/// <summary>
	/// PlayerPrefs keys. Each constant's value is the same text as its name.
	/// </summary>
	public static string DEFINE_COLOSSEUM_RIVAL_USER_ID = "DEFINE_COLOSSEUM_RIVAL_USER_ID";

	public static string DEFINE_COLOSSEUM_RIVAL_USER_NAME = "DEFINE_COLOSSEUM_RIVAL_USER_NAME";

	public static string DEFINE_COLOSSEUM_RIVAL_USER_LEVEL = "DEFINE_COLOSSEUM_RIVAL_USER_LEVEL";

	public static string DEFINE_COLOSSEUM_RIVAL_NICK_NAME = "DEFINE_COLOSSEUM_RIVAL_NICK_NAME";

	public static string DEFINE_COLOSSEUM_RIVAL_TEAM = "DEFINE_COLOSSEUM_RIVAL_TEAM";

	public static string DEFINE_COLOSSEUM_RIVAL_WIN = "DEFINE_COLOSSEUM_RIVAL_WIN";

	public static string DEFINE_COLOSSEUM_RIVAL_LOSE = "DEFINE_COLOSSEUM_RIVAL_LOSE";

	public static string DEFINE_COLOSSEUM_RIVAL_DATA = "DEFINE_COLOSSEUM_RIVAL_DATA";

	public static string DEFINE_COLOSSEUM_RIVAL_POWER = "DEFINE_COLOSSEUM_RIVAL_POWER";

	public static string DEFINE_COLOSSEUM_RIVAL_WEAPON = "DEFINE_COLOSSEUM_RIVAL_WEAPON";

	public static string DEFINE_COLOSSEUM_EVENT3_BOSS_HP = "DEFINE_COLOSSEUM_EVENT3_BOSS_HP";

	public static string DEFINE_COLOSSEUM_EVENT3_BOSS_HP_PER = "DEFINE_COLOSSEUM_EVENT3_BOSS_HP_PER";

	public static string DEFINE_COLOSSEUM_EVENT3_BOSS_LEVEL = "DEFINE_COLOSSEUM_EVENT3_BOSS_LEVEL";

	public static string DEFINE_COLOSSEUM_EVENT3_BOSS_WIN = "DEFINE_COLOSSEUM_EVENT3_BOSS_WIN";

	public static string DEFINE_COLOSSEUM_EVENT3_BOSS_LOSE = "DEFINE_COLOSSEUM_EVENT3_BOSS_LOSE";

	public ColosseumBattleAnime Anime;

	public ColosseumBattleUI UI;

	public ColosseumBattleTable Table;

	public ColosseumBattleCutIn CutIn;

	public ColosseumStart Start;

	public ColosseumRound Round;

	public ColosseumResult Result;

	public ColosseumFast Fast;

	public ColosseumBattle.PlayerData MyData;

	public ColosseumBattle.PlayerData RivalData;

	private ColosseumBattle.State state;

	private float myAttackWaitTime;

	private float rivalAttackWaitTime;

	private bool winFlg;

	/// <summary>
	/// Starts at -1 so the first RoundProcess(true) raises it to 0, the first layout slot.
	/// </summary>
	public int round = -1;

	/// <summary>
	/// Base damage per hit when both sides have equal strength.
	/// </summary>
	private readonly float DEFAULT_DAMAGE = 0.2f;

	public void Init()
	{
		this.MyData.Init(true);
		this.RivalData.Init(false);
		// Both records must be loaded before this line. Example: player strength 3.0 and rival
		// strength 1.0 give the rival 2.0, which narrows the gap between them.
		this.RivalData.strength = (this.MyData.strength + this.RivalData.strength) / 2f;
		Debug.Log("MyData.strength:" + this.MyData.strength);
		Debug.Log("RivalData.strength:" + this.RivalData.strength);
		this.Anime.Init();
		this.UI.Init();
		this.Table.Init();
		this.CutIn.Init();
		this.Start.Init();
		this.Result.Init();
		this.Round.Init();
		this.Fast.gameObject.SetActive(true);
		this.Fast.Init();
		this.round = -1;
		this.StartProcess(true);
		if (Singleton<ColosseumBase>.Instance.mode == ColosseumBase.Mode.BOSS)
		{
			this.UI.Rival.InitBossHp();
		}
	}

	public void StartProcess(bool _open)
	{
		if (_open)
		{
			this.Start.Process();
		}
		else
		{
			this.RoundProcess(true);
		}
	}

	public void RoundProcess(bool _open)
	{
		if (_open)
		{
			// Once round index 8 (the ninth slot) has been played, the result is shown instead of
			// a tenth round.
			if (this.round >= 8)
			{
				this.ResultProcess();
				return;
			}
			this.round++;
			this.Round.Process();
		}
		else
		{
			this.CutInProcess(true);
		}
	}

	public void CutInProcess(bool _open)
	{
		if (_open)
		{
			this.CutIn.Process();
		}
		else
		{
			this.Battle();
		}
	}

	public void ResultProcess()
	{
		if (Singleton<ColosseumBase>.Instance.mode == ColosseumBase.Mode.BOSS)
		{
			// In boss mode the player wins only by bringing the boss to 0 HP. Otherwise the HP bar
			// values decide, and a tie goes to the player.
			this.winFlg = (this.RivalData.hp <= 0f);
		}
		else
		{
			this.winFlg = (this.UI.My.Hp.value >= this.UI.Rival.Hp.value);
		}
		if (this.winFlg)
		{
			this.Anime.Rival.Animation(ColosseumPlayerAnime.AnimeKind.Lose, 0f);
		}
		else
		{
			this.Anime.My.Animation(ColosseumPlayerAnime.AnimeKind.Lose, 0f);
		}
		// Fractional HP is truncated when the value is handed to the result screen.
		this.Result.hpPoint = (int)this.MyData.hp;
		if (Singleton<ColosseumBase>.Instance.mode == ColosseumBase.Mode.BOSS)
		{
			this.Result.ProcessEventBoss(this.winFlg);
		}
		else
		{
			this.Result.Process(this.winFlg);
		}
		this.Fast.gameObject.SetActive(false);
	}

	public void Battle()
	{
		base.StartCoroutine(this._Battle());
	}

	private IEnumerator _Battle()
	{
		yield return new WaitForSeconds(0.1f);
		this.myAttackWaitTime = 0f;
		this.rivalAttackWaitTime = 0f;
		// StartCoroutine runs _Attack up to its first yield at once, and the wait times are
		// written before that yield. So the next line already sees this attack's wait time.
		this.Attack(true);
		// The wait is 1.8 s for Special, which covers the 1 s pause before its damage lands. Other
		// attacks apply damage at once, so DeadCheck sees the updated HP.
		yield return new WaitForSeconds(this.myAttackWaitTime);
		if (!this.DeadCheck())
		{
			this.Attack(false);
			yield return new WaitForSeconds(this.rivalAttackWaitTime);
			if (!this.DeadCheck())
			{
				yield return new WaitForSeconds(0.5f);
				this.RoundProcess(true);
			}
		}
		yield break;
	}

	public void Attack(bool myFlg)
	{
		base.StartCoroutine(this._Attack(myFlg));
	}

	private IEnumerator _Attack(bool myFlg)
	{
		float damage = 0f;
		ColosseumMessage.Message messageImage = ColosseumMessage.Message.Attack;
		ColosseumPlayerAnime attacker;
		ColosseumPlayerAnime defender;
		ColosseumPlayerUI attackerUI;
		ColosseumPlayerUI defenderUI;
		ColosseumBase.Weapon attackerWeapon;
		ColosseumBase.Weapon defenderWeapon;
		float attackerStrength;
		float defenderStrength;
		ColosseumBattle battle = Singleton<ColosseumBase>.Instance.Battle;
		if (myFlg)
		{
			attacker = this.Anime.My;
			defender = this.Anime.Rival;
			attackerUI = this.UI.My;
			defenderUI = this.UI.Rival;
			attackerWeapon = battle.MyData.layout[this.round];
			defenderWeapon = battle.RivalData.layout[this.round];
			attackerStrength = battle.MyData.strength;
			defenderStrength = battle.RivalData.strength;
		}
		else
		{
			attacker = this.Anime.Rival;
			defender = this.Anime.My;
			attackerUI = this.UI.Rival;
			defenderUI = this.UI.My;
			attackerWeapon = battle.RivalData.layout[this.round];
			defenderWeapon = battle.MyData.layout[this.round];
			attackerStrength = battle.RivalData.strength;
			defenderStrength = battle.MyData.strength;
		}
		// Strength gap plus 1, clamped to the range 0.5 to 5. Example: 2.5 against 2.0 gives 1.5,
		// so baseDamage is 0.2 × 1.5 = 0.3.
		float strength = 1f + (attackerStrength - defenderStrength);
		if (strength >= 5f)
		{
			strength = 5f;
		}
		if (strength <= 0.5f)
		{
			strength = 0.5f;
		}
		float baseDamage = this.DEFAULT_DAMAGE * strength;
		// An unarmed attack does half the base damage.
		if (attackerWeapon == ColosseumBase.Weapon.Hand)
		{
			attacker.Animation(ColosseumPlayerAnime.AnimeKind.Attack, 0f);
			messageImage = ColosseumMessage.Message.Attack;
			damage = baseDamage * 0.5f;
		}
		if (attackerWeapon == ColosseumBase.Weapon.Sword || attackerWeapon == ColosseumBase.Weapon.Spear || attackerWeapon == ColosseumBase.Weapon.Axe)
		{
			attacker.Animation(ColosseumPlayerAnime.AnimeKind.Attack, 0f);
			messageImage = ColosseumMessage.Message.Attack;
			damage = baseDamage;
			ColosseumBase.Weapon strongAgainst;
			ColosseumBase.Weapon weakAgainst;
			// Sword, spear and axe form a cycle. Hitting the weapon you beat doubles damage and
			// shows the critical message; hitting the weapon that beats you halves it.
			if (attackerWeapon == ColosseumBase.Weapon.Sword)
			{
				weakAgainst = ColosseumBase.Weapon.Spear;
				strongAgainst = ColosseumBase.Weapon.Axe;
			}
			else if (attackerWeapon == ColosseumBase.Weapon.Spear)
			{
				weakAgainst = ColosseumBase.Weapon.Axe;
				strongAgainst = ColosseumBase.Weapon.Sword;
			}
			else
			{
				weakAgainst = ColosseumBase.Weapon.Sword;
				strongAgainst = ColosseumBase.Weapon.Spear;
			}
			if (defenderWeapon == weakAgainst)
			{
				damage = baseDamage * 0.5f;
			}
			if (defenderWeapon == strongAgainst)
			{
				damage = baseDamage * 2f;
				messageImage = ColosseumMessage.Message.Criticlle;
			}
		}
		// Special does 2.5 times the base damage unless the defender holds a shield.
		if (attackerWeapon == ColosseumBase.Weapon.Special)
		{
			attacker.Animation(ColosseumPlayerAnime.AnimeKind.Special, 0f);
			messageImage = ColosseumMessage.Message.Criticlle;
			damage = baseDamage;
			if (defenderWeapon != ColosseumBase.Weapon.Shield)
			{
				damage = baseDamage * 2.5f;
			}
		}
		// A shield attacker deals no damage, because damage keeps its initial 0. The guarding side
		// is also drawn behind the other character.
		if (attackerWeapon == ColosseumBase.Weapon.Shield)
		{
			attacker.Animation(ColosseumPlayerAnime.AnimeKind.Guard, 0f);
			messageImage = ColosseumMessage.Message.Guard;
			attacker.Chara.GetComponent<UI2DSprite>().depth = 2;
			defender.Chara.GetComponent<UI2DSprite>().depth = 3;
		}
		else
		{
			float waitTime = (attackerWeapon == ColosseumBase.Weapon.Special) ? 1.8f : 0.8f;
			if (myFlg)
			{
				this.myAttackWaitTime = waitTime;
			}
			else
			{
				this.rivalAttackWaitTime = waitTime;
			}
			attacker.Chara.GetComponent<UI2DSprite>().depth = 3;
			defender.Chara.GetComponent<UI2DSprite>().depth = 2;
		}
		// A shield always blocks: damage becomes 0 and the Miss message shows. When the player's
		// attack hits a shield, both waits are set to 0, so the rival acts with no pause. When the
		// rival's attack hits a shield, the rival's wait is 0.5 s if the rival also guarded, and
		// 0.8 s otherwise.
		if (defenderWeapon == ColosseumBase.Weapon.Shield)
		{
			damage = 0f;
			messageImage = ColosseumMessage.Message.Miss;
			if (myFlg)
			{
				this.myAttackWaitTime = 0f;
				this.rivalAttackWaitTime = this.myAttackWaitTime;
			}
			else if (attackerWeapon == ColosseumBase.Weapon.Shield)
			{
				this.rivalAttackWaitTime = 0.5f;
			}
			else
			{
				this.rivalAttackWaitTime = 0.8f;
			}
		}
		// This only changes the message; the damage stays as computed above.
		if (defenderWeapon == ColosseumBase.Weapon.Hand && attackerWeapon != ColosseumBase.Weapon.Hand)
		{
			messageImage = ColosseumMessage.Message.Criticlle;
		}
		if (attackerWeapon == ColosseumBase.Weapon.Shield)
		{
			messageImage = ColosseumMessage.Message.Guard;
		}
		if (attackerWeapon == ColosseumBase.Weapon.Special)
		{
			yield return new WaitForSeconds(1f);
		}
		attacker.Message.ChangeMessage(messageImage);
		ColosseumBase colosseumBase = Singleton<ColosseumBase>.Instance;
		bool bossMode = colosseumBase.mode == ColosseumBase.Mode.BOSS;
		// Player bonuses apply only in boss mode, and they stack. Example: a sword hitting an axe
		// at base 0.2 gives 0.4, then × 1.5 for bonus time and × 2 for two event weapons gives
		// 1.2.
		if (myFlg && colosseumBase.bonusTime && bossMode)
		{
			damage *= 1.5f;
		}
		if (myFlg && bossMode)
		{
			if (colosseumBase.eventWeaponNum == 1)
			{
				damage *= 1.5f;
			}
			if (colosseumBase.eventWeaponNum == 2)
			{
				damage *= 2f;
			}
			if (colosseumBase.eventWeaponNum == 3)
			{
				damage *= 2.5f;
			}
		}
		// The hit is skipped only when both sides hold shields. A single shield still sends a
		// zero-damage hit to the defender.
		if (attackerWeapon != ColosseumBase.Weapon.Shield || defenderWeapon != ColosseumBase.Weapon.Shield)
		{
			defender.Animation(ColosseumPlayerAnime.AnimeKind.Damage, damage);
			defenderUI.Damage(damage);
		}
		yield return new WaitForSeconds(0f);
		yield break;
	}

	/// <summary>
	/// Starts the result as soon as either side's HP reaches 0 or less, and returns true so Battle
	/// stops the round.
	/// </summary>
	public bool DeadCheck()
	{
		bool result = false;
		if (this.MyData.hp <= 0f || this.RivalData.hp <= 0f)
		{
			this.ResultProcess();
			result = true;
		}
		return result;
	}
}
