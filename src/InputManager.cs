/*
 * Handles back-key and click input on each update, assuming DoInit has already run. When back
 * input is accepted, Escape asks TaskManager to go back, and a sound plays only if that succeeds.
 * A left click during the main game's input state goes to CheckItem. CheckItem plays the touch
 * effect at the click point and casts a ray into the "_3D" layer. It then acts on the hit object
 * according to its exact name. Coin, chest and sphere objects get "_Treated" appended to their
 * names, so a later click no longer matches any case; crystals and pots are destroyed instead.
 */
using UnityEngine;
using CommonLib;

public class InputManager : Singleton<InputManager> {

	/// <summary>剣クリック時エフェクト</summary>
	private Effect_TuchMask ef_touch_mask;

	/// <summary>戻るボタンの入力を受付けるか</summary>
	private bool is_backkey_accept = true;

	/// <summary>ボックスの横幅。ボックスがここまで画面内に来たらアラートをだす</summary>
	private readonly float SCREEN_OUT_X = 410f;

	/// <summary>戻るボタンの入力を受付けるか</summary>
	static public bool IsBackKeyAccept {
		// Goes through the singleton instance, so it is only usable once that instance exists.
		get { return instance.is_backkey_accept; }
		set { instance.is_backkey_accept = value; }
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public override void DoInit() {
		ef_touch_mask = EffectManager.Add_UI (EffectManager.Type.TouchMask, Vector3.zero).GetComponent<Effect_TuchMask>();
	}
	
	/// <summary>
	/// 更新
	/// </summary>
	public override void DoUpdate() {

		if (IsBackKeyAccept) {
			// 戻るボタンの判定
			bool is_input_key = false;
			is_input_key = Input.GetKeyDown (KeyCode.Escape);
			if (is_input_key) {
				// 成功したら、効果音を鳴らす
				if (TaskManager.Instance.DoBack ()) {
					AudioManager.Instance.PlaySe(AudioManager.SE.Touch);
				}
			}
		}

		// インプット処理判定
		if (Input.GetMouseButtonDown (0) && MainGameManager.IsInputState) {
			CheckItem (Input.mousePosition);
		}
	}

	/// <summary>
	/// クリックした物のチェック
	/// </summary>
	public void CheckItem (Vector3 _mouse_pos) {

		// Converts screen position to UI-camera world space, then to PanelRoot local space; pos
		// places the touch effect and is also passed to SetFieldEvent.
		Vector3 world_pos = UICamera.currentCamera.ScreenToWorldPoint (_mouse_pos);
		Vector3 pos = ScreenManager.PanelRoot.transform.InverseTransformPoint (world_pos);
		ef_touch_mask.transform.localPosition = pos;
		ef_touch_mask.Play ();
		
		// 【クリック】 レイをカメラに対して規定方向に向けて投げる
		Ray ray = Camera.main.ScreenPointToRay (_mouse_pos);
		// The mask holds only the "_3D" layer, and the ray below stops at 30 units, so nearer
		// objects on other layers are ignored.
		int	layer_for =  1 << LayerMask.NameToLayer("_3D");
		RaycastHit hit	= new RaycastHit();
		
		if(Physics.Raycast(ray, out hit, 30f, layer_for)) {
			//オブジェクトを取得する
			GameObject target = hit.collider.gameObject;

			switch (target.name) {
				case "coinGetEffect_Few":
				case "coinGetEffect_Many":
				case "coinGetEffect_Medium":
				case "coinBag":
				{
					//【クリック】コインアニメーション再生
					CoinAnimationScript animationScript_Script = target.GetComponent <CoinAnimationScript>();
					animationScript_Script.DoInit ();
					animationScript_Script.animationStart();
					
					//【クリック】クリスタル追加
					MainGameManager.Instance.SetFieldEvent(target.name, pos, target.transform.position);
					// After renaming, this object matches no case, so one coin object is handled
					// at most once.
					target.name = target.name + "_Treated";
					break;
				}
				case "crystal":
				case "crystal_big":
				case "pot":
				{
					// Clamps only x to ±SCREEN_OUT_X before reporting the event; e.g. x 500
					// becomes 410 and x -450 becomes -410, while y and z pass through unchanged.
					if (pos.x > SCREEN_OUT_X) {
						pos = new Vector3(SCREEN_OUT_X, pos.y, pos.z);
					}
					if (pos.x < -SCREEN_OUT_X) {
						pos = new Vector3(-SCREEN_OUT_X, pos.y, pos.z);
					}

					AudioManager.Instance.PlaySe (AudioManager.SE.Crystal);
					MainGameManager.Instance.SetFieldEvent(target.name, pos, target.transform.position);
					Destroy (target);
					break;
				}
				case "treasureChest[Drop]":
				case "treasureChest[Treasure]":
				{
					Debug.Log ("check: obj" + target.activeSelf + "isdrop_wait:" + MainGameManager.IsDropWait + "ismove:" + MainGameManager.IsMoveWait);
					// All three conditions must hold. Otherwise the click is ignored and the name
					// stays unchanged, so the chest can be clicked again later.
					if (target.activeSelf && MainGameManager.IsDropWait && !MainGameManager.IsMoveWait) {
						Debug.Log ("treated");
						//【クリック】アイテムドロップ
						TreasureChest treasureChest_Script = target.GetComponent<TreasureChest>();
						treasureChest_Script.OnClickOpen();
						target.name = target.name + "_Treated";
					}
					break;
				}
				case "monsterSphere[Drop]":
				{
					//【クリック】モンスターから4人分ランダムドロップ
					target.GetComponent<MonsterSphere>().OnClickOpen ();
					target.name = target.name + "_Treated";
					break;
				}
			}
		}
	}
}
