/*
 * Pops up a damage or recovery number built from per-digit sprites, or a miss or warning marker,
 * then fades it out and destroys its object. Set picks the marker sprites for the SpriteType and
 * starts a 0.2-second iTween count from 0 to the damage; its ValueChange callback rebuilds the
 * digits through SetSprite. DoInit shrinks the object to 0.7 scale and starts _Update, which after
 * one frame plays a hit sound, scales up, floats the number 50 units up while fading, and destroys
 * it. SetMiss and SetWarning set flags that _Update reads, and a warning runs its own blinking
 * coroutine that destroys the object itself.
 */
using UnityEngine;
using System.Collections;
using CommonLib;

public class Effect_DamageFont : CommonLib.BaseTask 
{
	// ダメージ数値用スプライト
	public UISprite sp_critical;
	public UISprite sp_miss;
	public UISprite sp_weak;
	public UISprite sp_warning;
	public UISprite sp_warning_text;

	// ダメージ数値用スプライトの配列
	public UISprite[] array_sp_number;
	// ダメージ数値用スプライトのRect配列
	public UIRect[] array_ui_rect;

	// ダメージ数値のおおもとのGameObject
	public GameObject root_number;

	// 表示位置を保持
	Vector3 pos_def;

	private bool is_critical;
	private bool is_miss;
	private bool is_warning;

	/// <summary>
	/// The value currently shown. The count-up tween writes it on each step, and SetSprite turns it
	/// into digit sprites.
	/// </summary>
	private int num_disp;

	public enum SpriteType
	{
		Normal,		// 敵の物
		Player,		// 味方の物
		Recovery,	// 回復用
	}
	SpriteType type;

	/// <summary>
	/// トゥイーンで徐々に変化
	/// Effect_DamageFont.SetでInitの前に設定する
	/// </summary>
	/// <param name="_damage">ダメージ量</param>
	public void Set(string _damage , bool _is_pos_shake = false , SpriteType _type = SpriteType.Normal)
	{
		// Reset to 0 so the first SetSprite call shows a single 0 digit before the count-up
		// begins.
		num_disp = 0;

		SetSprite();

		type = _type;

		switch (_type)
		{
		case SpriteType.Normal:
			// 弱点属性かどうか
			sp_weak.enabled = BattleCalc.IsWeakness;
			sp_critical.enabled = BattleCalc.IsCritical;
			if (sp_weak.enabled == true)
			{
				// The sprite name comes from the element's enum value; for example, value 3 gives
				// weak_03.
				sp_weak.spriteName = "weak_0" + ((int)BattleCalc.WeaknessElement);
			}
			sp_warning.enabled = false;
			sp_warning_text.enabled = false;
			break;
		case SpriteType.Player:
			sp_critical.enabled = false;
			sp_warning.enabled = false;
			sp_warning_text.enabled = false;
			sp_weak.enabled = false;
			break;
		case SpriteType.Recovery:
			sp_critical.enabled = false;
			sp_warning.enabled = false;
			sp_warning_text.enabled = false;
			sp_weak.enabled = false;
			break;
		}
		
		sp_miss.enabled		 = false;
		// _damage must parse as a float. The tween calls ValueChange by name on each step, and
		// that method truncates the value to an int.
		iTween.ValueTo(gameObject, iTween.Hash("from", 0.0f, "to", float.Parse(_damage), "time", 0.2f, "onupdate", "ValueChange"));

		if(_is_pos_shake)
		{
			// Random offset: x moves up to 50 units either way and y rises by 0 to 100. pos_def
			// keeps this spot as the base for the final float-up.
			pos_def = new Vector3(transform.localPosition.x + Random.Range(-50f, 50f) , 
			                      transform.localPosition.y + Random.value * 100f , 
			                      transform.localPosition.z);
			transform.localPosition = pos_def;
		}
	}

