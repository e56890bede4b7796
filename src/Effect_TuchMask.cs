/*
 * Each Play resets the texture to zero scale and white and stops any iTween running on it. It then
 * grows the texture to full scale in 0.15 s while fading it out over 0.2 s. DoInit only hides it.
 */
using UnityEngine;
using CommonLib;


/// <summary>
/// マスク (タッチ)
/// </summary>
public class Effect_TuchMask : BaseTask
{
	private const float ALPHA_SPEED = 0.2f ;
	private const float TWEEN_SPEED = 0.15f ;

	public UITexture tex_back ;
	

	public override void DoInit()
	{
		tex_back.transform.SetLocalScaleToZero() ;
	}

	public void Play()
	{
		tex_back.transform.SetLocalScaleToZero() ;
		tex_back.color = Color.white ;
		iTween.Stop( tex_back.gameObject ) ;
		TweenAlpha tw_alpha = TweenAlpha.Begin( tex_back.gameObject , ALPHA_SPEED , 0 ) ;
		tw_alpha.ignoreTimeScale = false ;
		iTween.ScaleTo( tex_back.gameObject , iTween.Hash("x",1f , "y" , 1f , "time" , TWEEN_SPEED , "easetype" , iTween.EaseType.linear ) ) ;
	}
}
