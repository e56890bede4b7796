/*
 * Sizes the left and right frame sprites to fill the margins when the screen is wider than the UI
 * design area.
 */
using UnityEngine;
using CommonLib;

// 黒フレーム
public class SideFrame : MonoBehaviour {

	public UISprite	sp_left;
	public UISprite	sp_right;

	void Start () {
		float fAsp = ScreenManager.UI_Root.manualHeight * (ScreenManager.Aspect) - ScreenManager.UI_Root.manualWidth;		// 左右計算で余ってる部分
		if( fAsp > 0 ){
			float rScale = (float)Screen.height / ScreenManager.UI_Root.manualHeight;		// UIの標準(height)を基準とした時のspriteのスケールのscale
			float rAspScale = (float)Screen.width / ( ScreenManager.UI_Root.manualWidth*rScale );
			// Horizontal overflow in design units: the screen width scaled by the height ratio,
			// minus the design width.
			float exWidth = ScreenManager.UI_Root.manualWidth * rAspScale - ScreenManager.UI_Root.manualWidth;		// 標準(縦)で考えた時の余白サイズ
			
			Vector3 pos;
			pos = sp_left.transform.localPosition;
			// Half the overflow per side, floored to a multiple of 64 plus one more step. For
			// exWidth 200, 100/64 floors to 1, giving 2×64 = 128.
			float newWidth = ((int)(exWidth/2/64)+1)*64;
			sp_left.SetRect( 0, 0, newWidth, ScreenManager.UI_Root.manualHeight / sp_left.transform.localScale.x );
			// Position is saved before SetRect and restored afterwards so resizing does not move
			// the sprite.
			sp_left.transform.SetLocalPosition(pos);
			
			pos = sp_right.transform.localPosition;
			sp_right.SetRect( 0, 0, newWidth, ScreenManager.UI_Root.manualHeight / sp_right.transform.localScale.x );
			sp_right.transform.SetLocalPosition(pos);
		}
	}
}
