/*
 * Runs the home-screen shop, switching between the purchase list and the in-app currency panel. It
 * sells stamina recovery, equipment and consumable slot expansions, and a 30-day ad removal for
 * orbs. Each orb purchase follows the same path: check a cap, then check the orb balance and offer
 * the currency panel if it is short. Next it shows a confirm dialog with the dialog chain held
 * open and sends the new orb total to the server. Local save values change only after the server
 * reports success; a failed connection loads the title scene. Real-money purchases go through the
 * store manager and then report the increased orb total. The ad-removal expiry is kept as a
 * DateTime binary string and compared against the network clock.
 */
using UnityEngine;
using System;

public class Layout_Shop : CommonLib.Singleton<Layout_Shop> {

	public const int PRICE_RECOVERY_STAMINA = 100;
	public const int PRICE_ADD_EQUIP_SLOT = 100;
	public const int PRICE_ADD_ITEM_SLOT = 100;
	public const int PRICE_NO_ADS = 1000;
	/// <summary>
	/// Orbs granted per store product, indexed like the IAB buttons and the store's product list;
	/// DoInit wires button i to OnClickIAB(i), so index 2 grants 1500.
	/// </summary>
	public int[] OrbPrice = new int[]{100,600,1500,4500,7500};

	public enum BuyCategory {
		Weapon,
		Equip,
		Item
	}

	public GameObject root_buy_list;
	public GameObject root_iab;

	public GameObject root_noads_disable;
	public GameObject root_noads_enable;
	public UILabel label_noads_limit;


	public UIButton[] array_button_iab;

	[SerializeField]
	private MotionTweenManager motionMenu;
	[SerializeField]
	private MotionTweenManager motionIab;

	private const float LIST_ROW_START_Y = 389f;
	private const float LIST_ROW_OFFSET  = -237f;


	/// <summary>
	/// Shows the purchase list, hides the currency panel and plays the menu motion.
	/// </summary>
	public void Open() 
	{
		root_iab.SetActive(false);
		root_buy_list.SetActive(true);

		motionMenu.StartMotion();

		// The back button is cleared while the item window closes, then rebound so that pressing
		// back returns to the home screen.
		CommonLib.Singleton<Scene_Home>.Instance.SetBackButton(false, null);

		CommonLib.Singleton<Window_Item>.Instance.Close(Window_Item.Mode.HOME);

		CommonLib.Singleton<Scene_Home>.Instance.SetBackButton(true,
			()=>{
				CommonLib.Singleton<Scene_Home>.Instance.OnClickHome();
			}
			);

		CheckNoAds();

		// A tutorial value of zero or less means the shop tutorial has not been seen. The
		// navigator's callback stores 1, so the navigator appears only until that callback has
		// run.
		if ( CommonLib.Singleton<SaveDataManager>.Instance.GetTutorialData(SaveDataManager.TUTORIAL_TYPE.SHOP) <= 0 ) {
			CommonLib.Singleton<DialogManager>.Instance.OpenNavigator(
				()=>{
					CommonLib.Singleton<SaveDataManager>.Instance.SetTutorialData(SaveDataManager.TUTORIAL_TYPE.SHOP,1);
				},
				ExcelData_Navigator.SceneType.TutorialShop
				);
		}
	}


	/// <summary>
	/// Runs the same expiry test as CheckNoAds, but touches the panels only when no expiry is
	/// stored. It clears IsNoAds without saving once the expiry has passed.
	/// </summary>
	public void CheckNoAds_Calc() 
	{
		if ( String.IsNullOrEmpty(SaveDataManager.NoAdsDateTime)) {
			root_noads_disable.SetActive(true);
			root_noads_enable.SetActive(false);
			return;
		}

		// NoAdsDateTime holds DateTime.ToBinary() as a decimal string, written by
		// OnClickAdsRemove.
		DateTime noadsEnd = DateTime.FromBinary( System.Convert.ToInt64(SaveDataManager.NoAdsDateTime));
		DateTime now = CommonLib.Singleton<NiftyNetwork>.Instance.GetClock();

		TimeSpan sp = noadsEnd - now;

		if ( sp.Days > 0 ) {


		} else {
			if ( noadsEnd > now ) {
				

			} else {
				SaveDataManager.IsNoAds = false;
			}
		}
	}