	/// <summary>
	/// ミス時の設定
	/// </summary>
	public void SetMiss()
	{
		sp_critical.enabled 	= false;
		sp_weak.enabled			= false;
		sp_warning.enabled		= false;
		sp_warning_text.enabled = false;

		for (int i = 0; i < array_sp_number.Length; i++)
		{
			array_sp_number[i].enabled = false;
		}

		// _Update reads this flag to skip the hit sound and to scale with easeOutExpo instead of
		// elastic.
		is_miss = true;
	}

	public void SetWarning()
	{
		is_warning = true;

		base.StartCoroutine(WarningAlphaChange());
	}

	private IEnumerator WarningAlphaChange()
	{
		sp_miss		.enabled = false;
		sp_weak		.enabled = false;
		sp_critical	.enabled = false;
		
		for (int i = 0; i < array_sp_number.Length; i++)
		{
			array_sp_number[i].enabled = false;
		}

		sp_warning.alpha = 0;
		sp_warning_text.alpha = 0;

		// Three blink cycles, each 0.3 s up to full alpha and 0.3 s down to half, then a 0.3 s
		// fade to 0. That makes about 2.1 s before the object is destroyed.
		for(int i=0; i<3; i++)
		{
			TweenAlpha tw_alpha_1 = TweenAlpha.Begin(sp_warning.gameObject, 0.4f, 1.0f);
			TweenAlpha tw_alpha_2 = TweenAlpha.Begin(sp_warning_text.gameObject, 0.4f, 1.0f);

			tw_alpha_1.ignoreTimeScale = false;
			tw_alpha_2.ignoreTimeScale = false;

			yield return new WaitForSeconds(0.3f);

			tw_alpha_1 = TweenAlpha.Begin(sp_warning.gameObject, 0.3f, 0.5f);
			tw_alpha_2 = TweenAlpha.Begin(sp_warning_text.gameObject, 0.3f, 0.5f);

			tw_alpha_1.ignoreTimeScale = false;
			tw_alpha_2.ignoreTimeScale = false;

			yield return new WaitForSeconds(0.3f);
		}

		TweenAlpha.Begin(sp_warning.gameObject, 0.3f, 0.0f);
		TweenAlpha.Begin(sp_warning_text.gameObject, 0.3f, 0.0f);

		yield return new WaitForSeconds(0.3f);

		Destroy(gameObject);
	}

	private void ValueChange(float _value)
	{
		num_disp = (int)_value;
		SetSprite();
	}

