// Pref keys (1 = picked up) for the hidden coins, one per chapter index.
public enum CompletedCoinKeys
{
    CompleteCoin00, CompleteCoin01, CompleteCoin02, CompleteCoin03, CompleteCoin04, CompleteCoin05,
    CompleteCoin06, CompleteCoin07, CompleteCoin08, CompleteCoin09, CompleteCoin10, CompleteCoin11
}