	/// <summary>
	/// Shows the enabled or disabled ad-removal panel and the remaining-days label. Once the expiry
	/// has passed, it clears IsNoAds.
	/// </summary>
	public void CheckNoAds() 
	{

		if ( String.IsNullOrEmpty(SaveDataManager.NoAdsDateTime)) {
				root_noads_disable.SetActive(true);
				root_noads_enable.SetActive(false);
				return;
		}

		DateTime noadsEnd = DateTime.FromBinary( System.Convert.ToInt64(SaveDataManager.NoAdsDateTime));
		DateTime now = CommonLib.Singleton<NiftyNetwork>.Instance.GetClock();

		Debug.Log("now:"+now.ToShortDateString());
		TimeSpan sp = noadsEnd - now;

		// TimeSpan.Days truncates, so 2 days 5 hours left gives Days 2 and the label shows 3. Less
		// than a day left gives Days 0 and falls to the inner branch, which shows 1.
		if ( sp.Days > 0 ) {
			root_noads_disable.SetActive(false);
			root_noads_enable.SetActive(true);

			label_noads_limit.text = StringTable.LAYOUT_ITEM_SHOP_ADS_DAYS.Replace("<day>",(sp.Days+1).ToString());

		} else {
			if ( noadsEnd > now ) {
				root_noads_disable.SetActive(false);
				root_noads_enable.SetActive(true);

			label_noads_limit.text = StringTable.LAYOUT_ITEM_SHOP_ADS_DAYS.Replace("<day>","1");


			} else {
				root_noads_disable.SetActive(true);
				root_noads_enable.SetActive(false);

				// Saving only when the flag actually changes keeps repeated checks from rewriting
				// the save.
				if ( SaveDataManager.IsNoAds ) {
					SaveDataManager.IsNoAds = false;

					CommonLib.Singleton<SaveDataManager>.Instance.Save();

				}
			}
		}


	}

	/// <summary>
	/// The index picks both the store product id and its OrbPrice entry. Touch stays blocked and
	/// the dialog chain stays held until the store reports success or failure.
	/// </summary>
	public void OnClickIAB(int _idx) 
	{
		ScreenManager.TouchBlock(true);

		CommonLib.Singleton<DialogManager>.Instance.ChainSet(true);

		SolriLio.SelreRexManager.Instance.PurchaseProduct(
			SolriLio.SelreRexManager.Instance.list_product_id[_idx].id, 
			
		    ()=>{
				ScreenManager.TouchBlock(false);

				// CallSetOrb's argument is evaluated when this callback runs, from the
				// pre-purchase balance: with 500 orbs and index 1 it sends 1100. The local balance
				// is raised only inside the reply handler.
				CommonLib.Singleton<DialogManager>.Instance.StartConnect( 
				( (NiftyNetwork.ReturnData _data) => {
					if (!_data.success) {
						CommonLib.Singleton<Layout_Etc>.Instance.LoadTitleScene();
						return;
					}

					SaveDataManager.Orb = SaveDataManager.Orb+OrbPrice[_idx];

					CommonLib.Singleton<DialogManager>.Instance.ChainSet(false);

					CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(
						DialogCommonMessage.Type.Simple_Close,
						StringTable.IAB_PURCHASE_SUCCESS.Replace("<orb>",OrbPrice[_idx].ToString()),
						()=>{},
						null,
						null
					);

				})).CallSetOrb(SaveDataManager.Orb+OrbPrice[_idx] );

				
				},
			()=>{
				// On store failure, touch input and the dialog chain are released before the
				// failure message opens.
				ScreenManager.TouchBlock(false);
				CommonLib.Singleton<DialogManager>.Instance.ChainSet(false);
				CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(
						DialogCommonMessage.Type.Simple_Close,
						StringTable.IAB_PURCHASE_FAILURE,
						()=>{},
						null,
						null
						);


			},
			null
			);
	}

