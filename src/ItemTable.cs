/*
 * ScriptableObject asset holding a list of serializable item records, each with ID, Localize and
 * four more string fields.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemTable : ScriptableObject
{
	public List<ItemData> Datas = new List<ItemData>();
}

[System.Serializable]
public class ItemData
{
	public string ID;
	public string Localize;
	public string FromA;
	public string FromB;
	public string ToA;
	public string ToB;
}
