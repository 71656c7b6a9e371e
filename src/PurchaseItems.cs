// Store product ids.
public enum PurchaseItems
{
    coin1,
    coin2,
    coin5,
    coin11,
    coin18,
    coin28,
    coin40,
    unlock
}
