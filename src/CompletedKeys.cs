// Pref keys (1 = done) behind the ending's completion rate, one per chapter index; scene event
// items name them as their CompletedKey.
public enum CompletedKeys
{
    Complete00, Complete01, Complete02, Complete03, Complete04, Complete05,
    Complete06, Complete07, Complete08, Complete09, Complete10, Complete11
}
