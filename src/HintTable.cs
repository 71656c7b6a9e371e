/*
 * ScriptableObject asset holding a list of serializable hint records, each with key, image string,
 * price and stage.
 */
using System.Collections.Generic;
using UnityEngine;

public class HintTable : ScriptableObject
{
	public List<HintData> Datas = new List<HintData>();
}

[System.Serializable]
public class HintData
{
	public string Key;

	public string Image;

	public int Price;

	public int Stage;
}
