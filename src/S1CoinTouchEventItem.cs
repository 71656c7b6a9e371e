/*
 * A coin event that adds nothing to CoinTouchEventItem's completion.
 */
using UnityEngine;

public class S1CoinTouchEventItem : CoinTouchEventItem {


    public override void Complete() {
        base.Complete();
    }
}
