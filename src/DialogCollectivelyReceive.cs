using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows what the legion branch's receive-all just gave: one line per reward, the same item
/// given several times shown once with its count.
/// </summary>
public class DialogCollectivelyReceive : DialogBase
{
    public UILabel label_message;

    public void Open(List<string> _list_str)
    {
        // Names in the order they first appear, with how often each came.
        var list_name = new List<string>();
        var dic_cnt = new Dictionary<string, int>();
        foreach (string str in _list_str)
        {
            if (dic_cnt.ContainsKey(str))
            {
                dic_cnt[str]++;
            }
            else
            {
                dic_cnt.Add(str, 1);
                list_name.Add(str);
            }
        }

        var sb = new System.Text.StringBuilder();
        foreach (string name in list_name)
        {
            if (sb.Length > 0)
                sb.Append("\n");

            sb.Append(name);
            if (dic_cnt[name] > 1)
                sb.Append(StringTable.LAYOUT_LEGION_BRANCH_ITEM_NUM.Replace("<num>", dic_cnt[name].ToString()));
        }

        label_message.text = sb.ToString() + StringTable.LAYOUT_LEGION_BRANCH_ITEM_GET;
    }

    public void OnClickClose()
    {
        act_close();
    }
}
