/*
 * Singleton wrapper around the Google in-app billing plugin. It starts inventory queries,
 * purchases and consumes, stores the caller's callbacks in fields, and waits for the plugin's
 * answers to come back through its Complete, Failure and _Set_Android methods. Inventory results
 * become ProductData entries that are sorted by their position in list_product_id, trimmed, and
 * handed to the stored success callback. The is_restore and is_unit_consume flags tell the event
 * router which pending request an answer belongs to. Only one set of callbacks is kept, so each
 * new request replaces the callbacks of any request still waiting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Prime31;

//--------------------------------------------
namespace SolriLio {
    //--------------------------------------------
    public class SelreRexManager : MonoBehaviour {

        #region Define Enum

        [System.Serializable]
        public enum ManageType {
            Consume,
            Non_Consume,
        };

        #endregion
        #region Define Class

        /// <summary>
        /// One store item as given to callers. list_id is the item's index in list_product_id and
        /// is used to sort results back into configured order.
        /// </summary>
        public class ProductData {
            public string title;
            public string price;
            public string product_id;
            public int list_id;

            public ProductData () {
                title = string.Empty;
                price = string.Empty;
                product_id = string.Empty;
                list_id = 0;
            }
        };

        #endregion
        #region Define Struct

        [System.Serializable]
        public struct ProductIdList {
            public string id;
            public ManageType type;
        };
        #endregion

        #region Member Vars

        /// <summary>
        /// Product ids set in the inspector. Their order decides the result order and each
        /// ProductData's list_id, and every query sends all of them.
        /// </summary>
        public List<ProductIdList> list_product_id;

        /// <summary>
        /// Passed to GoogleIAB.init in Awake.
        /// </summary>
        public string key_public_android;

        /// <summary>
        /// Set by Awake or by the Instance getter. The static flag properties read this field
        /// directly, so one of those must have run before the flags are used.
        /// </summary>
        private static SelreRexManager instance = null;

        /// <summary>
        /// Created in Awake and refilled by each inventory answer. The list is passed as-is to the
        /// success callback, so callers hold the same object that the next answer clears.
        /// </summary>
        private List<ProductData> list_product_data;

        /// <summary>
        /// Callbacks of the pending request. mtd_failure is shared by load, restore, purchase and
        /// consume; mtd_success is shared by purchase and consume.
        /// </summary>
        private System.Action<List<ProductData>> mtd_success_product;

        private System.Action mtd_success;
        private System.Action mtd_failure;
        private System.Action mtd_owned;

        /// <summary>
        /// Setting either editor flag to true clears the other one.
        /// </summary>
        public bool IsExecEditorSuccess {
            get { return is_exec_editor_success; }
            set {
                is_exec_editor_success = value;
                if(is_exec_editor_success && is_exec_editor_failure) {
                    is_exec_editor_failure = false;
                }
            }
        }
        [SerializeField]
        bool is_exec_editor_success = false;
        public bool IsExecEditorFailure {
            get { return is_exec_editor_failure; }
            set {
                is_exec_editor_failure = value;
                if(is_exec_editor_failure && is_exec_editor_success) {
                    is_exec_editor_success = false;
                }
            }
        }
        [SerializeField]
        bool is_exec_editor_failure = false;

        /// <summary>
        /// Set by Restore and cleared by CompleteRestore or FailureRestore. The listener reads it
        /// to send an inventory answer to restore handling instead of product loading.
        /// </summary>
        private bool is_restore = false;
        public static bool IsRestore {
            get { return instance.is_restore; }
            set { instance.is_restore = value; }
        }

        private int ios_cnt_restore = 0;
        public static int iOSCntRestore {
            get { return instance.ios_cnt_restore; }
            set { instance.ios_cnt_restore = value; }
        }

        /// <summary>
        /// Plays the same role for UnitConsume: consume events are forwarded only while this flag
        /// is set.
        /// </summary>
        private bool is_unit_consume = false;
        public static bool IsUnitConsume {
            get { return instance.is_unit_consume; }
            set { instance.is_unit_consume = value; }
        }

        #endregion

        #region Debug Methods

        void DebugLogError (string _log) {
            Debug.LogError(_log);
        }
        void DebugLog (string _log) {
            Debug.Log(_log);
        }

        #endregion

        #region Public Methods

        //型の取得
        public bool IsConsume (string _id) {

            // Checks every entry without stopping, so with a duplicate id the last entry decides.
            // An id that is not in the list gives false.
            bool is_consume = false;
            for(int i = 0; i < list_product_id.Count; i++) {
                if(string.Compare(_id, list_product_id[i].id) == 0) {
                    if(list_product_id[i].type == SelreRexManager.ManageType.Consume) {
                        is_consume = true;
                    }
                }
            }
            return is_consume;
        }

        //アイテム情報の読み込み
        public void LoadProductData (System.Action<List<ProductData>> _success, System.Action _failure) {
            // Callbacks are stored before the query because the answer arrives later, when the
            // listener calls _Set_Android_ProductData or FailureLoadProductData.
            mtd_success_product = _success;
            mtd_failure = _failure;

            //商品IDリストを作成
            string[] query_id_android = new string[list_product_id.Count];
            for(int i = 0; i < list_product_id.Count; i++) {
                //アイテム情報更新リクエスト用リストに追加
                query_id_android[i] = list_product_id[i].id;
            }

            //アイテム情報を更新
            GoogleIAB.queryInventory(query_id_android);
        }

        /// <summary>
        /// Sorting by list_id puts the results back into list_product_id order, whatever order the
        /// plugin returned them in.
        /// </summary>
        public void CompleteProductData () {

            //商品IDリストの順番に情報を並べ替え
            list_product_data.Sort(Compare_ListId);

            //特定箇所を削除
            for(int i = 0; i < list_product_data.Count; i++) {
                int find_index;

                // Keeps the text before the first space, so "Gold Pack (Game)" gives index 4 and
                // becomes "Gold". A title with no space, or one that starts with a space, stays
                // whole because find_index must be above 0.
                find_index = list_product_data[i].title.IndexOf(" ");
                if(find_index > 0) {
                    list_product_data[i].title = list_product_data[i].title.Substring(0, find_index);
                }

                // Removes every "JP" in the price, so "JP¥120" becomes "¥120".
                list_product_data[i].price = list_product_data[i].price.Replace("JP", string.Empty);
            }


            //成功時の処理
            if(mtd_success_product != null)
                mtd_success_product(list_product_data);
        }

        //失敗のロードを受け取る
        public void FailureLoadProductData () {
            if(mtd_failure != null)
                mtd_failure();
        }

        //購入処理
        /// <param name="_product_id">商品ID</param>
        /// <param name="_success">成功時の処理</param>
        /// <param name="_failure">失敗時の処理</param>
        /// <param name="_owned">すでに所有済みの場合</param>
        public void PurchaseProduct (string _product_id, System.Action _success, System.Action _failure, System.Action _owned = null) {
            // Replaces any earlier callbacks. The result arrives through CompletePurchase or
            // FailurePurchase, and OwnedPurchase runs _owned.
            mtd_success = _success;
            mtd_failure = _failure;
            mtd_owned = _owned;
            GoogleIAB.purchaseProduct(_product_id);

        }

        public void CompletePurchase () {
            if(mtd_success != null)
                mtd_success();

            DebugLog("購入完了");
        }

        public void FailurePurchase () {
            if(mtd_failure != null)
                mtd_failure();

            DebugLog("購入処理失敗");
        }

        public void OwnedPurchase () {
            if(mtd_owned != null)
                mtd_owned();

            DebugLog("すでに所有済");
        }

        //復元
        public void Restore (System.Action<List<ProductData>> _success, System.Action _failure) {
            // Set before the query so the listener sends the answer to _Set_Android_Restore
            // instead of _Set_Android_ProductData.
            is_restore = true;

            mtd_success_product = _success;
            mtd_failure = _failure;

            //商品IDリストを作成
            string[] query_id_android = new string[instance.list_product_id.Count];
            for(int i = 0; i < instance.list_product_id.Count; i++) {
                //アイテム情報更新リクエスト用リストに追加
                query_id_android[i] = instance.list_product_id[i].id;
            }

            //アイテム情報を更新
            GoogleIAB.queryInventory(query_id_android);
        }

        public void CompleteRestore () {
            // Clearing the flag first means a later LoadProductData answer is routed as product
            // data again.
            is_restore = false;

            //商品IDリストの順番に情報を並べ替え
            list_product_data.Sort(Compare_ListId);

            //特定箇所を削除
            for(int i = 0; i < list_product_data.Count; i++) {
                int find_index;

                find_index = list_product_data[i].title.IndexOf(" ");
                if(find_index > 0) {
                    list_product_data[i].title = list_product_data[i].title.Substring(0, find_index);
                }

                list_product_data[i].price = list_product_data[i].price.Replace("JP", string.Empty);
            }

            //成功時の処理
            if(mtd_success_product != null)
                mtd_success_product(list_product_data);
        }

        public void FailureRestore () {
            is_restore = false;

            if(mtd_failure != null)
                mtd_failure();
        }

        //個別消費
        public void UnitConsume (string _product_id, System.Action _success, System.Action _failure) {
            // Set before consuming, because the listener ignores consume events that arrive while
            // this flag is false.
            is_unit_consume = true;

            mtd_success = _success;
            mtd_failure = _failure;
            GoogleIAB.consumeProduct(_product_id);
        }

        public void CompleteUnitConsume () {
            is_unit_consume = false;

            if(mtd_success != null)
                mtd_success();

            DebugLog("個別消費完了");
        }

        public void FailureUnitConsume () {
            is_unit_consume = false;

            if(mtd_failure != null)
                mtd_failure();

            DebugLog("個別消費失敗");
        }

        //取得したアイテムの商品情報を設定
        public void _Set_Android_ProductData (List<GoogleSkuInfo> _skus) {
            // Cleared first so the list holds only this answer's items.
            list_product_data.Clear();

            foreach(GoogleSkuInfo gg in _skus) {
                ProductData data = new ProductData();
                data.title = gg.title;
                data.price = gg.price;
                data.product_id = gg.productId;
                // Records the index of the matching configured id. With no match, list_id stays 0;
                // with duplicates, the last index wins. For example, ids [a, b, c] and a sku for c
                // give list_id 2.
                for(int i = 0; i < list_product_id.Count; i++) {
                    if(string.Compare(gg.productId, list_product_id[i].id) == 0) {
                        data.list_id = i;
                    }
                }
                DebugLog("title:" + data.title + " price:" + data.price + " id:" + data.product_id);
                list_product_data.Add(data);
            }

            // Hands off to CompleteProductData for ordering, trimming and the success callback.
            CompleteProductData();
        }

        //復元
        public void _Set_Android_Restore (List<GooglePurchase> _purchases, List<GoogleSkuInfo> _skus) {
            list_product_data.Clear();

            // Makes one entry per owned purchase, filled from the sku with the same product id. A
            // purchase with no matching sku keeps empty strings and list_id 0.
            foreach(GooglePurchase p in _purchases) {
                ProductData data = new ProductData();

                foreach(GoogleSkuInfo gg in _skus) {
                    if(string.Compare(p.productId, gg.productId) == 0) {
                        data.title = gg.title;
                        data.price = gg.price;
                        data.product_id = gg.productId;
                    }
                }
                DebugLog("Res> title:" + data.title + " price:" + data.price + " id:" + data.product_id);
                list_product_data.Add(data);
            }

            // Hands off to CompleteRestore, which clears the restore flag, trims the entries and
            // runs the callback.
            CompleteRestore();
        }

        #endregion

        #region Exec Methods

        /// <summary>
        /// Waits _wait_time seconds, then runs _act if it is not null.
        /// </summary>
        IEnumerable WaitExec (float _wait_time, System.Action _act) {

            yield return new WaitForSeconds(_wait_time);

            if(_act != null)
                _act();
        }

        #endregion

        #region Common Methods

        /// <summary>
        /// A second manager destroys its own GameObject and returns early, so only the first one
        /// keeps the static instance, the data list and the plugin setup.
        /// </summary>
        void Awake () {
            //既に生成済みかチェック
            if(instance != null && instance != this) {
                Destroy(gameObject);
                return;
            }

            //インスタンスを設定
            instance = GetComponent<SelreRexManager>();

            // Keeps the manager and its pending callbacks alive across scene loads.
            DontDestroyOnLoad(gameObject);

            // This list must exist before any inventory answer arrives, because the _Set_Android
            // methods clear and fill it.
            list_product_data = new List<ProductData>();

            //Androidライセンスキー設定
            GoogleIAB.init(key_public_android);
        }

        /// <summary>
        /// Releases the plugin's connection to the billing service when the app exits.
        /// </summary>
        void OnApplicationQuit () {
            // unbind from IInAppBillingService 
            GoogleIAB.unbindService();
        }

        #endregion

        #region Common Class

        //----------
        //シングルトン
        //----------
        public static SelreRexManager Instance {
            // Looks first at the cached field, then for any manager in the scene, and finally
            // creates a new GameObject and adds a manager to it. AddComponent runs Awake at once,
            // which sets instance and calls GoogleIAB.init. A manager created this way has no
            // inspector-set ids or key.
            get {
                if(instance == null) {
                    instance = (SelreRexManager)FindObjectOfType(typeof(SelreRexManager));
                    if(instance == null) {
                        //シンプルにスクリプトをアタッチ
                        GameObject o = new GameObject();
                        o.AddComponent(typeof(SelreRexManager));
                        o.name = (typeof(SelreRexManager)).ToString();
                        instance = o.GetComponent<SelreRexManager>();

                    }
                }
                return instance;
            }
        }

        //----------
        //	比較関数
        //----------
        static int Compare_ListId (ProductData a, ProductData b) {
            // Orders entries by ascending list_id, returning -1, 0 or 1 as List.Sort expects. For
            // example, list_ids 2 and 0 give 1, which places the entry with 0 first.
            if(a.list_id == b.list_id) {
                return 0;
            } else if(a.list_id > b.list_id) {
                return 1;
            } else {
                return -1;
            }
        }

        #endregion

    }
    //--------------------------------------------
}
//--------------------------------------------
