/*
 * Plays background music on one AudioSource and sound effects on a pool of ten, all added to this
 * object in Awake. DoInit depends on those sources. It sizes the clip arrays from the name lists,
 * loads the first music clip and every effect clip at once, and applies the saved volumes. Load
 * then fetches the remaining music clips asynchronously and sets IsLoad. Music fades run through
 * iTween, and the is_fading flag makes each fade request wait until the previous one has finished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CommonLib;

using UnityEngine;

public class AudioManager : Singleton<AudioManager>
{
	/// <summary>BGMリスト</summary>
	public enum BGM
	{
		Title = 0,
		Home,
		Battle_Normal,
		Battle_Boss,
		Quest,
		Gacha,
		Colosseum,
		Clear,
		Quest_Suspense,
	}
	
	/// <summary>SEリスト</summary>
	public enum SE
	{
		AttackSword      = 0,
		Touch            = 1,
		AttackHitEnemy   = 2,
		Dash             = 3,
		DeadBoss         = 4,
		DeadEnemy        = 5,
		AttakInEnemy     = 6,
		AttackHitPlayer  = 7,
		MonsterCapture   = 8,
		CoinTap          = 9,
		Wall             = 10,
		Miss             = 11,
		AttackDagger     = 12,
		AttackAxe        = 13,
		AttackSpear      = 14,
		AttackLargeSword = 15,
		MagicFire        = 16,
		MagicWater       = 17,
		MagicWind        = 18,
		MagicDark        = 19,
		MagicLight       = 20,
		Heal        	 = 21,
		Explotion        = 22,
		Correct          = 23,
		NotCorrect       = 24,
		ColosseumFight   = 25,
		ColosseumPiece   = 26,
		ColosseumRound   = 27,
		ColosseumShield  = 28,
		WeaponSet        = 29,
		Status           = 30,
		Arrow            = 31,
		Spup             = 32,
		Evo              = 33,
		Barrier          = 34,
		Crystal          = 35,
		GachaItem        = 36,
		Door			 = 37,
		Gameover          = 38,
		Gacha_Water       = 39,
		Gacha_Throw       = 40,
		Compo_Up          = 41,
		Compo_Move        = 42,
		Compo_Last        = 43,
		ColosseumWin      = 44,
		ColosseumLose     = 45,
		Deathblow		  = 46,
		ColosseumBossAttack	= 47,
		ColosseumBossSpecial	= 48,
	}
	
#region 変数
	/// <summary>
	/// Size of the effect pool; PlaySe, SetSeVolume and SetSeMute loop over this many channels.
	/// </summary>
	private const int SE_CHANNEL_MAX = 10;

	public	string[]					bgm_source_name;
	public	string[]					se_source_name;
	
	private List<string> 				list_bgm_name = null;
	private List<string> 				list_se_name  = null;
	
	private AudioSource 				audio_source_bgm = null;
	private AudioSource[] 				audio_source_se  = null;
	private float						tmp_volume_se;
	
	private AudioClip[] 				bgm_source = null;
	private AudioClip[] 				se_source  = null;

	/// <summary>
	/// Set while a music fade runs and cleared by its oncomplete handler. _PlayBgm and _StopBgm
	/// poll it each frame, so fades run one after another.
	/// </summary>
	private bool						is_fading = false;

	private bool						is_load		= false;

	/// <summary>
	/// Full fade length in seconds. A normal stop uses 0.4, while a fade-in or a fast stop uses
	/// half of it, 0.2.
	/// </summary>
	private readonly float FADING_TIME = 0.4f;
#endregion

#region プロパティ
	public static bool IsLoad
	{
		get{	return instance.is_load;	}
	}
	public bool IsFading
	{
		get{ return is_fading; }
	}
#endregion

	void Awake()
	{
		base.Awake();
		audio_source_bgm = this.gameObject.AddComponent<AudioSource>();
		audio_source_se  = new AudioSource[SE_CHANNEL_MAX];
		for ( int i = 0; i < SE_CHANNEL_MAX; i++ )
		{
			audio_source_se[i] = this.gameObject.AddComponent<AudioSource>();
		}

		list_bgm_name = new List<string>();
		for ( int i = 0; i < bgm_source_name.Length; i++ )
		{
			list_bgm_name.Add( bgm_source_name[i] );
		}
		list_se_name = new List<string>();
		for ( int i = 0; i < se_source_name.Length; i++ )
		{
			list_se_name.Add( se_source_name[i] );
		}
	}
	
	// 【BGM】
	public void PlayBgm( BGM _bgm, bool _loop = true )
	{
		// The BGM value is cast straight to an index, so enum order must match the order of
		// bgm_source_name.
		audio_source_bgm.clip = bgm_source[(int)_bgm];
		audio_source_bgm.loop = _loop;

		StartCoroutine( _PlayBgm() );
	}
	private IEnumerator _PlayBgm()
	{
		while( is_fading )
		{
			yield return new WaitForEndOfFrame(); 
		}
		is_fading = true;

		// Stops any other tween on this object first; iTween calls the onupdate and oncomplete
		// methods by name on this object.
		iTween.Stop( gameObject );
		// Ramps from the current volume to the saved music volume over 0.2 seconds; the clip
		// starts playing only when the ramp completes.
		iTween.ValueTo(
			gameObject,
			iTween.Hash(
			"from",		audio_source_bgm.volume,
			"to",		SystemSettingManager.VolumeBgm,
			"time",		FADING_TIME / 2.0f,
			"onupdate",	"OnPlayUpdate",
			"oncomplete", "OnPlayComplete"
			)
			);
	}
	private void OnPlayUpdate(float _value )
	{
		audio_source_bgm.volume = _value;
	}
	private void OnPlayComplete()
	{
		audio_source_bgm.Play();
		is_fading = false;
	}
	
	public void PlayBgmRandom()
	{
		// The int overload of Random.Range excludes its upper bound, so any index from 0 to Length
		// - 1 can come up. The clip plays at once, with no fade and no wait on is_fading.
		audio_source_bgm.clip = bgm_source[UnityEngine.Random.Range( 0, bgm_source.Length )];
		audio_source_bgm.loop = true;
		audio_source_bgm.Play();
	}
	
	public void StopBgm( bool _is_fast = false )
	{
		StartCoroutine( _StopBgm( _is_fast ) );
	}

	private IEnumerator _StopBgm( bool _is_fast )
	{
		while( is_fading )
		{
			yield return new WaitForEndOfFrame(); 
		}
		is_fading = true;
		
		iTween.Stop( gameObject );
		// Ramps down to silence over 0.4 seconds, or 0.2 when _is_fast, and stops the source at
		// the end.
		iTween.ValueTo(
			gameObject,
			iTween.Hash(
			"from",		audio_source_bgm.volume,
			"to",		0f,
			"time",		(_is_fast == false ? FADING_TIME : FADING_TIME / 2.0f),
			"onupdate",	"OnStopUpdate",
			"oncomplete", "OnStopComplete"
			)
			);
	}
	private void OnStopUpdate(float _value )
	{
		audio_source_bgm.volume = _value;
	}
	private void OnStopComplete()
	{
		audio_source_bgm.Stop();
		is_fading = false;
	}

	public void PauseBgm()
	{
		audio_source_bgm.Pause();
	}

	public void ResumeBgm()
	{
		audio_source_bgm.Play();
	}
	
	// 【SE】
	public void PlaySe( SE _se, int _se_channel = -1 )
	{
		// -1 asks for the first idle channel. When all ten are busy, the search leaves channel 0
		// selected, so that channel's effect is cut off.
		if ( _se_channel == -1 )
		{
			_se_channel = 0;
			for ( int i = 0; i < SE_CHANNEL_MAX; i++ )
			{
				if( audio_source_se[i].isPlaying == false )
				{
					_se_channel = i;
					break;
				}
			}
		}
		// Pitch follows Time.timeScale, so at a time scale of 0.5 effects play at half speed and a
		// lower pitch.
		audio_source_se[_se_channel].pitch = Time.timeScale;
		audio_source_se[_se_channel].clip = se_source[(int)_se];
		audio_source_se[_se_channel].loop = false;
		audio_source_se[_se_channel].Play();
	}
	
	public void StopSe( int _se_channel = 0 )
	{
		audio_source_se[_se_channel].Stop();
	}
	
	// 音量設定
	public void SetBgmVolume()
	{
		audio_source_bgm.volume = SystemSettingManager.VolumeBgm;
	}

	public void SetBgmVolumeTemporary( float vol )
	{
		// Leaves SystemSettingManager untouched; the next SetBgmVolume call or music fade replaces
		// this value.
		audio_source_bgm.volume = vol;
	}

	public void SetSeVolume()
	{
		for ( int i = 0; i < SE_CHANNEL_MAX; i++ )
		{
			audio_source_se[i].volume = SystemSettingManager.VolumeSe;
		}
	}

	/// <summary>
	/// ロード
	/// </summary>
	public void Load()
	{
		StartCoroutine( _Load() );
	}
	private IEnumerator _Load()
	{
		// Skips slots that are already filled, such as slot 0 loaded in DoInit, and loads the rest
		// one at a time while polling each frame. is_load is set only after the whole loop.
		for( int i = 0; i < bgm_source.Length; i++ )
		{
			if( bgm_source[i] == null )
			{
				ResourceRequest resReq = Resources.LoadAsync<AudioClip>( "Audio/" + bgm_source_name[i] );
				while( resReq.isDone == false )
				{
					yield return new WaitForEndOfFrame();
				}
				bgm_source[i] = resReq.asset as AudioClip;
			}
		}

		is_load = true;
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public override void DoInit ()
	{
		// リソース取得
		bgm_source = new AudioClip[ bgm_source_name.Length ];
		for( int i = 0; i < bgm_source.Length; i++ )
		{
			bgm_source[i] = null;
		}
		se_source  = new AudioClip[ se_source_name.Length  ];


		// 初期デモシーンだけ先に取得しておく
		bgm_source[0] = Resources.Load("Audio/" + bgm_source_name[0] ) as AudioClip;

		// Every effect clip is loaded synchronously here, while music beyond slot 0 waits for
		// Load.
		for ( int i = 0; i < se_source.Length; i++)
		{
			se_source[i]  = Resources.Load("Audio/" + se_source_name[i] ) as AudioClip;
		}
		SetBgmVolume();
		SetSeVolume();
	}

	/// <summary>
	/// SE音量設定
	/// </summary>
	public static void SetSeMute( bool _enable )
	{
		if( _enable == true )	// ミュート
		{
			// Channel 0's volume stands in for every channel; unmuting writes this one saved value
			// back to all ten.
			instance.tmp_volume_se = instance.audio_source_se[0].volume;
			
			for ( int i = 0; i < SE_CHANNEL_MAX; i++ )
			{
				instance.audio_source_se[i].volume = 0.0f;
			}
		}
		else					// 元に戻す
		{
			for ( int i = 0; i < SE_CHANNEL_MAX; i++ )
			{
				instance.audio_source_se[i].volume = instance.tmp_volume_se;
			}
		}
	}
}
