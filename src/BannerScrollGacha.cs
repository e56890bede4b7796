/*
 * Fills the gacha banner slots with textures loaded from Resources under Image/Banner. It uses an
 * event layout when NiftyNetwork reports any of four event kinds, and a normal layout otherwise.
 * DoUpdateBanner walks the per-tier counts in order and writes through one running slot counter,
 * so the tiers occupy consecutive slots. SR and HR names are drawn at random from inspector-set
 * pools and redrawn until unique within their tier. Focus and monster names load in fixed array
 * order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BannerScrollGacha : BannerScroll
{
	// ------------------------------------------------
	// Gacha画像配列
	// ------------------------------------------------
	public UISprite[] array_sp_rate_up;
    /// <summary>
    /// Filled in order by the slot counter in DoUpdateBanner; array_sp_rate_up uses the same index,
    /// so a rate-up marker belongs to the banner in the same slot.
    /// </summary>
    public UITexture[] array_tex_banner;

	// ------------------------------------------------
	// EVENT
	// ------------------------------------------------
	[Header( "EV:枠数設定" )]
    [Header("--- イベント時 ------------")]
    [SerializeField]
    int[] array_str_event_setting;
    /// <summary>
    /// Focus banners come first during an event, and their count is this array's length, not entry
    /// 0 of array_str_event_setting.
    /// </summary>
    [SerializeField]
    [Header( "EV:フォーカス枠" )]
    string[] array_str_event_focus;
    [SerializeField]
    [Header( "EV:SR枠" )]
    string[] array_str_event_sr;
    [SerializeField]
    [Header( "EV:HR枠" )]
    string[] array_str_event_hr;
    [SerializeField]
    [Header( "EV:モン魂枠" )]
    string[] array_str_event_monster;

    /// <summary>
    /// The normal layout has no focus tier, so setting entry 0 is the SR count and entry 1 the HR
    /// count; a third entry only lets the monster tier run, whose count comes from the monster list
    /// length.
    /// </summary>
    [Header( "--- 通常時     ------------" )]
    // ------------------------------------------------
	// NORMAL
	// ------------------------------------------------
	[SerializeField]	[Header( "枠数設定" )]
    int[] array_str_normal_setting;
    // ------------------------------------------------
    [SerializeField]    [Header( "SR枠" )]
    string[] array_str_normal_sr;
    // ------------------------------------------------
    [SerializeField]    [Header( "HR枠" )]
    string[] array_str_normal_hr;
    // ------------------------------------------------
    [SerializeField]    [Header( "モン魂枠" )]
    string[] array_str_normal_monster;
    // ------------------------------------------------

	// 重複していないか
	List<string> list_tex_name;
	/// <summary>
	/// The taken-name list is cleared at the start of each random tier, so uniqueness holds within
	/// SR and within HR separately, not across them.
	/// </summary>
	bool is_overlap = false;

	string lottery_name = string.Empty;
    /// <summary>
    /// バナーを更新
    /// </summary>
    public void DoUpdateBanner()
    {
		// All markers are hidden first, and only the event focus loop turns any back on, so the
		// normal layout shows none.
		foreach( UISprite spr in array_sp_rate_up ) {
			spr.enabled = false;
		}

		if( list_tex_name == null ) {
			list_tex_name = new List<string>();
		}
		list_tex_name.Clear();

        if ( NiftyNetwork.Instance.CheckEvent( NiftyNetwork.EVENT_KIND.DUNGEON ) || 
             NiftyNetwork.Instance.CheckEvent( NiftyNetwork.EVENT_KIND.BOSS ) || 
			NiftyNetwork.Instance.CheckEvent( NiftyNetwork.EVENT_KIND.TRAM ) ||
			NiftyNetwork.Instance.CheckEvent( NiftyNetwork.EVENT_KIND.DUNGEON_2 )
			) {
			// ------------------------------------------------
			// 先頭にセット
			// ------------------------------------------------
			this.banner_idx = 0;
			// Only the event layout resets the scroll to the first banner before refilling, so the
			// focus banners are what shows first.
			this.wait = WAIT_SCROLL_TIME;
			this.center_on_child.CenterOn( this.array_banner_transform[this.banner_idx] );

			int cnt = 0;
			// ------------------------------------------------
			// EVENT_GACHAイベント時はここで枠直す
			// ------------------------------------------------
			for( int i = 0, length = array_str_event_setting.Length; i < length; i++ ) {
				// The length of array_str_event_setting decides which tiers run, and entries 1 and
				// 2 are the SR and HR counts. Example: one focus name, counts 3 and 2, and one
				// monster name give slot 0 focus, slots 1 to 3 SR, slots 4 and 5 HR, and slot 6
				// monster.
				switch( i ) {
					// フォーカス
					case 0:
						for( int k = 0, length_k = array_str_event_focus.Length; k < length_k; k++ ) {
                            array_tex_banner[ cnt ].mainTexture = Resources.Load( "Image/Banner/" + array_str_event_focus[ k ] ) as Texture2D;
                            this.array_sp_rate_up[ cnt ].enabled = true;
                            cnt++;
						}
                        break;
					// SR
					case 1:
						list_tex_name.Clear();
						for( int k = 0; k < array_str_event_setting[ i ]; k++ ) {
							lottery_name = array_str_event_sr[UnityEngine.Random.Range( 0, array_str_event_sr.Length )];
							is_overlap = false;

							// After the first pick in a tier, the initial draw is discarded, and
							// names are redrawn until SystemCalc.CheckMatch finds no match among
							// the names already taken in this tier.
							if (list_tex_name.Count > 0) {
								while (!is_overlap) {
									is_overlap = true;
									lottery_name = array_str_event_sr[UnityEngine.Random.Range( 0, array_str_event_sr.Length )];
									foreach (string name in list_tex_name) {
										if (SystemCalc.CheckMatch(name, lottery_name)) {
											is_overlap = false;
										}
									}
								}
							}

                            // Because of the as Texture2D cast, a missing asset or one of another
                            // type leaves the slot's texture null.
                            array_tex_banner[ cnt ].mainTexture = Resources.Load( "Image/Banner/" + lottery_name ) as Texture2D;
							cnt++;
							list_tex_name.Add(lottery_name);
						}
                        break;
					// HR
					case 2: 
						list_tex_name.Clear();
						for( int k = 0; k < array_str_event_setting[ i ]; k++ ) {
							lottery_name = array_str_event_hr[UnityEngine.Random.Range( 0, array_str_event_hr.Length )];
							is_overlap = false;

							if (list_tex_name.Count > 0) {
								while (!is_overlap) {
									is_overlap = true;
									lottery_name = array_str_event_hr[UnityEngine.Random.Range(0, array_str_event_hr.Length)];
									foreach (string name in list_tex_name) {
										if (SystemCalc.CheckMatch(name, lottery_name)) {
											is_overlap = false;
										}
									}
								}
							}

                            array_tex_banner[ cnt ].mainTexture = Resources.Load( "Image/Banner/" + lottery_name ) as Texture2D;
							cnt++;
							list_tex_name.Add(lottery_name);
						}
						break;
					// Monster
					case 3:
						for( int k = 0; k < array_str_event_monster.Length; k++ ) {
							array_tex_banner[ cnt ].mainTexture = Resources.Load( "Image/Banner/" + array_str_event_monster[ k ] ) as Texture2D;
							cnt++;
						} 	
						break;
				}
			}
		}
		else {
			// ------------------------------------------------
			// 通常GACHAイベント時
			// ------------------------------------------------
			int cnt = 0;
			for (int i = 0, length = array_str_normal_setting.Length; i < length; i++ ) {
				switch( i ) {
					case 0:
						list_tex_name.Clear();
                        for( int k = 0; k < array_str_normal_setting[ i ]; k++ ) {
							lottery_name = array_str_normal_sr[UnityEngine.Random.Range( 0, array_str_normal_sr.Length )];
							is_overlap = false;

							if (list_tex_name.Count > 0) {
								while (!is_overlap) {
									is_overlap = true;
									lottery_name = array_str_normal_sr[UnityEngine.Random.Range(0, array_str_normal_sr.Length)];
									foreach (string name in list_tex_name) {
										if (SystemCalc.CheckMatch(name, lottery_name)) {
											is_overlap = false;
										}
									}
								}
							}

                            array_tex_banner[ cnt ].mainTexture = Resources.Load( "Image/Banner/" + lottery_name ) as Texture2D;
							cnt++;
							list_tex_name.Add(lottery_name);
                        }
						break;
					case 1:
						list_tex_name.Clear();
						for( int k = 0; k < array_str_normal_setting[ i ]; k++ ) {
							lottery_name = array_str_normal_hr[UnityEngine.Random.Range( 0, array_str_normal_hr.Length )];
							is_overlap = false;

							if (list_tex_name.Count > 0) {
								while (!is_overlap) {
									is_overlap = true;
									lottery_name = array_str_normal_hr[UnityEngine.Random.Range(0, array_str_normal_hr.Length)];
									foreach (string name in list_tex_name) {
										if (SystemCalc.CheckMatch(name, lottery_name)) {
											is_overlap = false;
										}
									}
								}
							}

							array_tex_banner[ cnt ].mainTexture = Resources.Load( "Image/Banner/" + lottery_name ) as Texture2D;
							cnt++;
							list_tex_name.Add(lottery_name);
						}
						break;
					case 2:
						// Monster names follow the SR and HR slots, in array order.
						for( int k = 0; k < array_str_normal_monster.Length; k++ ) {
							array_tex_banner[ cnt ].mainTexture = Resources.Load( "Image/Banner/" + array_str_normal_monster[ k ] ) as Texture2D;
							cnt++;
						}
						break;
				}
			}
		}
    }
}
