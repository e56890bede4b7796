/*
 * Animates the home screen's background birds, clouds and placed animations. DoInit initialises
 * each of them and DoUpdate advances them every frame. The root is kept on obj_background's local
 * position. A bird flock is respawned near the bottom once every bird has drifted to the upper
 * left. Any cloud that leaves its region is re-rolled and placed at a free spot on the left or top
 * edge, or hidden if no free spot is found.
 */
using UnityEngine;
using CommonLib;

/// <summary>
/// ホーム画面背景物
/// </summary>
public class HomeObj : BaseTask
{
	public GameObject		obj_background;			//!< 移動リングのターゲット
	public HomeObj_Bird[]	array_bird;				//!< 鳥
	public HomeObj_Cloud[]	array_cloud;			//!< 雲
	public SimpleAnim[]		array_obj;				//!< 配置物

	/// <summary>
	/// Only clouds at index 0 and 1 get the random start offset, of up to ±30 in x and ±80 in y.
	/// </summary>
	readonly int RAND_POS_INIT_CLOUD = 2;		//!< 初期起動時にランダムで位置設定する個数分

	public override void DoInit()
	{
		for( int i=0; i<array_bird.Length; ++i )	array_bird[i].DoInit();
		for( int i=0; i<array_cloud.Length; ++i )
		{
			array_cloud[i].DoInit();

			// 最初はランダムで位置調整
			if( i < RAND_POS_INIT_CLOUD )
			{
				array_cloud[i].transform.SetLocalPositionX( array_cloud[i].transform.localPosition.x + Random.Range(-30.0f, 30.0f) );
				array_cloud[i].transform.SetLocalPositionY( array_cloud[i].transform.localPosition.y + Random.Range(-80.0f, 80.0f) );
			}
		}
		for( int i=0; i<array_obj.Length; ++i )		array_obj[i].DoInit();
	}
	
	public override void DoUpdate()
	{
		// Copied every frame, so the whole decoration set follows obj_background.
		transform.localPosition = obj_background.LocalPos();
		
		// 鳥
		bool is_search = true;
		foreach( var bird in array_bird )
		{
			bird.DoUpdate();

			// is_search stays true only if every bird has x <= -820 and y >= 630. Bird speeds push
			// them left and up, so this means the whole flock has left the screen.
			if( bird.transform.localPosition.x > -820.0f || bird.transform.localPosition.y < 630.0f )
			{
				is_search = false;
			}
		}
		if( is_search )
		{
			float init_area = Random.Range( 20.0f, 700.0f );
			// Birds 0..rand_id are reused and the rest are hidden, so the new flock has from one
			// bird up to the full array.
			int rand_id = Random.Range( 0, array_bird.Length );
			for( int i=0; i<array_bird.Length; ++i )
			{
				if( i > rand_id )
				{
					array_bird[i].gameObject.SetActive(false);
					continue;
				}
				
				array_bird[i].gameObject.SetActive(true);
				array_bird[i].SetMoveUnit();
				// The birds are spaced 30 apart from a shared random start. For example, init_area
				// 100 puts bird 2 at about x 160±10, with y between -650 and -680.
				array_bird[i].transform.SetLocalPosition( init_area + 30.0f*i + Random.Range(-10.0f, 10.0f), Random.Range(-650.0f, -680.0f), 0.0f );
			}
		}
		
		// 雲
		for( int i=0; i<array_cloud.Length; ++i )
		{
			array_cloud[i].DoUpdate();
			// A cloud stays put while x <= 980 and y >= -648. Crossing either bound triggers a
			// respawn.
			if( array_cloud[i].gameObject.LocalPos().x <= 980.0f && array_cloud[i].gameObject.LocalPos().y >= -648.0f )	continue;
			
			array_cloud[i].SetMoveUnit();
			// Re-enables a cloud hidden by an earlier failed search so it gets a new placement. A
			// hidden cloud keeps moving out of range and retries every frame.
			if( !array_cloud[i].gameObject.activeSelf )		array_cloud[i].gameObject.SetActive(true);
			
			// 抽選場所を決定(かぶりが出ないように抽選)
			Vector3 home_pos = Vector3.zero;
			bool is_search_pos = true;
			int polling_cnt = 100;
			// Picks the spawn edge: a left column at x -770 with y in -200..400, or a top row at y
			// 750 with x in -440..0.
			if( SystemCalc.IsRandFlg() )
			{
				while( is_search_pos )
				{
					home_pos = new Vector3( -770.0f, Random.Range(-200.0f, 400.0f), 0.0f );
					is_search_pos = false;
					for( int j=0; j<array_cloud.Length; ++j )
					{
						// A candidate is rejected if IsHitCheckSphere, with size 100 on both
						// sides, reports a hit against any other cloud's current position.
						if( i != j && SystemCalc.IsHitCheckSphere( home_pos, array_cloud[j].transform.localPosition, 100.0f, 100.0f ) )
						{
							is_search_pos = true;
						}
					}
					
					--polling_cnt;
					if( polling_cnt < 0 )		break;
				}
			}
			else
			{
				while( is_search_pos )
				{
					home_pos = new Vector3( Random.Range(-440, 0.0f), 750.0f, 0.0f );
					is_search_pos = false;
					for( int j=0; j<array_cloud.Length; ++j )
					{
						if( i != j && SystemCalc.IsHitCheckSphere( home_pos, array_cloud[j].transform.localPosition, 100.0f, 100.0f ) )
						{
							is_search_pos = true;
						}
					}
					
					--polling_cnt;
					if( polling_cnt < 0 )		break;
				}
			}

			// 雲が取れなかった場合はオブジェを消して終わり
			if( polling_cnt < 0 )		array_cloud[i].gameObject.SetActive(false);
			else						array_cloud[i].transform.SetLocalPosition( home_pos );
		}
		
		// 配置物
		for( int i=0; i<array_obj.Length; ++i )
		{
			array_obj[i].DoUpdate();
		}
	}
}