	/// <summary>
	/// Swaps to the currency panel and binds back to Open, which swaps the panels back.
	/// </summary>
	public void OnClickBuyCurrency() 
	{
		root_iab.SetActive(true);
		root_buy_list.SetActive(false);

		motionIab.StartMotion();

		CommonLib.Singleton<Scene_Home>.Instance.SetBackButton(true, Open);
	}
	
	public void OnClickStamina() 
	{
		// Recovery is refused when stamina already meets or exceeds the value from
		// CalcCurrentStamina.
		if ( SaveDataManager.Stamina >= CommonLib.Singleton<PlayerManager>.Instance.CalcCurrentStamina() ) {
			CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(
				DialogCommonMessage.Type.Simple_Close,
				StringTable.CATION_FULL_STAMINA,
				()=>{}
			);
			return;
		}

		// The shortage dialog's second callback opens the currency panel.
		if ( SaveDataManager.Orb < PRICE_RECOVERY_STAMINA	) {

			CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(
				DialogCommonMessage.Type.Shortage_Currency,
				StringTable.SHORTAGE_DP,
				()=>{},
				()=>{
					OnClickBuyCurrency();
				},
				null
			);
			return;
		}

		string buf = StringTable.CONFIRM_STMINA.Replace("<price>",PRICE_RECOVERY_STAMINA.ToString() );

		// Holding the chain keeps dialogs linked across confirm, connect and result. It is
		// released after success or on cancel.
		CommonLib.Singleton<DialogManager>.Instance.ChainSet(true);

		CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(
			DialogCommonMessage.Type.Confirm,
			buf,
			()=>{
			},
			()=>{

				// The server gets the balance minus the price; the local deduction happens only
				// after a successful reply.
				CommonLib.Singleton<DialogManager>.Instance.StartConnect( 
				( (NiftyNetwork.ReturnData _data) => {
					if (!_data.success) {
						CommonLib.Singleton<Layout_Etc>.Instance.LoadTitleScene();
						return;
					}

					SaveDataManager.Orb -= PRICE_RECOVERY_STAMINA;

					CommonLib.Singleton<DialogManager>.Instance.ChainSet(false);

					// The healed amount must be computed before Stamina is overwritten: with a
					// maximum of 50 and current stamina 12, this reports 38, whereas reversing the
					// two steps would report 0.
					CommonLib.Singleton<NiftyNetwork>.Instance.StaminaHealed( 
						CommonLib.Singleton<PlayerManager>.Instance.CalcCurrentStamina() -SaveDataManager.Stamina,
						true);

					SaveDataManager.Stamina = CommonLib.Singleton<PlayerManager>.Instance.CalcCurrentStamina();


					CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(
						DialogCommonMessage.Type.Simple_Close,
						StringTable.RECOVERY_STAMINA,
						()=>{},
						null,
						null
					);
				})).CallSetOrb(SaveDataManager.Orb-PRICE_RECOVERY_STAMINA );


			},
			()=>{
				CommonLib.Singleton<DialogManager>.Instance.ChainSet(false);
				CommonLib.Singleton<DialogManager>.Instance.CloseFade();
			}
		);
		
	}

