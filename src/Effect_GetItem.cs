/*
 * Pops an item icon at a given position. Set stores the item id and position and starts a
 * coroutine. The coroutine spawns an item unit under the main UI, scales it up from zero while it
 * hops up and bounces back, and fades it out. It destroys the unit and this object after about 4.2
 * s.
 */
using UnityEngine;
using System.Collections;
using CommonLib;

public class Effect_GetItem : BaseTask
{
	private ItemUnit item_unit ;

	private int item_id ;
	private Vector3 pos ;

	public void Set(int _item_id , Vector3 _pos)
	{
		item_id = _item_id ;
		pos = _pos ;
		StartCoroutine(_Update());
	}

	private IEnumerator _Update()
	{
		GameObject item ;
		item = NGUITools.AddChild(UiMainGame.Instance.gameObject,(GameObject)Resources.Load("Item/Item_Unit")) ;
		item.transform.SetLocalPosition( pos ) ;
		item_unit = item.GetComponent<ItemUnit>() ;
		item_unit.SetData(DatabaseManager.Item.GetItemDataAtId( item_id )) ;
		item_unit.SetCol(false) ;
		item_unit.SetNoneFrame();
		item.transform.SetLocalScaleToZero();
		iTween.ScaleTo( item , iTween.Hash( "x",2.25f,"y",2.25f,"time",0.5f,"easetype",iTween.EaseType.easeOutQuart ) ) ;
		// The hop reaches pos.y + 150 in 0.2 s, and the BounceIn tween then returns the icon to
		// pos over 0.5 s.
		TweenPosition tw_pos = TweenPosition.Begin( item, 0.2f, new Vector3(pos.x,pos.y + 150,pos.z) );
		tw_pos.ignoreTimeScale = false ;
		yield return new WaitForSeconds(0.2f);
		tw_pos = TweenPosition.Begin( item , 0.5f , pos );
		tw_pos.method = UITweener.Method.BounceIn ;

		yield return new WaitForSeconds(1f);
		TweenAlpha tw_alpha = TweenAlpha.Begin( item_unit.gameObject , 0.5f , 0 ) ;
		tw_alpha.ignoreTimeScale = false ;
		iTween.ScaleTo( item , iTween.Hash( "x",2.25f,"y",2.25f,"time",0.5f,"easetype",iTween.EaseType.linear ) ) ;

		yield return new WaitForSeconds(3f);
		GameObject.Destroy(item_unit.gameObject);
		GameObject.Destroy(this.gameObject);
	}
}
