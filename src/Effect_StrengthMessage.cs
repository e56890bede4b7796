/*
 * Plays a message banner. DoInit starts a coroutine that opens the backing sprite vertically,
 * slides the label in from the right and holds it. It then slides the label out to the left, stops
 * the particles and collapses the sprite. Finally it calls the optional act_destroy callback and
 * destroys the object.
 */
using UnityEngine;
using System.Collections;
using CommonLib;
using System;

public class Effect_StrengthMessage : BaseTask
{
	public ParticleSystem[] array_ps ;
	public UILabel label_message;
	public UISprite sp_back;

	public Action act_destroy;

	public override void DoInit()
	{
		StartCoroutine(_Update());
	}
	
	private IEnumerator _Update()
	{
		// 位置を初期化
		label_message.transform.SetLocalPositionX(2000);
		sp_back.transform.SetLocalScale( new Vector3(1,0,1) ) ;

		// サイズ
		TweenScale tw_scale_sp = TweenScale.Begin( sp_back.gameObject , 0.5f, Vector3.one );
		tw_scale_sp.ignoreTimeScale = false ;
		// 横移動
		TweenPosition tw_pos_d_label = TweenPosition.Begin( label_message.gameObject , 0.4f , new Vector3( 0 , label_message.gameObject.LocalPos().y , label_message.gameObject.LocalPos().z ) );
		tw_pos_d_label.ignoreTimeScale = false ;
		tw_pos_d_label.method = UITweener.Method.EaseInOut ;
		yield return new WaitForSeconds(1.2f);
		tw_pos_d_label = TweenPosition.Begin( label_message.gameObject , 0.4f , new Vector3( -2000 , label_message.gameObject.LocalPos().y , label_message.gameObject.LocalPos().z ) );

		foreach( ParticleSystem ps in array_ps )
		{
			ps.Stop();
		}

		yield return new WaitForSeconds(0.2f);
		// サイズ
		tw_scale_sp = TweenScale.Begin( sp_back.gameObject , 0.5f, new Vector3(1,0,1) );
		yield return new WaitForSeconds(0.6f);
		// The callback runs about 2 s after DoInit (1.2 + 0.2 + 0.6), just before destruction, so
		// the caller learns when the banner ends.
		if( act_destroy != null ) act_destroy();
		GameObject.Destroy(this.gameObject);
	}
}
