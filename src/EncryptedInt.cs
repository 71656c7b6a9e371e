using System.Globalization;

// Keeps the number XOR-masked in memory; EncryptedValue is the mask as 8 hex digits.
// Anything else (the default "b" included) reads as 0.
public class EncryptedInt
{
    private const int Mask = 0x5A3C96E1;

    private int masked;

    public EncryptedInt(string encryptedValue)
    {
        int m;
        if (encryptedValue == null || encryptedValue.Length != 8
            || !int.TryParse(encryptedValue, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out m))
        {
            m = Mask;
        }
        this.masked = m;
    }

    public int Value
    {
        get { return this.masked ^ Mask; }
        set { this.masked = value ^ Mask; }
    }

    public string EncryptedValue
    {
        get { return this.masked.ToString("x8"); }
    }
}
