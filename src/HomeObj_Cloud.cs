/*
 * Drifts one cloud and its shadow at a random speed, scaled through SystemCalc.DeltaTime.
 * SetMoveUnit, run at init and on each HomeObj respawn, re-rolls the speed and the cloud picture.
 */
using UnityEngine;
using CommonLib;

/// <summary>
/// ホーム画面背景物[雲]
/// </summary>
public class HomeObj_Cloud : BaseTask
{
	public UISprite sp_cloud;		//!< 雲画像
	public UISprite sp_shadow;		//!< 影画像

	float move_x;
	float move_y;
	readonly int CLOUD_MAX = 5;		//!< 雲の種類の最大値

	public void SetMoveUnit()
	{
		this.move_x = Random.Range( 25.0f, 26.0f );
		// A positive x and a negative y make the cloud drift right and down, toward the bounds
		// HomeObj checks.
		this.move_y = Random.Range( -15.0f, -16.0f );
		
		// 雲の種類をランダム化
		int cloud_id = Random.Range(0, CLOUD_MAX) + 1;
		sp_cloud.spriteName = "cloud0"+cloud_id;
		sp_shadow.spriteName = "cloud0"+cloud_id+"_shadow";

		// 切り抜きに併せて大きさを変化
		UISpriteData sprite = sp_cloud.GetAtlasSprite();
		UIRect rect = sp_cloud.GetComponent<UIRect>();
		Vector3 old_pos = rect.transform.localPosition;
		// The width adds the left and right atlas padding while the height uses the raw sprite
		// height. The position is saved before SetRect and restored after it, so only the size
		// changes.
		rect.SetRect( 0, 0, sprite.width+sprite.paddingLeft+sprite.paddingRight, sprite.height );

		rect.transform.localPosition = old_pos;
		sprite = sp_shadow.GetAtlasSprite();
		rect = sp_shadow.GetComponent<UIRect>();
		old_pos = rect.transform.localPosition;
		rect.SetRect( 0, 0, sprite.width+sprite.paddingLeft+sprite.paddingRight, sprite.height );
		rect.transform.localPosition = old_pos;
	}

	public override void DoInit()
	{
		SetMoveUnit();
	}
	
	public override void DoUpdate()
	{
		transform.SetLocalPositionX( gameObject.LocalPos().x + SystemCalc.DeltaTime(this.move_x) );
		transform.SetLocalPositionY( gameObject.LocalPos().y + SystemCalc.DeltaTime(this.move_y) );
	}
}
