/*
 * Shows the current dungeon and area names as an opening banner. DoInit fills both labels and
 * starts a coroutine. The coroutine opens the backing sprite vertically, slides the labels in from
 * the right to the centre, holds them, slides them out to the left and collapses the sprite. It
 * destroys the object about 3.1 s after it starts (0.2 + 1.2 + 0.2 + 1.5).
 */
using UnityEngine;
using System.Collections;
using CommonLib;

public class Effect_DungeonOpening : BaseTask
{
	public UILabel label_dungeon ;
	public UILabel label_area ;
	public UISprite sp_back ;

	public override void DoInit()
	{
		string _dungeon_name = MainGameManager.CurrentDungeonName ;
		string _st = string.Empty ;
		// Tries the replace marker followed by each digit from 0 to 5 and strips only the first
		// match. For example, a name containing the marker with 3 loses that text and the loop
		// stops, so a marker with a later digit would stay in the label.
		for( int i = 0 ; i <= 5 ; i++ )
		{
			_st = StringTable.DUNGEON_NAME_REPLACE + i.ToString("0") ;
			if( _dungeon_name.Contains( _st ) )
			{
				Debug.Log("ダンジョン置き換え  ＝＞　" + _st ) ;
				_dungeon_name = _dungeon_name.Replace( _st , string.Empty ) ;
				break ;
			}
		}
		label_dungeon.text = _dungeon_name;
		label_area.text = MainGameManager.CurrentAreaName;
		StartCoroutine(_Update());
	}

	private IEnumerator _Update()
	{
		// 位置を初期化
		label_dungeon.transform.SetLocalPositionX(2000);
		label_area.transform.SetLocalPositionX(2000);
		sp_back.transform.SetLocalScale( new Vector3(1,0,1) ) ;

		// サイズ
		TweenScale tw_scale_sp = TweenScale.Begin( sp_back.gameObject , 0.5f, Vector3.one );
		tw_scale_sp.ignoreTimeScale = false ;
		// 横移動
		TweenPosition tw_pos_d_label = TweenPosition.Begin( label_dungeon.gameObject , 0.8f , new Vector3( 0 , label_dungeon.gameObject.LocalPos().y , label_dungeon.gameObject.LocalPos().z ) );
		tw_pos_d_label.ignoreTimeScale = false ;
		tw_pos_d_label.method = UITweener.Method.EaseInOut ;
		// The area label starts 0.2 s after the dungeon label, so the two slides are staggered.
		yield return new WaitForSeconds(0.2f);
		TweenPosition tw_pos_a_label = TweenPosition.Begin( label_area.gameObject , 0.8f , new Vector3( 0 , label_area.gameObject.LocalPos().y , label_area.gameObject.LocalPos().z ) );
		tw_pos_a_label.ignoreTimeScale = false ;
		tw_pos_a_label.method = UITweener.Method.EaseInOut ;
		yield return new WaitForSeconds(1.2f);
		tw_pos_d_label = TweenPosition.Begin( label_dungeon.gameObject , 0.8f , new Vector3( -2000 , label_dungeon.gameObject.LocalPos().y , label_dungeon.gameObject.LocalPos().z ) );
		yield return new WaitForSeconds(0.2f);
		tw_pos_a_label = TweenPosition.Begin( label_area.gameObject , 0.8f , new Vector3( -2000 , label_area.gameObject.LocalPos().y , label_area.gameObject.LocalPos().z ) );
		// サイズ
		tw_scale_sp = TweenScale.Begin( sp_back.gameObject , 0.5f, new Vector3(1,0,1) );
		yield return new WaitForSeconds(1.5f);
		GameObject.Destroy(this.gameObject);
	}
}