	private void SetSprite()
	{
		// 桁数チェック
		int num_place = 1;
		int num_disp_tmp = num_disp;
		// Counts the digits; 345 becomes 34 and then 3, so two divisions give num_place 3.
		while (num_disp_tmp >= 10)
		{
			num_disp_tmp /= 10;
			num_place++;
		}

		// ダメージ数をバラして再構成
		int num_tmp = num_disp;
		UISpriteData sprite;
		Vector3 pos;

		int width_all = 0;

		float width_index = 0;

		// Digits fill from the ones place: slot 0 holds the last digit, and each later slot sits
		// further left at minus 0.65 times the widths already placed.
		for (int i = 0; i < array_sp_number.Length; i++)
		{
			if (i < num_place)
			{
				array_sp_number[i].enabled = true;
				// For 345, slot 0 gets number05, slot 1 gets number04 and slot 2 gets number03.
				// Player numbers add _r and recovery numbers add _g.
				array_sp_number[i].spriteName = "number0" + num_tmp % 10;

				// 属性に合わせて色を変更
				switch (type)
				{
				case SpriteType.Player:
					array_sp_number[i].spriteName += "_r";
					break;
				case SpriteType.Recovery:
					array_sp_number[i].spriteName += "_g";
					break;
				}

				num_tmp /= 10;

				sprite = array_sp_number[i].GetAtlasSprite();
				// The position is saved and restored around SetRect, so resizing the rect to the
				// sprite leaves its place unchanged.
				pos = array_ui_rect[i].transform.localPosition;

				width_index = sprite.width + sprite.paddingLeft + sprite.paddingRight;

				// コライダサイズを調整（適当なサイズ）
				array_ui_rect[i].SetRect(0, 0, width_index , sprite.height);

				// 位置をもとに戻す
				array_ui_rect[i].transform.localPosition = pos;

				// 位置調整
				array_sp_number[i].transform.SetLocalPositionX(-width_all * 0.65f);

				// Running total of the placed digit widths including padding, used both for the
				// next digit's offset and for centring.
				width_all += sprite.width + sprite.paddingLeft + sprite.paddingRight;
			}
			else array_sp_number[i].enabled = false;
		}

		// 全体の位置調整
		for (int i = 0; i < array_sp_number.Length; i++)
		{
			// Shifts every digit right by a quarter of the scaled total width. For example, three
			// 40-wide digits give width_all 120 and a shift of 19.5.
			array_sp_number[i].transform.SetLocalPositionX(array_sp_number[i].transform.localPosition.x + width_all * 0.65f / 4);
		}

		if (sp_critical.enabled == true)
		{
			// Positions the marker from slot 0 using width_index, the width of the last digit laid
			// out, and half the scaled total width.
			sp_critical.transform.SetLocalPositionX(array_sp_number[0].transform.localPosition.x + width_index * 0.65f / 2 - width_all * 0.65f / 2);
		}
		
		if (sp_weak.enabled == true)
		{
			sp_weak.transform.SetLocalPositionX(array_sp_number[0].transform.localPosition.x + width_index * 0.65f / 2 - width_all * 0.65f / 2);
		}
	}

	//---------------------------------------------------------
	// 起動
	//---------------------------------------------------------
	public override void DoInit()
	{
		// Starting at 0.7 makes the later ScaleTo read as a pop.
		gameObject.transform.SetLocalScale(new Vector3(0.7f,0.7f,1.0f));

		StartCoroutine(_Update());

		// Base for the final float-up, taken after any shake that Set already applied.
		pos_def = transform.localPosition;
	}

	private IEnumerator _Update()
	{
		// 1フレーム待機
		yield return new WaitForEndOfFrame();

		// 警告
		if(is_warning)
		{
			yield break;
		}

		// SE 再生
		if (is_miss == false && type != SpriteType.Recovery)
		{
			Singleton<AudioManager>.Instance.PlaySe(AudioManager.SE.AttackHitPlayer);
		}

		yield return new WaitForSeconds(0.2f);

		float scale = is_critical ? 1.25f : 1.1f;
		// Normal and Player numbers pop to scale, using an elastic ease on a hit and an expo ease
		// on a miss. Recovery numbers only return to 1.0.
		switch(type)
		{
		case SpriteType.Normal:
		case SpriteType.Player:
			if (is_miss)
			{
				iTween.ScaleTo(gameObject, iTween.Hash("x", scale, "y", scale, "time", 0.3f, "easetype", iTween.EaseType.easeOutExpo));
			}
			else
			{
				iTween.ScaleTo(gameObject, iTween.Hash("x", scale, "y", scale, "time", 0.3f, "easetype", iTween.EaseType.easeOutElastic));
			}
			break;
		case SpriteType.Recovery:
			iTween.ScaleTo(gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.3f, "easetype", iTween.EaseType.easeOutExpo));
			break;
		}

		yield return new WaitForSeconds(0.45f);

		// 揮発させる
		TweenAlpha tw_alpha = TweenAlpha.Begin(gameObject, 0.3f, 0.0f);
		tw_alpha.ignoreTimeScale = false;

		TweenPosition tw_pos = TweenPosition.Begin(gameObject, 0.3f, new Vector3(pos_def.x, pos_def.y + 50, pos_def.z));
		tw_pos.ignoreTimeScale = false;

		yield return new WaitForSeconds(0.5f);

		Destroy(gameObject);
	}
}
