/*
 * Shows an enemy image surrounded by particles. Set loads the texture and its mask for an item id.
 * Start fades the image in and scales it from zero to a size taken from the item data. It stops
 * the particles at 0.4 s, doubles the image's size while fading it at 1.3 s, and destroys the
 * object at 1.8 s.
 */
using UnityEngine;
using CommonLib;

public class Effect_MonsterSphere : BaseTask
{
	public UITexture tex_monster ;
	public ParticleSystem[] array_ps ;
	private int enchant_id ;

	public void Set( int _enchant_id )
	{
		ExcelData_Item.ItemData item_data = DatabaseManager.Item.GetItemDataAtId( _enchant_id ) ;
		tex_monster.mainTexture = (Texture2D)Resources.Load("Image/Enemy/" + item_data.texture) ;
		tex_monster.material.SetTexture( "_Mask" , (Texture2D)Resources.Load("Image/Enemy/" + item_data.texture + "Mask") ) ;
		enchant_id = _enchant_id ;
	}

	/// <summary>
	/// Start reads enchant_id, so Set has to be called before Unity runs Start for this object.
	/// </summary>
	void Start()
	{
		for( int i = 0 ; i < array_ps.Length ; i++ )
		{
			// Simulate(5f) advances each system by five seconds, so particles appear already
			// spread out on the first frame.
			array_ps[i].Simulate( 5f ) ;
			array_ps[i].Play() ;
		}
		tex_monster.alpha = 0 ;
		TweenAlpha tw_alpha = TweenAlpha.Begin( tex_monster.gameObject , 0.2f , 0.8f ) ;
		tw_alpha.ignoreTimeScale = false ;
		
		ExcelData_Item.ItemData item_data = DatabaseManager.Item.GetItemDataAtId( enchant_id ) ;
		// For example, an item size of 3.18 gives a target scale of 2.
		float size_scale = item_data.size / 1.59f ;

		tex_monster.gameObject.transform.SetLocalScaleToZero() ;
		iTween.ScaleTo( tex_monster.gameObject , iTween.Hash( "x" , size_scale , "y" , size_scale , "time" , 0.8f , "easetype" , iTween.EaseType.easeOutBack ) ) ;
		
		TaskManager.WaitAfterExec(0.4f,()=>{
			for( int i = 0 ; i < array_ps.Length ; i++ )
			{
				array_ps[i].Stop() ;
			}
		}) ;
		TaskManager.WaitAfterExec(1.3f,()=>{
			iTween.ScaleTo( tex_monster.gameObject , iTween.Hash( "x" , size_scale*2f , "y" , size_scale*2f , "time" , 0.3f , "easetype" , iTween.EaseType.linear ) ) ;
			tw_alpha = TweenAlpha.Begin( tex_monster.gameObject , 0.3f , 0 ) ;
			tw_alpha.ignoreTimeScale = false ;
		}) ;
		TaskManager.WaitAfterExec(1.8f,()=>{
			Destroy( gameObject ) ;
		}) ;
	}
}