	/// <summary>
	/// Equipment slots grow by 10 per purchase, and purchases are refused once the slot count
	/// reaches 300. A count of 290 passes the check and becomes 300, after which further purchases
	/// are refused.
	/// </summary>
	public void OnClickEquipSlot() 
	{
		if ( SaveDataManager.ItemEquipSlotMax >= 300 ) {
			CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(
				DialogCommonMessage.Type.Simple_Close,
				StringTable.CATION_FULL_ITEM_EQUIP_SLOT,
				()=>{}
			);
			return;
		}

		if ( SaveDataManager.Orb < PRICE_ADD_EQUIP_SLOT	) {

			CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(
				DialogCommonMessage.Type.Shortage_Currency,
				StringTable.SHORTAGE_DP,
				()=>{},
				()=>{
					OnClickBuyCurrency();
				},
				null
			);
			return;
		}

		string buf = StringTable.CONFIRM_ITEM_EQUIP_SLOT.Replace("<price>",PRICE_ADD_EQUIP_SLOT.ToString() );
		buf = buf.Replace("<current>",SaveDataManager.ItemEquipSlotMax.ToString() );
		// <after> is the current count plus 10 converted through SaveDataManager.AddUnit, so 120
		// shows as the converted form of 130.
		buf = buf.Replace("<after>",( (SaveDataManager.AddUnit) ( SaveDataManager.ItemEquipSlotMax+10 ) ).ToString() );
		buf = buf.Replace("<addunit>",10.ToString() );

		CommonLib.Singleton<DialogManager>.Instance.ChainSet(true);

		CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(
			DialogCommonMessage.Type.Confirm,
			buf,
			()=>{
			},
			()=>{

				CommonLib.Singleton<DialogManager>.Instance.StartConnect( 
				( (NiftyNetwork.ReturnData _data) => {
					if (!_data.success) {
						CommonLib.Singleton<Layout_Etc>.Instance.LoadTitleScene();
						return;
					}


					// The slot count and the orb balance change only after the server accepts the
					// new orb total.
					SaveDataManager.ItemEquipSlotMax += 10;
					SaveDataManager.Orb -= PRICE_ADD_EQUIP_SLOT;

					CommonLib.Singleton<DialogManager>.Instance.ChainSet(false);

					CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(
						DialogCommonMessage.Type.Simple_Close,
						StringTable.EXTENSION_ITEM_EQUIP_SLOT,
						()=>{},
						null,
						null
					);
				})).CallSetOrb(SaveDataManager.Orb-PRICE_ADD_EQUIP_SLOT );


			},
			()=>{
				CommonLib.Singleton<DialogManager>.Instance.ChainSet(false);
				CommonLib.Singleton<DialogManager>.Instance.CloseFade();
			}
		);
		
	}

	/// <summary>
	/// Mirrors OnClickEquipSlot for consumable slots: a cap of 300, 10 slots per purchase, and
	/// PRICE_ADD_ITEM_SLOT orbs each time.
	/// </summary>
	public void OnClickItemSlot() 
	{
		if ( SaveDataManager.ItemConsumeSlotMax >= 300 ) {
			CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(
				DialogCommonMessage.Type.Simple_Close,
				StringTable.CATION_FULL_ITEM_CONSUME_SLOT,
				()=>{}
			);
				return;
		}

		if ( SaveDataManager.Orb < PRICE_ADD_ITEM_SLOT	) {

			CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(
				DialogCommonMessage.Type.Shortage_Currency,
				StringTable.SHORTAGE_DP,
				()=>{},
				()=>{
					OnClickBuyCurrency();
				},
				null
			);
				return;
		}

		string buf = StringTable.CONFIRM_ITEM_CONSUME_SLOT.Replace("<price>",PRICE_ADD_ITEM_SLOT.ToString() );
		buf = buf.Replace("<current>",SaveDataManager.ItemConsumeSlotMax.ToString() );
		buf = buf.Replace("<after>",( (SaveDataManager.AddUnit) ( SaveDataManager.ItemConsumeSlotMax+10 ) ).ToString() );
		buf = buf.Replace("<addunit>",10.ToString() );

		CommonLib.Singleton<DialogManager>.Instance.ChainSet(true);

		CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(
			DialogCommonMessage.Type.Confirm,
			buf,
			()=>{
			},
			()=>{

				CommonLib.Singleton<DialogManager>.Instance.StartConnect( 
				( (NiftyNetwork.ReturnData _data) => {
					if (!_data.success) {
						CommonLib.Singleton<Layout_Etc>.Instance.LoadTitleScene();
						return;
					}


					// Local slot and orb values are updated only on a successful reply.
					SaveDataManager.ItemConsumeSlotMax += 10;
					SaveDataManager.Orb -= PRICE_ADD_ITEM_SLOT;

					CommonLib.Singleton<DialogManager>.Instance.ChainSet(false);

					CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(
						DialogCommonMessage.Type.Simple_Close,
						StringTable.EXTENSION_ITEM_CONSUME_SLOT,
						()=>{},
						null,
						null
					);
				})).CallSetOrb(SaveDataManager.Orb-PRICE_ADD_ITEM_SLOT );


			},
			()=>{
				CommonLib.Singleton<DialogManager>.Instance.ChainSet(false);
				CommonLib.Singleton<DialogManager>.Instance.CloseFade();
			}
		);
	}

