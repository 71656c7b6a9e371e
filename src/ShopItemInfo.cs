using System;

/// <summary>
/// カートに入ってる商品情報
/// </summary>
[Serializable]
public class ShopItemInfo
{
    /// <summary>
    /// アイテム名
    /// </summary>
	public String Name;
    /// <summary>
    /// アイコン
    /// </summary>
	public tk2dSpriteAnimationClip Image;
    /// <summary>
    /// 個数
    /// </summary>
	public int[] Count;
}
