// Pref keys (1 = found) for the texts found, one per chapter index.
public enum CompletedTextKeys
{
    CompleteText00, CompleteText01, CompleteText02, CompleteText03, CompleteText04, CompleteText05,
    CompleteText06, CompleteText07, CompleteText08, CompleteText09, CompleteText10, CompleteText11
}