	/// <summary>
	/// Purchase is refused while IsNoAds is set, so an active period cannot be extended.
	/// </summary>
	public void OnClickAdsRemove() 
	{

		if ( SaveDataManager.IsNoAds ) {
			CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(
				DialogCommonMessage.Type.Simple_Close,
				StringTable.CATION_BUY_NO_ADS,
				()=>{}
			);
			return;
		}

		if ( SaveDataManager.Orb < PRICE_NO_ADS	) {

			CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(
				DialogCommonMessage.Type.Shortage_Currency,
				StringTable.SHORTAGE_DP,
				()=>{},
				()=>{
					OnClickBuyCurrency();
				},
				null
			);
			return;
		}

		string buf = StringTable.CONFIRM_NO_ADS.Replace("<price>",PRICE_NO_ADS.ToString() );

		CommonLib.Singleton<DialogManager>.Instance.ChainSet(true);

		CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(
			DialogCommonMessage.Type.Confirm,
			buf,
			()=>{
			},
			()=>{

				// CallSetAndTimeOrb sends the new balance, and its reply supplies the server time
				// used below for the expiry.
				CommonLib.Singleton<DialogManager>.Instance.StartConnect( 
				( (NiftyNetwork.ReturnData _data) => {
					if (!_data.success) {
						CommonLib.Singleton<Layout_Etc>.Instance.LoadTitleScene();
						return;
					}

					SaveDataManager.IsNoAds = true;

					CommonLib.Singleton<SaveDataManager>.Instance.Save();
					
					SaveDataManager.Orb -= PRICE_NO_ADS;

					AdManager.Instance.AvailableAd();
					AdManager.Instance.NotAvailableAd();

					// The expiry is the server's current time plus 30 days, stored as a ToBinary
					// string for CheckNoAds to parse.
					SaveDataManager.NoAdsDateTime = _data.time.nowDateTime.AddDays(30).ToBinary().ToString()  ;

					CommonLib.Singleton<DialogManager>.Instance.ChainSet(false);


					CommonLib.Singleton<DialogManager>.Instance.OpenCommonMessage(
						DialogCommonMessage.Type.Simple_Close,
						StringTable.EXTENSION_NO_ADS,
						()=>{
							// Closing the success message refreshes the ad-removal panel with the
							// new expiry.
							CheckNoAds();
						},
						null,
						null
					);
				})).CallSetAndTimeOrb(SaveDataManager.Orb-PRICE_NO_ADS );


			},
			()=>{
				CommonLib.Singleton<DialogManager>.Instance.ChainSet(false);
				CommonLib.Singleton<DialogManager>.Instance.CloseFade();
			}
		);



	}

	public void OnClickInAppBillingSupport() 
	{
	}

	/// <summary>
	/// Gives each IAB button a delegate to OnClickIAB whose first parameter is the button's index,
	/// so button i buys product i. EventDelegate.Set replaces any onClick delegates the button
	/// already had.
	/// </summary>
	public override void DoInit()
	{
		for (int i=0; i<array_button_iab.Length; i++) {

			EventDelegate ed = new EventDelegate(this,"OnClickIAB");
			
			EventDelegate.Parameter p = ed.parameters[0];
			p.value = i;
			
			EventDelegate 	.Set(array_button_iab[i].onClick, ed);

		}

	}
		
	/// <summary>
	/// While the currency panel is visible, back is forwarded to the home back button, which
	/// OnClickBuyCurrency bound to Open, and it is reported as handled. Otherwise it returns false.
	/// </summary>
	public override bool DoBack() 
{
	if ( root_iab.activeSelf ) {
		CommonLib.Singleton<Scene_Home>.Instance.OnClickBackButton();
		return true;
	}

	return false;
} 

}
