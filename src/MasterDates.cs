/*
 * Static shortcuts to the rows of the singleton's item and hint tables, so callers need not reach
 * through Instance.
 */
using System.Collections.Generic;


public class MasterDates : Singleton<MasterDates>
{

    public ItemTable itemTable;
    public HintTable hintTable;

    public static List<ItemData> Items
    {
        get { return Instance.itemTable.Datas; }
    }

    public static List<HintData> Hints
    {
        get { return Instance.hintTable.Datas; }
    }
}
