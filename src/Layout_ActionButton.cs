/*
 * Routes taps on three groups of collision objects to the game UI. Start gives each ColMessage in
 * the center, left and right arrays a callback that forwards to the matching action handler on the
 * UiMainGame singleton. The arrays must be filled in the inspector before Start runs, and each
 * assignment replaces whatever callback that ColMessage had before.
 */
using UnityEngine;
using CommonLib;

public class Layout_ActionButton : MonoBehaviour {
    public ColMessage[] array_col_center;//中央ボタンのコリジョン用レイヤー型の配列
    public ColMessage[] array_col_left;//左ボタンのコリジョン用レイヤー型の配列
    public ColMessage[] array_col_right;//右ボタンのコリジョン用レイヤー型の配列
 
	void Start()
	{

		//ボタン定義
        {
            foreach (ColMessage n in array_col_center)
            {
                n.act = OnClickActionCenter;
            }

            foreach (ColMessage n in array_col_left)
            {
                n.act = OnClickActionLeft;
            }

            foreach (ColMessage n in array_col_right)
            {
                n.act = OnClickActionRight;
            }
        }
    }

    public void OnClickActionCenter()
    {
        Singleton<UiMainGame>.Instance.OnClickActionCenter();
    }

    public void OnClickActionLeft()
    {
        Singleton<UiMainGame>.Instance.OnClickActionLeft();
    }

    public void OnClickActionRight()
    {
        Singleton<UiMainGame>.Instance.OnClickActionRight();
    }
}
