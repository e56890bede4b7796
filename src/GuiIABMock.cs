using UnityEngine;

using SolriLio;

/// <summary>
/// Debug screen for the billing helper; results only reach the callbacks if the plugin's events are
/// routed into SelreRexManager's Complete and Failure methods.
/// </summary>
public class GuiIABMock : MonoBehaviour {
    //--------------------------------------------
    void OnGUI () {

        if (GUI.Button(new Rect(20, 20, 100, 50), "Load")) {
            SelreRexManager.Instance.LoadProductData(list => {
                foreach (SelreRexManager.ProductData d in list) {
                    Debug.Log("title:" + d.title);
                }
                return;
            }, () => {
                //課金アイテム取得情報失敗
                return;
            });
        }

        if (GUI.Button(new Rect(20, 100, 100, 50), "Restore")) {
            SelreRexManager.Instance.Restore(list => {
                //リストア成功

                return;
            }, () => {
                //リストア失敗

                return;
            });
        }

        // One purchase button per configured product id, stacked 70 pixels apart from y=180, so
        // the third id sits at y=320.
        for (int i = 0; i < SelreRexManager.Instance.list_product_id.Count; i++) {
            if (GUI.Button(new Rect(20, (180 + 70 * i), 200, 50), "Purchase_" + SelreRexManager.Instance.list_product_id[i].id)) {
                SelreRexManager.Instance.PurchaseProduct(SelreRexManager.Instance.list_product_id[i].id, () => {
                    //購入成功


                    return;
                }, () => {
                    //購入失敗


                    return;
                });
            }
        }

    }
    //--------------------------------------------
}
