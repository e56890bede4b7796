/*
 * Holds drop-field rows, each with an ID, four item lists for successive level bands and a total
 * rate. ListInit must give a freshly built row its lists before anything is added, and SetRate
 * then spreads all_rate evenly over each list's entries. GetDropFieldId gathers the entries for
 * one ID and level into ExcelData_Enemy.DropData values, so field drops come out in the same shape
 * as an enemy's own drops.
 */
using System.Collections.Generic;

[System.Serializable]
public class ExcelData_DropField
{
    public enum RowDefine : int
    {
        ID = 0,
        DROPITEM_1,
        DROPITEM_2,
        DROPITEM_3,
        DROPITEM_4,
        RATE,
        DEBUG_TEXT,
    }
    [System.Serializable]
    public class DropFieldData
    {
        public int id;
                  
        public List<DropData> drop_list_0;
        public List<DropData> drop_list_1;
        public List<DropData> drop_list_2;
        public List<DropData> drop_list_3;
        public float all_rate;
        public string debug_text;

        /// <summary>
        /// Initialises and returns the row passed in, not this one, so x.ListInit(y) changes only
        /// y; any lists already on it are replaced and their contents dropped.
        /// </summary>
        public DropFieldData ListInit(DropFieldData _data)
        {
            _data.drop_list_0 = new List<ExcelData_DropField.DropData>();
            _data.drop_list_1 = new List<ExcelData_DropField.DropData>();
            _data.drop_list_2 = new List<ExcelData_DropField.DropData>();
            _data.drop_list_3 = new List<ExcelData_DropField.DropData>();

            return _data;
        }
    }

    [System.Serializable]
    public class DropData
    {
        public int item_id;
        public float rate;
    }

    public List<DropFieldData> cell_list;

    public ExcelData_DropField()
    {
        cell_list = new List<DropFieldData>();
    }

    public int SheetCnt
    {
        get { return cell_list.Count; }
    }

    /// <summary>
    /// Each entry gets all_rate divided by the length of its own list, so every non-empty list sums
    /// to all_rate: a rate of 0.3 over 3 entries gives 0.1 each. An empty list skips its loop, so
    /// no division by zero occurs.
    /// </summary>
    public DropFieldData SetRate(DropFieldData _data)
    {
        for (int i = 0; i < _data.drop_list_0.Count; i++)
        {
            float one_rate = _data.all_rate / _data.drop_list_0.Count;
            _data.drop_list_0[i].rate = one_rate;
        }
        for (int i = 0; i < _data.drop_list_1.Count; i++)
        {
            float one_rate = _data.all_rate / _data.drop_list_1.Count;
            _data.drop_list_1[i].rate = one_rate;
        }
        for (int i = 0; i < _data.drop_list_2.Count; i++)
        {
            float one_rate = _data.all_rate / _data.drop_list_2.Count;
            _data.drop_list_2[i].rate = one_rate;
        }
        for (int i = 0; i < _data.drop_list_3.Count; i++)
        {
            float one_rate = _data.all_rate / _data.drop_list_3.Count;
            _data.drop_list_3[i].rate = one_rate;
        }
        return _data;
    }

    /// <summary>
    /// Levels below 25, negatives included, read drop_list_0; 25 to 49 read drop_list_1; 50 to 74
    /// read drop_list_2; and 75 or more read drop_list_3, so a level of 60 reads drop_list_2. Every
    /// row with a matching ID adds its entries, and no match returns an empty list.
    /// </summary>
    public List<ExcelData_Enemy.DropData> GetDropFieldId(int _lv, int drop_id)
    {
        List<ExcelData_Enemy.DropData> drop_list = new List<ExcelData_Enemy.DropData>();
        drop_list.Clear();
        foreach (DropFieldData data in cell_list)
        {
            if (data.id != drop_id)
                continue;
            ExcelData_Enemy.DropData drop_data;
            // ExcelData_Enemy.DropData is a struct, so each Add stores a copy and reusing one
            // variable across the loop leaves earlier entries unchanged.
            drop_data = new ExcelData_Enemy.DropData();

            if (_lv < 25)
            {
                foreach (DropData drop in data.drop_list_0)
                {
                    drop_data.item_id = drop.item_id;
                    drop_data.rate_drop = drop.rate;
                    drop_list.Add(drop_data);
                }
            }

            else if (_lv < 50)
            {
                foreach (DropData drop in data.drop_list_1)
                {
                    drop_data.item_id = drop.item_id;
                    drop_data.rate_drop = drop.rate;
                    drop_list.Add(drop_data);
                }
            }

            else if (_lv < 75)
            {
                foreach (DropData drop in data.drop_list_2)
                {
                    drop_data.item_id = drop.item_id;
                    drop_data.rate_drop = drop.rate;
                    drop_list.Add(drop_data);
                }
            }
            else
            {
                foreach (DropData drop in data.drop_list_3)
                {
                    drop_data.item_id = drop.item_id;
                    drop_data.rate_drop = drop.rate;
                    drop_list.Add(drop_data);
                }
            }

        }

        return drop_list;
    }

    /// <summary>
    /// Replaces the row list instead of appending, keeping the caller's list by reference.
    /// </summary>
    public void AddCell(List<DropFieldData> _drop_field_data)
    {
        cell_list = _drop_field_data;
    }
}
