/*
 * Shows quest banners by loading one texture per configured name from Resources under
 * Image/Banner. It uses the event name list while a DUNGEON, TRAM or DUNGEON_2 event is active,
 * and the normal list otherwise. Banner objects beyond the chosen list's length are deactivated.
 * OnClickBanner opens the dungeon event web view, but only for the first banner during a dungeon
 * event.
 */
using UnityEngine;

public class BannerScrollQuest : BannerScroll
{
	// ------------------------------------------------
	public UITexture[] array_tex_banner;
	// ------------------------------------------------
    [SerializeField] [Header( "--- イベント時 ------------" )]
    string[] array_event_str;
	// ------------------------------------------------
    [SerializeField] [Header( "--- 通常時     ------------" )]
    string[] array_normal_str;
	// ------------------------------------------------

	#region ---------▼NGUIから呼ぶ▼---------
	public void OnClickBanner() {
		if( NiftyNetwork.Instance.CheckEvent( NiftyNetwork.EVENT_KIND.DUNGEON ) || 
			NiftyNetwork.Instance.CheckEvent( NiftyNetwork.EVENT_KIND.DUNGEON_2 ) ) {
			// Only the first banner reacts, and only for DUNGEON or DUNGEON_2; TRAM fills the
			// event banners in DoUpdateBanner, but clicks then do nothing.
			if( banner_idx == 0 ) {
				DialogManager.Instance.OpenWebView( DialogWebView.Type.DungeonEvent );
			}
		}
    }
	#endregion

    /// <summary>
    /// バナーを更新
    /// </summary>
    public void DoUpdateBanner()
    {
		if( NiftyNetwork.Instance.CheckEvent( NiftyNetwork.EVENT_KIND.DUNGEON ) || 
			NiftyNetwork.Instance.CheckEvent( NiftyNetwork.EVENT_KIND.TRAM ) ||
			NiftyNetwork.Instance.CheckEvent( NiftyNetwork.EVENT_KIND.DUNGEON_2 )
			) {
			// ------------------------------------------------
			// 先頭にセット
			// ------------------------------------------------
			this.banner_idx = 0;
			this.wait = WAIT_SCROLL_TIME;
			this.center_on_child.CenterOn( this.array_banner_transform[this.banner_idx] );
			// ------------------------------------------------
			// EVENT
			// ------------------------------------------------
			for( int i = 0, length = this.array_banner_transform.Length; i < length; i++ ) {
				// With three banner transforms and two event names, banners 0 and 1 stay active
				// and banner 2 is hidden; textures are set only for the first two slots.
				this.array_banner_transform[ i ].gameObject.SetActive( i < this.array_event_str.Length );
			}
			for( int i = 0, length = this.array_event_str.Length; i < length; i++ ) {
				this.array_tex_banner[ i ].mainTexture = Resources.Load( "Image/Banner/" + array_event_str[ i ] ) as Texture;
			}
		}
		else {
			// ------------------------------------------------
			// NORMAL
			// ------------------------------------------------
			for( int i = 0, length = this.array_banner_transform.Length; i < length; i++ ) {
				this.array_banner_transform[ i ].gameObject.SetActive( i < this.array_normal_str.Length );
			}
			for( int i = 0, length = this.array_normal_str.Length; i < length; i++ ) {
				this.array_tex_banner[ i ].mainTexture = Resources.Load( "Image/Banner/" + array_normal_str[ i ] ) as Texture;
			}
		}
    }
}
