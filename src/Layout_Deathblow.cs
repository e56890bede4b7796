/*
 * Shows the special-move name popup: Show fills the label with the current weapon's skill name and
 * animates it in, and Close hides it again.
 */
using UnityEngine;
using CommonLib;

// 必殺演出用クラス
public class Layout_Deathblow : CommonLib.BaseTask {
	
	public GameObject	root_name;
	public UILabel		label_name;
	public UIWidget		widget_name;		// アルファ用のWidget
	private TweenAlpha	tw_alpha;
	
	//--------------------------------------
	// Public function
	//--------------------------------------
	public void Show() {
		root_name.SetActive(true);
		label_name.text = ItemManager.GetItemData( PlayerManager.CurrentWeaponGuid ).ItemData.skill_name;
		
		// Starts at double size and fully transparent, then shrinks to 1 over 0.5 s with an
		// elastic ease while fading in over 0.25 s.
		root_name.transform.SetLocalScale( new Vector3( 2, 2, 0) );	// 大きさ初期化
		iTween.ScaleTo( root_name.gameObject, iTween.Hash(  "x", 1, "y", 1, "time", 0.50f, "easetype", iTween.EaseType.easeInOutElastic ) );
		
		widget_name.alpha = 0; 			// 初期は見えない状態に
		tw_alpha = TweenAlpha.Begin( root_name, 0.25f, 1.0f );
		tw_alpha.ignoreTimeScale = false;
	}
	
	public void Close() {
		root_name.SetActive(false);
	}
}
